/*
 * Holds the login dialog's state and performs the login itself. Construction reads any saved
 * credentials from the login XML file. GetSelectedEnvironment picks the environment to preselect.
 * Login checks the input and makes the Salesforce XML file's TargetURL match the chosen
 * environment, logging out and rewriting that file when the environment changes. In PerformLogin
 * mode it then logs in through the CRM and saves or clears the remembered credentials. In
 * CollectDataOnly mode it only applies the environment change and reports success.
 */
using SalesforceConnector;
using RenveRix.common.xml;
using System;
using RenveRix.common;
using RenveRix.common.interfaces;
using Consts = RenveRix.common.Consts;
using CommonConsts = RenveRix.common.Consts;
using JalreTix;
using System.IO;

namespace SalesforceConnectorDesktopUtils.Login
{
    internal class LoginModel
    {
        #region fields

        /// <summary>
        /// Set only at the end of Login on its success path, where retVal is always true, so it
        /// stays false after any failed or aborted attempt.
        /// </summary>
        private bool _loginSuccess;
        private readonly ICRM _crm;
        private Context _context;

        internal bool LoginSuccess
        {
            get { return _loginSuccess; }
            set { _loginSuccess = value; }
        }

        private string _loginXmlPath = "";
        private string _targetUrl = "";
        private string _sfXmlPath = "";
        public readonly string Caption = "Salesforce.com Login";
        /// <summary>
        /// Replaced by the constructor's argument; in CollectDataOnly mode Login never calls the
        /// CRM.
        /// </summary>
        private LoginDialogMode _mode = LoginDialogMode.PerformLogin;

        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginModel"/> class.
        /// <param name="ctx">Application Context</param> 
        /// <param name="crm">Instance of CRM</param>
        /// <param name="loginXmlPath">Login Xml Path</param>
        /// <param name="targetUrl">TargetUrl</param> 
        /// <param name="sfXmlPath">SalesforceXmlPath</param>
        /// <param name="mode">Whether the dialog performs the login or only collects the data</param>
        /// </summary>
        internal LoginModel(Context ctx, ICRM crm, string loginXmlPath, string targetUrl, string sfXmlPath, LoginDialogMode mode)
        {
            _context = ctx;
            _crm = crm;
            _loginXmlPath = loginXmlPath;
            _targetUrl = targetUrl;
            _sfXmlPath = sfXmlPath;
            _mode = mode;

            // Must run after the fields are assigned, because Init reads _loginXmlPath.
            this.Init();
        }

        #endregion

        #region properties

