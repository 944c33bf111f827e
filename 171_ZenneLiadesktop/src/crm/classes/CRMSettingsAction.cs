/*
 * Runs the CRM customize action. With the connector initialised, it makes sure the user is logged
 * in, saves the project, then asks the desktop utilities to customize the XML, stopping at the
 * first step that fails. Services, GUI, logger and error helper are created lazily when none was
 * injected. Exceptions are logged, turned into a message by the connector app helper and shown to
 * the user, and the wait cursor set at the start is reset to default on every exit.
 */
using ZenneLia.desktop.classes;
using ZenneLia.desktop.interfaces;
using QuaraVo.interfaces;
using SolreTo.interfaces.crm;
using RenveRix.common;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.classes
{
    class CRMSettingsAction : ICRMSettingsAction
    {
		#region properties
		public ICRMConnector Connector { get; set; }
        public Context Context { get; set; }

        private ICRMServices _ICRMServices;

        /// <summary>
        /// Falls back to a new CRMServices on first read when none is set; the constructor may
        /// store null here, which still leads to the fallback.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal ICRMServices CRMServices
        {
            get
            {
                if (_ICRMServices == null)
                    _ICRMServices = new CRMServices();
                return _ICRMServices;
            }
            set
            {
                _ICRMServices = value;
            }
        }

        public ICRMLoginAction CRMLoginAction  { get; set; }

        private ICommonGui _commonGui;

        [ExcludeFromCodeCoverage]
        internal ICommonGui CommonGui
        {
            get
            {
                if (_commonGui == null)
                    _commonGui = new CommonGui();
                return _commonGui;
            }
            set
            {
                _commonGui = value;
            }
        }
        
        [ExcludeFromCodeCoverage]
        internal ICRMDesktopUtils CRMDesktopUtilsDependency { get; set; }

        public JalreTix.interfaces.ILogger DependencyLogger { get; set; }

        /// <summary>
        /// Reads DependencyLogger on each access, so setting it later takes effect at once;
        /// otherwise the shared default logger is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JalreTix.interfaces.ILogger Logger
        {
            get
            {
                if (DependencyLogger == null)
                    return JalreTix.ElterixLogger.Instance.DefaultLogger;
                else
                    return DependencyLogger;
            }
        }

        #endregion
        [ExcludeFromCodeCoverage]
        public CRMSettingsAction(ICRMConnector connector, Context context, ICRMServices crmServices,
            ICRMLoginAction loginAction, ICRMDesktopUtils crmDesktopUtils)
        {
            Connector = connector;
            Context = context;
            CRMServices = crmServices;
            CRMLoginAction = loginAction;
            CRMDesktopUtilsDependency = crmDesktopUtils;
        }

        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }

        private IDxConnectorAppHelper _IDxConnectorAppHelper;

        [ExcludeFromCodeCoverage]
        private IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                // The chosen helper is cached on first use, so setting
                // DependencyDxConnectorAppHelper after that has no effect.
                if (_IDxConnectorAppHelper == null)
                    if (DependencyDxConnectorAppHelper != null)
                        _IDxConnectorAppHelper = DependencyDxConnectorAppHelper;
                    else
                        _IDxConnectorAppHelper = new DxConnectorAppHelper();
                return _IDxConnectorAppHelper;
            }
        }

        public bool Customize()
        {
            try
            {
                CommonGui.Cursor = Cursors.WaitCursor;

                // Without an initialised connector nothing is attempted; the error is logged and
                // false is returned with no message box.
                if (Connector.IsConnectorInit)
                {
                    if (!VerifyLogin())
                        return false;

                    if (!SaveProject())
                        return false;

                    return ShowCustomizeDialog();
                }
                else
                {
                    Logger.WriteError("Connector is not initialize");
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                string errMsg = "";
                Consts.ReturnCode rc = new Consts.ReturnCode();
                // ErrorHandler fills errMsg and rc from the exception; if it leaves errMsg empty,
                // the failure is only logged and no dialog appears.
                DxConnectorAppHelper.ErrorHandler(e, ref errMsg, ref rc);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    errMsg = "Settings failed.\n" + errMsg;
                    string errorTitle = "Settings failed";
                    CommonGui.ShowMessage(errMsg, errorTitle, MessageBoxButtons.OK,
                        (rc == Consts.ReturnCode.ErrorAuthorization) ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
                }
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the wait cursor does
                // not stay on.
                CommonGui.Cursor = Cursors.Default;
            }
        }

        internal virtual bool VerifyLogin()
        {
            string errMsg = "";
            Consts.ReturnCode rc = new Consts.ReturnCode();
            ICRMLoginHandler cRMLoginHandler = CRMLoginAction.LoginHandler;
            if (cRMLoginHandler == null)
            {
                Logger.WriteDebug("Login handler is null");
                return false;
            }

            // An existing session is reused; only when IsLogin reports no login is a fresh login
            // run through CRMServices, whose result decides the outcome.
            if (!cRMLoginHandler.IsLogin(ref errMsg, ref rc))
            {
                if (!CRMServices.Login())
                    return false;
            }
            return true;
        }

        internal virtual bool SaveProject()
        {
            // Any SaveProjectResult other than OK stops the flow before the customize step.
            if (Context.Project.SaveProject() != Consts.SaveProjectResult.OK)
                return false;
            return true;
        }

        internal virtual bool ShowCustomizeDialog()
        {
            string errMsg = "";
            Consts.ReturnCode rc = new Consts.ReturnCode();

            CommonGui.Cursor = Cursors.WaitCursor;

            // The result of CustomizeXml becomes the result of Customize, whose finally block
            // resets the cursor set just above.
            bool ret = CRMDesktopUtilsDependency.CustomizeXml(Context, ref errMsg, ref rc);

            return ret;
        }
    }
}
