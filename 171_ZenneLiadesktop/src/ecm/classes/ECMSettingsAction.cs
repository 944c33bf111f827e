/*
 * Runs the settings flow for an ECM connector. Customize shows a wait cursor, checks that the
 * connector is initialised and the user is logged in, saves the project, and then shows the
 * customizer through ECMDesktopUtils.CustomizeXml. It reads the target URL from the system XML
 * before and after the customizer. Only when the two differ, ignoring case, is the new URL put on
 * the Context, written back to the XML, the protected content updated and the status attribute
 * reset. Each step is an internal virtual method that returns false on failure, which ends the
 * chain there. Most dependencies are property-injected, and several fall back to defaults created
 * on first read.
 */
using ZenneLia.desktop.classes;
using ZenneLia.desktop.ecm.interfaces;
using ZenneLia.desktop.interfaces;
using QuaraVo.interfaces;
using QuaraVo.ui;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using JalreTix;
using Consts = RenveRix.common.Consts;
using JalreTix.interfaces;
using RenveRix.common.xml;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMSettingsAction : IECMSettingsAction
    {
        /// <summary>
        /// Backing field for HelperDependency; it stays null until the getter first reads it or a
        /// value is set.
        /// </summary>
        private IHelper _helper;

        private IECMServices _IECMServices;
        private ICommonGui _commonGui;
        private IECMXmlHelper _ecmXmlHelper;
        private IDxConnectorAppHelper _IDxConnectorAppHelper;

        public IECMConnector Connector { get; set; }

        public Context Context { get; set; }

        /// <summary>
        /// Returns the injected helper, or Helper.Instance cached on first read; it is used only
        /// after a URL change, to update the protected content of the system XML.
        /// </summary>
        public IHelper HelperDependency
        {
            get
            {
                if (_helper == null)
                    _helper = Helper.Instance;
                return _helper;
            }
            set { _helper = value; }
        }
        internal IECMDesktopUtils ECMDesktopUtils { get; set; }

        /// <summary>
        /// Assignments go through the properties, so a null ecmServices or ecmXmlHelper is replaced
        /// by a new default instance on first read; CommonGui is not set here and is created
        /// lazily.
        /// </summary>
        public ECMSettingsAction(IECMConnector connector, Context context, IECMServices ecmServices, IECMXmlHelper ecmXmlHelper, IECMDesktopUtils ecmDesktopUtils)
        {
            Connector = connector;
            Context = context;
            ECMServices = ecmServices;
            ECMXmlHelper = ecmXmlHelper;
            ECMDesktopUtils = ecmDesktopUtils;
        }

        internal IECMServices ECMServices
        {
            get
            {
                if (_IECMServices == null)
                    _IECMServices = new ECMServices();
                return _IECMServices;
            }
            set { _IECMServices = value; }
        }

        internal ICommonGui CommonGui
        {
            get
            {
                if (_commonGui == null)
                    _commonGui = new CommonGui();
                return _commonGui;
            }
            set { _commonGui = value; }
        }

        public IECMXmlHelper ECMXmlHelper
        {
            get
            {
                if (_ecmXmlHelper == null)
                    _ecmXmlHelper = new ECMXmlHelper();
                return _ecmXmlHelper;
            }
            set { _ecmXmlHelper = value; }
        }

        /// <summary>
        /// Optional logger; while it is null, Logger returns the default logger of
        /// ElterixLogger.Instance on each read without caching it.
        /// </summary>
        public ILogger DependencyLogger { get; set; }
        private ILogger Logger
        {
            get
            {
                if (DependencyLogger == null)
                {
                    return ElterixLogger.Instance.DefaultLogger;
                }
                return DependencyLogger;
            }
        }

        /// <summary>
        /// Resolved once by DxConnectorAppHelper: the injected value if set at first read,
        /// otherwise a new DxConnectorAppHelper; setting this property after that first read has no
        /// effect.
        /// </summary>
        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }
        [ExcludeFromCodeCoverage]
        private IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                if (_IDxConnectorAppHelper == null)
                {
                    if (DependencyDxConnectorAppHelper != null)
                        _IDxConnectorAppHelper = DependencyDxConnectorAppHelper;
                    else
                        _IDxConnectorAppHelper = new DxConnectorAppHelper();
                }

                return _IDxConnectorAppHelper;
            }
        }

        /// <summary>
        /// Returns true when the customizer completes, whether or not the URL changed, and false
        /// when any step fails or throws. urlBefore must be read before ShowCustomizerForm, because
        /// only the comparison after the customizer detects a change.
        /// </summary>
        public bool Customize()
        {
            try
            {
                // The finally block restores the Default cursor on every exit, including the early
                // returns below.
                CommonGui.Cursor = Cursors.WaitCursor;

                if (!VerifyConnectorInit())
                {
                    Logger.WriteError("VerifyConnectorInit failed");
                    return false;
                }

                if (!VerifyLogin())
                {
                    Logger.WriteError("VerifyLogin failed");
                    return false;
                }

                if (!SaveProject())
                {
                    Logger.WriteError("SaveProject failed");
                    return false;
                }

                var urlBefore = ECMXmlHelper.GetTargetURL(Context);
                
                if (!ShowCustomizerForm())
                {
                    Logger.WriteError("ShowCustomizerForm failed");
                    return false;
                }

                // The status attribute is reset only when the server URL changed. If the URL
                // stayed the same, nothing is reset and this method returns true.
                if (urlBefore.ToLower() == ECMXmlHelper.GetTargetURL(Context).ToLower())
                    return true;

                // AfterCustomizeCalled reads the URL again, stores it on the Context and writes it
                // to the XML; only when that succeeds is the status attribute re-initialised
                // through ECMServices.
                if (AfterCustomizeCalled(urlBefore))
                    ECMServices.InitStatusAttribute();
                else
                {
                    Logger.WriteError("UpdateXmlAfterCustomizeCalled failed");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error handler may fill strErrorSave and rc from the exception. A message box
                // appears only when it produced text, with a warning icon for ErrorNoConnection
                // and an error icon otherwise; in every case the method returns false.
                Logger.WriteError(ex);

                string strErrorSave = "";
                Consts.ReturnCode rc = Consts.ReturnCode.Success;
                DxConnectorAppHelper.ErrorHandler(ex, ref strErrorSave, ref rc);

                if (!string.IsNullOrEmpty(strErrorSave))
                {
                    strErrorSave = "Settings failed.\n" + strErrorSave;
                    string caption = "Settings failed";
                    CommonGui.ShowMessage(strErrorSave,
                                          caption,
                                          MessageBoxButtons.OK,
                                          rc == Consts.ReturnCode.ErrorNoConnection
                                              ? MessageBoxIcon.Warning
                                              : MessageBoxIcon.Error);
                }

                return false;
            }
            finally
            {
                CommonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs CustomizeXml on the Context. On failure it shows errMsg in a box titled with the
        /// ECM system name, but only when a message came back, and returns false.
        /// </summary>
        internal virtual bool ShowCustomizerForm()
        {
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            if (!ECMDesktopUtils.CustomizeXml(Context, ref errMsg, ref rc))
            {
                Logger.WriteError("CustomizeXml failed");

                if (!string.IsNullOrEmpty(errMsg))
                    CommonGui.ShowMessage(errMsg, "Customize " + ECMServices.ECMSystemName + " Failed", MessageBoxButtons.OK,
                              MessageBoxIcon.Error);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows an error box and returns false when the connector reports that it is not
        /// initialised.
        /// </summary>
        internal virtual bool VerifyConnectorInit()
        {
            if (!Connector.IsConnectorInit)
            {
                _commonGui.ShowMessage("Create connector " + ECMServices.ECMSystemName + " failed.",
                                 "Create Connector Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.WriteError("Connector is not init");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false only when the connector has no login handler or a new login returns none.
        /// If the current session fails verification, ECMServices.Login is called with all ten
        /// arguments null and any non-null handler counts as success; that handler is kept only in
        /// a local variable.
        /// </summary>
        internal virtual bool VerifyLogin()
        {
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;

            var loginHandler = Connector.LoginHandler;

            if (loginHandler == null)
            {
                Logger.WriteError("LoginHandler from connector is null");
                return false;
            }

            if (!loginHandler.VerifyLogin(ref errMsg, ref rc))
            {
                loginHandler = ECMServices.Login(null,null,null,null,null,null,null,null,null,null);
                if (loginHandler == null)
                {
                    Logger.WriteError("LoginHandler is null after Login was called");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// SaveProject returns a numeric code where 0 means success; any other value fails this
        /// step.
        /// </summary>
        internal virtual bool SaveProject()
        {
            var saveProjectRc = Context.Project.SaveProject();
            if (saveProjectRc != 0)
            {
                Logger.WriteError("failed to save project");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the URL now differs from urlBefore, ignoring case, and the XML
        /// was updated; an unchanged URL also yields false, so callers compare first, as Customize
        /// does.
        /// </summary>
        internal virtual bool AfterCustomizeCalled(string urlBefore)
        {
            var urlAfter = ECMXmlHelper.GetTargetURL(Context);
            if (urlBefore.ToLower() != urlAfter.ToLower())
            {
                // UpdateXmlIfSystemUrlChanged takes no parameter and reads the new URL from
                // Context.NewSystemURL, so it must be set here first.
                Context.NewSystemURL = urlAfter;
                if (UpdateXmlIfSystemUrlChanged()) return true;
                return false;
            }

            return false;
        }

        internal virtual bool UpdateXmlIfSystemUrlChanged()
        {
            // Writes the new URL when one is set; the caller has already compared it with the
            // previous one. The protected content of the system XML is then updated.
            if (!string.IsNullOrEmpty(Context.NewSystemURL))
            {
                Logger.WriteInfo("User changed the server to " + Context.NewSystemURL + ". Change it in xml.");

                ECMXmlHelper.SetTargetURL(Context);
                HelperDependency.UpdateProtectedContent(Context.SystemXmlPath);
                return true;
            }
            return false;
        }
    }
}
