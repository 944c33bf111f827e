/*
 * Carries out the upload side of ECM synchronization. Handlers are resolved down a chain: login
 * handler from the connector, publish handler from the login handler, file-actions handler from
 * the publish handler, with an injected property taking precedence at each level.
 * ConnectorSynchronize checks files in through that chain; PrepareDataForUploadFilesGui builds the
 * upload dialog model from list metadata and check-in types; AddFilesToUploadFilesGui feeds the
 * dialog the visible files, preselected from a stored project attribute; OpenCloudAfterSynch opens
 * the folder of the uploaded file. Settings such as the upload library and interactive mode come
 * from a new ECMXml on each call.
 */
using ZenneLia.desktop.interfaces;
using QuaraVo.ui;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using JalreTix.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMSynchronizerLogic : ISynchronizerLogic
    {
        private readonly IECMConnector _connector;
        private readonly Context _context;
        private readonly string _systemName;
        private readonly DxToECM _dxToEcm;
        private IECMLoginHandler _loginHandler;

        /// <summary>
        /// Taken from the connector on first read and cached; a null result is not cached, so each
        /// later read asks the connector again.
        /// </summary>
        public IECMLoginHandler LoginHandler
        {
            get
            {
                if (_loginHandler == null)
                {
                    _loginHandler = _connector.LoginHandler;
                    return _loginHandler;
                }
                else
                    return _loginHandler;
            }
            set { _loginHandler = value; }
        }
        public IECMPublishHandler PublishHandler { get; set; }
        /// <summary>
        /// Returns the injected PublishHandler when set; otherwise asks the login handler, or
        /// returns null without touching errMsg or rc when there is no login handler.
        /// </summary>
        private IECMPublishHandler GetPublishHandler(ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (PublishHandler != null)
                return PublishHandler;
            if (LoginHandler == null)
                return null;
            return LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);
        }
        public IECMFileActionsHandler FileActionsHandler { get; set; }
        public ILogger DependencyLogger { get; set; }

        public ECMSynchronizerLogic(IECMConnector connector, Context context, string systemName, DxToECM dxToEcm)
        {
            _connector = connector;
            _context = context;
            _systemName = systemName;
            _dxToEcm = dxToEcm;
        }

        /// <summary>
        /// Returns false with only a debug log when a handler is missing. rc is tested after each
        /// lookup without being reset, so the caller must pass it in as Success; a handler that
        /// comes back with rc not Success also counts as failure.
        /// </summary>
        public bool ConnectorSynchronize(string rootUrl, string listName, ProgressObserver observer, SyncInfo synchInfo, ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow)
        {
            if (LoginHandler == null)
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("LoginHandler is null");
                return false;
            }
            IECMPublishHandler publishHandler = null;
            if (PublishHandler != null)
                publishHandler = PublishHandler;
            else
                publishHandler = LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);

            if (publishHandler == null || rc != Consts.ReturnCode.Success)
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("PublishHandler is null");
                return false;
            }
            IECMFileActionsHandler fileActionsHandler = null;
            if (FileActionsHandler != null)
                fileActionsHandler = FileActionsHandler;
            else
                fileActionsHandler = publishHandler.GetECMFileActionsHandler(ref errMsg, ref rc);
            
            if (fileActionsHandler == null || rc != Consts.ReturnCode.Success)
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("FileActionsHandler is null");
                return false;
            }

            // The result is CheckIn's return value; errMsg, rc and errorMessageToOutputWindow are
            // passed straight through for the handler to fill.
            var result = fileActionsHandler.CheckIn(rootUrl, listName, observer, synchInfo, ref errMsg, ref rc, ref errorMessageToOutputWindow);
            if (DependencyLogger != null)
            {
                if (result == false)
                    DependencyLogger.WriteDebug("CheckIn failed");
                else
                    DependencyLogger.WriteDebug("CheckIn successed");
            }
            return result;
        }

        /// <summary>
        /// Errors from resolving the publish handler go into local errMsg and rc and are dropped;
        /// the only outcomes are a debug log or an opened URL.
        /// </summary>
        public void OpenCloudAfterSynch()
        {
            var fileInfo = new Consts.ECMFileInfo();
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            var publishHandler = GetPublishHandler(ref errMsg, ref rc);

            if (publishHandler == null)
            {
                if (DependencyLogger != null)
                {
                    DependencyLogger.WriteDebug("PublishHandler is null");
                }
            }
            else
            {
                // fileInfo is filled from the status attribute information; its FilePath locates
                // the last uploaded file.
                publishHandler.ParseStatusAttributeInfo(ref fileInfo);
                if (!string.IsNullOrEmpty(fileInfo.FilePath))
                {
                    // Keeps the parent folder of the uploaded file. For example, "site/lib/a.dwg"
                    // becomes "site/lib". A path with no "/" is used as it is.
                    var slashIndex = fileInfo.FilePath.LastIndexOf("/");
                    var str = slashIndex >= 0 ? fileInfo.FilePath.Substring(0, slashIndex) : fileInfo.FilePath;
                    // The folder path is turned into a URL by the connector's ECM object, given
                    // the system XML path, with the last argument false.
                    str = _connector.ECM.MakeUrlNoDotsInLibraryName(_context.SystemXmlPath,str, false);

                    // With a logger injected the URL is only logged; without one it is opened with
                    // Process.Start.
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("going to open cloud " + str);
                    else
                        Process.Start(str);
                }
                else
                {
                    if (DependencyLogger != null)
                    {
                        DependencyLogger.WriteDebug("FilePath is empty");
                    }
                }
            }
        }

        /// <summary>
        /// Fails when no publish handler is available or either metadata call fails, and model is
        /// left untouched then. The list queried is UploadDocumentLibraryName from the system XML,
        /// or listName when that setting is exactly empty; for example, an empty setting with
        /// listName "Docs" queries "Docs".
        /// </summary>
        public bool PrepareDataForUploadFilesGui(string siteUrl, string listName, ref FilesUploadDialogModel model, ref string errMsg, ref Consts.ReturnCode rc)
        {
            var storages = new Dictionary<string, string>();
            var validStoragesForSpecificObject = new List<string>();
            Dictionary<string, ListColumnMetadata> listFieldsMetadata = null;

            var publishHandler = GetPublishHandler(ref errMsg, ref rc);

            if (publishHandler == null)
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("PublishHandler is null");
                return false;
            }

            var xmlHelper = new ECMXml(_context.SystemXmlPath);
            var catalogListName = xmlHelper.UploadDocumentLibraryName;
            if (catalogListName == "")
                catalogListName = listName;

            if (!publishHandler.GetListMetadata(siteUrl, catalogListName, ref errMsg, ref rc, ref listFieldsMetadata))
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("failed to get ListMetadata");
                return false;
            }

            var checkInTypes = new List<Consts.CheckInType>();
            if (!publishHandler.GetCheckInTypes(siteUrl, catalogListName, ref checkInTypes, ref errMsg, ref rc))
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("failed to get CheckInTypes");
                return false;
            }

            // Storages and ValidStoragesForSpecificObject go in as empty collections and the title
            // and price-book fields are blank; the storage column and auxiliary uploads follow the
            // publish handler's capabilities.
            model = new FilesUploadDialogModel
            {
                ConnectorType = Consts.ConnectorType.ECM,
                CloudSystemName = _systemName,
                BaseObjectName = "",
                ValidStoragesForSpecificObject = validStoragesForSpecificObject,
                Storages = storages,
                _context = _context,
                ListFieldsMetadata = listFieldsMetadata,
                EcmTitleFieldName = "",
                CloudGroupAttrName = publishHandler.ECMGroupAttributesName,
                CheckInTypes = checkInTypes,
                ShowStoragesColumn = publishHandler.IsECMHasStorage,
                CanUploadAuxiliaryFiles = publishHandler.IsECMSupportAuxiliaryFiles,
                AllowUserSelectMetadataSynchDirection = false,
                CurrentPriceBook  = "",
                AvailablePriceBooks = null,
                DefaultStorage = ""
            };
            return true;
        }

        /// <summary>
        /// Always returns true. The stored selection is a project attribute whose group and name
        /// are built from the system name in the XML; for example, system name "X" gives group
        /// ".XECM" and attribute ".XSelectedMandatoryFiles".
        /// </summary>
        public bool AddFilesToUploadFilesGui(AddFileDelegate addFileDelegate, AddConfigSetFileDelegate addConfigSetFileDelegate, bool toUploadConfigSetFile, AddAuxiliaryFiles addAuxiliaryFiles)
        {
            var selectedMandatoryFiles = new Dictionary<string, bool>();
            var xmlHelper = new ECMXml(_context.SystemXmlPath);
            var mandatoryFilesString = _context.Project.GetAttributeValue("."+xmlHelper.SystemName+"ECM", "." + xmlHelper.SystemName + "SelectedMandatoryFiles");
            
            if (!string.IsNullOrEmpty(mandatoryFilesString))
            {
                // The attribute holds XML with file elements carrying name and isSelected. Names
                // are lowercased for case-insensitive matching, only the exact text "true" marks a
                // file selected, and a repeated name makes Dictionary.Add throw.
                var doc = new XmlDocument();
                doc.LoadXml(mandatoryFilesString);
                var files = doc.DocumentElement.GetElementsByTagName("file");
                foreach(XmlNode file in files)
                {
                    selectedMandatoryFiles.Add(file.Attributes["name"].InnerText.ToLower(), file.Attributes["isSelected"].InnerText == "true");    
                }

            }
            // Hidden files are skipped. A file is checked by default and takes its stored choice
            // only when the template of its first option matches a stored name; config-set files
            // are offered only when toUploadConfigSetFile is true.
            foreach (DxToSystem.DXFile dxFile in _dxToEcm.DxFiles)
            {
                if (dxFile.Hidden)
                    continue;
                var isChecked = true;
                
                if (!string.IsNullOrEmpty(mandatoryFilesString) && selectedMandatoryFiles.Keys.Contains(dxFile.Options.First().Value.Template.ToLower()))
                {
                    isChecked = selectedMandatoryFiles[dxFile.Options.First().Value.Template.ToLower()];
                }
               
                if (dxFile.Mapping.Calc == Consts.Xml.Calc.ConfigSets)
                {
                    if (!toUploadConfigSetFile)
                    {
                        continue;
                    }
                }
                
                addFileDelegate(dxFile, isChecked);
            }

            // An extra DXFile is built from an inline definition whose mapping uses the ConfigSets
            // calc, wrapped in a "cs" element for Init, and passed to the config-set delegate with
            // the name "ConfigSets".
            if (toUploadConfigSetFile)
            {
                var csDefInXmlString = "<DxFile mode=\"\"><Option template=\"ConfigSets\" description=\"Cisco ConfigSets\" type=\"ConfigSets\" /><ObjectMapping SourceObjName=\"Project file\" SourceObjType=\"Project\" calc=\"ConfigSets\" action=\"Upload\" TargetObj=\"\" TargetField=\"\" /></DxFile>";
                var csDxFile = new DxToSystem.DXFile();
                var docCs = new XmlDocument();
                var nodeCs = docCs.CreateElement("cs");
                nodeCs.InnerXml = csDefInXmlString;
                csDxFile.Init(nodeCs);
                addConfigSetFileDelegate(csDxFile, Consts.Xml.Calc.ConfigSets.ToString());
            }

            // Auxiliary files are added last, after all regular files.
            addAuxiliaryFiles();

            return true;
        }

        /// <summary>
        /// Creates a new ECMXml from the system XML path on each read instead of caching the value.
        /// </summary>
        public bool InteractiveSynchronization
        {
            get
            {
                var xmlHelper = new ECMXml(_context.SystemXmlPath);
                return xmlHelper.InteractiveSynchronization;
            }
        }
    }
}
