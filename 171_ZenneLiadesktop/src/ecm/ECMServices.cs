/*
 * Gives the desktop application one entry point for its document management (ECM) operations:
 * login, silent login, publish, check out, discard check out, check in, version history, settings
 * and status-attribute queries. Most operations either use an action object supplied by the caller
 * or build one through an internal virtual Make… method, then delegate to it. A Make… method fills
 * every null collaborator with a default and holds a wait cursor while doing so. All operations
 * share the _context and Connector fields. Init sets both, and a Make… method overwrites them
 * whenever it receives a non-null connector or context, so the new values persist for later calls
 * on the same instance.
 */
using ZenneLia.desktop.classes;
using ZenneLia.desktop.ecm.classes;
using ZenneLia.desktop.ecm.interfaces;
using ZenneLia.desktop.interfaces;
using QuaraVo.interfaces;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml;
using ZenneLia.desktop.utils;
using RenveRix.common.xml;
using SolreTo.classes.ecm;

namespace ZenneLia.desktop.ecm
{
    internal partial class ECMServices : IECMServices
    {
        /// <summary>
        /// Holds the context stored by Init or by a Make… method given a non-null context.
        /// SystemXmlPath, BinPath and Project are read from it, so most members need Init to have
        /// run first.
        /// </summary>
        private RenveRix.common.Context _context;

        internal RenveRix.common.Context Context { get { return _context; } set { _context = value; } }

        /// <summary>
        /// Caches the system name read from the system XML. Null or empty means "not read yet".
        /// </summary>
        private string _systemName = null;
        [ExcludeFromCodeCoverage]
        public string ECMSystemName
        {
            get
            {
                // An empty result is not cached, so if the XML yields no system name, the file is
                // parsed again on every get.
                if (string.IsNullOrEmpty(_systemName))
                {
                    var ecmxml = new ECMXml(_context.SystemXmlPath);
                    _systemName = ecmxml.SystemName;
                }
                return _systemName;
            }
            // Lets a caller force a name. Assigning null or empty makes the next get read the XML
            // again.
            set { _systemName = value; }
        }

        /// <summary>
        /// Status attribute name derived from the system name. For example, a system name "Foo"
        /// gives ".FooECMProjectStatusAttr".
        /// </summary>
        internal string ECMProjectStatusAttr
        {
            get
            {
                if (!string.IsNullOrEmpty(ECMSystemName))
                    return "."+ ECMSystemName  + "ECMProjectStatusAttr";
                // Fallback used when the system XML gives no name.
                return ".SharePointECMProjectStatusAttr";
            }
        }

        /// <summary>
        /// Per-system login file in the bin folder. For example, BinPath "C:\app" with system name
        /// "Foo" gives "C:\app\FooLogin.xml".
        /// </summary>
        internal string LoginXmlPath
        {
            get { return _context.BinPath + "\\" + ECMSystemName + "Login.xml"; }
        }

        private IPersistance _persistance = null;

        /// <summary>
        /// Logger that can be injected. When it is left null, Logger uses the process-wide default
        /// logger.
        /// </summary>
        public JalreTix.interfaces.ILogger DependencyLogger { get; set; }
        [ExcludeFromCodeCoverage]
        private JalreTix.interfaces.ILogger Logger
        {
            get
            {
                if (DependencyLogger == null)
                    return JalreTix.ElterixLogger.Instance.DefaultLogger;
                else
                    return DependencyLogger;
            }
        }

        /// <summary>
        /// Persistence store. The first get without an injected value takes the
        /// Persistance.Instance singleton and keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal IPersistance PersistanceObject
        {
            get
            {
                if (_persistance == null)
                    _persistance = Persistance.Instance;
                return _persistance;
            }
            set { _persistance = value; }
        }

        private ZenneLia.desktop.interfaces.ICommonGui _commonGui = null;

        /// <summary>
        /// GUI helper used for message boxes. It is created on first use unless one was injected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal ZenneLia.desktop.interfaces.ICommonGui CommonGuiDependency
        {
            get
            {
                if (_commonGui == null)
                    _commonGui = new CommonGui();
                return _commonGui;
            }
            set { _commonGui = value; }
        }

        private IECMXmlHelper _xmlHelper = null;

        /// <summary>
        /// XML helper. Check-in uses it to read the DX-to-ECM mapping.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private IECMXmlHelper XmlHelper
        {
            get
            {
                if (_xmlHelper == null)
                    _xmlHelper = new ECMXmlHelper();
                return _xmlHelper;
            }
            set { _xmlHelper = value; }
        }

        /// <summary>
        /// Loads the system-specific desktop utilities on first access. The implementation assembly
        /// path is taken from the system XML, and ".dll" is replaced with "DesktopUtils.dll", so
        /// "X.Ecm.dll" becomes "X.EcmDesktopUtils.dll". Replace acts on every occurrence of ".dll"
        /// in the path. Connector.ECM is passed to the factory, so Connector must already be set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public IECMDesktopUtils ECMDesktopUtils
        {
            get
            {
                if (_ecmDesktopUtils == null)
                {
                    ECMXml m_xml = new ECMXml(Context.SystemXmlPath);
                    string ImplAssemblyFullName = m_xml.AssemblyImplemetationPath;
                    ImplAssemblyFullName = ImplAssemblyFullName.Replace(".dll", "DesktopUtils.dll");
                    _ecmDesktopUtils = ECMDesktopUtilsFactory.CreateECMDesktopUtils(ImplAssemblyFullName,
                        Connector.ECM, Context);
                }
                return _ecmDesktopUtils;
            }
            set { _ecmDesktopUtils = value; }
        }

