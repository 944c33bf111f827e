/*
 * Links a project to a CRM record. Link refuses an already linked project and checks that the
 * object type and instance exist in the CRM. It then reads the mapped values with the type's
 * source SQL, optionally asks the user to confirm, writes the values into project attributes and
 * saves the project. Helper supplies base object definitions and the linked-state check, and is
 * built from the context unless one is injected. IsLinked both blocks linking and gates
 * GetCRMSynchHandler, which caches one factory-made sync handler while the project is linked.
 */
using System.Collections.Generic;

using SolreTo.interfaces.crm;
using RenveRix.common;


namespace SolreTo.classes.crm
{
    public class CRMLinkHandler : interfaces.crm.ICRMLinkHandler
    {
        private readonly Context _context;
        /// <summary>
        /// Cached across calls to GetCRMSynchHandler; reset to null whenever the project is found
        /// not linked, so a later link gets a fresh handler from the factory.
        /// </summary>
        private ICRMSynchHandler _synchHandler;
        private readonly interfaces.crm.ICRMHandlersFactory _handlersFactory;
        
        public interfaces.crm.ICRMHelper Helper;
        
        private readonly RenveRix.common.interfaces.ICRM _crm;

        public JalreTix.interfaces.ILogger DependencyLogger { get; set; }

        /// <summary>
        /// Reads DependencyLogger on every access, so assigning it after construction redirects all
        /// later messages.
        /// </summary>
        private JalreTix.interfaces.ILogger Logger {
            get
            {
                if (DependencyLogger != null)
                {
                    return DependencyLogger;
                }

                return JalreTix.ElterixLogger.Instance.DefaultLogger;
            }
        }

        public CRMLinkHandler(Context ctx, 
            RenveRix.common.interfaces.ICRM crm, 
            interfaces.crm.ICRMHandlersFactory handlersFactory,
            ICRMHelper dependencyHelper = null)
        {
            _crm = crm;
            _context = ctx;

            _handlersFactory = handlersFactory;
            if (dependencyHelper == null)
            {
                Helper = new CRMHelper(_context);
            }
            else
            {
                Helper = dependencyHelper;
            }
        }
        
