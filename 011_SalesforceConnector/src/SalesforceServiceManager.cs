/*
 * Keeps one SOAP client for the Salesforce API, creates it on demand and logs in with the core's
 * stored credentials. It also checks the session again after the client has been idle for more
 * than 15 minutes. Callers reach the client through SFService. Its getter creates the client if
 * none exists, or, after an idle gap, probes the session with a describe call and logs in again if
 * the probe fails. Login and HandleSessionLostCase both go through InitSalesforceService, which
 * also changes process-wide TLS and default proxy settings.
 */
using JalreTix;
using ProxySettingHelper;
using Utils = ProxySettingHelper.Utils;
using SalesforceConnector.SalesforceWebService;
using System;
using System.Net;


namespace SalesforceConnector
{
    public class SalesforceServiceManager : interfaces.ISalesforceServiceManager
    {
        internal SforceService _sfService;
        private SalesforceCore _core;
        private int ServiceTimeout;
        private DateTime _lastAccessToSalesforce;
        private const int MinimumMinutesSalesforceSession = 15;
        public SalesforceServiceManager(SalesforceCore core, int timeout)
        {
            _core = core;
            ServiceTimeout = timeout;
        }
        public string Account
        {
            get
            {
                return "account";
            }
        }

        public string ClientID
        {
            get { return "Solbetia/DesignXpert/"; }
        }

        /// <summary>
        /// Each call replaces the client, so any session header set earlier is gone until Login
        /// runs again. Resetting the access time here means the SFService getter used inside
        /// SetLoginResult does not start another validity check.
        /// </summary>
        public void InitSalesforceService()
        {
            _sfService = new SforceService();
            
            _sfService.Proxy = ProxySetting.Instance.GetProxy(Utils.ProxyType.Https);
            _sfService.CallOptionsValue = new CallOptions();
            _sfService.CallOptionsValue.client = this.ClientID;
            _lastAccessToSalesforce = DateTime.Now;
            // SecurityProtocol and DefaultWebProxy are static, so these assignments affect every
            // web request in the process, not only this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            WebRequest.DefaultWebProxy = _sfService.Proxy;
        }

        private void HandleSessionLostCase()
        {
            InitSalesforceService();
            Login(_core.CurrentUser, _core.Password, _core.Token);
        }

        public void Login(string username, string password, string token)
        {
            if (this._sfService == null)
                InitSalesforceService();

            _sfService.Url = _core.TargetUrl;
            _sfService.Timeout = ServiceTimeout;
            // The token is appended directly to the password, so a null or empty token sends the
            // password alone.
            LoginResult cr = _sfService.login(username, password + token);
            SetLoginResult(cr);
        }
        public void SetLoginResult(LoginResult loginResult)
        {
            SFService.SessionHeaderValue = new SessionHeader();
            SFService.SessionHeaderValue.sessionId = loginResult.sessionId;
            SFService.Url = loginResult.serverUrl;
        }

        public void CheckSessionIsValid()
        {
            if (!SessionIsValid)
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Found that session to Salesforce is invalid => reconnect..");
                HandleSessionLostCase();
            }
        }
        public bool SessionIsValid
        {
            get
            {
                try
                {
                    // Reading the field when it is set avoids going back into the SFService
                    // getter, which calls this property and would otherwise recurse.
                    var sfService = _sfService != null ? _sfService : this.SFService;
                    sfService.describeSObjects(new string[] { Account });
                    return true;
                }
                catch (Exception xcp)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Session to Salesforce is invalid. Error:" + xcp.Message);
                    return false;
                }
            }
        }

        public SforceService SFService
        {
            get
            {
                if(_sfService == null)
                {
                    InitSalesforceService();
                }
                else
                {
                    // Example: 16 minutes after the last access the gap is 960 seconds, above 15 *
                    // 60 = 900, so the session is probed before the client is returned.
                    if ((DateTime.Now - _lastAccessToSalesforce).TotalSeconds > (MinimumMinutesSalesforceSession * 60))
                    {
                        CheckSessionIsValid();
                    }
                    _lastAccessToSalesforce = DateTime.Now;
                }
                return _sfService;
            }
            set
            {
                _sfService = value;
            }
        }
    }
}
