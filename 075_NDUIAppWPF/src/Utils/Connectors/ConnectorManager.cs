/*
 * Signs the user in to a cloud authentication service on a background task and publishes the
 * resulting TokenInfo through a static property and an event. Credentials come either from the
 * caller, in which case they are first stored under the current user's registry key with the
 * password DPAPI-encrypted, or from that stored key. Login publishes a Connecting token at once,
 * and the worker then replaces it with the service's answer or a connectivity-issue token. The
 * service settings are read from appSettings again at each sign-in.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using log4net;
using Microsoft.Win32;
using SyriVo.Auth;

namespace NDUIApp.WPF.Utils.Connectors
{
    /// <summary>
    /// The connection to the Solbetia cloud: signs the user in and checks the licence
    /// (SyriVo.Auth.AuthService) in the background, keeps the resulting token and tells listeners
    /// when it changes. The credentials of the last sign-in are kept for the user, protected for the
    /// user's account, under HKCU\Software\Solbetia\Discovery\Connector. The cloud's addresses and
    /// client are read from the appSettings (AuthUrl, LicenseUrl, AXUploadFileUrl, AuthClientId,
    /// AuthClientSecret, AuthRealm, AuthScope, AuthCiscoRealm, AuthCiscoScope, AuthAudience, AuthLicenses).
    /// </summary>
    public static class ConnectorManager
    {
        /// <summary>
        /// Holds one sign-in; Password holds the decrypted text.
        /// </summary>
        public class Cridentials
        {
            public string UserName { get; set; }
            public string Password { get; set; }
            public bool IsCisco { get; set; }
        }

        /// <summary>
        /// Relative to HKEY_CURRENT_USER, so each Windows user keeps separate credentials.
        /// </summary>
        private const string KeyPath = "Software\\Solbetia\\Discovery\\Connector";
        private static readonly ILog _log = LogManager.GetLogger(typeof(ConnectorManager));
        private static readonly object _lock = new object();

        public static TokenInfo TokenInfo { get; private set; }

        /// <summary>
        /// Raised after every TokenInfo change. For the sign-in result it is raised on a
        /// thread-pool thread, so UI handlers must marshal to their dispatcher.
        /// </summary>
        public static event Action TokenInfoNotify;

        public static bool IsConnecting()
        {
            // True from the start of Login until the worker publishes its result.
            return TokenInfo != null && TokenInfo.Status == AuthStatus.Connecting;
        }

        /// <summary>Signs in again with the kept credentials, unless connected already (or force).</summary>
        public static void QueueLogin(bool force)
        {
            Cridentials cridentials = GetEncryptedCridentials();
            // Skips the sign-in when nothing is stored, when a sign-in is already running, or when
            // already Connected without force. For example, force=true while Connected signs in
            // again, but force=true while Connecting is still skipped.
            if (cridentials == null || IsConnecting() || (!force && TokenInfo != null && TokenInfo.Status == AuthStatus.Connected))
                return;
            Login(cridentials);
        }

        /// <summary>Keeps the credentials and signs in with them.</summary>
        public static void QueueLogin(string userName, string password, bool isCisco)
        {
            Cridentials cridentials = new Cridentials { UserName = userName, Password = password, IsCisco = isCisco };
            // CreateSubKey opens the key or creates it if it does not exist.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("UserName", userName);
                // UTF-8 bytes, encrypted with DPAPI for the current user and no extra entropy,
                // then stored as Base64 in a string value; only the same Windows user can decrypt
                // it.
                key.SetValue("Password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser)));
                // Stored as 1 or 0 and read back with a default of 0.
                key.SetValue("IsCisco", isCisco ? 1 : 0);
            }
            Login(cridentials);
        }

        /// <summary>The kept credentials, or null when the user never signed in here.</summary>
        public static Cridentials GetEncryptedCridentials()
        {
            // OpenSubKey gives null when the key is absent, so the key?. reads yield null and the
            // method returns null.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                string userName = key?.GetValue("UserName") as string;
                string password = key?.GetValue("Password") as string;
                if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                    return null;
                // Corrupt Base64 or data that the current user cannot decrypt throws here; the
                // error is logged and null is returned, so QueueLogin(bool) then does nothing.
                try
                {
                    return new Cridentials
                    {
                        UserName = userName,
                        Password = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), null, DataProtectionScope.CurrentUser)),
                        IsCisco = Convert.ToInt32(key.GetValue("IsCisco", 0)) != 0
                    };
                }
                catch (Exception ex)
                {
                    _log.Error("The kept credentials cannot be read", ex);
                    return null;
                }
            }
        }

        public static string GetAXUploadFileURL()
        {
            return ConfigurationManager.AppSettings["AXUploadFileUrl"];
        }

        private static void Login(Cridentials cridentials)
        {
            lock (_lock)
            {
                // Publishing Connecting before the task starts makes IsConnecting true at once, so
                // a QueueLogin(bool) made in the meantime is skipped.
                SetToken(new TokenInfo { Status = AuthStatus.Connecting });
            }
            Task.Run(() =>
            {
                TokenInfo result;
                try
                {
                    // A blocking service call, kept off the caller's thread by Task.Run.
                    result = AuthService.GetTokenInfo(Settings(), cridentials.UserName, cridentials.Password, cridentials.IsCisco);
                }
                catch (Exception ex)
                {
                    _log.Error("Sign-in failed", ex);
                    // Every failure becomes an AuthConnectivityIssue token carrying the message,
                    // so a finished worker never leaves the status at Connecting.
                    result = new TokenInfo { Status = AuthStatus.AuthConnectivityIssue, Error = ex.Message };
                }
                SetToken(result);
            });
        }

        private static void SetToken(TokenInfo tokenInfo)
        {
            // The property is set before the event is raised, so handlers read the new value.
            TokenInfo = tokenInfo;
            TokenInfoNotify?.Invoke();
        }

        private static AuthSettings Settings()
        {
            var settings = ConfigurationManager.AppSettings;
            // The grant type is fixed to "password". AuthLicenses is split on commas and empty
            // entries are dropped: "a,,b" gives ["a","b"], and a missing setting gives an empty
            // array.
            return new AuthSettings
            {
                Auth0Url = settings["AuthUrl"],
                LicenseURL = settings["LicenseUrl"],
                Grant_Type = "password",
                Client_id = settings["AuthClientId"],
                Client_secret = settings["AuthClientSecret"],
                Realm = settings["AuthRealm"],
                Scope = settings["AuthScope"],
                CiscoRealm = settings["AuthCiscoRealm"],
                CiscoScope = settings["AuthCiscoScope"],
                Aud = settings["AuthAudience"],
                Licenses = (settings["AuthLicenses"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            };
        }
    }
}
