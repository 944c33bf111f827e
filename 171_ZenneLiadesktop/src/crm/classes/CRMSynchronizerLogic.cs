/*
 * Drives CRM synchronization and the upload-files dialog for one base object. GetHandler is the
 * shared entry point: it ensures a logged-in ICRMLoginHandler, logging in through the login action
 * if needed, then derives the link, synch or utils handler from it. Each of these handlers can be
 * replaced by an injected dependency. Synchronizing, opening the CRM after synch and preparing the
 * upload dialog model all go through it, and they stop with false or an error message when it
 * returns null. The upload list is filled by caller-supplied delegates from the base object's
 * mapped files, an optional config-set file and auxiliary files.
 */
using ZenneLia.desktop.classes;
using ZenneLia.desktop.interfaces;
using QuaraVo.ui;
using SolreTo.interfaces.crm;
using RenveRix.common;
using RenveRix.common.xml;
using System.Collections.Generic;

namespace ZenneLia.desktop.crm.classes
{
    class CRMSynchronizerLogic : ISynchronizerLogic
    {
		#region properties
		private ICRMConnector _connector;
        private Context _context;
        private string _systemName;
        private CRMXml.BaseObject _baseObject;
        private ICRMLoginAction _loginAction;
        private string _groupAttributeName;
        private ICommonGui _commonGui;

        public CRMSynchronizerLogic(ICRMConnector connector, Context context, string systemName, CRMXml.BaseObject baseObject,
            ICRMLoginAction loginAction, string groupAttributeName, ICommonGui commonGui)
        {
            _connector = connector;
            _context = context;
            _systemName = systemName;
            _baseObject = baseObject;
            _loginAction = loginAction;
            _groupAttributeName = groupAttributeName;
            _commonGui = commonGui;
        }

        /// <summary>
        /// Injected handlers take precedence over the ones GetHandler would otherwise obtain from
        /// the login handler.
        /// </summary>
        public ICRMLoginHandler LoginHandlerDependency { get; set; }
        private ICRMLinkHandler LinkHandlerDependency { get; set; }
        public ICRMSynchHandler SynchHandlerDependency { get; set; }
        public ICRMUtilsHandler UtilsHandlerDependency { get; set; }

		#endregion
		public bool ConnectorSynchronize(string rootUrl, string listName, ProgressObserver observer,
            SyncInfo synchInfo, ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow)
        {
            ICRMSynchHandler synchHandler = null;
           
            // A failure to log in or to obtain the link or synch handler returns null, with errMsg
            // and rc as left by the handler calls.
            object handler = GetHandler("ICRMSynchHandler", ref errMsg, ref rc);
            if (handler == null)
                return false;
            synchHandler = handler as ICRMSynchHandler;

            return synchHandler.Synchronize(rootUrl, "", observer, synchInfo, ref errMsg, ref rc,
                ref errorMessageToOutputWindow);
        }

        /// <summary>
        /// Takes the handler interface name as a string: "ICRMLoginHandler", "ICRMLinkHandler",
        /// "ICRMSynchHandler" or "ICRMUtilsHandler". Any other string still performs the login
        /// check and then returns null. A synch handler is reached through login, then link, then
        /// synch, while a utils handler comes straight from the login handler.
        /// </summary>
        private object GetHandler(string handlerType, ref string errMsg, ref Consts.ReturnCode rc)
        {
            object handler = null;

            ICRMLoginHandler loginHandler = null;
            if (LoginHandlerDependency != null)
                loginHandler = LoginHandlerDependency;
            else
                loginHandler = _loginAction.LoginHandler;
            // A missing handler, or one that reports no login, triggers _loginAction.Login(); if
            // that fails, null is returned before any handler is built.
            if (loginHandler == null || !loginHandler.IsLogin(ref errMsg, ref rc))
            {
                if (!_loginAction.Login())
                    return null;
                handler = _loginAction.LoginHandler;
                // The login action's handler is taken only when none was found before; an existing
                // handler that reported no login is kept for the calls below.
                if (loginHandler == null)
                    loginHandler = _loginAction.LoginHandler;
            }
            if (handlerType == "ICRMLoginHandler")
            {
                handler = loginHandler;
                return handler;
            }

