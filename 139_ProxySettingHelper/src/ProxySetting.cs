/*
 * Keeps one process-wide map from ProxyType to IWebProxy. The map starts with the system proxy and
 * default credentials for Http, Https and Ftp, then takes entries decrypted from the config file
 * by ProxyXmlHelper.GetProxyInfo on top. UpdateProxyInfo works on a copy of the map, rewrites
 * entries per ProxyInfo through UpdateProxy and swaps the copy back under a lock, so GetProxy
 * always reads a consistent snapshot. Watch points a FileSystemWatcher at the config folder, and
 * its Changed handler reruns UpdateProxyInfo unless ProxyXmlHelper.IsFileProcessing is set.
 * Dispose unhooks the handlers and disposes that shared watcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using JalreTix;
using JalreTix.interfaces;
using ProxySettingHelper.Utils;

namespace ProxySettingHelper
{
    public class ProxySetting: IDisposable
    {
        private static ILogger _log = ElterixLogger.Instance.DefaultLogger;
        /// <summary>
        /// The only instance; the constructor is private.
        /// </summary>
        private static readonly ProxySetting _instance;
        /// <summary>
        /// Read and written only through ProxiesCollection, whose accessors take _syncObj. An entry
        /// may hold null for a protocol set to ProxyMode.None.
        /// </summary>
        private static Dictionary<ProxyType, IWebProxy> _proxiesCollection;
        /// <summary>
        /// Created once in the static constructor but raises no events until Watch runs; nothing
        /// recreates it after Dispose.
        /// </summary>
        private static FileSystemWatcher _watcher;
        /// <summary>
        /// Static, so the finalizer and Dispose of the single instance share it.
        /// </summary>
        private static bool _isDisposed = false;
        private static object _syncObj = new object();
        /// <summary>
        /// The getter returns a new Dictionary on each call, so callers may add or replace entries
        /// without affecting anyone else. The IWebProxy objects inside are the same references,
        /// though, so a change to their properties is seen by every reader. The setter replaces the
        /// whole map in one step.
        /// </summary>
        private static Dictionary<ProxyType, IWebProxy> ProxiesCollection
        {
            get
            {
                lock (_syncObj)
                {
                    return new Dictionary<ProxyType, IWebProxy>(_proxiesCollection);
                }
            }
            set
            {
                lock (_syncObj)
                {
                    _proxiesCollection = value;
                }
            }
        }

        static ProxySetting()
        {
            // Must come before UpdateProxyInfo, which sets Instance.Mode and would otherwise find
            // a null instance.
            _instance = new ProxySetting();
            // Defaults go in first, so the map holds three system proxies even when the config
            // file is missing or fails to load below.
            InitProxyCollection();
            _watcher = new FileSystemWatcher();

            // UpdateProxyInfo logs and rethrows. Swallowing the error here stops a bad config file
            // from failing the type initializer, which would make every later use of ProxySetting
            // throw TypeInitializationException.
            try
            {
                UpdateProxyInfo();
            }
            catch (Exception)
            {
                // already logged in UpdateProxyInfo; keep the default proxies
            }
        }
        /// <summary>
        /// Starts as DefaultIE. UpdateProxyInfo overwrites it with the mode of the last entry it
        /// enumerates, so when the file holds several entries it reflects only one protocol.
        /// </summary>
        private ProxyMode ProxyMode = ProxyMode.DefaultIE;

        private ProxySetting()
        {
        }

        /// <summary>
        /// Dispose calls GC.SuppressFinalize, so this runs only when Dispose was never called.
        /// </summary>
        ~ProxySetting()
        {
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
            Dispose();
        }

        /// <summary>
        /// Each protocol gets the result of its own GetSystemWebProxy call, with the logged-on
        /// user's default credentials. Unknown and DX_NMAP get no entry, so GetProxy returns null
        /// for them until a config entry adds one.
        /// </summary>
        private static void InitProxyCollection()
        {
            var proxiesCollection = new Dictionary<ProxyType, IWebProxy>
            {
                [ProxyType.Http] = WebRequest.GetSystemWebProxy(), // Default is IE-Proxy
            };

            proxiesCollection[ProxyType.Http].Credentials = CredentialCache.DefaultCredentials;
           
            proxiesCollection[ProxyType.Https] = WebRequest.GetSystemWebProxy();
            proxiesCollection[ProxyType.Https].Credentials = CredentialCache.DefaultCredentials;

            proxiesCollection[ProxyType.Ftp] = WebRequest.GetSystemWebProxy();
            proxiesCollection[ProxyType.Ftp].Credentials = CredentialCache.DefaultCredentials;

            ProxiesCollection = proxiesCollection;
        }

		/// <summary>
		/// Installs the default tracker factory only when none is set, then hands over the Http
		/// proxy as it stands right now. This method does not pass on later reloads by
		/// UpdateProxyInfo.
		/// </summary>
		public static void InitUsageTracker()
		{
			if (JalreTix.Analytics.UsageTrackerFactory.Instance == null)
				JalreTix.Analytics.UsageTrackerFactory.SetFactory(new JalreTix.Analytics.UsageTrackerDefaultFactory());
			JalreTix.Analytics.UsageTracker.SetInstanceWithProxy(Instance.GetProxy(ProxyType.Http));
		}
		
        public static ProxySetting Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Reads and writes the singleton's field, whichever instance it is called on.
        /// </summary>
        public ProxyMode Mode
        {
            get { return Instance.ProxyMode; }
            set { Instance.ProxyMode = value; }
        }

        /// <summary>
        /// Returns null in two cases: when the type has no entry, and when its entry was set to
        /// null for ProxyMode.None. The lookup runs on a fresh snapshot copy.
        /// </summary>
        public IWebProxy GetProxy(ProxyType type)
        {
            IWebProxy webProxy = null;
            ProxiesCollection.TryGetValue(type, out webProxy);
            return webProxy;
        }

        /// <summary>
        /// Reports only the Http proxy, and only when it is a WebProxy. Any other IWebProxy, or
        /// null, returns false with all four outputs left as empty strings.
        /// </summary>
        public static bool GetProxyLogonData(out string address, out string port, out string username, out string password)
        {
            address = port = username = password = "";

            if (!(Instance.GetProxy(ProxyType.Http) is WebProxy webProxy))
            {
                return false;
            }

            if (webProxy.Address != null)
            {
                address = webProxy.Address.AbsoluteUri;
                port = webProxy.Address.Port.ToString();
            }

            // User name and password stay empty unless the credentials are a NetworkCredential.
            if (webProxy.Credentials is NetworkCredential networkCredential)
            {
                username = networkCredential.UserName;
                password = networkCredential.Password;
            }
            return true;
        }

        /// <summary>
        /// Leaves the map unchanged when the file is missing, because GetProxyInfo then returns
        /// null. Protocols absent from the file keep their current entries. ToDictionary throws
        /// when two entries share a Type; the copy is not stored yet, so the live map stays as it
        /// was while the error is logged and rethrown. A failure inside UpdateProxy for one entry
        /// is logged there and does not stop the others.
        /// </summary>
        public static void UpdateProxyInfo()
        {
            try
            {
                var proxyInfoCollection = ProxyXmlHelper.GetProxyInfo();
                if (proxyInfoCollection == null)
                {
                    _log.WriteDebug("infoCollection empty , Proxy not updated", "ProxySettingHelper", "ProxySetting", "UpdateProxyInfo");
                    return;
                }

                var proxyCollection = proxyInfoCollection.ToDictionary(x => x.Type);
                // Working copy from the getter. Readers keep seeing the old map until the
                // assignment after the loop.
                var newpPoxyCollection = ProxiesCollection;
                foreach (var kvp in proxyCollection)
                {
                    _log.WriteDebug(kvp.Value.ToString());
                    UpdateProxy(kvp, ref newpPoxyCollection);
                    Instance.Mode = kvp.Value.Mode;
                }
                ProxiesCollection = newpPoxyCollection;
            }
            catch (Exception ex)
            {
                _log.WriteError($"ProxySetting.UpdateProxyInfo(), Exception:{ex}");
                // All callers catch this: the static constructor, OnWatcherChanged and
                // ProxyXmlHelper.Save.
                throw ex;
            }
        }

        public static void Watch()
        {
            // FileSystemWatcher.Path throws for a directory that does not exist, so the folder is
            // created first.
            Directory.CreateDirectory(ProxyXmlHelper.XmlPath);
            Watch(ProxyXmlHelper.XmlPath, ProxyXmlHelper.CONFIG_FILE);
        }

        /// <summary>
        /// The filter limits events to the config file name. LastWrite is included so that a
        /// rewrite by EncryptXml raises Changed. Handlers are attached with += on every call, so
        /// calling Watch twice would run each handler twice per event.
        /// </summary>
        private static void Watch(string path, string filter)
        {
            _log.WriteDebug($"Start watch - {ProxyXmlHelper.XmlPath}", "ProxySettingHelper", "ProxySetting", "Watch");
            _watcher.Path = path;
            _watcher.Filter = filter;
            _watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            RegisterWatcherEvents();
            _watcher.EnableRaisingEvents = true;
            _watcher.IncludeSubdirectories = true;
        }

        /// <summary>
        /// Attaches the same four handlers that UnRegisterWatcherEvents removes.
        /// </summary>
        private static void RegisterWatcherEvents()
        {
            _watcher.Changed += OnWatcherChanged;
            _watcher.Created += OnWatcherCreated;
            _watcher.Deleted += OnWatcherDeleted;
            _watcher.Error += OnWatcherError;
        }

        private static void UnRegisterWatcherEvents()
        {
            _watcher.Changed -= OnWatcherChanged;
            _watcher.Created -= OnWatcherCreated;
            _watcher.Deleted -= OnWatcherDeleted;
            _watcher.Error   -= OnWatcherError;
        }
        
        /// <summary>
        /// Writes into the caller's working copy, keyed by kvp.Key. None stores null. For Custom,
        /// an address that Uri.CheckHostName rates Unknown (an empty string, for example) leaves
        /// the existing entry untouched. Otherwise a WebProxy for the address and port is stored,
        /// with a NetworkCredential when both user name and password are non-empty and default
        /// credentials otherwise. Any exception is logged and swallowed, so the caller goes on with
        /// the next entry.
        /// </summary>
        private static void UpdateProxy(KeyValuePair<ProxyType, ProxyInfo> kvp, ref Dictionary<ProxyType, IWebProxy> proxiesCollection)
        {
            try
            {
                switch (kvp.Value.Mode)
                {
                    case ProxyMode.None:
                        proxiesCollection[kvp.Key] = null;
                        break;
                    case ProxyMode.Custom:
                        if (Uri.CheckHostName(kvp.Value.ProxyAddress) == UriHostNameType.Unknown)
                        {
                            break;
                        }
                        proxiesCollection[kvp.Key] = new WebProxy(kvp.Value.ProxyAddress, kvp.Value.Port);
                        var flag = string.IsNullOrEmpty(kvp.Value.UserName) || string.IsNullOrEmpty(kvp.Value.Password);
                        proxiesCollection[kvp.Key].Credentials = flag ? CredentialCache.DefaultCredentials : new NetworkCredential(kvp.Value.UserName, kvp.Value.Password);
                        break;
                    case ProxyMode.DefaultIE:
                    default:
                        // Without both user name and password, a fresh system proxy with default
                        // credentials replaces the entry.
                        if (string.IsNullOrEmpty(kvp.Value.UserName) || string.IsNullOrEmpty(kvp.Value.Password))
                        {
                            proxiesCollection[kvp.Key] = WebRequest.GetSystemWebProxy();
                            proxiesCollection[kvp.Key].Credentials = CredentialCache.DefaultCredentials;
                        }
                        else
                        {
                            // With explicit credentials, the AutoConfigURL value under Internet
                            // Settings is read from HKCU first, then HKLM. Registry.GetValue
                            // yields null when the key or value is absent, and read errors are
                            // ignored.
                            object objAutoConfigURL = null;
                            try
                            {
                                objAutoConfigURL = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "AutoConfigURL", null);
                            }
                            catch { }

                            if (objAutoConfigURL == null)
                            {
                                try
                                {
                                    objAutoConfigURL = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "AutoConfigURL", null);
                                }
                                catch { }
                            }

                            IWebProxy defaultProxy = null;
                            // A configured auto-config URL selects the system proxy. Otherwise
                            // WebRequest.DefaultWebProxy is used, with an empty WebProxy as the
                            // last fallback.
                            if (objAutoConfigURL != null)
                            {
                                defaultProxy = WebRequest.GetSystemWebProxy();
                            }
                            else
                            {
                                defaultProxy = WebRequest.DefaultWebProxy;
                            }

                            if (defaultProxy == null)
                            {
                                defaultProxy = new WebProxy();
                            }

                            // WebRequest.DefaultWebProxy is a process-wide object, so when it is
                            // chosen these credentials apply to every request that uses it, not
                            // just to this protocol.
                            defaultProxy.Credentials = new NetworkCredential(kvp.Value.UserName, kvp.Value.Password);

                            proxiesCollection[kvp.Key] = defaultProxy;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                _log.WriteError(e);
            }
        }
        
        /// <summary>
        /// Only logs; nothing here restarts or reconfigures the watcher.
        /// </summary>
        private static void OnWatcherError(object sender, ErrorEventArgs e)
        {
            _log.WriteError(e.GetException());
        }

        /// <summary>
        /// FileSystemWatcher can raise Changed several times for one save, and each call reruns
        /// UpdateProxyInfo. Events that arrive while ProxyXmlHelper.IsFileProcessing is true are
        /// skipped, because Save sets that flag during its write and reloads on its own afterwards.
        /// A read that hits a half-written or locked file fails inside UpdateProxyInfo and leaves
        /// the current proxies in place.
        /// </summary>
        private static void OnWatcherChanged(object source, FileSystemEventArgs e)
        {
            _log.WriteDebug("watcher changed event fired");
            if (ProxyXmlHelper.IsFileProcessing)
            {
                 _log.WriteError($"File in Processing ,  Proxy not updated - {e.FullPath}", "ProxySettingHelper", "ProxySetting", "OnWatcherChanged");
                return;
            }

            _log.WriteDebug($"start update proxy  - {e.FullPath}", "ProxySettingHelper", "ProxySetting", "OnWatcherChanged");
            try
            {
                UpdateProxyInfo();
            }
            catch (Exception)
            {
                // already logged in UpdateProxyInfo; keep the current proxies
            }

            ProxyXmlHelper.IsFileProcessing = false;

        }

        private static void OnWatcherCreated(object source, FileSystemEventArgs e)
        {
            _log.WriteDebug($"Create proxy XmlFile - {e.FullPath}", "ProxySettingHelper", "ProxySetting", "OnWatcherCreated");
        }
        /// <summary>
        /// Only logged. A deleted file leaves the last loaded proxies active, since nothing resets
        /// the map.
        /// </summary>
        private static void OnWatcherDeleted(object source, FileSystemEventArgs e)
        {
            _log.WriteDebug($"Deleted proxy XmlFile - {e.FullPath}", "ProxySettingHelper", "ProxySetting", "OnWatcherCreated");
        }
        /// <summary>
        /// Disposes the static watcher, which nothing recreates, so watching cannot resume in this
        /// process. The proxy map stays usable.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            _isDisposed = true;
            UnRegisterWatcherEvents();
            _watcher.Dispose();
        }

    }
}
