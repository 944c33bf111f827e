/*
 * Translates failures from the identity and upload calls into a ReturnCode and a user-facing
 * message. Three overloads handle an HTTP status, an exception and a bare return code, and the
 * first two log the outcome. Messages come from resource keys through an IHelper that defaults to
 * the shared Helper and can be replaced. The handler is a lazily created singleton guarded by a
 * lock.
 */
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using JalreTix;
using JalreTix.interfaces;
using System;
using System.Net;

namespace DravoVex.Client.classes
{
    public class DravoVexErrorHandler
    {
        public static DravoVexErrorHandler Instance
        {
            get
            {
                // The lock is taken on every read, so concurrent first calls still create a single
                // instance.
                lock (Lock)
                {
                    if (Me == null)
                        Me = new DravoVexErrorHandler();
                    return Me;
                }
            }
        }

        private static DravoVexErrorHandler Me;
        private static object Lock = new object();

        private DravoVexErrorHandler()
        { }

        private ILogger _logger;
        public ILogger Logger
        {
            get
            {
                if (_logger == null)
                    _logger = ElterixLogger.Instance.DefaultLogger;
                return _logger;
            }
            set
            {
                _logger = value;
            }
        }

        private IHelper _commonConnectorsHelper;
        public IHelper CommonConnectorsHelper
        {
            get
            {
                if (_commonConnectorsHelper == null)
                    _commonConnectorsHelper = Helper.Instance;
                return _commonConnectorsHelper;
            }
            set
            {
                _commonConnectorsHelper = value;
            }
        }

        /// <summary>
        /// Example: 401 sets ErrorAuthorization and leaves errMsg as it was; 404 sets
        /// ErrorCloudNoConnection with the not-responding text naming DravoVex; 500 sets
        /// ErrorUnknown and clears errMsg to an empty string.
        /// </summary>
        public void ProcessError(HttpStatusCode httpStatucCode, ref ReturnCode rc, ref string errMsg)
        {
            if (httpStatucCode == HttpStatusCode.Unauthorized)
            {
                rc = ReturnCode.ErrorAuthorization;
            }
            else if (httpStatucCode == HttpStatusCode.NotFound)
            {
                rc = ReturnCode.ErrorCloudNoConnection;
                errMsg = string.Format(CommonConnectorsHelper.GetResourceKey("SYSTEM_NOT_RESPONSE"), "DravoVex");
            }
            else
            {
                rc = ReturnCode.ErrorUnknown;
                errMsg = "";
            }
            Logger.WriteInfo("HttpStatusCode: " + httpStatucCode.ToString() + " ReturnCode: " + rc.ToString() + " ErrorMessage: " + errMsg);
        }

        /// <summary>
        /// Classifies by English exception message text, so localized framework messages fall
        /// through to ErrorUnknown.
        /// </summary>
        public void ProcessError(Exception ex, ref ReturnCode rc, ref string errMsg)
        {
            // Checks run in this order and the first match wins; when none matches, the code is
            // ErrorUnknown and errMsg stays as the caller passed it. This first test maps a
            // rejected login fault to the incorrect-credentials code.
            if (ex.Message.StartsWith("An unsecured or incorrectly secured fault was received from the other party. See the inner FaultException for the fault code and detail."))
            {
                rc = ReturnCode.ErrorIncorrectUsernameOrPassword;
                errMsg = CommonConnectorsHelper.GetResourceKey("DX_DRAVOVEX_INCORRECT_USERNAME_OR_PASSWORD");
            }
            else if (ex.Message.StartsWith("The server was unable to process the request due to an internal error"))
            {
                rc = ReturnCode.ErrorCloudNoConnection;
                errMsg = string.Format(CommonConnectorsHelper.GetResourceKey("SYSTEM_NOT_RESPONSE"), "DravoVex");
            }
            else if (ex.InnerException != null && ex.InnerException.Message == "The remote server returned an error: (407) Proxy Authentication Required.")
            {
                rc = ReturnCode.ErrorProxyAuth;
                errMsg = string.Format(Helper.Instance.GetResourceKey("PROXY_AUTHENTICATION_REQUIRED"), "DravoVex");
            }
            else if (ex.Message.StartsWith("There was no endpoint listening at"))
            {
                rc = ReturnCode.ErrorCloudNoConnection;
                errMsg = string.Format(CommonConnectorsHelper.GetResourceKey("SYSTEM_NOT_RESPONSE"), "DravoVex");
            }
            else if (ex.InnerException != null && ex.InnerException.InnerException != null && ex.InnerException.InnerException.Message.StartsWith("The remote name could not be resolved:"))
            {
                rc = ReturnCode.ErrorCloudNoConnection;
                errMsg = string.Format(CommonConnectorsHelper.GetResourceKey("SYSTEM_NOT_RESPONSE"), "DravoVex");
            }
            else
            {
                rc = ReturnCode.ErrorUnknown;
            }

            Logger.WriteInfo("Exception: " + ex.Message + " ReturnCode: " + rc.ToString() + " ErrorMessage: " + errMsg);
        }

        /// <summary>
        /// Only ErrorIncorrectUsernameOrPassword gets a message; every other code leaves errMsg unchanged.
        /// </summary>
        public void ProcessError(ReturnCode rc, ref string errMsg)
        {
            switch (rc)
            {
                case ReturnCode.ErrorIncorrectUsernameOrPassword:
                    errMsg = CommonConnectorsHelper.GetResourceKey("DX_DRAVOVEX_INCORRECT_USERNAME_OR_PASSWORD");
                    break;
            }
        }
    }
}