            ICRMLinkHandler linkHandler = null;
            // The link handler is needed both when asked for directly and as the step from which
            // the synch handler is obtained.
            if (handlerType == "ICRMLinkHandler"
                || handlerType == "ICRMSynchHandler")
            {
                if (LinkHandlerDependency != null)
                    linkHandler = LinkHandlerDependency;
                else
                    linkHandler = loginHandler.GetCRMLinkHandler(ref errMsg, ref rc);
                // A null link handler ends the lookup for both link and synch requests.
                if (linkHandler == null)
                    return null;
                if (handlerType == "ICRMLinkHandler")
                {
                    handler = linkHandler;
                    return handler;
                }
            }

            if (handlerType == "ICRMSynchHandler")
            {
                ICRMSynchHandler synchHandler = null;
                if (SynchHandlerDependency != null)
                    synchHandler = SynchHandlerDependency;
                else
                    synchHandler = linkHandler.GetCRMSynchHandler(ref errMsg, ref rc);
                if (synchHandler == null)
                    return null;
                else
                {
                    handler = synchHandler;
                    return handler;
                }
            }
            else if (handlerType == "ICRMUtilsHandler")
            {
                ICRMUtilsHandler utilsHandler = null;
                if (UtilsHandlerDependency != null)
                    utilsHandler = UtilsHandlerDependency;
                else
                    utilsHandler = loginHandler.GetCRMUtilsHandler(ref errMsg, ref rc);
                if (utilsHandler == null)
                    return null;
                else
                {
                    handler = utilsHandler;
                    return handler;
                }
            }
            else
                return null;
        }

