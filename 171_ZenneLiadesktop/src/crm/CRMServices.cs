/*
 * Routes the desktop's CRM commands (init, login, link, detach, show details, synchronize,
 * customize) through one connector and one project context held on this instance. Init must run
 * first: it stores the context and builds the connector that the lazy properties and the Make
 * builders read. Each public command either takes a ready action object or has its virtual Make
 * builder fill null arguments with defaults, write them back through ref parameters, and then
 * delegates the work to that action. The CRM name and group attribute are read lazily from the
 * system XML at Context.SystemXmlPath and cached.
 */
namespace ZenneLia.desktop.crm
{
    using ZenneLia.desktop.classes;
    using ZenneLia.desktop.crm.classes;
    using ZenneLia.desktop.crm.interfaces;
    using ZenneLia.desktop.interfaces;

    using QuaraVo.interfaces;

    using SolreTo.classes.crm;
    using SolreTo.interfaces.crm;

    using static RenveRix.common.Consts.Delegates;
    using RenveRix.common.xml;

    using JalreTix.interfaces;
    using JalreTix;
    using Consts = RenveRix.common.Consts;

    using RenveRix.common;

    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    internal class CRMServices : ICRMServices
    {
        /// <summary>
        /// Cache for the group attribute name; an empty string means it has not yet been read from
        /// the system XML.
        /// </summary>
        private string _groupAttributeName = "";
        private string _crmName = "";
        /// <summary>
        /// Connector shared by every action built here; Init sets it, and so does any command that
        /// is handed a non-null connector.
        /// </summary>
        private ICRMConnector _connector;
        private ICommonGui _commonGui;
        private ILogger _logger;
        private ICRMDesktopUtils _crmDesktopUtils;
        private ICRMDesktopUtilsFactory _crmDesktopUtilsFactory;

        /// <summary>
        /// Project context that supplies SystemXmlPath, BinPath and Project to the lazy properties;
        /// it is replaced whenever a command receives a non-null context.
        /// </summary>
        public Context Context { get; set; }

        [ExcludeFromCodeCoverage]
        internal ICRMConnector DependencyConnector
        {
            get { return _connector; }
            set { _connector = value; }
        }

        [ExcludeFromCodeCoverage]
        internal string GroupAttributeName
        {
            get
            {
                // The system XML is read only while the cached value is empty, so an empty value
                // in the file is re-read on every call; Context must already be set, normally by
                // Init.
                if (string.IsNullOrEmpty(_groupAttributeName))
                {
                    CRMXml crmXml = new CRMXml(Context.SystemXmlPath);
                    _groupAttributeName = crmXml.GroupAttributeName;
                }
                return _groupAttributeName;
            }
            set { _groupAttributeName = value; }
        }

        [ExcludeFromCodeCoverage]
        internal string CRMName
        {
            get
            {
                // Same lazy read as GroupAttributeName; the name also feeds LoginXmlPath, the
                // connector error message and the default system name for link and sync.
                if (string.IsNullOrEmpty(_crmName))
                {
                    CRMXml crmXml = new CRMXml(Context.SystemXmlPath);
                    _crmName = crmXml.CRMName;
                }
                return _crmName;
            }
            set { _crmName = value; }
        }

        [ExcludeFromCodeCoverage]
        internal ILogger DependencyLogger
        {
            get
            {
                // On first use without an injected logger, falls back to the shared default logger
                // and keeps it.
                if (_logger == null)
                    _logger = ElterixLogger.Instance.DefaultLogger;
                return _logger;
            }
            set { _logger = value; }
        }

        [ExcludeFromCodeCoverage]
        internal ICommonGui CommonGuiDependency
        {
            get
            {
                if (_commonGui == null)
                    _commonGui = new CommonGui();
                return _commonGui;
            }
            set { _commonGui = value; }
        }

        [ExcludeFromCodeCoverage]
        internal ICRMLoginAction DependencyLoginAction { get; set; }

        /// <summary>
        /// Joins the bin folder, the CRM name and a fixed suffix: BinPath "bin" and CRMName "X"
        /// give "bin\Xlogin.xml".
        /// </summary>
        internal string LoginXmlPath => Context.BinPath + "\\" + CRMName + "login.xml";


        /// <summary>
        /// Builds a fresh chain on every read: a login action, its login handler, the link handler
        /// and then the synch handler, whose CancelSynch method is returned as the delegate. A null
        /// at any step, or any exception, is logged and yields null, so callers must accept a null
        /// delegate.
        /// </summary>
        internal CancelSyncDelegate CancelSyncDelegate
        {
            get
            {
                try
                {
                    // The session id and return code exist only to be passed by reference through
                    // the handler calls and are discarded afterwards.
                    string idSession = "";
                    Consts.ReturnCode retCode = Consts.ReturnCode.Success;

                    ICRMLoginAction loginClientObject;
                    if (DependencyLoginAction != null)
                        loginClientObject = DependencyLoginAction;
                    else
                        loginClientObject = new CRMLoginAction(DependencyConnector, Context, new CRMLoginGui(CRMDesktopUtils), new CommonGui(), new CRMLoginXml(),LoginXmlPath);

                    ICRMLoginHandler loginHandler = loginClientObject.LoginHandler;
                    if (loginHandler == null)
                    {
                        DependencyLogger.WriteError("Failed to get loginHandler");
                        return null;
                    }
                    // Each handler comes from the previous one, with the same session id and
                    // return code passed along by reference.
                    ICRMLinkHandler linkHandler = loginHandler.GetCRMLinkHandler(ref idSession, ref retCode);
                    if (linkHandler == null)
                    {
                        DependencyLogger.WriteError("Failed to get linkHandler");
                        return null;
                    }
                    ICRMSynchHandler synchHandler = linkHandler.GetCRMSynchHandler(ref idSession, ref retCode);
                    if (synchHandler == null)
                    {
                        DependencyLogger.WriteError("Failed to get synchHandler");
                        return null;
                    }
                    return synchHandler.CancelSynch;
                }
                catch (System.Exception e)
                {
                    DependencyLogger.WriteError(e);
                    return null;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        internal ICRMDesktopUtils CRMDesktopUtils
        {
            get
            {
                // Built once: the desktop-utilities DLL path is derived from the implementation
                // assembly path, so "Crm.dll" becomes "CrmDesktopUtils.dll"; Replace changes every
                // ".dll" occurrence. This needs both Context and the connector, so Init must have
                // run.
                if (_crmDesktopUtils == null)
                {
                    CRMXml crmXml = new CRMXml(Context.SystemXmlPath);
                    string dllFile = crmXml.AssemblyImplemetationPath;
                    dllFile = dllFile.Replace(".dll", "DesktopUtils.dll");
                    _crmDesktopUtils = CRMDesktopUtilsFactory.CreateCRMDesktopUtils(dllFile, _connector.CRM);
                }
                return _crmDesktopUtils;
            }
            set { _crmDesktopUtils = value; }
        }

        [ExcludeFromCodeCoverage]
        internal ICRMDesktopUtilsFactory CRMDesktopUtilsFactory
        {
            get
            {
                if (_crmDesktopUtilsFactory == null)
                {
                    _crmDesktopUtilsFactory = new CRMDesktopUtilsFactory();
                }

                return _crmDesktopUtilsFactory;
            }
            set { _crmDesktopUtilsFactory = value; }
        }

        [ExcludeFromCodeCoverage]
        public CRMServices() { }

        [ExcludeFromCodeCoverage]
        internal virtual ICRMConnector MakeCRMConnector(Context ctx, ICRMConnectorFactory crmConnectorFactory = null)
        {
            return new CRMConnector(ctx, crmConnectorFactory);
        }
        /// <summary>
        /// Returns true at once when a connector already exists, leaving Context untouched.
        /// Otherwise Context is stored first, because CRMName in the error message reads the system
        /// XML through it. The connector is kept even when its initialisation fails, so a later
        /// call returns true through the first branch.
        /// </summary>
        public override bool Init(Context ctx)
        {
            if (DependencyConnector != null)
            {
                DependencyLogger.WriteDebug("DependencyConnector already exist");
                return true;
            }
            Context = ctx;
            DependencyConnector = MakeCRMConnector(ctx);
            if (!DependencyConnector.IsConnectorInit)
            {
                CommonGuiDependency.ShowMessage("Create connector " + CRMName + " failed.", "Create Connector Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal virtual CRMXml.BaseObject GetBaseObjectFromXml(string objectTypeName)
        {
            CRMXml crmXml = new CRMXml(Context.SystemXmlPath);
            return crmXml.GetBaseObject(objectTypeName);
        }

        internal CRMXml.BaseObject BaseObject
        {
            // Looks up the project's base object type under the group attribute, using an
            // attribute name derived from CRMName. An empty value means the project is not linked,
            // so a warning is logged and null is returned; the detach, show-details and
            // synchronizer builders pass that null on.
            get
            {
                string baseObjectTypeAttributeName = CRMHelper.GetBaseObjectTypeAttributeName(CRMName);
                string baseObjectTypeName = Context.Project.GetAttributeValue(GroupAttributeName,
                    baseObjectTypeAttributeName);
                if (!string.IsNullOrEmpty(baseObjectTypeName))
                {
                    CRMXml.BaseObject ret = GetBaseObjectFromXml(baseObjectTypeName);
                    return ret;
                }
                else
                {
                    DependencyLogger.WriteWarning("Found that project is not linked");
                    return null;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        internal virtual ICRMLoginAction MakeLoginAction(ref ICRMConnector connector, ref Context context, ref ICommonGui commonGui,
            ref ICRMLoginGui loginGui, ref ICRMLoginXml loginXml, ref string loginXmlPath)
        {

            if (connector != null)
                DependencyConnector = connector;

            if (context != null)
                Context = context;

            if (commonGui == null)
                commonGui = new CommonGui();

            if (loginGui == null)
                loginGui = new CRMLoginGui(CRMDesktopUtils);

            if (loginXml == null)
                loginXml = new CRMLoginXml();

            if (loginXmlPath == null)
                loginXmlPath = LoginXmlPath;
            ICRMLoginAction loginClientObject = new CRMLoginAction(DependencyConnector, Context, loginGui,
            commonGui, loginXml, loginXmlPath);
            return loginClientObject;
        }

        public override bool Login(ICRMConnector connector = null, Context context = null,
            ICommonGui commonGui = null, ICRMLoginGui loginGui = null, ICRMLoginXml loginXml = null, string loginXmlPath = null,
            ICRMLoginAction loginAction = null)
        {

            // A supplied login action is used as is, and the other arguments are then ignored.
            if (loginAction == null)
                loginAction = MakeLoginAction(ref connector, ref context, ref commonGui, ref loginGui, ref loginXml, ref loginXmlPath);
            return loginAction.Login();
        }

        [ExcludeFromCodeCoverage]
        internal virtual ICRMShowDetailsAction MakeShowDetailsAction(ref Context context, ref CRMXml.BaseObject baseObject, ref ICRMProjectLinkAttributes crmProjectLinkAttributes,
            ref ICRMProjectAttributesGui crmProjectAttributesGui)
        {
            if (context != null)
                Context = context;

            if (baseObject == null)
                baseObject = BaseObject;

            if (crmProjectLinkAttributes == null)
                crmProjectLinkAttributes = new CRMProjectLinkAttributes(Context, baseObject);

            if (crmProjectAttributesGui == null)
                crmProjectAttributesGui = new CRMProjectAttributesGui();

            ICRMShowDetailsAction showDetailsClientObject = new CRMShowDetailsAction();
            return showDetailsClientObject;
        }

        public override bool ShowDetails(Context context = null, CRMXml.BaseObject baseObject = null,
            ICRMProjectLinkAttributes crmProjectLinkAttributes = null,
            ICRMProjectAttributesGui crmProjectAttributesGui = null, ICRMShowDetailsAction showDetailsAction = null)
        {

            if (showDetailsAction == null)
                showDetailsAction = MakeShowDetailsAction(ref context, ref baseObject, ref crmProjectLinkAttributes,
                    ref crmProjectAttributesGui);
            // Passes the instance Context, which MakeShowDetailsAction has already overwritten
            // with a non-null context argument; when an action is supplied, the context argument
            // is not applied.
            return showDetailsAction.Show(Context, baseObject, crmProjectLinkAttributes, crmProjectAttributesGui);
        }

        [ExcludeFromCodeCoverage]
        internal virtual ICRMDetachAction MakeDetachAction(ref ICRMConnector connector, ref Context context, ref ICRMDetachGui detachGui,
            ref ICommonGui commonGui, ref ICRMLoginAction loginClientObject, ref CRMXml.BaseObject baseObject)
        {
            ICRMDetachAction detachClientObject = null;
            if (context != null)
                Context = context;

            if (connector != null)
                DependencyConnector = connector;

            if (detachGui == null)
                detachGui = new CRMDetachGui();

            if (commonGui == null)
                commonGui = new CommonGui();

            // The default login action is built with its own new CommonGui, not the commonGui
            // argument; the link, sync and settings builders do the same.
            if (loginClientObject == null)
                loginClientObject = new CRMLoginAction(DependencyConnector, Context, new CRMLoginGui(CRMDesktopUtils), new CommonGui(), new CRMLoginXml(),LoginXmlPath);


            if (baseObject == null)
                baseObject = BaseObject;

            detachClientObject = new CRMDetachAction();
            return detachClientObject;

        }


        public override bool Detach(ICRMConnector connector = null, Context context = null, ICRMDetachGui detachGui = null,
            ICommonGui commonGui = null, ICRMLoginAction loginClientObject = null, CRMXml.BaseObject baseObject = null,
            ICRMDetachAction detachAction = null)
        {
            if (detachAction == null)
                detachAction = MakeDetachAction(ref connector, ref context, ref detachGui, ref commonGui,
                    ref loginClientObject, ref baseObject);
            return detachAction.Detach(connector, Context, detachGui, commonGui, loginClientObject, baseObject);
        }

        [ExcludeFromCodeCoverage]
        internal virtual ICRMLinkAction MakeLinkAction(ref ICRMConnector connector, ref Context context, ref ICRMLinkGui linkGui,
            ref ICommonGui commonGui, ref ICRMLoginAction loginClientObject, ref string crmSystemName)
        {
            ICRMLinkAction linkClientObject = null;

            if (context != null)
                Context = context;

            if (connector != null)
                DependencyConnector = connector;

            if (linkGui == null)
                linkGui = new CRMLinkGui(CRMDesktopUtils);

            if (commonGui == null)
                commonGui = new CommonGui();

            if (loginClientObject == null)
                loginClientObject = new CRMLoginAction(DependencyConnector, Context, new CRMLoginGui(CRMDesktopUtils), new CommonGui(), new CRMLoginXml(),LoginXmlPath);

            if (crmSystemName == null)
                crmSystemName = CRMName;

            linkClientObject = new CRMLinkAction(linkGui, commonGui, DependencyConnector, Context, loginClientObject,
                crmSystemName);
            return linkClientObject;
        }

        public override bool Link(string objectTypeName, ICRMConnector connector = null, Context context = null,
            ICRMLinkGui linkGui = null, ICommonGui commonGui = null, ICRMLoginAction loginClientObject = null, string crmSystemName = null,
            ICRMLinkAction linkAction = null
        )
        {
            if (linkAction == null)
                linkAction = MakeLinkAction(ref connector, ref context, ref linkGui, ref commonGui,
                    ref loginClientObject, ref crmSystemName);
            return linkAction.Link(objectTypeName);
        }

        [ExcludeFromCodeCoverage]
        internal virtual IConnectorsSynchronizer MakeSynchronizeAction(ref ICRMConnector connector, ref Context context,
            ref ICRMLoginAction loginAction, ref ISynchronizerLogic synchronizerLogic,
            ref IUploadFilesGui uploadFilesGui, ref IUploadProgressGui uploadProgressGui, ref ICommonGui commonGui, ref string systemName,
            ref CancelSyncDelegate cancelSynchDelegate, string listName, string rootUrl,
            bool showUploadFilesDialog)
        {
            if (connector != null)
                DependencyConnector = connector;

            if (context != null)
                Context = context;

            if (loginAction == null)
                loginAction = new CRMLoginAction(DependencyConnector, Context, new CRMLoginGui(CRMDesktopUtils), new CommonGui(), new CRMLoginXml(), LoginXmlPath);

            if (commonGui == null)
                commonGui = new CommonGui();

            if (systemName == null)
            {
                systemName = CRMName;
            }

            if (synchronizerLogic == null)
            {
                synchronizerLogic = new CRMSynchronizerLogic(DependencyConnector, Context, systemName, BaseObject,
                    loginAction, GroupAttributeName, commonGui);

            }

            if (uploadFilesGui == null)
                uploadFilesGui = new CRMUploadFilesGui(DependencyConnector, loginAction);

            if (uploadProgressGui == null)
                uploadProgressGui = new UploadProgressGui();

            if (cancelSynchDelegate == null)
            {
                cancelSynchDelegate = CancelSyncDelegate;
            }

            // The connector type is fixed to CRM, and the last constructor argument is always null
            // here.
            IConnectorsSynchronizer connSynch = new ConnectorsSynchronizer(Context, synchronizerLogic,
                    uploadFilesGui, uploadProgressGui, commonGui,
                    Consts.ConnectorType.CRM, systemName, cancelSynchDelegate,
                    listName, rootUrl, showUploadFilesDialog, null);
            
            return connSynch;
        }
        
        public override bool Synchronize(ICRMConnector connector = null, Context context = null,
            ICRMLoginAction loginAction = null, ISynchronizerLogic synchronizerLogic = null,
            IUploadFilesGui uploadFilesGui = null, IUploadProgressGui uploadProgressGui = null, ICommonGui commonGui = null,
            string systemName = null,
            CancelSyncDelegate cancelSynchDelegate = null, IConnectorsSynchronizer connSynch = null)
        {
            // Synchronizing from here always uses an empty list name and root URL and shows the
            // upload-files dialog.
            if (connSynch == null)
                connSynch = MakeSynchronizeAction(ref connector, ref context, 
                    ref loginAction, ref synchronizerLogic, 
                    ref uploadFilesGui, ref uploadProgressGui, 
                    ref commonGui, ref systemName,
                    ref cancelSynchDelegate, "", "", true);
            return connSynch.Synchronize();
        }

        [ExcludeFromCodeCoverage]
        internal virtual ICRMSettingsAction MakeCRMSettingsAction(ref ICRMConnector connector, ref Context context, ref ICRMServices crmServices,
            ref ICRMLoginAction loginAction)
        {
            if (connector != null)
                DependencyConnector = connector;

            if (context != null)
                Context = context;

            if (crmServices == null)
                crmServices = this;

            if (loginAction == null)
            {
                loginAction = new CRMLoginAction(DependencyConnector, Context, new CRMLoginGui(CRMDesktopUtils), new CommonGui(), new CRMLoginXml(), LoginXmlPath);
            }

            ICRMSettingsAction settingsAction = new CRMSettingsAction(connector, context, crmServices, loginAction, CRMDesktopUtils);
            return settingsAction;
        }
        
        public override bool Customize(ICRMConnector connector = null, Context context = null,
            ICRMServices crmServices = null, ICRMLoginAction loginAction = null,
            ICRMSettingsAction settingsAction = null)
        {
            if (settingsAction == null)
                settingsAction = MakeCRMSettingsAction(ref connector, ref context, ref crmServices,
                    ref loginAction);
            return settingsAction.Customize();
        }


        [ExcludeFromCodeCoverage]
        public bool  Customize_deprecated()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (DependencyConnector.IsConnectorInit)
                {
                    string idSession = "";
                    Consts.ReturnCode retCode = Consts.ReturnCode.Success;

                    CRMLoginAction loginClientObject = new CRMLoginAction(DependencyConnector, Context, new CRMLoginGui(CRMDesktopUtils),
                        new CommonGui(), new CRMLoginXml(),LoginXmlPath);

                    ICRMLoginHandler loginHandler = loginClientObject.LoginHandler;
                    // A missing login handler, or a session that is not logged in, triggers a full
                    // Login with all defaults; if that fails, customizing stops.
                    if (loginHandler == null || (!loginHandler.IsLogin(Context, ref idSession, ref retCode)))
                    {
                        if (!Login())
                            return false;
                    }

                    // The connector must be a CRMConnector; otherwise the as-cast yields null, the
                    // call throws and the catch returns false.
                    bool retVal = (DependencyConnector as CRMConnector).CRMDesktopUtils.CustomizeXml(Context, ref idSession, ref retCode);
                    return retVal;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                DependencyLogger.WriteError(ex);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