        internal bool CheckRemember { get; set; }
        internal string Username { get; set; }
        internal string Password { get; set; }
        internal string Token { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// CheckRemember starts true and is cleared if the login file is missing or the saved
        /// username or password is empty; an empty token alone does not clear it. LoginXml is still
        /// constructed when the file is missing.
        /// </summary>
        private void Init()
        {
            // Set the default
            this.CheckRemember = true;

            if (!File.Exists(_loginXmlPath))
            {
                this.CheckRemember = false;
            }

            LoginXml oLogin = new LoginXml(_loginXmlPath);

            this.Username = oLogin.Username;
            this.Password = oLogin.Password;
            this.Token = oLogin.Token;

            if (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(this.Password))
            {
                this.CheckRemember = false;
            }

            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo($"Username: {this.Username}");
        }

        /// <summary>
        /// A non-empty _targetUrl wins and is compared case-sensitively with the production URL.
        /// Otherwise TargetUrl is read from the Salesforce XML and compared ignoring case. Anything
        /// that does not match the production URL yields Sandbox. Example: _targetUrl is empty and
        /// the file holds the production URL in upper case, so the result is "Production".
        /// </summary>
        internal string GetSelectedEnvironment()
        {
            string result = "";

            // first priority is what's passed from Solbetia salesforcexml.xml
            if (!string.IsNullOrEmpty(_targetUrl))
            {
                if (_targetUrl == SalesforceConsts.SfEnvironmentUrl.Production)
                {
                    result = SalesforceConsts.SfEnvironment.Production.ToString();
                }
                else
                {
                    result = SalesforceConsts.SfEnvironment.Sandbox.ToString();
                }
            }
            else
            {
                CRMXml oSalesforce = new CRMXml(_sfXmlPath);
                if (oSalesforce.TargetUrl.ToLower() == SalesforceConsts.SfEnvironmentUrl.Production.ToLower())
                {
                    result = SalesforceConsts.SfEnvironment.Production.ToString();
                }
                else
                {
                    result = SalesforceConsts.SfEnvironment.Sandbox.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false when the username or password is empty, when the CRM login fails, or on
        /// any exception; errMsg is set in the first two cases only. A null environment or token
        /// throws inside the try and also ends in false.
        /// </summary>
        internal bool Login(string username, string password, string token, string environment, bool rememberCredentials, ref string errMsg)
        {
            try
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("User press on OK button");
                string msg = "";
                string fieldEmptyMessage = Helper.Instance.GetResourceKey("LOGIN_FIELD_EMPTY_MESSAGE");

                if (string.IsNullOrEmpty(username))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Username is empty");
                    // The resource text is used as a format string, with the field name as its
                    // argument.
                    errMsg = string.Format(fieldEmptyMessage, "Username");
                    return false;
                }

                if (string.IsNullOrEmpty(password))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Password is empty");
                    errMsg = string.Format(fieldEmptyMessage, "Password");
                    return false;
                }

                // Both start as success so that CollectDataOnly mode, which skips the CRM call,
                // falls through to the success path.
                Consts.ReturnCode rc = Consts.ReturnCode.Success;
                bool retVal = true;

                string currentEnv = "";

                CRMXml crmXml = new CRMXml(_sfXmlPath);

                // CRMSystemURL is first set from the file's current target, and currentEnv is
                // lowercased for the comparison below.
                if (crmXml.TargetUrl.ToLower() == SalesforceConsts.SfEnvironmentUrl.Production.ToLower())
                {
                    currentEnv = SalesforceConsts.SfEnvironment.Production.ToString().ToLower();
                    _crm.CRMSystemURL = SalesforceConsts.SfEnvironmentUrl.Production;
                }
                else
                {
                    currentEnv = SalesforceConsts.SfEnvironment.Sandbox.ToString().ToLower();
                    _crm.CRMSystemURL = SalesforceConsts.SfEnvironmentUrl.Sandbox;
                }

                // check whether environment is changed
                if (environment.ToLower() != currentEnv.ToLower())
                {
                    // perform logout
                    _crm.Logout();

                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("User changed the environment to " + environment);

                    // Rewrites the TargetURL node so the file reflects the user's choice; any
                    // environment other than sandbox is written as production. Example: the user
                    // picks "Production" while the file holds the sandbox URL, so the CRM logs
                    // out, the node gets the production URL, and the file is saved and protected
                    // again.
                    System.Xml.XmlDocument xmlSF = new System.Xml.XmlDocument();
                    xmlSF.Load(_sfXmlPath);
                    System.Xml.XmlNode targetUrlNode = xmlSF.DocumentElement.SelectSingleNode("//TargetURL");
                    if (environment.ToLower() == SalesforceConsts.SfEnvironment.Sandbox.ToString().ToLower())
                    {
                        targetUrlNode.InnerText = SalesforceConsts.SfEnvironmentUrl.Sandbox;
                        _crm.CRMSystemURL = SalesforceConsts.SfEnvironmentUrl.Sandbox;
                    }
                    else
                    {
                        targetUrlNode.InnerText = SalesforceConsts.SfEnvironmentUrl.Production;
                        _crm.CRMSystemURL = SalesforceConsts.SfEnvironmentUrl.Production;
                    }

                    // The file is saved before UpdateProtectedContent runs, so the protection
                    // covers the new content.
                    xmlSF.Save(_sfXmlPath);

                    // Protect the modified xml
                    Helper.Instance.UpdateProtectedContent(_sfXmlPath);
                }

                // after the setting has been adjusted, adjust the targetUrl
                if (environment.ToLower() == SalesforceConsts.SfEnvironment.Production.ToString().ToLower())
                {
                    // From here on _targetUrl follows the chosen environment, so later
                    // GetSelectedEnvironment calls return it instead of reading the file.
                    _targetUrl = SalesforceConsts.SfEnvironmentUrl.Production;
                }
                else
                {
                    _targetUrl = SalesforceConsts.SfEnvironmentUrl.Sandbox;
                }

                // use the CRM interface to login
                if (_mode == LoginDialogMode.PerformLogin)
                {
                    if (string.IsNullOrEmpty(_targetUrl))
                    {
                        retVal = _crm.Login(_context, username.Trim(), password.Trim(), token.Trim(), ref msg, ref rc);
                    }
                    else
                    {
                        _crm.CRMSystemURL = _targetUrl;
                        // Username, password and token are trimmed before being sent; the CRM
                        // fills msg and rc on failure.
                        retVal = _crm.Login(_context, username.Trim(), password.Trim(), token.Trim(), ref msg, ref rc);
                    }
                }

                // login failed
                if (retVal == false)
                {
                    // A no-connection code replaces the CRM's message. Otherwise the CRM's message
                    // is used if it is non-empty, and the generic failure text if it is not.
                    if (rc == Consts.ReturnCode.ErrorNoConnection)
                    {
                        msg = Helper.Instance.GetResourceKey("LOGIN_FAILED_NO_INTERNET_CONNECTION");
                    }
                    else if (string.IsNullOrEmpty(msg))
                    {
                        msg = Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_MESSAGE");
                    }
                    errMsg = "Login to salesforce.com failed\n" + msg;
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError($"Login failed. Message: {msg}");
                    return false;
                }
                else if (_mode == LoginDialogMode.PerformLogin)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo($"Login completed successfully. Remember = {rememberCredentials}");

                    // Remember me in the login xml                
                    if (rememberCredentials == true)
                    {
                        LoginXml oLogin = new LoginXml(_loginXmlPath);
                        oLogin.Username = username;
                        oLogin.Password = password;
                        oLogin.Token = token;
                    }
                    else
                    {
                        // An unchecked box blanks all three values, so the next Init finds an
                        // empty username and starts with CheckRemember false.
                        LoginXml oLogin = new LoginXml(_loginXmlPath);
                        oLogin.Username = "";
                        oLogin.Password = "";
                        oLogin.Token = "";
                    }
                }
                this._loginSuccess = retVal;
                return true;
            }
            catch (Exception err)
            {
                // errMsg and LoginSuccess are left unchanged on this path.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(err);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// CollectDataOnly skips the CRM login and the saving of credentials but still applies an
        /// environment change to the Salesforce XML file.
        /// </summary>
        internal enum LoginDialogMode
        {
            CollectDataOnly = 0,
            PerformLogin = 1
        }
    }
}
