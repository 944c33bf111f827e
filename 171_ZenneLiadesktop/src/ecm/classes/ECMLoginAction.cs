/*
 * Runs the interactive sign-in to the ECM system and records its outcome. Login checks the
 * connector, probes whether the site can be reached, collects credentials through the login GUI,
 * and may switch to a site URL the user entered. It then puts the credentials on the shared
 * Context and calls the login handler, which is taken lazily from the connector. On success the
 * "remember me" choice is saved through the login XML helper; on failure an error is shown and the
 * saved credentials are blanked, unless the connection was lost. VerifyLogin keeps an existing
 * session when the handler confirms it, and otherwise falls back to Login.
 */
using System;
using System.Windows.Forms;
using RenveRix.common;
using SolreTo.interfaces.ecm;
using ZenneLia.desktop.interfaces;
using ZenneLia.desktop.ecm.interfaces;
using QuaraVo.interfaces;
using SolreTo.classes.ecm;

namespace ZenneLia.desktop.ecm.classes
{
    class ECMLoginAction : IECMLoginAction
    {
        ICommonGui _commonGui;
        IECMLoginGui _loginGui;
        IECMConnector _connector;
        Context _context;
        IECMLoginXml _loginXml;
        IECMXmlHelper _ecmXmlHelper;
        IECMStatusAttributeHelper _ecmStatusAttributeHelper;
        string _loginXmlPath;
        string _systemName;
        IECMLoginHandler _loginHandler;
        /// <summary>
        /// Taken from the connector on first read. If the connector returns null, the field stays
        /// null and the connector is asked again on the next read. The setter lets a caller supply
        /// its own handler.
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
                return _loginHandler;
            }
            set
            {
                _loginHandler = value;
            }
        }

        public ECMLoginAction(IECMConnector connector,
                        Context context,
                        ICommonGui commonGui,
                        IECMLoginGui loginGui,
                        IECMLoginXml loginXml,
                        IECMXmlHelper ecmXmlHelper,
                        IECMStatusAttributeHelper ecmStatusAttributeHelper,
                        string loginXmlPath,
                        string systemName,
                        IECMDesktopUtils ecmDesktopUtils)
        {
            _connector = connector;
            _context = context;
            _commonGui = commonGui;
            _loginGui = loginGui;
            _loginXml = loginXml;
            _ecmXmlHelper = ecmXmlHelper;
            _ecmStatusAttributeHelper = ecmStatusAttributeHelper;
            _loginXmlPath = loginXmlPath;
            _systemName = systemName;

        }

        /***
     * Login to cloud 
     * 
     * 1. Get username and password from login GUI
     * 2. try to login to cloud
     * 3. if failed to login display message
     * 
     * returns true if login success to cloud or false otherwise
     ***/
        public bool Login(EcmActions action)
        {
            // Verify that connector initialized correctly
            if (!_connector.IsConnectorInit)
            {
                var msg = @"Login to " + _systemName + " failed." + "\nCould not create connector.";
                _commonGui.ShowMessage(null, msg, _systemName + " Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string username = "";
            string password = "";
            string token = "";
            string domain = "";
            string newSystemURL = "";
            bool useDefaultCredentials = true;
            bool rememberMe = false;
            DialogResult loginResult = System.Windows.Forms.DialogResult.Cancel;
            string errMsg = "";
            // errMsg and rc are passed by ref through the probe, the dialog and the handler, so
            // the failure branch reports whatever the last of those calls left in them.
            Consts.ReturnCode rc = 0;
            try
            {
                bool isCloudAvailable = _connector.ECM.CheckIsCloudAvailable(_context, ref errMsg, ref rc);
                _commonGui.Cursor = Cursors.WaitCursor;

                // Fills the ref locals from the dialog. Only DialogResult.OK leads to a login
                // attempt; any other result returns false without a message.
                loginResult = _loginGui.GetDataFromLoginDialog(_connector, _context, ref username, ref password, ref domain, ref token, ref newSystemURL, ref useDefaultCredentials, ref rememberMe
                    , ref errMsg, ref rc);

                // Check if new site URL is available
                if (!String.IsNullOrEmpty(newSystemURL))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to check if new site URL is available");
                    // The new URL goes on the Context before probing because the probe reads the
                    // Context. If the URL cannot be reached, the Context URL is reset to empty and
                    // isCloudAvailable stays false, so no login is tried.
                    _context.NewSystemURL = newSystemURL;
                    isCloudAvailable = _connector.ECM.CheckIsCloudAvailable(_context, ref errMsg, ref rc);
                    if (!isCloudAvailable)
                    {
                        JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("Found that new site URL:" + newSystemURL + " is not avilable");
                        _context.NewSystemURL = "";
                    }
                }


                _commonGui.Cursor = Cursors.WaitCursor;

                if (loginResult == DialogResult.OK)
                {
                    if (isCloudAvailable)
                    {
                        _context.NewSystemURL = newSystemURL;
                        _context.Credentials = new Credentials(username,
                            password, token, domain,
                            useDefaultCredentials);
                        // Runs after the credentials and URL are on the Context, so the XML helper
                        // sees the final site address.
                        _ecmXmlHelper.UpdateXmlIfSystemUrlChanged(_context, _ecmStatusAttributeHelper);
                    }

                    // Login to cloud
                    if (isCloudAvailable && LoginHandler != null && LoginHandler.Login(ref errMsg, ref rc))
                    {
                        _loginXml.PersistLoginData(rememberMe, _loginXmlPath, username, password, domain);
                        return true;
                    }

                    // Login failed
                    var loginFailedErrorMsg = "";
                    // With no handler, the message stays empty. Otherwise rc == ErrorNoConnection
                    // gives the no-internet resource text, an empty errMsg gives the generic
                    // login-failed text, and any other errMsg is shown as is.
                    if (LoginHandler != null)
                    {
                        if (rc == Consts.ReturnCode.ErrorNoConnection)
                        {
                            loginFailedErrorMsg = Helper.Instance.GetResourceKey("LOGIN_FAILED_NO_INTERNET_CONNECTION_OR_SERVER_IS_DOWN");
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(errMsg))
                            {
                                loginFailedErrorMsg = Helper.Instance.GetResourceKey("ECM_LOGIN_FAILED_MESSAGE");
                            }
                            else
                            {
                                loginFailedErrorMsg = errMsg;
                            }
                        }
                    }
                    DxConnectorApplicationBase.ShowErrorMessage(action, loginFailedErrorMsg, rc, _systemName);

                    // A lost connection keeps the saved credentials for the next try; every other
                    // failure clears them.
                    if (rc != Consts.ReturnCode.ErrorNoConnection)
                        _loginXml.PersistLoginData(false, _loginXmlPath, "", "", "");
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                _commonGui.ShowMessage(null, ex.Message, _systemName + " Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                _commonGui.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// The ref errMsg and rc reflect only the handler's VerifyLogin. Login uses its own locals,
        /// so a fallback login does not write to them.
        /// </summary>
        public bool VerifyLogin(EcmActions action, ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (LoginHandler != null && LoginHandler.VerifyLogin(ref errMsg, ref rc))
                return true;
            
            return Login(action);
        }
    }
}
