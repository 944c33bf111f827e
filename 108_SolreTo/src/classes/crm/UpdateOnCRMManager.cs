/*
 * Sends project data to the CRM for one object instance whose id and name are fixed at
 * construction. Line items go through a report generated from the DX file: it is moved to an .xml
 * path, uploaded, and both temporary files are deleted in all cases. Field updates are collected
 * per target object with ProcessCRMFieldToUpdate and sent afterwards by UpdateCRMFieldsAsBulk,
 * which calls UpdateBulkFields once per target object. The helpers, logger and synchronizer are
 * properties so they can be replaced; the CRM and synchronizer helpers are created on first read
 * when none is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static RenveRix.common.xml.DxToSystem;
using RenveRix.common;
using RenveRix.common.interfaces;
using Consts = RenveRix.common.Consts;
using System.Diagnostics.CodeAnalysis;

namespace SolreTo.classes.crm
{
    public class UpdateOnCRMManager : interfaces.crm.IUpdateOnCRMManager
    {
        private ISynchronizerDependencyHelper _dependencySynchronizerHelper;
        private interfaces.crm.ICRMHelper _crmHelper;
        private RenveRix.common.interfaces.ICRM _crm;
        private RenveRix.common.Context _context;
        private string _objectInstanceId;
        private string _objectInstanceName;

        [ExcludeFromCodeCoverage]
        public RenveRix.common.interfaces.IHelper CommonHelper { get; set; }
        [ExcludeFromCodeCoverage]
        public JalreTix.interfaces.ILogger DependencyLogger { get; set; }

        [ExcludeFromCodeCoverage]
        private JalreTix.interfaces.ILogger Logger
        {
            get
            {
                return DependencyLogger ?? JalreTix.ElterixLogger.Instance.DefaultLogger;
            }
        }

        [ExcludeFromCodeCoverage]
        public Synchronizer DependencySynchronizer { get; set; }
        [ExcludeFromCodeCoverage]
        public ISynchronizerDependencyHelper DependencySynchronizerHelper
        {
            get
            {
                // Created on first read when none was set, and kept afterwards;
                // DependencyCRMHelper follows the same pattern.
                if (_dependencySynchronizerHelper == null)
                {
                    _dependencySynchronizerHelper = new SynchronizerDependencyHelper();
                }
                return _dependencySynchronizerHelper;
            }
            set
            {
                _dependencySynchronizerHelper = value;
            }
        }
        [ExcludeFromCodeCoverage]
        public SolreTo.interfaces.crm.ICRMHelper DependencyCRMHelper
        {
            get
            {
                if (_crmHelper == null)
                {
                    _crmHelper = new CRMHelper(_context);
                }
                return _crmHelper;
            }
            set
            {
                _crmHelper = value;
            }
        }

        [ExcludeFromCodeCoverage]
        public UpdateOnCRMManager(RenveRix.common.interfaces.ICRM crm, Context context, string objectInstanceId,
            string objectInstanceName, Synchronizer synchronizer)
        {
            _crm = crm;
            _context = context;
            _objectInstanceId = objectInstanceId;
            _objectInstanceName = objectInstanceName;
            DependencySynchronizer = synchronizer;
            // Defaults to the shared Helper instance; replace it through the property before
            // calling the upload methods.
            CommonHelper = Helper.Instance;
        }

        [ExcludeFromCodeCoverage]
        protected virtual string ChangeGeneratedReportToXml(string outputReportPath)
        {
            // Every occurrence of the extension text in the path becomes ".xml", for example
            // "out.xlsx" with extension ".xlsx" becomes "out.xml"; the file is then moved there
            // and the new path is returned.
            string tempOutputReport = outputReportPath;
            string extension = CommonHelper.GetFileExtension(outputReportPath);
            tempOutputReport = tempOutputReport.Replace(extension, ".xml");
            CommonHelper.MoveFile(outputReportPath, tempOutputReport);
            return tempOutputReport;
        }

        public bool UploadLineItems(DXFile dxFile, ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow)
        {
            // Declared outside the try so the finally block can delete whichever temporary files
            // were produced.
            string outputReportPath = "", outputReportPathXml = "";
            try
            {
                // Only the first option key is used; Options must not be empty, because First
                // throws on an empty collection.
                string selectedFile = dxFile.Options.Keys.First();
                Logger.WriteInfo("Calc is  - " + dxFile.Mapping.Calc.ToString() + "\nSelectedFile - " + selectedFile);

                bool isMSExcelInstalled = CommonHelper.MSExcelInstalled;
                // Excel being installed is checked first, so no report is generated without it.
                if (isMSExcelInstalled && DependencySynchronizer.FilesUploaderHelper.GenerateReport(dxFile, Consts.Report.Suffix.XmlReport,
                    selectedFile, ref outputReportPath, ref errMsg, ref rc))
                {
                    Logger.WriteInfo("Report " + outputReportPath + " generated successfully");
                    outputReportPathXml = ChangeGeneratedReportToXml(outputReportPath);
                    // Cleared so that only messages from the following CRM calls remain in errMsg.
                    errMsg = "";
                    Logger.WriteInfo("Update object " + dxFile.Mapping.TargetObjectName + " with xml " + outputReportPathXml);
                    // The connector sets errMsg and rc when the target object type is missing, and
                    // the method returns false with them.
                    bool isObjectExist = _crm.IsObjectTypeExist(dxFile.Mapping.TargetObjectName, ref errMsg, ref rc);
                    if (!isObjectExist)
                    {
                        return false;
                    }

                    if (!_crm.UploadLineItems(DependencyCRMHelper.BaseObject.Name, _objectInstanceId, _objectInstanceName, dxFile.Mapping.TargetObjectName, DependencySynchronizer.SyncInfo.NativeLineItemsPriceBook, outputReportPathXml, ref errMsg, ref rc, ref errorMessageToOutputWindow))
                    {
                        Logger.WriteError("Update object failed. Error message:" + errMsg);
                        return false;
                    }

                    return true;
                }

                // When Excel is present, rc keeps the code set by GenerateReport; only a missing
                // Excel sets ErrorNoMSExcel here.
                if (!isMSExcelInstalled)
                {
                    rc = Consts.ReturnCode.ErrorNoMSExcel;
                }

                // Builds the message shown to the user from the selected file and rc.
                DependencySynchronizer.GenerateUploadResultMessageBase(selectedFile, rc, ref errMsg);
                return false;
            }
            finally
            {
                // The original report usually no longer exists after the move, but it is still
                // present when the move was never reached.
                if (CommonHelper.IsFileExist(outputReportPath))
                {
                    CommonHelper.DeleteFile(outputReportPath, true);
                }

                if (CommonHelper.IsFileExist(outputReportPathXml))
                {
                    CommonHelper.DeleteFile(outputReportPathXml, true);
                }
            }
        }

        /// <summary>
        /// Adds one entry per call, grouped by target object name, and creates the dictionary when
        /// null; calling it twice for the same field adds two entries. For example two mappings
        /// targeting "Lines" produce the key "Lines" with a list of two.
        /// </summary>
        public bool ProcessCRMFieldToUpdate(DXFile dxFile, ref Dictionary<string, List<Consts.SynchFieldInfo>> fieldsToUpdate)
        {
            if (fieldsToUpdate == null)
            {
                fieldsToUpdate = new Dictionary<string, List<Consts.SynchFieldInfo>>();
            }
            Consts.SynchFieldInfo synchFieldInfo = new Consts.SynchFieldInfo();
            synchFieldInfo.ProjectAttributeSource = dxFile.Mapping.SourceObjectName;
            synchFieldInfo.ExtraInfo = dxFile.Mapping.Extra;
            synchFieldInfo.TargetFieldName = dxFile.Mapping.TargetField;
            synchFieldInfo.TargetObject = dxFile.Mapping.TargetObjectName;
            if (!fieldsToUpdate.ContainsKey(synchFieldInfo.TargetObject))
            {
                fieldsToUpdate.Add(synchFieldInfo.TargetObject, new List<Consts.SynchFieldInfo>());
            }
            fieldsToUpdate[synchFieldInfo.TargetObject].Add(synchFieldInfo);
            return true;
        }

        /// <summary>
        /// The object name is the base object's name, plus "." and the key when the key is
        /// non-empty, for example "Quote" and "Lines" give "Quote.Lines". The loop stops at the
        /// first failure, so groups processed earlier stay updated; an empty dictionary returns
        /// true without calls.
        /// </summary>
        public bool UpdateCRMFieldsAsBulk(Dictionary<string, List<Consts.SynchFieldInfo>> fieldsToUpdate, ref string errMsg, ref Consts.ReturnCode rc)
        {
            foreach (string targetObjectName in fieldsToUpdate.Keys)
            {
                string objectName = DependencyCRMHelper.BaseObject.Name;
                if (!string.IsNullOrEmpty(targetObjectName))
                {
                    objectName = objectName + "." + targetObjectName;
                }

                if (!UpdateBulkFields(objectName, _objectInstanceId, _objectInstanceName, fieldsToUpdate[targetObjectName], ref errMsg, ref rc))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a map from target field name to value and sends it in one connector call; two
        /// fields with the same target name make Dictionary.Add throw.
        /// </summary>
        public virtual bool UpdateBulkFields(string targetObjectName, string objectInstanceId, string objectInstanceName,
    IEnumerable<Consts.SynchFieldInfo> fields, ref string errMessage, ref Consts.ReturnCode rc)
        {
            List<string> calculatedAttributes = _context.Project.GetCalculatedAttributes();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (Consts.SynchFieldInfo fieldInfo in fields)
            {
                string projectAttributeValue = "";
                // "Static" means the value is the literal stored in ExtraInfo; otherwise the
                // source names a project attribute, read as calculated when it appears in the
                // calculated list, with an empty group name in both cases.
                if (fieldInfo.ProjectAttributeSource != "Static")
                {
                    if (calculatedAttributes.Contains(fieldInfo.ProjectAttributeSource))
                    {
                        projectAttributeValue = _context.Project.GetCalculatedAttribute("", fieldInfo.ProjectAttributeSource, true);
                    }
                    else
                    {
                        projectAttributeValue = _context.Project.GetAttributeValue("", fieldInfo.ProjectAttributeSource);
                    }
                }
                else
                {
                    projectAttributeValue = fieldInfo.ExtraInfo;
                }
                // The connector may rewrite the value through the ref argument to match the CRM
                // field type before it is stored in the map.
                _crm.ConvertToFieldType(targetObjectName, objectInstanceId, fieldInfo.TargetFieldName, ref projectAttributeValue);
                dictionary.Add(fieldInfo.TargetFieldName, projectAttributeValue);
            }
            return _crm.UpdateBulkFields(targetObjectName, objectInstanceId, objectInstanceName, dictionary, ref errMessage, ref rc);
        }
    }
}