        private IECMDesktopUtils _ecmDesktopUtils = null;
        private IECMDesktopUtilsFactory _ecmDesktopUtilsFactory = null;

        /// <summary>
        /// Factory used by ECMDesktopUtils. It can be replaced so that a different utilities object
        /// is produced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal IECMDesktopUtilsFactory ECMDesktopUtilsFactory
        {
            get
            {
                if (_ecmDesktopUtilsFactory == null)
                {
                    _ecmDesktopUtilsFactory = new ECMDesktopUtilsFactory();
                }
                return _ecmDesktopUtilsFactory;
            }
            set { _ecmDesktopUtilsFactory = value; }
        }

        /// <summary>
        /// Connector shared by every operation. Init assigns it, and any Make… method given a
        /// non-null connector replaces it.
        /// </summary>
        internal SolreTo.interfaces.ecm.IECMConnector Connector = null;

        [ExcludeFromCodeCoverage]
        public ECMServices()
        {
        }

        /// <summary>
        /// Virtual so that a subclass can supply a different connector. Init calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMConnector MakeECMConnector(Context ctx)
        {
            SolreTo.interfaces.ecm.IECMConnector tmpConnector = new SolreTo.classes.ecm.ECMConnector(ctx);
            return tmpConnector;
        }

        /// <summary>
        /// Stores ctx before creating the connector. The error text needs ECMSystemName, which
        /// reads _context.SystemXmlPath. When the connector reports that it is not initialised, an
        /// error box is shown and false is returned. The connector stays assigned in that case.
        /// </summary>
        public override bool Init(Context ctx)
        {
            _context = ctx;
            Connector = MakeECMConnector(ctx);

            if (!Connector.IsConnectorInit)
            {
                CommonGuiDependency.ShowMessage("Create connector " + ECMSystemName + " failed.",
                    "Create Connector Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes its collaborators by ref, so the caller sees the defaults chosen here. The wait
        /// cursor is always restored in finally, even if a constructor throws. When
        /// ecmStatusAttributeHelper is null, Connector must be a concrete ECMConnector, because the
        /// result of the as-cast is dereferenced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMLoginAction MakeECMLoginAction(ref IECMConnector connector, ref Context context, ref ICommonGui commonGui,
            ref IECMLoginGui loginGui, ref IECMLoginXml loginXml, 
            ref IECMXmlHelper ecmXmlHelper, ref IECMStatusAttributeHelper ecmStatusAttributeHelper,
            ref string loginXmlPath, ref string systemName)
        {
            if (commonGui == null) commonGui = new CommonGui();
            commonGui.Cursor = Cursors.WaitCursor;
            try
            {
                // These assignments change the shared fields, so every later operation on this
                // instance uses the passed connector or context.
                if (connector != null) Connector = connector;
                if (context != null) _context = context;
                // The default login GUI gets the lazily loaded desktop utilities. This loads them
                // now if they are not loaded yet.
                if (loginGui == null) loginGui = new ECMLoginGui(this.ECMDesktopUtils);
                if (ecmXmlHelper == null) ecmXmlHelper = new ECMXmlHelper();
                if (loginXml == null) loginXml = new ECMLoginXml();
                // The status helper combines the connector's attribute group name with the
                // system-specific status attribute name.
                if (ecmStatusAttributeHelper == null) ecmStatusAttributeHelper =
                        new ECMStatusAttributeHelper(_context, (Connector as ECMConnector).ECMGroupAttributesName, ECMProjectStatusAttr);
                if (string.IsNullOrEmpty(loginXmlPath)) loginXmlPath = LoginXmlPath;
                if (string.IsNullOrEmpty(systemName))
                {
                    systemName = ECMSystemName;
                }

                IECMLoginAction loginAction = new ECMLoginAction(Connector, _context, commonGui, loginGui, loginXml,
                    ecmXmlHelper, ecmStatusAttributeHelper, loginXmlPath, systemName, this.ECMDesktopUtils);
                return loginAction;

            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds a login action only when none is given. Returns the action's handler when
        /// Login(EcmActions.Login) succeeds, and null otherwise. Callers such as
        /// Customize_deprecated check for that null.
        /// </summary>
        public override IECMLoginHandler Login(IECMConnector connector = null, Context context = null, ICommonGui commonGui = null, IECMLoginGui loginGui = null,
            IECMLoginXml loginXml = null, IECMXmlHelper ecmXmlHelper = null, IECMStatusAttributeHelper ecmStatusAttributeHelper = null,
            string loginXmlPath = null, string systemName = null, IECMLoginAction loginAction = null)
        {
            if (loginAction == null)loginAction = MakeECMLoginAction(ref connector, ref context, ref commonGui, ref loginGui, 
                        ref loginXml, ref ecmXmlHelper, ref ecmStatusAttributeHelper,
                        ref loginXmlPath, ref systemName);
            if (loginAction.Login(EcmActions.Login))
                return loginAction.LoginHandler;
            else
                return null;
        }

        /// <summary>
        /// The silent login action receives only the current Connector, so a new connector must be
        /// assigned before this is called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMSilentLoginAction MakeECMSilentLoginAction()
        {
            return new ECMSilentLoginAction(Connector);
        }

        /// <summary>
        /// silent login without any pop up window will be shown
        /// </summary>
        /// <param name="connector">The connector preparation</param>
        /// <param name="errMsg"> The detail error message if the login failed</param>
        /// <param name="rc">The return code if the login failed</param>
        /// <returns>Return the login handler if success, otherwise return null</returns>
        public override IECMLoginHandler SilentLogin(ref string errMsg, ref ReturnCode rc, IECMConnector connector = null)
        {
            if (connector != null) Connector = connector;
            IECMSilentLoginAction silentLoginAction = MakeECMSilentLoginAction();
            if (silentLoginAction.SilentLogin(ref errMsg, ref rc))
                return silentLoginAction.LoginHandler;
            else
                return null;
        }

        /// <summary>
        /// Replacing Connector here is permanent for this instance, not only for this one status
        /// query.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMGetRealFileStatusAction MakeECMGetRealFileStatusAction(IECMConnector connector)
        {
            if (connector != null) Connector = connector;
            return new ECMGetRealFileStatusAction(Connector);
        }

        /// <summary>
        /// When the caller supplies realFileStatusAction, the connector argument is not consulted,
        /// because only the factory assigns it.
        /// </summary>
        public override bool GetRealFileStatus(string fileUrl, ref ECMFileInfo realFileStatus, ref string errMsg, ref ReturnCode rc, 
            IECMConnector connector = null,
            IECMGetRealFileStatusAction realFileStatusAction = null)
        {
            if (realFileStatusAction == null)
                realFileStatusAction = MakeECMGetRealFileStatusAction(connector);
            return realFileStatusAction.GetRealFileStatus(fileUrl, ref realFileStatus, ref errMsg, ref rc);
        }

        /// <summary>
        /// The download action is built without any of this instance's state. Everything it needs
        /// comes through DownloadProjectFile's arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMDownloadProjectFileAction MakeECMDownloadProjectFileAction()
        {
            return new ECMDownloadProjectFileAction();
        }

        /// <summary>
        /// Download project file to the target url
        /// </summary>
        /// <param name="loginHandler">should not be used in prod code, used only for DEP. pass here the logged on handler</param>
        /// <param name="fileUrl">The download url</param>
        /// <param name="silentMode">should a dialog message indicate that we are downloading the file</param>
        /// <param name="editMode">Should the downloaded file be the current version or the rendition file</param>
        /// <param name="downloadFilePath">The file path after the file have been successfully downloaded</param>
        /// <param name="fileId">The file id after the file have been successfully downloaded</param>
        /// <param name="errMsg"> The detail error message if the download failed</param>
        /// <param name="rc">The return code if the download failed</param>
        /// <param name="downloadAction">should not be used in prod code, used only for DEP</param>
        /// <returns>Return true if success, otherwise return false</returns>
        public override bool DownloadProjectFile(IECMLoginHandler loginHandler, string fileUrl, bool silentMode, bool editMode,
            ref string downloadFilePath, ref long fileId,
            ref string errMsg, ref ReturnCode rc,
            IECMConnector connector = null,
            IECMDownloadProjectFileAction downloadAction = null, bool openProjectAfterDownload = true)
        {
            // The action decides whether to open the project afterwards, using
            // openProjectAfterDownload, which defaults to true.
            if (downloadAction == null)
                downloadAction = MakeECMDownloadProjectFileAction();
            return downloadAction.DownloadProjectFile(loginHandler, fileUrl, silentMode, editMode, ref downloadFilePath, ref fileId, ref errMsg, ref rc, openProjectAfterDownload);
        }

        /// <returns>true if the project is published or in draft, false if not published yet</returns>
        public override bool IsPublish()
        {
            try
            {
                var val = _context.Project.GetAttributeValue("", ECMProjectStatusAttr);
                if (string.IsNullOrEmpty(val))
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Records the project in persistence only when it is published and its status attribute
        /// can be parsed. The entry holds the connector's system name, the ECM type, the remote
        /// file path, and the local project name and file.
        /// </summary>
        public override void PersistProject()
        {
            if (!IsPublish())
                return;

            // rf starts null and is filled by reference. If it is still null afterwards, the
            // attribute could not be parsed.
            ECMFileInfo rf = null;
            Connector.ParseStatusAttributeInfo(ref rf);
            if (rf != null)
            {
                PersistanceObject.AddActiveProject(Connector.SystemName, ConnectorType.ECM, rf.FilePath, _context.Project.ProjectName, _context.Project.ProjectFile.FullName);
            }
            else
            {
                Logger.WriteDebug("Could not parse status attribute");
            }

        }

        /// <summary>
		/// Return the full url if exist, empty string if not exist or illegal value 
        /// </summary>
        public override string GetFileUrlFromFileStatusAttribute()
        {
            ECMFileInfo rf = null;
            Connector.ParseStatusAttributeInfo(ref rf);
            if (rf != null)
                return rf.FilePath;
            return "";
        }

        /// <summary>
        /// Publish factory, with the same ref and cursor pattern as the login factory. The system
        /// name is read directly from the system XML here instead of through the cached
        /// ECMSystemName. The default login action shares this call's commonGui and status helper
        /// but gets its own login GUI and XML helpers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMPublishAction MakeECMPublishAction(ref IECMConnector connector, ref Context context,
            ref ICommonGui commonGui, ref IECMStatusAttributeHelper ecmStatusAttributeHelper, ref IECMPublishGui publishGui,
            ref string systemName, ref IECMLoginAction loginAction)
        {
            if (commonGui == null) commonGui = new CommonGui();
            commonGui.Cursor = Cursors.WaitCursor;
            try
            {
                if (connector != null) Connector = connector;
                if (context != null) _context = context;
                if (ecmStatusAttributeHelper == null) ecmStatusAttributeHelper = new ECMStatusAttributeHelper(
                    _context, (Connector as ECMConnector).ECMGroupAttributesName, ECMProjectStatusAttr);
                if (publishGui == null) publishGui = new ECMPublishGui(this.ECMDesktopUtils);
                if (string.IsNullOrEmpty(systemName))
                {
                    ECMXml m_xml = new ECMXml(_context.SystemXmlPath);
                    systemName = m_xml.SystemName;
                }

                if (loginAction == null) loginAction = new ECMLoginAction(Connector, _context, commonGui, new ECMLoginGui(this.ECMDesktopUtils),
                        new ECMLoginXml(), new ECMXmlHelper(), ecmStatusAttributeHelper, LoginXmlPath, systemName, this.ECMDesktopUtils);

                IECMPublishAction publishAction = new ECMPublishAction(Connector, _context, commonGui, ecmStatusAttributeHelper,
                     publishGui, systemName, loginAction);
                return publishAction;
            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// publish the current dx project to the ecm
        /// </summary>
        /// <param name="forceMode">force publish, when there is a pending draft</param>
        public override bool Publish(
            IECMConnector connector = null,
            Context context = null,
            ICommonGui commonGui = null,
            IECMStatusAttributeHelper ecmStatusAttributeHelper = null,
            IECMPublishGui publishGui = null,
            string systemName = null,
            IECMLoginAction loginAction = null,
            IECMPublishAction publishAction = null,
            bool forceMode = false,
            bool preventCheckOutAfterPublish = false)
        {
            if (publishAction == null) publishAction = MakeECMPublishAction(ref connector, ref context, ref commonGui, ref ecmStatusAttributeHelper,
                ref publishGui, ref systemName, ref loginAction);
            return publishAction.Publish(forceMode, preventCheckOutAfterPublish);
        }


        /// <summary>
        /// The wait cursor is set inside try, so finally restores it even if setting up the
        /// connector or context fails. The default login action gets its own new CommonGui, not the
        /// caller's commonGui.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMCheckOutAction MakeECMCheckOutAction(ref IECMConnector connector, ref Context context, ref ICommonGui commonGui, 
                ref IECMLoginAction loginAction, bool toDownloadLatestVersion)
        {
            if (commonGui == null) commonGui = new CommonGui();
            try
            {
                commonGui.Cursor = Cursors.WaitCursor;
                if (connector != null) Connector = connector;
                if (context != null) _context = context;

                if (loginAction == null)
                {
                    // The name is read fresh from the system XML for the default login action
                    // only. The check-out action itself is not given a system name.
                    ECMXml m_xml = new ECMXml(_context.SystemXmlPath);
                    var systemName = m_xml.SystemName;
                    loginAction = new ECMLoginAction(Connector, _context, new CommonGui(), new ECMLoginGui(this.ECMDesktopUtils),
                        new ECMLoginXml(), new ECMXmlHelper(), new ECMStatusAttributeHelper(_context, (Connector as ECMConnector).ECMGroupAttributesName, ECMProjectStatusAttr), LoginXmlPath, systemName, this.ECMDesktopUtils);
                }

                IECMCheckOutAction checkoutAction = new ECMCheckOutAction(Connector, _context, commonGui, loginAction, toDownloadLatestVersion, this.ECMDesktopUtils);
                return checkoutAction;
            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// check out the current project from the SharePoint server
        /// </summary>
        public override bool CheckOut(
            IECMConnector connector = null,
            Context context = null,
            ICommonGui commonGui = null,
            IECMLoginAction loginAction = null,
            IECMCheckOutAction checkoutAction = null,
            bool toDownloadLatestVersion = true)
        {
            // Only builds a check-out action when none is supplied, then returns that action's
            // CheckOut result.
            if (checkoutAction == null) checkoutAction = MakeECMCheckOutAction(ref connector, ref  context, 
                ref commonGui, ref loginAction, toDownloadLatestVersion);
            return checkoutAction.CheckOut();
        }

        /// <summary>
        /// Discard factory. It resolves systemName from the system XML when it is empty and passes
        /// the name both to the default login action and to the discard action.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMDiscardCheckOutAction MakeECMDiscardCheckOutAction(ref IECMConnector connector,
            ref Context context, ref ICommonGui commonGui, ref IECMLoginAction loginAction, ref string systemName)
        {
            if (commonGui == null) commonGui = new CommonGui();
            try
            {
                commonGui.Cursor = Cursors.WaitCursor;
                if (connector != null) Connector = connector;
                if (context != null) _context = context;
                if (string.IsNullOrEmpty(systemName))
                {

                    ECMXml m_xml = new ECMXml(_context.SystemXmlPath);
                    systemName = m_xml.SystemName;

                }
                if (loginAction == null) loginAction = new ECMLoginAction(Connector, _context, new CommonGui(), new ECMLoginGui(this.ECMDesktopUtils),
                        new ECMLoginXml(), new ECMXmlHelper(), new ECMStatusAttributeHelper(_context, (Connector as ECMConnector).ECMGroupAttributesName, ECMProjectStatusAttr), LoginXmlPath, systemName, this.ECMDesktopUtils);

                IECMDiscardCheckOutAction discardCheckOutAction = new ECMDiscardCheckOutAction(Connector, _context, commonGui, loginAction,
                        systemName);
                return discardCheckOutAction;
            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// undo the check out status on the SharePoint server
        /// </summary>
        public override bool DiscardCheckOut(
            IECMConnector connector = null,
            Context context = null,
            ICommonGui commonGui = null,
            IECMLoginAction loginAction = null,
            string systemName = null, 
            IECMDiscardCheckOutAction discardCheckOutAction = null)
        {
            // The factory receives the instance fields Connector and _context by reference.
            // commonGui, loginAction and systemName come back filled with the defaults it chose.
            if (discardCheckOutAction == null) discardCheckOutAction = MakeECMDiscardCheckOutAction(ref Connector,
                        ref _context, ref commonGui, ref loginAction, ref systemName);
            return discardCheckOutAction.DiscardCheckOut();
        }


        /// <summary>
        /// Builds the synchronizer used for check-in. It returns null, without building anything
        /// further, when login verification for EcmActions.CheckIn fails. CheckIn turns that null
        /// into false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IConnectorsSynchronizer MakeECMCheckInAction(ref IECMConnector connector, ref Context context,
                                  ref IECMLoginAction loginAction, ref ISynchronizerLogic synchronizerLogic,
                                  ref IUploadFilesGui uploadFilesGui, ref IUploadProgressGui uploadProgressGui,
                                  ref ICommonGui commonGui, ref string systemName,
            ref Delegates.CancelSyncDelegate cancelSynchDelegate, string listName, string rootUrl, bool showUploadFilesDialog,
            ShowFinishMessageDelegate showFinishMessage)
        {
            if (commonGui == null) commonGui = new CommonGui();
            try
            {
                commonGui.Cursor = Cursors.WaitCursor;
                if (connector != null) Connector = connector;
                if (context != null) _context = context;
                // The default login action is created before systemName is resolved and uses
                // ECMSystemName directly.
                if (loginAction == null) loginAction = new ECMLoginAction(Connector, _context, commonGui, new ECMLoginGui(this.ECMDesktopUtils),
                        new ECMLoginXml(), new ECMXmlHelper(), new ECMStatusAttributeHelper(_context,
                        (Connector as ECMConnector).ECMGroupAttributesName, ECMProjectStatusAttr), LoginXmlPath, ECMSystemName, this.ECMDesktopUtils);
                // Only null triggers the default name. An empty string passed by the caller is
                // kept as is.
                if (systemName == null)
                {
                    systemName = ECMSystemName;
                }
                if (synchronizerLogic == null)
                {
                    // The synchronizer logic gets the DX-to-ECM mapping read from the XML helper
                    // for the current context.
                    synchronizerLogic = new ECMSynchronizerLogic(Connector, _context, systemName, XmlHelper.GetDxToECMFromXml(_context));
                }
                if (uploadFilesGui == null) uploadFilesGui = new ECMUploadFilesGui(Connector);
                if (uploadProgressGui == null) uploadProgressGui = new UploadProgressGui();

                string errorMsg = "";
                ReturnCode rc = ReturnCode.Success;
                // The error message and return code from verification stay local. Only a generic
                // line is logged.
                if (!loginAction.VerifyLogin(EcmActions.CheckIn, ref errorMsg, ref rc))
                {
                    Logger.WriteError("Failed to Verify Login");
                    return null;
                }

                // Falls back to this class's own CancelSyncDelegate member when the caller gives
                // no cancel callback.
                if (cancelSynchDelegate == null)
                {
                    cancelSynchDelegate = CancelSyncDelegate;
                }

                // The synchronizer gets every resolved collaborator plus the list name, root URL,
                // dialog flag and finish callback exactly as CheckIn received them.
                IConnectorsSynchronizer sync = new ConnectorsSynchronizer(_context, synchronizerLogic,
                    uploadFilesGui, uploadProgressGui, commonGui,
                    ConnectorType.ECM, systemName, cancelSynchDelegate, listName, rootUrl, showUploadFilesDialog, showFinishMessage);
                return sync;
            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// upload all modifies files + new files to the ecm System
        /// </summary>
        public override bool CheckIn(
          string listName = null,
          string rootUrl = null, 
          bool showUploadFilesDialog = true,
          ShowFinishMessageDelegate showFinishMessage = null, //this delegate will called if passed.
          IECMConnector connector = null,
          Context context = null,
          IECMLoginAction loginAction = null,
          ISynchronizerLogic synchronizerLogic = null,
          IUploadFilesGui uploadFilesGui = null,
          IUploadProgressGui uploadProgressGui = null,
          ICommonGui synchronizerGui = null,
          string systemName = null,
          Delegates.CancelSyncDelegate cancelSynchDelegate = null,
          IConnectorsSynchronizer connSynch = null)
        {
            // synchronizerGui is passed as the commonGui for the synchronizer.
            if (connSynch == null) connSynch = MakeECMCheckInAction(ref connector, ref context, ref loginAction, ref synchronizerLogic,
                ref uploadFilesGui, ref uploadProgressGui, ref synchronizerGui, ref systemName, ref cancelSynchDelegate, 
                      listName, rootUrl, showUploadFilesDialog, showFinishMessage);
            // Null means setup or login verification failed, and that is reported as false without
            // synchronizing.
            if (connSynch == null) return false;
            return connSynch.Synchronize();
        }

        /// <summary>
        /// The connector's error text and return code are discarded. Only success or failure
        /// reaches the caller, with userDetails filled by reference.
        /// </summary>
        public override bool GetLoggedOnUser(ref UserDetails userDetails)
        {
            String err = "";
            ReturnCode rc = ReturnCode.Success;
            if (Connector.GetLoggedOnUser(ref userDetails, ref err, ref rc))
                return true;
            return false;
        }

        /// <summary>
        /// Unlike the other factories, this one creates a CommonGui only to show the wait cursor,
        /// and it catches exceptions. Any failure while building is logged and gives null.
        /// ecmServices defaults to this instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMSettingsAction MakeECMSettingsAction(ref IECMConnector connector, ref Context context,
            ref IECMServices ecmServices, ref IECMXmlHelper xmlHelper)
        {
            var commonGui = new CommonGui();
            commonGui.Cursor = Cursors.WaitCursor;
            try
            {
                if (connector != null) Connector = connector;
                if (context != null) _context = context;
                if (ecmServices == null) ecmServices = this;
                if (xmlHelper == null) xmlHelper = new ECMXmlHelper();
                IECMSettingsAction settingsAction = new ECMSettingsAction(Connector, _context, ecmServices, xmlHelper, this.ECMDesktopUtils);
                return settingsAction;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return  null;
            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A null settings action is logged and reported as false. Exceptions thrown by Customize
        /// itself are also logged and reported as false.
        /// </summary>
        public override bool Customize(IECMConnector connector = null, Context context = null,
            IECMServices ecmServices = null, IECMXmlHelper xmlHelper = null, IECMSettingsAction settings = null)
        {
            try
            {
                if (settings == null) settings = MakeECMSettingsAction(ref connector, ref context, ref ecmServices, ref xmlHelper);
                if (settings == null)
                {
                    Logger.WriteError("MakeECMSettingsAction failed");
                    return false;
                }
                 return settings.Customize();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Sequence: require an initialised connector and an existing login handler, remember the
        /// current target URL, and log in again through Login() if the handler fails verification.
        /// Then save the project and abort unless the result is OK. Finally run the desktop
        /// utilities' XML customization and compare the old and new target URLs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool Customize_deprecated()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (!Connector.IsConnectorInit) return false ;
                String err = "";
                ReturnCode rc = ReturnCode.Success;
                var m_xml = new ECMXml(_context.SystemXmlPath);
                var oldSystemUrl = m_xml.TargetUrl;

                // With no handler at all, false is returned without trying to log in.
                IECMLoginHandler hnd = Connector.LoginHandler;
                if (hnd == null)
                    return false;
                //very login
                if (!hnd.VerifyLogin(ref err, ref rc))
                {
                    hnd = Login();
                    if (hnd == null)
                        return false;
                }

                // Customization runs only on a saved project. Any other save result returns false.
                if (_context.Project.SaveProject() != SaveProjectResult.OK)
                    return false;
                Cursor.Current = Cursors.WaitCursor;
                bool success = ECMDesktopUtils.CustomizeXml(_context, ref err, ref rc);
                if (success)
                {
                    //need to recalculate publish loaction since the url may has changed.
                    m_xml = new ECMXml(_context.SystemXmlPath);
                    var newSystemUrl = m_xml.TargetUrl;
                    // The comparison ignores case, so changing only the letter case of the URL
                    // does not reset the status attribute.
                    if (oldSystemUrl.ToLower() != newSystemUrl.ToLower())
                    {
                        // Clears the project status attribute before recording the new URL in the
                        // context.
                        InitStatusAttribute();
                        _context.NewSystemURL = m_xml.TargetUrl;
                                            }
                }
                else
                {
                    if (!string.IsNullOrEmpty(err))
                        MessageBox.Show(null, err, "Customize "+ ECMSystemName +" Failed",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Runs on both the success and failure paths. It acts only if the context holds a
                // new URL that differs from the XML.
                UpdateXmlIfSystemUrlChanged_deprected();

                return success;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// When the context holds a non-empty new URL that differs from the XML's target URL, it
        /// writes that URL into the system XML and refreshes the protected copy. It then clears the
        /// project status attribute. This comparison is case-sensitive.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void UpdateXmlIfSystemUrlChanged_deprected()
        {
            var m_xml = new ECMXml(_context.SystemXmlPath);
            if (!string.IsNullOrEmpty(_context.NewSystemURL) && m_xml.TargetUrl != _context.NewSystemURL)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("User changed the server to " + _context.NewSystemURL + ". Change it in xml.");
                XmlDocument xmlAll = new XmlDocument();
                xmlAll.Load(_context.SystemXmlPath);
                // GetElementsByTagName searches all descendants, and only the first TargetURL
                // element is rewritten.
                XmlNode tagS4Url = xmlAll.DocumentElement.GetElementsByTagName("TargetURL")[0];
                tagS4Url.InnerText = _context.NewSystemURL;
                xmlAll.Save(_context.SystemXmlPath);
                Helper.Instance.UpdateProtectedContent(_context.SystemXmlPath);

                InitStatusAttribute();
            }
        }

        /// <summary>
        /// Reads the fatal-error flag from the concrete ECMConnector, so Connector must be of that
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override public bool HasFataLError
        {
            get
            {
                return (Connector as ECMConnector).HasFatalError;
            }
        }
        /// <summary>
        /// Builds a lower-cased path under the favorites folder for the runtime. For example,
        /// BinPath "C:\dx", RuntimeId "r1" and SharePoint give
        /// "c:\dx\db\files\favorites\r1\sharepoint.xml". Any other system type gives "". dxHelper
        /// defaults to the DxHelper singleton.
        /// </summary>
        public override string GetSystemXml(ECMSystemType sysType, IDxHelper dxHelper = null)
        {
            if (dxHelper == null) dxHelper = DxHelper.Instance;
            switch (sysType)
            {
                case ECMSystemType.SharePoint:
                    return (dxHelper.BinPath + "\\DB\\FILES\\FAVORITES\\" + dxHelper.RuntimeId + "\\" +
                        "SharePoint" + ".xml").ToLower();
                case ECMSystemType.DravoVex:
                    return (dxHelper.BinPath + "\\DB\\FILES\\FAVORITES\\" + dxHelper.RuntimeId + "\\" +
                        "DravoVex" + ".xml").ToLower();
            }
            return "";
        }

        /// <summary>
        /// The enum is passed by its name, so ECMSystemType.SharePoint reaches the connector as the
        /// string "SharePoint". The same applies to UpdateStatusAttribute below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool VerifyECMAttributeExist(string fileUrl, ECMSystemType sysType)
        {
            return (Connector as ECMConnector).VerifyECMAttributeExist(fileUrl, sysType.ToString());
        }
        [ExcludeFromCodeCoverage]
        public override bool UpdateStatusAttribute(string fileUrl, long fileId, ECMSystemType sysType)
        {
            return (Connector as ECMConnector).UpdateStatusAttribute(fileUrl, fileId, sysType.ToString());
        }
        /// <summary>
        /// rootDirectory is assigned by the connector, as required by its out parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool GetSystemRootDirectory(out string rootDirectory)
        {
            return (Connector as ECMConnector).GetSystemRootDirectory(out rootDirectory);
        }


        /// <summary>
        /// Sets the status attribute in the connector's group to an empty string. It returns true
        /// even when no project is loaded; that case is only logged at debug level.
        /// </summary>
        public override bool InitStatusAttribute()
        {
            if (_context.Project != null)
            {
                _context.Project.SetAttributeValue(Connector.ECMGroupAttributesName,  ECMProjectStatusAttr, "");
            }
            else
            {
                Logger.WriteDebug("_context.Project is null");
            }
            return true;
        }

        /// <summary>
        /// Parameters are not ref, so defaults chosen here are not visible to VersionHistory. The
        /// status helper is built first because the login action and the versions helper share it.
        /// Returns null when login verification for EcmActions.GetVersions fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal virtual IECMVersionHistoryAction MakeECMVersionHistoryAction(IECMConnector connector = null,
            Context context = null, IECMLoginAction loginAction = null, ICommonGui commonGui = null,
            IECMVersionsHelper versionsHelper = null, string uploadLibraryName = null, IECMVersionHistoryGui versionHistoryGui = null,
            string systemName = null, string projectsFolder = null, IECMStatusAttributeHelper ecmStatusAttributeHelper = null)
        {
            if (commonGui == null) commonGui = new CommonGui();
            try
            {
                commonGui.Cursor = Cursors.WaitCursor;
                if (connector != null) Connector = connector;
                if (context != null) _context = context;
                if (ecmStatusAttributeHelper == null) ecmStatusAttributeHelper = new ECMStatusAttributeHelper(
                    _context, (Connector as ECMConnector).ECMGroupAttributesName, ECMProjectStatusAttr);
                if (loginAction == null) loginAction = 
                    new ECMLoginAction(Connector, _context, commonGui, new ECMLoginGui(this.ECMDesktopUtils),
                        new ECMLoginXml(), new ECMXmlHelper(),
                        ecmStatusAttributeHelper,
                        LoginXmlPath, systemName, this.ECMDesktopUtils);
                if (versionsHelper == null) versionsHelper = new ECMVersionsHelper(Connector, _context,
                    ecmStatusAttributeHelper);
                if (versionHistoryGui == null) versionHistoryGui = new ECMVersionHistoryGui();
                ECMXml m_xml = new ECMXml(_context.SystemXmlPath);
                if (string.IsNullOrEmpty(systemName)) systemName = m_xml.SystemName;
                // The projects folder defaults to the drafts folder from Helper.Instance, and the
                // library name defaults to the system XML's upload library.
                if (string.IsNullOrEmpty(projectsFolder)) projectsFolder = Helper.Instance.SharePointDraftsFolder;
                if (string.IsNullOrEmpty(uploadLibraryName)) uploadLibraryName = m_xml.UploadDocumentLibraryName;

                string errorMsg = "";
                ReturnCode rc = ReturnCode.Success;
                if (!loginAction.VerifyLogin(EcmActions.GetVersions, ref errorMsg, ref rc))
                {
                    Logger.WriteError("Failed to Verify Login");
                    return null;
                }

                IECMVersionHistoryAction versionHistoryAction = new ECMVersionHistoryAction(Connector,
                    loginAction, _context, commonGui, versionsHelper, uploadLibraryName, systemName, projectsFolder,
                    versionHistoryGui);
                return versionHistoryAction;
            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A null action, whether the factory failed or login verification failed, gives false.
        /// Otherwise the result of showing the history is returned.
        /// </summary>
        public override bool VersionHistory(
            IECMVersionHistoryAction versionHistoryAction = null,
            IECMConnector connector = null,
            Context context = null, 
            IECMLoginAction loginAction = null, 
            ICommonGui commonGui = null,
            IECMVersionsHelper versionsHelper = null, 
            string uploadLibraryName = null, 
            IECMVersionHistoryGui versionHistoryGui = null,
            string systemName = null, 
            string projectsFolder = null,
            IECMStatusAttributeHelper ecmStatusAttributeHelper = null)
        {
            if (versionHistoryAction == null) versionHistoryAction = MakeECMVersionHistoryAction(
                connector, context, loginAction, commonGui, versionsHelper, uploadLibraryName,
                versionHistoryGui,  systemName, projectsFolder, ecmStatusAttributeHelper);
            if (versionHistoryAction == null) return false;
            return versionHistoryAction.Show();
        }
 
        /// <summary>
        /// These three lookups delegate to the ECM object of the concrete ECMConnector, so
        /// Connector must be of that type.
        /// </summary>
        public override string ExtractLibraryNameFromUrl(string sharePointXmlPath, string fileUrl)
        {
            return (Connector as ECMConnector).ECM.ExtractLibraryNameFromUrl(sharePointXmlPath, fileUrl);
        }

        public override EcmList ExtractPhysicalLibraryNameFromUrl(string sharePointXmlPath, string fileUrl)
        {
            return (Connector as ECMConnector).ECM.ExtractPhysicalLibraryNameFromUrl(sharePointXmlPath, fileUrl);
        }

        public override string GetRootSiteUrl(string sharePointXmlPath, string fileUrl)
        {
            return (Connector as ECMConnector).ECM.GetRootSiteUrl(sharePointXmlPath, fileUrl);
        }


        /// <summary>
        /// Picks the starting URL for the browse dialog. Manual publish mode uses the XML's landing
        /// page. Otherwise the publish path is calculated through the current login handler, which
        /// must exist. fileUrl is filled by the desktop utilities' dialog.
        /// </summary>
        public override DialogResult BrowseProjectFile(Form parent, string sharePointXmlPath, ref string fileUrl)
        {
            ECMXml m_xml = new ECMXml(sharePointXmlPath);
            string targetURL = "";
            //targetUrl could be site, library or folder, we need to calculate the url to be just to the library
            if (m_xml.PublishLocationMode == ECMPublishLocationMode.Manual)
                targetURL = m_xml.LandingPageUrl;
            else
            {
                string errMsg = "";
                ReturnCode rc = ReturnCode.Success;
                // errMsg and rc from getting the publish handler are not checked before
                // CalculatePublishPath is called on its result.
                targetURL = Connector.LoginHandler.GetECMPublishHandler(ref errMsg, ref rc).CalculatePublishPath(
                    ECMGarnovexApiInvoker.GetECMGarnovexApi(_context), true);
            }
            return this.ECMDesktopUtils.BrowseProjectFile(parent, targetURL, ref fileUrl);
        }

        /// <summary>
        /// Error text and return code from the desktop utilities are discarded. Only the boolean
        /// result is returned.
        /// </summary>
        public override bool SetUploadSettings()
        {
            string errMsg = "";
            ReturnCode rc = ReturnCode.Success;
            return this.ECMDesktopUtils.SetUploadSettings((Connector as ECMConnector).ECM, _context, ref errMsg, ref rc);
        }

        /// <summary>
        /// Always returns true. Whether parsing worked can be seen only from what the call leaves
        /// in realFileStatus.
        /// </summary>
        public override bool ParseStatusAttribute(ref ECMFileInfo realFileStatus)
        {
            Connector.ParseStatusAttributeInfo(ref realFileStatus);
            return true;
        }
        
        /// <summary>
        /// Delegates the availability check to the connector's ECM object for the current context.
        /// Its error details are discarded.
        /// </summary>
        public override bool IsSharePointSiteAvailable()
        {
            string errMsg = "";
            ReturnCode rc = ReturnCode.Success;
            return Connector.ECM.CheckIsCloudAvailable(_context, ref errMsg, ref rc);
        }

        /// <summary>
        /// Scans every list in order and returns the Name of the first one whose Title matches
        /// exactly, using case-sensitive equality. With duplicate titles the first wins. With no
        /// match it returns an empty string.
        /// </summary>
        public override string GetListName(string title)
        {
            List<EcmList> all = Connector.ECM.GetAllLists();
            string siteAssetsName = string.Empty;
            foreach (var list in all)
            {
                if (list.Title == title)
                {
                    siteAssetsName = list.Name;
                    break;
                }
            }
            return siteAssetsName;
        }

    }
}
