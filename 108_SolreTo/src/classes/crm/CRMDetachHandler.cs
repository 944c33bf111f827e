/*
 * Removes the CRM link from the current project: the CRM-related attributes are cleared and
 * deleted and the project is saved. The base object comes from the helper, which reads the
 * project's base-object-type attribute and looks it up in the system XML. With no base object, the
 * attributes are found through the CRM's mandatory fields for the stored type value. With one, the
 * mandatory attributes are worked out from the base object's mappings, the project is saved, and
 * the group attributes and mapped attributes on that list are removed, followed by the type
 * attribute and, for some CRM names, two fixed attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenveRix.common.xml;
using Consts = RenveRix.common.Consts;

namespace SolreTo.classes.crm
{
    public class CRMDetachHandler: interfaces.crm.ICRMDetachHandler
    {
        private readonly RenveRix.common.Context _context;
        private RenveRix.common.interfaces.ICRM _crm;
        /// <summary>
        /// Public so another helper can be assigned; the constructor sets a CRMHelper over the same
        /// context.
        /// </summary>
        public interfaces.crm.ICRMHelper Helper;
        public JalreTix.interfaces.ILogger DependencyLogger { get; set; }

        private JalreTix.interfaces.ILogger Logger
        {
            get
            {
                return DependencyLogger ?? JalreTix.ElterixLogger.Instance.DefaultLogger;
            }
        }

        public CRMDetachHandler(RenveRix.common.Context ctx, RenveRix.common.interfaces.ICRM crm)
        {
            _crm = crm;
            _context = ctx;
            Helper = new CRMHelper(_context);
        }

        /// <summary>
        /// Forwards to the connector, which fills message and caption for the prompt shown before
        /// detaching.
        /// </summary>
        public bool GenerateDetachQuestion(string baseObjectName, ref string message, ref string caption, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return _crm.GenerateDetachQuestion(_context, baseObjectName, ref message, ref caption, ref errMsg, ref rc);
        }

        /// <summary>
        /// Returns false when there is no project or a save fails; other exceptions are logged and
        /// rethrown to the caller.
        /// </summary>
        public bool Detach(ref string errMsg, ref Consts.ReturnCode rc)
        {
            try
            {
                if (_context.Project == null)
                {
                    errMsg = "Context.Project is null";
                    return false;
                }
                // Read before anything is removed, because the lookup depends on the
                // base-object-type attribute that the later steps delete.
                CRMXml.BaseObject baseObject = Helper.BaseObject;

                if (baseObject == null)
                {
                    Logger.WriteDebug("BaseObject is null. Call to RemoveAttributesByMandatoryAttributes()");
                    // Runs before RemoveBaseObjectTypeAttribute because it reads that attribute's
                    // value to ask the CRM for mandatory fields.
                    RemoveAttributesByMandatoryAttributes();
                    RemoveBaseObjectTypeAttribute();
                }
                else
                {
                    Logger.WriteDebug("BaseObject is not null.");
                    // Collected before the first save and the removals; the list is built from the
                    // XML mappings and the CRM, not from project attributes.
                    List<string> mandatoryAttributes = GetMandatoryAttributes(baseObject);
                    RenveRix.common.Consts.SaveProjectResult saveResult = _context.Project.SaveProject();
                    if (saveResult != Consts.SaveProjectResult.OK)
                    {
                        Logger.WriteError("Failed to save project");
                        return false;
                    }

                    RemoveAttributesByCRMGroupName(mandatoryAttributes);
                    RemoveAttributesByMappingFields(mandatoryAttributes, baseObject);
                    RemoveBaseObjectTypeAttribute();
                    RemoveLanvoroAttributes();
                }
                // A second save keeps the removals; it runs on both branches.
                RenveRix.common.Consts.SaveProjectResult result = _context.Project.SaveProject();
                if (result != Consts.SaveProjectResult.OK){
                    Logger.WriteError("Failed to save project");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                throw;
            }
        }

        /// <summary>
        /// The list always starts with the base-object-type attribute name, and a target attribute
        /// already on it is skipped, so names are not repeated. Each mapping's SourceId indexes the
        /// comma-split SourceSQL: with SourceSQL "Id,Name,Amount" and SourceId 1 the source column
        /// is "Name", and the mapping's target attribute is added when the CRM's mandatory fields
        /// contain the key "Name".
        /// </summary>
        internal List<string> GetMandatoryAttributes(CRMXml.BaseObject baseObject)
        {
            Dictionary<string, string> mandatoryFields = _crm.GetMandatoryFields(_context, baseObject.Name);
            string baseObjectTypeAttributeName = CRMHelper.GetBaseObjectTypeAttributeName(Helper.CRMName);
            List<string> attributesToDetach = new List<string>
            {
                baseObjectTypeAttributeName
            };
            foreach (RepositoryToDX.ObjectMapping objectMapping in baseObject.RepositoryToDX.MappingObjects.Values)
            {
                if (attributesToDetach.Contains(objectMapping.TargetAttributeName))
                {
                    continue;
                }

                int sourceId = objectMapping.SourceId;
                string sourceSql = baseObject.RepositoryToDX.RequestString.SourceSQL.Split(',')[sourceId];

                if (mandatoryFields.Keys.Contains(sourceSql))
                {
                    attributesToDetach.Add(objectMapping.TargetAttributeName);
                }
            }

            return attributesToDetach;
        }

        /// <summary>
        /// Used when no base object is known; the values of the mandatory-field dictionary, not its
        /// keys, are taken as attribute names in the default group.
        /// </summary>
        internal bool RemoveAttributesByMandatoryAttributes()
        {
            CRMXml.BaseObject baseObject = Helper.BaseObject;
            string baseObjectTypeAttributeName = CRMHelper.GetBaseObjectTypeAttributeName(Helper.CRMName);
            string btoTypeValue = _context.Project.GetAttributeValue(_crm.DefaultGroupAttributeName, baseObjectTypeAttributeName);
            var mandatoryFields = _crm.GetMandatoryFields(_context, btoTypeValue);

            foreach (var item in mandatoryFields.Values)
            {
                // Each attribute is set to empty before it is removed; the other removal methods
                // follow the same order.
                _context.Project.SetAttributeValue(_crm.DefaultGroupAttributeName, item, "");
                _context.Project.RemoveAttribute(_crm.DefaultGroupAttributeName, item);
            }
            return true;
        }

        /// <summary>
        /// Keeps only default-group attributes that appear in the mandatory list and whose names
        /// lack ".&lt;CRM name&gt;AuxiliaryInfo", so auxiliary-info attributes stay in the project.
        /// </summary>
        internal bool RemoveAttributesByCRMGroupName(List<string> mandatoryAttributes)
        {
            var attrToRemove = _context.Project.GetGroupAttributes(_crm.DefaultGroupAttributeName)
                .Where(attr => attr.IndexOf("." + Helper.CRMName + "AuxiliaryInfo") == -1)
                .Where(mandatoryAttributes.Contains);
            foreach (var attribute in attrToRemove)
            {
                _context.Project.SetAttributeValue(_crm.DefaultGroupAttributeName, attribute, "");
                _context.Project.RemoveAttribute(_crm.DefaultGroupAttributeName, attribute);
            }
            return true;
        }

        /// <summary>
        /// Same filter as RemoveAttributesByCRMGroupName, but applied to mapping targets and
        /// removed from each mapping's own target group rather than the default group.
        /// </summary>
        internal bool RemoveAttributesByMappingFields(List<string> mandatoryAttributes, CRMXml.BaseObject baseObject)
        {
            var repositoryToDX = baseObject.RepositoryToDX;
            var attrToRemovePerMapping = repositoryToDX
                .MappingObjects.Values
                .Where(objMapping => objMapping.TargetAttributeName.IndexOf("." + Helper.CRMName + "AuxiliaryInfo") == -1)
                .Where(objMapping => mandatoryAttributes.Contains(objMapping.TargetAttributeName));
            foreach (var objectMapping in attrToRemovePerMapping)
            {
                _context.Project.SetAttributeValue(objectMapping.TargetAttrGroup, objectMapping.TargetAttributeName, "");
                _context.Project.RemoveAttribute(objectMapping.TargetAttrGroup, objectMapping.TargetAttributeName);
            }
            return true;
        }

        internal bool RemoveBaseObjectTypeAttribute()
        {
            string baseObjectTypeAttributeName = CRMHelper.GetBaseObjectTypeAttributeName(Helper.CRMName);
            _context.Project.SetAttributeValue(_crm.DefaultGroupAttributeName, baseObjectTypeAttributeName, "");
            _context.Project.RemoveAttribute(_crm.DefaultGroupAttributeName, baseObjectTypeAttributeName);
            return true;
        }

        /// <summary>
        /// Only CRM names that begin with the prefix checked here, compared in lower case, lose the
        /// two fixed opportunity attributes; other names are left unchanged.
        /// </summary>
        private bool RemoveLanvoroAttributes()
        {
            if (Helper.CRMName.ToLower().StartsWith("salesforce"))
            {
                _context.Project.RemoveAttribute(_crm.DefaultGroupAttributeName, "Opportunity Id");
                _context.Project.RemoveAttribute(_crm.DefaultGroupAttributeName, "Opportunity Name");
            }

            return true;
        }
    }
}
