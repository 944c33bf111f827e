/*
 * Builds a Synchronizer configured with this class's callbacks and passes each Synchronize call to
 * it. The Synchronizer then calls back into the handler to check login and linkage, pull record
 * fields into the project, push attributes and line items, and upload files. The linked record is
 * found through Helper.BaseObject together with the record id held in a project attribute. A
 * Synchronizer set in DependencySynchronizer is used in place of the built one and is never
 * replaced. Each Synchronize overload rebuilds the built Synchronizer first, so every run works on
 * a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;
using SolreTo.interfaces.crm;
using Consts = RenveRix.common.Consts;
using Validate = RenveRix.common.xml.Validate;

namespace SolreTo.classes.crm
{
    /// <summary>
    /// Synchronises a linked project with its CRM record: pulls the record's fields into the
    /// project attributes, pushes the mapped attributes, line items and files to the record, all
    /// through the project Synchronizer.
    /// </summary>
    public class CRMSynchHandler : ICRMSynchHandler
    {
        private readonly Context _context;
        private readonly RenveRix.common.interfaces.ICRM _crm;
        private readonly ICRMHandlersFactory _handlersFactory;
        private Synchronizer _synchronizer;

        public ICRMHelper Helper;

        /// <summary>
        /// When this is set, InitSynchronizer does nothing and every call goes to this instance
        /// instead of one built from the system XML.
        /// </summary>
        public Synchronizer DependencySynchronizer { get; set; }

        private JalreTix.interfaces.ILogger Logger
        {
            get { return JalreTix.ElterixLogger.Instance.DefaultLogger; }
        }

        public CRMSynchHandler(Context ctx, RenveRix.common.interfaces.ICRM crm, ICRMHandlersFactory handlersFactory)
        {
            _context = ctx;
            _crm = crm;
            _handlersFactory = handlersFactory;
            Helper = new CRMHelper(_context);
        }

        /// <summary>
        /// Null until InitSynchronizer has run, unless a DependencySynchronizer is set.
        /// </summary>
        internal Synchronizer Synchronizer
        {
            get { return DependencySynchronizer ?? _synchronizer; }
        }

        internal void InitSynchronizer()
        {
            if (DependencySynchronizer != null) return;

            // The system XML supplies the maximum upload file size passed below.
            CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
            CRMXml.BaseObject baseObject = Helper.BaseObject;
            // The hidden-file count falls back to 0 when the project is not linked. The inline
            // hooks always allow the upload before and after each file, return false when a file
            // fails, and always succeed after all files.
            _synchronizer = new Synchronizer(
                _context,
                Consts.ConnectorType.CRM,
                Helper.CRMName,
                baseObject == null ? 0 : baseObject.DxToRepository.NumHiddenDxFile,
                crmXml.MaxUploadFileSize,
                _context.TempPath,
                _crm.DefaultStorage,
                new SynchronizerDependencyHelper(),
                new Synchronizer.PrepareDefaultSynchInfoDelegate(this.PrepareDefaultSynchInfo),
                new Synchronizer.PreSynchronizationDelegate(this.PreSynchronization),
                new Synchronizer.GenerateUploadResultMessageDelegate(this.GenerateUploadResultMessage),
                new Synchronizer.ValidateProjectDelegate(this.ValidateProject),
                new Synchronizer.SynchFromSystemToClientDelegate(this.SynchFromSystemToClient),
                new Synchronizer.SynchAttributesFromClientToSystemDelegate(this.SynchAttributesFromClientToSystem),
                new Synchronizer.BeforeUploadAllFilesToCloudSystemDelegate(this.BeforeUploadAllFilesToCloudSystem),
                new SynchronizerBase.UploadFileToSystemDelegate(this.UploadFileToSystem),
                new SynchronizerBase.GenerateConfigSetsFileDelegate(this.GenerateConfigSetsFile),
                new SynchronizerBase.BeforeUploadFileToSystemDelegate((DXFile f, string p, ref Consts.ReturnCode r, ref string m) => true),
                new SynchronizerBase.AfterUploadFileToSystemDelegate((DXFile f, string p, ref Consts.ReturnCode r, ref string m) => true),
                new SynchronizerBase.OnUploadFileToSystemFailedDelegate((DXFile f, string p, ref Consts.ReturnCode r, ref string m) => false),
                new Synchronizer.AfterUploadAllFilesToCloudSystemDelegate((ref string m, ref Consts.ReturnCode r) => true),
                new Synchronizer.GetSystemURLAfterSynchDelegate(this.GetSystemURLAfterSynch),
                null,
                null);
        }

        public bool Synchronize(string rootUrl, string listName, SyncProgressObserver observer, SyncInfo syncInfo,
            ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow)
        {
            InitSynchronizer();
            // Without a SyncInfo the run is complete in both directions and includes line items.
            Consts.MetadataSynchDirection direction = syncInfo == null ? Consts.MetadataSynchDirection.Complete : syncInfo.MetadataSyncDirection;
            bool lineItems = syncInfo == null || syncInfo.SynchronizeLineItems;
            return Synchronizer.Synchronize(rootUrl, listName, observer, syncInfo, lineItems, null, direction,
                ref errMsg, ref rc, ref errorMessageToOutputWindow);
        }

        public bool Synchronize(string rootUrl, string listName, List<FileInfo> auxiliaryFiles, bool synchronizeLineItems,
            Consts.MetadataSynchDirection direction, ref string errMsg, ref Consts.ReturnCode rc)
        {
            InitSynchronizer();
            // Unlike the first overload, this one passes auxiliary files and takes the direction
            // and the line-item choice from its arguments.
            return Synchronizer.Synchronize(rootUrl, listName, auxiliaryFiles, synchronizeLineItems, direction, ref errMsg, ref rc);
        }

        public bool GetSystemURLAfterSynch(ref string url, ref string errMsg, ref Consts.ReturnCode rc)
        {
            CRMXml.BaseObject baseObject = Helper.BaseObject;
            // Without a linked object there is no record to build a URL for, so the call fails
            // with ErrorProjectNotLinked.
            if (baseObject == null)
            {
                rc = Consts.ReturnCode.ErrorProjectNotLinked;
                errMsg = "Project is not linked";
                return false;
            }
            return _crm.GenerateObjectURL(ObjectInstanceId, baseObject.Name, ref url, ref errMsg, ref rc);
        }

        public void CancelSynch()
        {
            // The Synchronizer is null when no DependencySynchronizer was set and no
            // synchronization has started, and then there is nothing to cancel.
            if (Synchronizer != null)
                Synchronizer.CancelSync();
        }

        /// <summary>
        /// The id of the linked record, kept in the project attribute mapped as the object id
        /// </summary>
        internal string ObjectInstanceId
        {
            get
            {
                RepositoryToDX.ObjectMapping objectId = Helper.BaseObject.RepositoryToDX.ObjectId;
                // Empty when the base object has no object-id mapping.
                return objectId == null ? "" : _context.Project.GetAttributeValue(objectId.TargetAttrGroup, objectId.TargetAttributeName);
            }
        }

        internal string ObjectInstanceName
        {
            get
            {
                string attr = Helper.BaseObject.RepositoryToDX.ObjectNameProjectAttribute;
                // The name attribute is read from the empty group; the result is empty when no
                // such attribute is mapped.
                return string.IsNullOrEmpty(attr) ? "" : _context.Project.GetAttributeValue("", attr);
            }
        }

        /// <summary>
        /// Every visible file of the linked object is selected; fields and line items are
        /// synchronised with the metadata, not uploaded.
        /// </summary>
        internal bool PrepareDefaultSynchInfo(ref SyncInfo syncInfo)
        {
            // Replaces whatever SyncInfo was passed in. Hidden files and files whose action is not
            // UploadFile are skipped. The value stored for each file is "Project File" for
            // project-file mappings and otherwise the template of the file's first option.
            syncInfo = new SyncInfo();
            syncInfo.FilesToUpload = new Dictionary<object, string>();
            foreach (DXFile dxFile in Helper.BaseObject.DxToRepository.DxFiles)
            {
                if (dxFile.Hidden || dxFile.Mapping.Action != Consts.Xml.Action.UploadFile) continue;
                syncInfo.FilesToUpload.Add(dxFile, dxFile.Mapping.Calc == Consts.Xml.Calc.ProjectFile ? "Project File" : dxFile.GetOption(0).Template);
            }
            syncInfo.NumSelectedFiles = syncInfo.FilesToUpload.Count;
            syncInfo.NumAuxiliaryFiles = 0;
            return true;
        }

        /// <summary>
        /// The connector must be logged in and the linked record must still exist.
        /// </summary>
        internal bool PreSynchronization(string rootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc)
        {
            // Login is checked before linkage, so a project that is neither logged in nor linked
            // reports the login error. The defaults fill errMsg and rc only where IsLogin left
            // them empty or set to Success.
            if (!_crm.IsLogin(_context, ref errMsg, ref rc))
            {
                if (string.IsNullOrEmpty(errMsg)) errMsg = _crm.LoginFailedMessage;
                if (rc == Consts.ReturnCode.Success) rc = Consts.ReturnCode.ErrorLoginRequired;
                return false;
            }
            CRMXml.BaseObject baseObject = Helper.BaseObject;
            if (baseObject == null)
            {
                rc = Consts.ReturnCode.ErrorProjectNotLinked;
                errMsg = "Project is not linked to " + Helper.CRMName;
                return false;
            }
            if (!_crm.IsObjectInstanceExist(ObjectInstanceId, baseObject.Name, ref rc, ref errMsg))
            {
                // Falls back to a message naming the object label, the project's record name and
                // the CRM.
                if (string.IsNullOrEmpty(errMsg))
                    errMsg = string.Format("{0} '{1}' does not exist in {2}.", baseObject.Label, ObjectInstanceName, Helper.CRMName);
                return false;
            }
            return true;
        }

        internal bool GenerateUploadResultMessage(string filePath, Consts.ReturnCode rc, ref string errMsg)
        {
            // Returns true only when errMsg already holds text; the text itself is left as given.
            return !string.IsNullOrEmpty(errMsg);
        }

        internal bool ValidateProject(string filePath, ref Consts.ReturnCode rc, ref string errMsg)
        {
            Validate validate = Helper.Validate;
            // With no validation rules configured, the project always passes.
            if (validate != null && !_context.Project.ValidateProject(validate, ref errMsg))
            {
                rc = Consts.ReturnCode.ErrorProjectValidation;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the record's mapped fields and writes them into the project attributes.
        /// </summary>
        internal bool SynchFromSystemToClient(ref string errMessage, ref Consts.ReturnCode rc)
        {
            CRMXml.BaseObject baseObject = Helper.BaseObject;
            // Values are keyed by mapping index, and mappings with no returned value leave their
            // attribute unchanged. For example, if only index 2 comes back, only mapping 2's
            // attribute is written.
            Dictionary<int, string> values = new Dictionary<int, string>();
            string question = "";
            if (!_crm.SelectFromCRM(_context, baseObject.RepositoryToDX.RequestString.SourceSQL, ObjectInstanceId, baseObject.Name,
                ref values, ref rc, ref errMessage, ref question))
                return false;
            foreach (KeyValuePair<int, RepositoryToDX.ObjectMapping> mapping in baseObject.RepositoryToDX.MappingObjects)
            {
                if (values.ContainsKey(mapping.Key))
                    _context.Project.SetAttributeValue(mapping.Value.TargetAttrGroup, mapping.Value.TargetAttributeName, values[mapping.Key]);
            }
            // Set only after every returned value has been written into the project.
            Synchronizer.NotifyProgressThatMetadataSynchronized = true;
            return true;
        }

        /// <summary>
        /// Writes the mapped project attributes into the record's fields, then the line items when
        /// they are to be synchronised.
        /// </summary>
        internal bool SynchAttributesFromClientToSystem(ref string errMessage, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow)
        {
            UpdateOnCRMManager manager = new UpdateOnCRMManager(_crm, _context, ObjectInstanceId, ObjectInstanceName, Synchronizer);
            // Stays null unless some file has the UpdateField action; then all collected fields
            // are written in one bulk update, before any line item.
            Dictionary<string, List<Consts.SynchFieldInfo>> fields = null;
            List<DXFile> lineItems = new List<DXFile>();
            foreach (DXFile dxFile in Helper.BaseObject.DxToRepository.DxFiles)
            {
                if (dxFile.Mapping.Action == Consts.Xml.Action.UpdateField)
                    manager.ProcessCRMFieldToUpdate(dxFile, ref fields);
                else if (dxFile.Mapping.Action == Consts.Xml.Action.UpdateObject)
                    lineItems.Add(dxFile);
            }
            if (fields != null && !manager.UpdateCRMFieldsAsBulk(fields, ref errMessage, ref rc))
                return false;
            // Line items are uploaded only when the current SyncInfo asks for them, one file at a
            // time, and the first failure stops the rest.
            if (Synchronizer.SyncInfo.SynchronizeLineItems)
            {
                foreach (DXFile dxFile in lineItems)
                {
                    if (!manager.UploadLineItems(dxFile, ref errMessage, ref rc, ref errorMessageToOutputWindow))
                        return false;
                }
            }
            return true;
        }

        internal bool BeforeUploadAllFilesToCloudSystem(ref string errMsg, ref Consts.ReturnCode rc)
        {
            // Nothing needs preparing before the uploads, so this always allows them.
            return true;
        }

        /// <summary>
        /// Attaches one file to the linked record, in the storage its mapping names (the
        /// connector's default storage otherwise).
        /// </summary>
        internal bool UploadFileToSystem(DXFile dxFile, string filePath, Dictionary<string, ProjectAttrToListColumnPair> metaData,
            ref Consts.ReturnCode rc, ref string errMsg, Consts.UploadFilesMode uploadFilesMode = Consts.UploadFilesMode.OneAfterTheOther)
        {
            // A null dxFile, or one whose mapping names no storage, uses the connector's default
            // storage; a null dxFile also gets an empty target object name.
            string storage = dxFile == null || string.IsNullOrEmpty(dxFile.Mapping.Storage) ? _crm.DefaultStorage : dxFile.Mapping.Storage;
            string targetObject = dxFile == null ? "" : dxFile.Mapping.TargetObjectName;
            bool ok = _crm.UploadFile(filePath, _context, Helper.BaseObject.Name, targetObject, storage, true, "", ref rc, ref errMsg);
            // Only a successful attachment is logged; on failure rc and errMsg stay as UploadFile
            // set them.
            if (ok)
                Logger.WriteInfo("Attached " + filePath + " to " + Helper.BaseObject.Name + " " + ObjectInstanceId);
            return ok;
        }

        internal bool GenerateConfigSetsFile(DXFile dxFile, out string filePath, ref Consts.ReturnCode rc, ref string errMsg)
        {
            // The project generates the report as HTML; on failure only rc is set, to
            // ErrorGenerateReport.
            if (!_context.Project.GenerateCiscoConfigSetsFileAsHtml(out filePath))
            {
                rc = Consts.ReturnCode.ErrorGenerateReport;
                return false;
            }
            return true;
        }
    }
}