        /// <summary>
        /// Returns false on every failure path. Project attributes are touched only after the
        /// existence checks, the CRM select and the confirmation all pass. On the null-project path
        /// rc is left as the caller passed it.
        /// </summary>
        public bool Link(string objectTypeName, string objectInstanceId,LinkConfirmationDelegate confirmationDelegate, ref string errorMessage, ref Consts.ReturnCode rc)
        {
            if (_context.Project == null)
            {
                Logger.WriteError("Project is null");
                errorMessage = "Context.Project is null";
                return false;
            }
            
            // A project that is already linked is refused; IsLinked fills errorMessage and sets rc
            // to ErrorProjectAlreadyLinked, so the caller sees why.
            if (IsLinked(ref errorMessage, ref rc))
                return false;
            
            // 1. Check integrity of the input
            if (!_crm.IsObjectTypeExist(objectTypeName, ref errorMessage, ref rc))
            {
                Logger.WriteError($"Failed : cannot find objectTypeName '{objectTypeName}'");
                return false;
            }

            if (!_crm.IsObjectInstanceExist(objectInstanceId, objectTypeName, ref rc, ref errorMessage))
            {
                Logger.WriteError($"Failed : cannot find objectInstanceId '{objectInstanceId}' of type '{objectTypeName}'");
                return false;
            }

            // 2. Get base data information from xml file
            var bo = Helper.GetBaseObject(objectTypeName);
            if (bo == null)
            {
                errorMessage = $"ObjectType '{objectTypeName}' is not defined in the xml file.";
                Logger.WriteError($"Failed : objectType '{objectTypeName}' is not defined in the xml file.");
                return false;
            }
            
            //get SQL for validation question and for CRM query
            string sqlForObjectTypeName = bo.RepositoryToDX.RequestString.SourceSQL;

            //get the attributes values from CRM
            Dictionary<int, string> retValues = new Dictionary<int, string>();
            
            var validationQuestion = Helper.GetValidationQuestion(bo);
            // validationQuestion is passed by ref, so whatever SelectFromCRM leaves in it is what
            // the confirmation delegate shows. retValues comes back keyed by mapping index.
            if (! _crm.SelectFromCRM(_context, sqlForObjectTypeName, objectInstanceId, objectTypeName, ref retValues, ref rc, ref errorMessage, ref validationQuestion))
            {
                Logger.WriteError($"Failed to select the fields: {sqlForObjectTypeName} from CRM");
                return false;
            }

            if (confirmationDelegate != null)
            {
                Logger.WriteDebug("ConfirmationDialog is not null");
                var crmxml = new RenveRix.common.xml.CRMXml(_context.SystemXmlPath);
                // The delegate receives the question and the CRM name, and its result is compared
                // as a string. "Cancel" and "No" both stop the link with rc set to Cancel, while
                // any other text is treated as Yes.
                var result = confirmationDelegate.DynamicInvoke(new object[] { validationQuestion, crmxml.CRMName });
                if (result.ToString() == "Cancel")
                {
                    rc = Consts.ReturnCode.Cancel;
                    Logger.WriteInfo("Link ConfirmationDialog - user click on Cancel");
                    return false;
                }

                if (result.ToString() == "No")
                {
                    rc = Consts.ReturnCode.Cancel;
                    Logger.WriteInfo("Link ConfirmationDialog - user click on No");
                    return false;
                }
               Logger.WriteInfo("Link ConfirmationDialog - user click on Yes");
            }
            else
            {
                Logger.WriteDebug("ConfirmationDialog is null");
            }
    
            //once we would return false, nothing would be updated in Project
            //once validation passed, update project atts
            var defGrp = _crm.DefaultGroupAttributeName;
            // Records which object type the project is linked to, under the default group and an
            // attribute name derived from the helper's CRM name.
            var attrName = CRMHelper.GetBaseObjectTypeAttributeName(Helper.CRMName);
            _context.Project.SetAttributeValue(defGrp, attrName, objectTypeName);
            
            // Every mapping index produces a write. For keys 1 and 2 with retValues {1:"Acme"},
            // attribute 1 gets "Acme" and attribute 2 is set to an empty string.
            foreach (var Ix in bo.RepositoryToDX.MappingObjects.Keys)
            {
                var value = "";
                if (retValues.ContainsKey(Ix))
                {
                    value = retValues[Ix];
                }

                var objMap = bo.RepositoryToDX.MappingObjects[Ix];
                _context.Project.SetAttributeValue(objMap.TargetAttrGroup, objMap.TargetAttributeName, value);
            }
            
            // The attributes set above stay on the in-memory project when saving fails; only the
            // return value reports it.
            if (_context.Project.SaveProject() != Consts.SaveProjectResult.OK)
            {
                Logger.WriteError("Failed to save project");
                return false;
            }

            return true;
        }
        
        public ICRMSynchHandler GetCRMSynchHandler(ref string errMsg, ref Consts.ReturnCode rc)
        {
            // Outputs start as success. When the project is linked, the handler is returned with
            // errMsg and rc as IsLinked set them, so callers should test the returned handler
            // rather than rc.
            errMsg = ""; rc = Consts.ReturnCode.Success;
            if (!IsLinked(ref errMsg, ref rc))
            {
                _synchHandler = null;
                return null;
            }

            if (_synchHandler == null)
            {
                _synchHandler = _handlersFactory.CreateSynchHandler();
            }

            return _synchHandler;
        }

        /// <summary>
        /// A true result fills errMsg and sets rc to ErrorProjectAlreadyLinked. A false result
        /// leaves both outputs unchanged.
        /// </summary>
        public bool IsLinked(ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (Helper.IsLinked(_crm))
            {
                errMsg = "Project was previously linked. Detach the project and then try again.";
                rc = Consts.ReturnCode.ErrorProjectAlreadyLinked;
                return true;
            }

            return false;
        }
    }
}
