/*
 * Logs a user in to a CRM connector. It first fills the context's credentials from a per-system
 * login XML, shows the login dialog, then asks the connector's login handler to log in. On success
 * the credentials are stored in the context and persisted with the remember-me choice. On failure
 * a message box owned by the host's main window is shown, and for errors other than connection
 * problems both the persisted and the in-memory credentials are wiped.
 */
using ZenneLia.desktop.classes;
using ZenneLia.desktop.crm.interfaces;
using ZenneLia.desktop.ecm;
using ZenneLia.desktop.interfaces;
using QuaraVo.ui;
using SolreTo.interfaces.crm;
using RenveRix.common;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using JalreTix;
using Consts = RenveRix.common.Consts;
using System;
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.classes
{
    class CRMLoginAction : ICRMLoginAction
    {
        ICRMConnector _connector;
        Context _context;
        private ICommonGui _commonGui;
        ICRMLoginGui _loginGui;
        ICRMLoginXml _loginXml;
        string _loginXmlPath;

        ICRMLoginHandler _loginHandler;
        /// <summary>
        /// Taken from the connector on first read and cached. While no connector is set it returns
        /// null without caching. A value assigned through the setter takes precedence over the
        /// connector's handler.
        /// </summary>
        public ICRMLoginHandler LoginHandler
        {
            get
            {
                if (_loginHandler == null)
                {
                    if (_connector == null)
                        return (null);
                    _loginHandler = _connector.LoginHandler;
                }
                return (_loginHandler);
            }
            set
            {
                _loginHandler = value;
            }
        }

        // We must have explicit no-parameters ctor since ctor with parameters exist 
        public CRMLoginAction()
        {

        }

        // we must inject the dependecies since we want to test this class, and we can't set Context because it is internal in UT
        public CRMLoginAction(ICRMConnector connector, Context context, ICRMLoginGui loginGui, ICommonGui commonGui, ICRMLoginXml loginXml, string loginXmlPath)
        {
            _connector = connector;
            _context = context;
            _loginGui = loginGui;
            _commonGui = commonGui;
            _loginXml = loginXml;
            _loginXmlPath = loginXmlPath;
        }

        /// <summary>
        /// Returns true only after a successful login. Returns false when the connector is not
        /// initialised, the user cancels, no handler is available or the login fails.
        /// </summary>
        public virtual bool Login()
        {
            if (!_connector.IsConnectorInit)
                return (false);

            // Wraps the host's main window handle so it can own the failure message box. The
            // finally block releases it on every path.
            NativeWindow parentWindow = new NativeWindow();
            try
            {
                _commonGui.Cursor = Cursors.WaitCursor;

                string username = "";
                string password = "";
                string token = "";
                string errorMessage = "";
                bool rememberMe = false;
                Consts.ReturnCode rc = 0;

                // Runs before the dialog so that stored username, password and token can prefill
                // it.
                _context = PopulateContextFromLoginXml();

                DialogResult result = _loginGui.GetDataFromLoginDialog(_connector, _context, ref username, ref password, ref token, ref rememberMe, ref errorMessage, ref rc);

                _commonGui.Cursor = Cursors.WaitCursor;
                if (result == DialogResult.OK)
                {
                    // Stored in the context before calling the handler, whose Login takes no
                    // credentials of its own.
                    _context.Credentials = new Credentials(username, password, token, "", true);
                    ICRMLoginHandler loginHandler = null;
                    if (LoginHandler != null)
                        loginHandler = LoginHandler;
                    else
                    {
                        loginHandler = _connector.LoginHandler;
                    }
                    if ((loginHandler != null) && loginHandler.Login(ref errorMessage, ref rc))
                    {
                        // On success save the token to re-login after next Solbetia opening
                        // The token is from TokenInfo so it contains all needed data
                        _context.Credentials = new Credentials(username, password, token, "", true);
                        _loginXml.PersistLoginData(rememberMe, LoginXmlPath, username, password, token);
                        return (true);
                    }
                    else
                    {
                        string msgOnlogonFailure = "";
                        bool resetTokenWhenLogonFaild = false;
                        // Picks the text by return code. The plain no-connection code always
                        // replaces the message. The no-connection-or-endpoint code only fills an
                        // empty one. Any other code falls back to the connector's failure text and
                        // marks the stored login for reset.
                        if (rc == Consts.ReturnCode.ErrorNoConnection)
                        {
                            // overwrite errorMessage to be as expected
                            errorMessage = Helper.Instance.GetResourceKey("LOGIN_FAILED_NO_INTERNET_CONNECTION");
                        }
                        else if (rc == Consts.ReturnCode.ErrorNoConnectionOrWcfEndPointNotAvailable)
                        {
                            // One case is new computer and the text is different
                            if (String.IsNullOrEmpty(errorMessage))
                                errorMessage = Helper.Instance.GetResourceKey("NO_INTERNET_OR_WCF_UNAVAILABLE");
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(errorMessage))
                                errorMessage = _connector.LoginFailedMessage;
                            resetTokenWhenLogonFaild = true;
                        }
                        msgOnlogonFailure = "Login to " + _connector.SystemName + " failed.\n" + errorMessage;
                        if (ElterixLogger.Instance.DefaultLogger != null)
                            ElterixLogger.Instance.DefaultLogger.WriteError("Login failed. Message: " + msgOnlogonFailure);
                        // The token (from TokenInfo) is no longer valid
                        string caption = _connector.SystemName + " Login";
                        // Upper-cases only the first character; for example "crmx Login" becomes
                        // "Crmx Login".
                        caption = caption[0].ToString().ToUpper() + caption.Substring(1);
                        parentWindow.AssignHandle(new System.IntPtr(_context.Application.MainWindowHandle));
                        _commonGui.ShowMessage(parentWindow, msgOnlogonFailure,
                            caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Connection failures leave the stored login as it is. Other failures save
                        // empty data with remember-me off and reset the context's credentials.
                        if (resetTokenWhenLogonFaild == true)
                        {
                            _loginXml.PersistLoginData(false, LoginXmlPath, "", "", "");
                            _context.Credentials = new Credentials("", "", "", "", true);
                        }
                        return (false);
                    }
                }
                else // user canceled
                    return (false);
            }
            finally
            {
                _commonGui.Cursor = Cursors.Default;
                if (parentWindow != null)
                    parentWindow.ReleaseHandle();
            }
        }
        /// <summary>
        /// Gets the previous login info (username,password) from XML
        /// </summary>
        /// <returns></returns>
        public Context PopulateContextFromLoginXml()
        {
            // If it already populated don't do it again
            if (!String.IsNullOrEmpty(_context.Credentials.Username) && !String.IsNullOrEmpty(_context.Credentials.Password))
                return _context;

            string username = "";
            string password = "";
            string token = "";
            // Runs only when the username or password is empty. It then overwrites all three
            // fields, token included, on the existing Credentials object, which must therefore not
            // be null.
            _loginXml.GetLoginPersistData(LoginXmlPath, ref username, ref password, ref token);
            _context.Credentials.Username = username;
            _context.Credentials.Password = password;
            _context.Credentials.Token = token;

            return _context;
        }

        /// <summary>
        /// Uses the constructor's path if one was given. Otherwise it is built once and cached from
        /// BinPath, a backslash, the CRM name from the system XML and "login.xml"; for example,
        /// BinPath "bin" and CRM name "abc" give "bin\abclogin.xml".
        /// </summary>
        string LoginXmlPath
        {
            get
            {
                if (!String.IsNullOrEmpty(_loginXmlPath))
                    return _loginXmlPath;

                CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
                _loginXmlPath = _context.BinPath + "\\" + crmXml.CRMName + "login.xml";
                return _loginXmlPath;
            }
        }


        /// <summary>
        /// Login reads the fields set by the constructor, _loginGui and _commonGui, not these
        /// properties.
        /// </summary>
        public ICRMLoginGui loginGui { get; set; }

        public ICommonGui commonGui { get; set; }
    }
}