        public void OpenCloudAfterSynch()
        {
            string url = "";
            string errMsg = "";
            Consts.ReturnCode rc = new Consts.ReturnCode();
            ICRMSynchHandler synchHandler = null;

            object handler = GetHandler("ICRMSynchHandler", ref errMsg, ref rc);
            if (handler == null)
            {
                // When no handler could be obtained, errMsg from the failed step is appended on a
                // new line if it is not empty.
                string errorMsg = "Failed to open " + _connector.SystemName;
                if (!string.IsNullOrEmpty(errMsg))
                    errorMsg = errorMsg + "\n" + errMsg;
                _commonGui.ShowMessage(null, errorMsg, "Open " + _connector.SystemName + " failed",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                synchHandler = handler as ICRMSynchHandler;

                // On success the URL returned by the synch handler is opened in the browser;
                // otherwise the handler's errMsg is shown.
                if (synchHandler.GetSystemURLAfterSynch(ref url, ref errMsg, ref rc))
                    _commonGui.OpenUrlInBrowser(url);
                else
                    _commonGui.ShowMessage(null, errMsg, "Open " + _connector.SystemName + " failed",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public bool PrepareDataForUploadFilesGui(string rootUrl, string listName, ref FilesUploadDialogModel model,
            ref string errMsg, ref Consts.ReturnCode rc)
        {
            Dictionary<string, string> storages = new Dictionary<string, string>();

            // Storages are fetched before the base object is checked; this fetch already goes
            // through GetHandler and may trigger a login.
            if (!GetAvailableStorages(ref storages, ref errMsg, ref rc))
                return false;

            if (_baseObject == null)
                return false;

            List<string> validStorages = new List<string>();
            ICRMUtilsHandler utilsHandler = null;
            object handler = GetHandler("ICRMUtilsHandler", ref errMsg, ref rc);
            if (handler == null)
                return false;
            else
                utilsHandler = handler as ICRMUtilsHandler;
            // The storages valid for this base object are gathered separately from all available
            // storages, and the model carries both.
            utilsHandler.GetValidStoragesForSpecificObject(_baseObject.Name, ref validStorages);

            string currentPriceBook = "";
            // A current price book is looked up only when the XML has native line items for the
            // base object; otherwise it stays empty.
            if (utilsHandler.IsXmlContainsNativeLineItems(_baseObject.Name))
                utilsHandler.GetCurrentPriceBook(_baseObject.Name, ref currentPriceBook, true, ref errMsg, ref rc);

            List<string> availablePriceBooks = new List<string>();
            utilsHandler.GetAvailablePriceBoos(ref availablePriceBooks, ref errMsg, ref rc);

            string defaultStorage = utilsHandler.DefaultStorage;

            // List field metadata and check-in types are set to null and the title field name to
            // empty; the capability flags come from the utils handler.
            model = new FilesUploadDialogModel
            {
                ConnectorType = RenveRix.common.Consts.ConnectorType.CRM,
                CloudSystemName = _systemName,
                BaseObjectName = _baseObject.Name,
                ValidStoragesForSpecificObject = validStorages,
                Storages = storages,
                _context = _context,
                ListFieldsMetadata = null,
                EcmTitleFieldName = "",
                CloudGroupAttrName = _groupAttributeName,
                CheckInTypes = null,
                ShowStoragesColumn = utilsHandler.IsCRMSupportStorage,
                CanUploadAuxiliaryFiles = utilsHandler.IsCRMSupportAuxiliaryFiles,
                AllowUserSelectMetadataSynchDirection = utilsHandler.AllowUserSelectMetadataSynchDirection,
                CurrentPriceBook = currentPriceBook,
                AvailablePriceBooks = availablePriceBooks,
                DefaultStorage = defaultStorage
            };

            return true;
        }

        public bool AddFilesToUploadFilesGui(AddFileDelegate addFileDelegate, AddConfigSetFileDelegate addConfigSetFileDelegate,
            bool toUploadConfigSetFile, AddAuxiliaryFiles addAuxiliaryFiles)
        {
            // Adding the files mapped in xml
            List<DxToSystem.DXFile> dxFiles = _baseObject.DxToRepository.DxFiles;
            foreach (DxToSystem.DXFile file in dxFiles)
            {
                if (file.Hidden)
                    continue; // This file is to run in background, so we don't want to display it in the gui

                // Files mapped with the ConfigSets calculation are listed only when a config-set
                // file is to be uploaded.
                if (file.Mapping.Calc == Consts.Xml.Calc.ConfigSets)
                {
                    if (!toUploadConfigSetFile)
                        continue;
                }

                // Every other non-hidden mapped file is passed to the delegate with true.
                addFileDelegate(file, true);
            }

            // Adding the config-set file
            if (toUploadConfigSetFile)
            {
                // The config-set entry is built from an inline DxFile definition whose
                // ObjectMapping uses calc ConfigSets and action Upload; the definition is wrapped
                // in a cs root element before Init reads it.
                DxToSystem.DXFile csFile = new DxToSystem.DXFile();

                System.Xml.XmlDocument initDoc = new System.Xml.XmlDocument();
                System.Xml.XmlElement initRootNode = initDoc.CreateElement("cs");
                initRootNode.InnerXml = "<DxFile mode=\"\"><Option template=\"ConfigSets\" description=\"Cisco ConfigSets\" type=\"ConfigSets\" /><ObjectMapping SourceObjName=\"Project file\" SourceObjType=\"Project\" calc=\"ConfigSets\" action=\"Upload\" TargetObj=\"\" TargetField=\"\" /></DxFile>";
                csFile.Init(initRootNode);

                // The delegate also receives the name of the ConfigSets calc as a string.
                addConfigSetFileDelegate(csFile, Consts.Xml.Calc.ConfigSets.ToString());
            }

            // Adding auxiliary
            addAuxiliaryFiles();

            // The result is always true.
            return true;
        }

        private bool GetAvailableStorages(ref Dictionary<string, string> storages, ref string errMsg, ref Consts.ReturnCode rc)
        {
            ICRMUtilsHandler utilsHandler = null;
            object handler = GetHandler("ICRMUtilsHandler", ref errMsg, ref rc);
            if (handler == null)
                return false;
            else
                utilsHandler = handler as ICRMUtilsHandler;

            // A null handler, from a failed login or lookup, yields false with errMsg and rc as
            // filled by GetHandler.
            return utilsHandler.GetAvailableStorages(ref storages);
        }
        public bool InteractiveSynchronization
        {
            get
            {
                // A new CRMXml is built from SystemXmlPath on every access, and nothing is cached.
                CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
                return crmXml.InteractiveSynchronization;
            }
        }
	}
}
