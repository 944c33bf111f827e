/*
 * Stores proxy settings as a data contract and turns them into an IWebProxy for outgoing requests.
 * GetWebProxy branches on Mode: None yields no proxy, Custom builds a WebProxy from the stored
 * address and port, and DefaultIE or any other value relies on the system proxy, with
 * GetProxyAddressFromRegistry checking whether an auto-config URL is set. Credentials are explicit
 * only when IsAuthentication is on and both name and password are present; otherwise the process's
 * default credentials are used. Failures are logged and reported as a null proxy.
 */
using System;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;
using log4net;

namespace UpdaterServiceSetting
{
    [DataContract]
    public class ProxyInfo
    {
        /// <summary>
        /// Windows keeps AutoConfigURL, the proxy auto-config script location, under these Internet
        /// Settings keys; the current-user key is read before the machine-wide one.
        /// </summary>
        private static readonly string LOCAL_MACHINE_KEY = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

        private static readonly string CURRENT_USER_KEY = "HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

        private static readonly string REG_VALUE_NAME = "AutoConfigURL";

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        [DataMember]
        public ProxyType Type { get; set; }
        
        [DataMember]
        public ProxyMode Mode { get; set; }
        
        [DataMember]
        public string UserName { get; set; }
        
        [DataMember]
        public string Password { get; set; }
        
        [DataMember]
        public string ProxyAddress { get; set; }
        
        [DataMember]
        public int Port { get; set; }
        
        [DataMember]
        public bool IsAuthentication { get; set; }

        /// <summary>
        /// Defaults are Unknown type, DefaultIE mode, empty name, password and address, port 8080,
        /// and IsAuthentication false.
        /// </summary>
        public ProxyInfo()
            : this(ProxyType.Unknown, ProxyMode.DefaultIE, string.Empty, string.Empty, string.Empty, 8080)
        {
        }

        /// <summary>
        /// Runs the default constructor first, so only Type differs from the defaults.
        /// </summary>
        public ProxyInfo(ProxyType type)
            : this()
        {
            Type = type;
        }

        public ProxyInfo(ProxyType type, ProxyMode mode, string userName, string password, string proxyAddress, int port)
        {
            Type = type;
            Mode = mode;
            UserName = userName;
            Password = password;
            ProxyAddress = proxyAddress;
            Port = port;
        }

        public override string ToString()
        {
            return string.Format("ProxyType = {0}, ProxyMode = {1}, ProxyAddrees = {2}, UserName = '{3}',  Port = {4}",
                                 Type, Mode, ProxyAddress, UserName, Port);
        }

        /// <summary>
        /// Reference equality returns early; otherwise null and non-ProxyInfo objects compare
        /// unequal before the typed overload runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            var otherObj = obj as ProxyInfo;
            if (otherObj == null)
            {
                return false;
            }

            return Equals(otherObj);
        }

        public bool Equals(ProxyInfo other)
        {
            // IsAuthentication is not compared, so two settings that differ only in that flag are
            // equal; strings compare ordinally and case-sensitively.
            return other != null &&
                   Type == other.Type &&
                   Mode == other.Mode &&
                   UserName == other.UserName &&
                   Password == other.Password &&
                   ProxyAddress == other.ProxyAddress &&
                   Port == other.Port;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public IWebProxy GetWebProxy()
        {
            IWebProxy appliedProxy;
            try
            {
                switch (Mode)
                {
                    // A null result tells the caller to use no proxy; the catch below also returns
                    // null, so the two cases look the same.
                    case ProxyMode.None:
                        {
                            appliedProxy = null;
                            break;
                        }
                    case ProxyMode.Custom:
                        {
                            var webProxy = new WebProxy(ProxyAddress, Port);
                            // True when either name or password is missing; e.g. with
                            // IsAuthentication on, name "u" and an empty password,
                            // DefaultCredentials are still used.
                            bool bCredentialUserAndPass = string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password);
                            webProxy.Credentials = !IsAuthentication || bCredentialUserAndPass
                                                           ? CredentialCache.DefaultCredentials
                                                           : new NetworkCredential(UserName, Password);
                            appliedProxy = webProxy;
                            break;
                        }
                    case ProxyMode.DefaultIE:
                    default:
                        {
                            bool bCredentialUserAndPass = string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password);
                            // Explicit credentials are applied only when authentication is on and
                            // both the name and password are present. The proxy is the system proxy,
                            // which evaluates the registry auto-config script, if there is one, else
                            // the default web proxy.
                            if (IsAuthentication && !bCredentialUserAndPass)
                            {
                                // Only whether this value is empty matters here; its text is not
                                // passed to the proxy.
                                string proxyAddressFromReg = GetProxyAddressFromRegistry();
                                IWebProxy proxyToUse = null;
                                if (string.IsNullOrEmpty(proxyAddressFromReg))
                                {
                                    proxyToUse = WebRequest.DefaultWebProxy;
                                }
                                else
                                {
                                    proxyToUse = WebRequest.GetSystemWebProxy();
                                }
                                proxyToUse.Credentials = new NetworkCredential(UserName, Password);
                                appliedProxy = proxyToUse;
                            }
                            else
                            {
                                // Without usable explicit credentials, the system proxy gets the
                                // process's default credentials.
                                appliedProxy = WebRequest.GetSystemWebProxy();
                                appliedProxy.Credentials = CredentialCache.DefaultCredentials;
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the proxy is logged and turned into a null result.
                _log.Error(ex);
                appliedProxy = null;
            }
            return appliedProxy;
        }

        /// <summary>
        /// Returns the AutoConfigURL value as a string, from the current-user key or else the
        /// machine key. A missing key or value gives null. A registry error on either read is
        /// logged and also gives null, without trying the other key.
        /// </summary>
        private static string GetProxyAddressFromRegistry()
        {
            object value = null;
            try
            {
                value = Registry.GetValue(CURRENT_USER_KEY, REG_VALUE_NAME, null);
            }
            catch (Exception e)
            {
                _log.Error("Get proxy address from registry failed", e);
                return null;
            }
            if (value == null)
            {
                try
                {
                    value = Registry.GetValue(LOCAL_MACHINE_KEY, REG_VALUE_NAME, null);
                }
                catch (Exception e)
                {
                    _log.Error("Get proxy address from registry failed", e);
                    return null;
                }
            }
            if (value == null)
            {
                return null;
            }

            return value.ToString();
        }
    }
}
