/*
 * Reads Hub settings from a mapped HubDAL.config, optionally overridden key by key by a second
 * HubDAL.config beside the favorites path, and wraps the Hub's HTTP endpoints behind one shared
 * HubDAL instance. The constructor loads both configurations, creates the Auth0 credential holder,
 * reads the timeout and starts a background load of saved credentials. Setting credentials
 * resolves the tenant and stores _serverName, and GetHubUri prefixes that server name to each
 * configured endpoint path. Most calls then open a fresh ExtendedWebClient built from _auth0 and
 * _webClientTimeout, so credentials must be set before requests are made. Credentials are kept
 * encrypted in a per-user application data folder.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Configuration;
using Solbetia.DXHubDAL.Model;
using Newtonsoft.Json;
using Solbetia.Encryption;
using JalreTix;
using ZenraFen;

namespace Solbetia.DXHubDAL
{
    public partial class HubDAL
    {
        /// <summary>
        /// Runs once before any HubDAL member is used. It fixes the per-user credential folder and
        /// prepares header parsing before any web client is created.
        /// </summary>
        static HubDAL()
        {
            // Must be set here because _userInfoFolderPath is readonly; both the load and save
            // helpers combine file names onto it.
            _userInfoFolderPath = GetPrivateInfoFolderPath();
            // Called once for the whole process, so every ExtendedWebClient created later shares
            // this setting.
            ExtendedWebClient.SetAllowUnsafeHeaderParsing20();
        }

        /// <summary>
        /// Lazily created shared instance returned by GetInstance and used by
        /// GetHubCredentialsStatus.
        /// </summary>
        private static HubDAL _instance;
        /// <summary>
        /// Shared credential and token holder. Every web client and raw request in this class takes
        /// its authorization from here, so replacing it drops any credentials already set.
        /// </summary>
        private static Auth0 _auth0;
        /// <summary>
        /// Base settings opened from db/Common/HubDAL.config under the assembly folder; read only
        /// through GetHubDalConfigValue.
        /// </summary>
        private static System.Configuration.Configuration _hubDALConfig = null;
        /// <summary>
        /// Optional override configuration; stays null when no favorites folder or no HubDAL.config
        /// exists there, and then only the base file is consulted.
        /// </summary>
        private static System.Configuration.Configuration _hubDALFavoritesConfig = null;

        /// <summary>
        /// Folder under the roaming application data directory that holds the encrypted credential
        /// files.
        /// </summary>
        private static readonly String _userInfoFolderPath;
        /// <summary>
        /// Request timeout handed to every ExtendedWebClient; 0 until the constructor reads it from
        /// configuration.
        /// </summary>
        private static int _webClientTimeout = 0;

        /// <summary>
        /// Creates the instance on the first call only. A favoritesPath given on any later call is
        /// ignored, because the existing instance is returned unchanged.
        /// </summary>
        public static HubDAL GetInstance(String favoritesPath = null)
        {
            if (_instance == null)
            {
                _instance = new HubDAL(favoritesPath);
            }

            return _instance;
        }

        /// <summary>
        /// Static, so it is read by the static GetHubDalConfigurationFilePath during construction;
        /// the constructor must assign it before computing the paths.
        /// </summary>
        private static String _favoritesPath = null;

        /// <summary>
        /// All state set here is static, so each construction, including direct use of this public
        /// constructor, replaces the shared configurations, the Auth0 holder and the timeout used
        /// by every instance.
        /// </summary>
        public HubDAL(String favoritesPath = null)
        {
            _favoritesPath = favoritesPath;
            String favorites = String.Empty;
            // Must follow the _favoritesPath assignment, since the override file is located from
            // that field.
            var configFile = GetHubDalConfigurationFilePath(out favorites);
            
            // A missing base file is only logged; construction carries on and opens the mapped
            // configuration anyway.
            if(!File.Exists(configFile))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.LoadHubDALSettingFile(), missing config file: {configFile}");
            }

            _hubDALConfig = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile}, ConfigurationUserLevel.None);
            // An empty favorites path means no override file was found, so the override
            // configuration stays null.
            _hubDALFavoritesConfig = String.IsNullOrEmpty(favorites) ? null : ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = favorites }, ConfigurationUserLevel.None);
           
            // Created before the background task below, because LoadHubCredentials reads its
            // Username and Password.
            _auth0 = new Auth0();
            // 180000 is the fallback passed to FirstOrDefault for when the TimeOut setting yields
            // no integer.
            _webClientTimeout = GetHubDalConfigValue(HubConfigurationValue.TimeOut).ParseToType<int>().FirstOrDefault(180000);
            // Runs without being awaited, so the constructor returns before saved credentials are
            // applied. A caller that needs _serverName at once may see it still null, in which
            // case GetHubUri returns only the path. With no network, nothing is loaded.
            Task.Run(() => { if (NetworkInterfaceHelper.IsNetworkAvailable()) { LoadHubCredentials(); } });
        }

        /// <summary>
        /// Returns the base config path and reports the override file through the out parameter.
        /// For a favoritesPath such as dir/project.fav the override candidate is dir/HubDAL.config,
        /// used only if that file exists.
        /// </summary>
        private static String GetHubDalConfigurationFilePath(out String favorites)
        {
            String assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Backslashes in the literal are swapped for the platform separator so the relative
            // path also works where the separator is '/'.
            String localConfigFilePath = Path.Combine(assemblyPath, "db\\Common\\HubDAL.config".Replace('\\', Path.DirectorySeparatorChar));
            favorites = String.Empty;
            // Only the directory part of _favoritesPath matters; the file name it points to is
            // discarded.
            if (!String.IsNullOrEmpty(_favoritesPath))
            {
                var dir = Path.GetDirectoryName(_favoritesPath);
                var favFilePath = Path.Combine(dir, "HubDAL.config");
                if (File.Exists(favFilePath))
                    favorites = favFilePath;
            }
            return localConfigFilePath;
        }

        /// <summary>
        /// Builds ApplicationData/Solbetia/DesignXpert/Hub with platform separators. The folder is
        /// not created here; SaveHubCredentialToFile creates it on first save.
        /// </summary>
        private static String GetPrivateInfoFolderPath()
        {
            var commonDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(commonDirectory, "Solbetia\\DesignXpert\\Hub".Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Looks the setting name up in the override configuration first, then in the base one. A
        /// key missing from the base file makes Settings[...] return null, so .Value throws
        /// NullReferenceException. That exception is caught and logged, and null is returned, which
        /// is what lets callers supply defaults through FirstOrDefault.
        /// </summary>
        internal static String GetHubDalConfigValue(HubConfigurationValue value)
        {
            try
            {
                // An override entry wins only when its key is present; keys missing from the
                // override file fall through to the base file.
                if (_hubDALFavoritesConfig != null && _hubDALFavoritesConfig.AppSettings.Settings[value.GetName()] != null)
                    return _hubDALFavoritesConfig.AppSettings.Settings[value.GetName()].Value;

                return _hubDALConfig.AppSettings.Settings[value.GetName()].Value;
            }
            catch (Exception)
            { 
                //Mask exception
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetHubDalConfigValue(), Failed to retrive value:{value.GetName()}");
            }

            // Null here is the signal for missing or unreadable settings; callers that pass it to
            // String.Format or Int32.Parse without a fallback throw.
            return null;
        }

        /// <summary>
        /// Re-read from configuration on every get, so an edited override file takes effect without
        /// restarting only if the configuration object is reloaded; the cached Configuration object
        /// is not refreshed here.
        /// </summary>
        public Boolean TakePriceInfo
        {
            get
            {
                return GetHubDalConfigValue(HubConfigurationValue.HubTakePriceInfo).ParseToType<Boolean>().FirstOrDefault(true /*default to always take price info*/);
            }
        }

        /// <summary>
        /// 10001 is used when the setting is absent or not an integer.
        /// </summary>
        public Int32 MaxDevicesToUploadToHub
        {
            get
            {
                return GetHubDalConfigValue(HubConfigurationValue.MaxDevicesToUploadToHub).ParseToType<Int32>().FirstOrDefault(10001);
            }
        }

        /// <summary>
        /// Returns the configured text, or the built-in warning when the setting has no value.
        /// </summary>
        public String MaxHubDevicesMesage
        {
            get
            {
                return GetHubDalConfigValue(HubConfigurationValue.MaxHubDevicesMesage).FirstOrDefault("WARNING: Solbetia Hub’s limitation currently prohibits uploading a Project with 10000 + unique devices.Please reduce the number of individual SKUs or break this down into two or more Projects.");
            }
        }

        /// <summary>
        /// Falls back to ".UNIQUE_SERVER_ID" when not configured.
        /// </summary>
        public String HubServerIdAttribute
        {
            get
            {
                return GetHubDalConfigValue(HubConfigurationValue.HubServerIdAttribute).FirstOrDefault(".UNIQUE_SERVER_ID");
            }
        }

        /// <summary>
        /// Defaults to true when the setting is missing or not a Boolean.
        /// </summary>
        public Boolean UploadHubServerId
        {
            get
            {
                return GetHubDalConfigValue(HubConfigurationValue.UploadHubServerId).ParseToType<Boolean>().FirstOrDefault(true);
            }
        }

        /// <summary>
        /// Defaults to false, so link support is off unless configured.
        /// </summary>
        public Boolean SupportLinks
        {
            get
            {
                return GetHubDalConfigValue(HubConfigurationValue.HubSupportLinks).ParseToType<Boolean>().FirstOrDefault(false);
            }
        }

        /// <summary>
        /// Chooses which client constructor the three BOM analyzer calls use; defaults to false,
        /// which makes them use the shared _auth0 holder.
        /// </summary>
        public bool UseOriginalTokenForBOMAnalyzer
        {
            get
            {
                return GetHubDalConfigValue(HubConfigurationValue.UseOriginalTokenForBOMAnalyzer).ParseToType<Boolean>().FirstOrDefault(false);
            }
        }

        /// <summary>
        /// Both properties defer to _auth0 on every read and cache nothing here.
        /// </summary>
        public String GetAuthorizationHeader { get { return _auth0.GetAuthorizationHeader(); } }
        public String AuthorizationToken { get { return _auth0.GetAuthorizationToken(); } }

        /// <summary>
        /// Tenant resolved by SetAuth0HubCredentials; also written into the credential file by
        /// SetHubCredentials.
        /// </summary>
        private String _tenant = null;
        /// <summary>
        /// Applies credentials saved on disk only when the in-memory username or password is still
        /// empty. Credentials set earlier by the user therefore win over the file.
        /// </summary>
        private void LoadHubCredentials()
        {
            if (string.IsNullOrEmpty(_auth0.Username) || string.IsNullOrEmpty(_auth0.Password))
            {
                var credentials = LoadHubCredentialsFromFile(bHub: true);
                // A missing, unreadable or incomplete file leaves _auth0 untouched and _serverName
                // null.
                if (credentials?.UserName == null || credentials?.Password == null)
                {
                    return;
                }

                // Passes the saved tenant so GetTenant, a network call, is skipped when the file
                // already holds a tenant.
                SetAuth0HubCredentials(credentials?.UserName, credentials?.Password, credentials?.Tenant, false);
            }

            return;
        }

        private String _serverName = null;
        /// <summary>
        /// Returns true without recomputing tenant or server when the credentials are unchanged and
        /// bOverride is false. Passing bOverride = true forces the tenant lookup and server name to
        /// be rebuilt even for the same credentials.
        /// </summary>
        private Boolean SetAuth0HubCredentials(String username, String password, String tenant = null, Boolean bOverride = false)
        {
            if (!bOverride && !_auth0.IsCredentialsChanged(username, password))
            {
                return true;
            }

            // When _auth0 rejects the credentials, _tenant and _serverName keep their previous
            // values.
            if (!_auth0.SetHubCredentials(username, password))
            {
                return false;
            }

            // A null tenant triggers GetTenant, which falls back to "solbetia" on any failure, so
            // _tenant is never null after this line.
            _tenant = tenant == null ? GetTenant() : tenant;
            // The HubServerName setting is a format string with the tenant in {0}; the built-in
            // default is used when it is not configured.
            _serverName = String.Format(GetHubDalConfigValue(HubConfigurationValue.HubServerName).FirstOrDefault("https://{0}.solbetia.com"), _tenant);

            return true;
        }

        /// <summary>
        /// bHub picks the file: CloudUserInfo.json for Hub credentials, sf.json otherwise. A
        /// missing file, failed decryption or any exception all yield null, so callers must check
        /// for null and for empty fields.
        /// </summary>
        public UserInfoType LoadHubCredentialsFromFile(bool bHub = true)
        {
            try
            {
                String cloudFile = Path.Combine(_userInfoFolderPath, (bHub ? "CloudUserInfo.json" : "sf.json"));
                if (!File.Exists(cloudFile))
                {
                    // Nothing to load
                    return null;
                }

                // DeserializeAndDecrypt reports success through its return value and hands the
                // object back untyped; the "as" cast yields null if it is some other type.
                if (new FileInfo(cloudFile).DeserializeAndDecrypt<UserInfoType>(out object userInfo, ""))
                {
                    return userInfo as UserInfoType;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.LoadHubCredentialFromFile(), Exception: {ex}");
            }

            return null;
        }

        /// <summary>
        /// Asks the "solbetia" host which tenant this login belongs to. The JSON reply is
        /// lower-cased. Any failure or empty reply falls back to "solbetia", so this never returns
        /// null or throws.
        /// </summary>
        private String GetTenant()
        {
            string tenant = string.Empty;

            try 
            {
                using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
               {
                   // The server-name format is filled with the fixed tenant "solbetia" rather than
                   // _tenant, because the tenant is not yet known. No fallback is given for
                   // HubServerName here, so a missing setting makes String.Format throw, which the
                   // catch turns into "solbetia".
                   tenant = String.Format(GetHubDalConfigValue(HubConfigurationValue.HubServerName), "solbetia") + GetHubDalConfigValue(HubConfigurationValue.HubTenant).FirstOrDefault("/hub/api/endpoint/get");

                    // Uses the same timeout as every other call, so an unreachable server stalls
                    // credential setup for up to that long before the fallback applies.
                    var response = wc.DownloadString(tenant);
                    if (!String.IsNullOrEmpty(response))
                    {
                        var jsonObj = JsonConvert.DeserializeObject(response);
                        // The parsed reply is turned back into text and lower-cased, so the tenant
                        // always reaches the server-name format in lower case.
                        return jsonObj.ToString().ToLower();
                    }

                    return "solbetia";
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetTenant(), Exception: {ex}");
                return "solbetia";
            }
        }

        /// <summary>
        /// Plain concatenation with no separator handling: the configured path must begin with "/"
        /// when _serverName has no trailing slash. If _serverName is still null, StringBuilder
        /// starts empty and only the path is returned.
        /// </summary>
        public String GetHubUri(String hubService)
        {
            var requestUri = new StringBuilder(_serverName);

            requestUri.Append(hubService);

            return requestUri.ToString();
        }

        /// <summary>
        /// Writes the encrypted file that LoadHubCredentialsFromFile reads, and returns false on
        /// any exception. The token argument is stored as the Tenant, so the tenant is what
        /// LoadHubCredentials later passes back to SetAuth0HubCredentials.
        /// </summary>
        public Boolean SaveHubCredentialToFile(string usernamem, string password, String token, Boolean bHub)
        {
            try
            {
                var userInfo = new UserInfoType();
                userInfo.UserName = usernamem;
                userInfo.Password = password;
                userInfo.Tenant = token;
                // CreateDirectory does nothing if the folder exists, so the first save also
                // creates the folder on a new machine.
                Directory.CreateDirectory(_userInfoFolderPath);
                return userInfo.SerializeAndEncrypted(Path.Combine(_userInfoFolderPath, (bHub ? "CloudUserInfo.json" : "sf.json")), ""); 
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.SaveHubCredentialToFile(), Exception: {ex}");
            }

            return false;
        }

        /// <summary>
        /// Static entry point; it creates the shared instance if needed, using no favorites path.
        /// </summary>
        public static Boolean GetHubCredentialsStatus(out String username, out String password)
        {
            username = ""; password = "";
            var instance = GetInstance();

            return instance != null ? instance.GetHubCredentials(out username, out password) : false;
        }

        /// <summary>
        /// Reports the in-memory credentials held by _auth0, which may differ from the file on
        /// disk; true only when both are non-empty.
        /// </summary>
        public Boolean GetHubCredentials(out String username, out String password)
        {
            username = _auth0.Username;
            password = _auth0.Password;

            return !String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(password);
        }

        /// <summary>
        /// Unlike the out-parameter overload, this reads the saved file each time and can return
        /// null.
        /// </summary>
        public UserInfoType GetHubCredentials()
        {
            return LoadHubCredentialsFromFile(bHub: true);
        }

        /// <summary>
        /// Same check as GetHubCredentials(out, out), without exposing the values.
        /// </summary>
        public Boolean HasCredentials()
        {
            return !String.IsNullOrEmpty(_auth0.Username) && !String.IsNullOrEmpty(_auth0.Password);
        }

        /// <summary>
        /// Applies the credentials and, only if that succeeds, persists them. The file receives
        /// _auth0's stored values and the resolved _tenant, so the next start can skip the tenant
        /// lookup.
        /// </summary>
        public Boolean SetHubCredentials(String username, String password, Boolean bOverride = false)
        {
            if(!SetAuth0HubCredentials(username, password, null, bOverride))
            {
                return false;
            }

            return SaveHubCredentialToFile(_auth0.Username, _auth0.Password, _tenant, bHub: true);
        }

        /// <summary>
        /// Any exception, including a network failure, is logged and reported as false, so "cannot
        /// share" and "could not ask" look the same to the caller.
        /// </summary>
        public bool CanShareProject(string projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("projectId", projectId);

                try
                {
                    var response = wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubCanShareProject).FirstOrDefault("/hub/api/projects/canusershareproject")));
                    return response.ParseToType<Boolean>();
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.CanShareProject(), Exception: {ex}");
                }
            }

            return false;
        }

        /// <summary>
        /// The project id and the configured default currency id are both sent as query values. If
        /// the request or parsing fails, the configured default is parsed instead. If that setting
        /// is missing too, Int32.Parse(null) throws ArgumentNullException out of this method.
        /// </summary>
        public Int32 GetReportCurrencyId(String projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                var defReportCurrencyId = GetHubDalConfigValue(HubConfigurationValue.DefaultReportCurrencyId);
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("projectId", projectId);
                wc.AddQueryString("defaultReportCurrencyId", defReportCurrencyId);

                try
                {
                    // Builds the base address from the format and _tenant directly rather than
                    // through GetHubUri, and the endpoint path below is fixed rather than read
                    // from configuration.
                    var hubUrl = String.Format(GetHubDalConfigValue(HubConfigurationValue.HubServerName).FirstOrDefault("https://{0}.solbetia.com"), _tenant);
                    return Int32.Parse(wc.DownloadString(hubUrl + "/hub/api/projects/getreportcurrencyid"));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetReportCurrencyId(), Exception: {ex}");
                }

                return Int32.Parse(defReportCurrencyId);
            }
        }

        /// <summary>
        /// The exchange-rate service counts as enabled whenever its base URL setting is non-empty;
        /// its URL is not checked.
        /// </summary>
        public Boolean ExchangeRateServiceEnabled()
        {
            return !String.IsNullOrEmpty(GetHubDalConfigValue(HubConfigurationValue.ExchangeRateServiceBaseUrl));
        }

        /// <summary>
        /// Calls a separate service whose base URL comes from configuration, not from _serverName.
        /// Failure of any kind returns 0.0, so callers cannot tell a failed call from a zero rate.
        /// </summary>
        public double GetExchangeRate(String fromCurrencyCode, string toCurrencyCode, int? forwardType = null)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");

                try
                {
                    var hubUrl = GetHubDalConfigValue(HubConfigurationValue.ExchangeRateServiceBaseUrl);
                    var suffixUrl = $"/api/xrt/get-xrt?from={fromCurrencyCode}&to={toCurrencyCode}";
                    // forwardType is appended only when supplied; for example USD to EUR with
                    // forwardType 2 gives "/api/xrt/get-xrt?from=USD&to=EUR&forwardType=2".
                    // Currency codes are inserted unencoded.
                    suffixUrl += (forwardType != null) ? $"&forwardType={forwardType}": "";

                    // Double.Parse uses the current culture, so the reply must be a number written
                    // in that culture's format.
                    return Double.Parse(wc.DownloadString(hubUrl + suffixUrl));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetExchangeRate, Exception: {ex}");
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Rebuilds the caller's JSON request with only the fields the Hub needs and posts it.
        /// Returns the raw reply, or null when the request fails.
        /// </summary>
        public String GetReportExchangeRatesData(String reqString)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                var defRateMode = GetHubDalConfigValue(HubConfigurationValue.DefaultExchangeRateMode);
                var defForwardType = GetHubDalConfigValue(HubConfigurationValue.DefaultForwarType);
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");

                // Parsed outside the try block, so malformed JSON in reqString throws to the
                // caller instead of returning null.
                dynamic lReqBody = JsonConvert.DeserializeObject(reqString);
                // Keeps projectId, reportCurrencyId and currentExchangeRates from the caller and
                // replaces the rate mode and forward type with the configured defaults. Fields
                // missing from the input become null in the posted body.
                var xchRateReqInfo = new
                {
                    lReqBody.projectId,
                    lReqBody.reportCurrencyId,
                    lReqBody.currentExchangeRates,
                    exchangeRateMode = defRateMode,
                    forwardRateType = defForwardType
                };

                try
                {
                    reqString = JsonConvert.SerializeObject(xchRateReqInfo, Newtonsoft.Json.Formatting.Indented);
                    var hubUrl = String.Format(GetHubDalConfigValue(HubConfigurationValue.HubServerName).FirstOrDefault("https://{0}.solbetia.com"), _tenant);
                    return wc.UploadString(hubUrl + "/hub/api/projects/getreportexchangeratesdata", "POST", reqString);
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetReportExchangeRatesData(), Exception: {ex}");
                }
            }
            return null;
        }

        /// <summary>
        /// Posts the caller's JSON unchanged; failures are only logged, so the caller gets no
        /// indication whether the save happened.
        /// </summary>
        public void SaveReportCurrencyAndExchangeRates(String reqString)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");

                try
                {
                    var hubUrl = String.Format(GetHubDalConfigValue(HubConfigurationValue.HubServerName).FirstOrDefault("https://{0}.solbetia.com"), _tenant);
                    wc.UploadString(
                        hubUrl + "/hub/api/projects/savereportcurrencyandexchangerates", "POST", reqString);
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.SetReportCurrencyAndExchangeRates(), Exception: {ex}");
                }
            }
        }

        /// <summary>
        /// There is no catch here: network errors propagate to the caller. A reply that is not
        /// "true" or "false", after TryParse, counts as false.
        /// </summary>
        public bool IsUploadBeingProcessed(string projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("id", projectId);

                // No fallback path is given; if the setting is missing, GetHubUri receives null
                // and the request goes to the bare server address.
                var jsonResponse = wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubIsUploadBeingProcessed)));

                bool result;
                if (!bool.TryParse(jsonResponse, out result))
                {
                    return false;
                }

                return result;
            }
        }

        /// <summary>
        /// No exception handling, so network failures reach the caller rather than being reported
        /// as false.
        /// </summary>
        public bool CanModifyProject(string projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("projectId", projectId);

                var response = wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubCanModify).FirstOrDefault("/hub/api/projects/canusermodifyproject")));
                return response.ParseToType<Boolean>();
            }
        }

        /// <summary>
        /// Returns whatever ExtendedWebClient.DownloadFile reports; exceptions are not caught here.
        /// </summary>
        public bool DownloadProject(string projectId, string filePath)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("id", projectId);

                return wc.DownloadFile(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubProjectDownload).FirstOrDefault("/hub/api/projects/downloadproject/")), filePath);
            }
        }
        /// <summary>
        /// Returns the decompressed reply text as is; the endpoint path has no built-in fallback.
        /// </summary>
        public String GetProjectWithConfigurations(string projectId)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("Id", projectId);

                return wc.DownloadStringCompressed(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetProjectWithConfigurations)));
            }
        }

        /// <summary>
        /// The reply is expected to be a JSON-encoded string and is unwrapped to plain text; a
        /// reply of another JSON type makes the deserialization throw to the caller.
        /// </summary>
        public String HubGetProjectDownloadScope(string projectId)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("projectId", projectId);

                return JsonConvert.DeserializeObject<String>(wc.DownloadStringCompressed(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetProjectDownloadScope))));
            }
        }

        /// <summary>
        /// Synchronous upload of a project file, identified on the query string by id and name.
        /// </summary>
        public bool UploadFile(string file, string projectId, string projName)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectId", projectId);
                wc.AddQueryString("projectName", projName);

                return wc.UploadFile(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubUploadProject).FirstOrDefault("/hub/api/projects/uploadproject")), file);
            }
        }

        /// <summary>
        /// Starts the upload and returns at once; the outcome reaches the caller only through
        /// uploadFileCallback, which is attached before the upload starts. The client is disposed
        /// when the using block ends, right after the upload is started.
        /// </summary>
        public void FinalizeProposal(string file, string projectId, string projName, string sfToken, UploadFileCompletedEventHandler uploadFileCallback)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectId", projectId);
                wc.AddQueryString("projectName", projName);
                wc.AddQueryString("token", sfToken);
                wc.UploadFileCompleted += uploadFileCallback;
                // The Salesforce-side token travels as a query value next to the project id and
                // name.
                wc.UploadFileAsync(new Uri(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubFinalizeProposal).FirstOrDefault("/hub/api/projects/finalizeproposal"))), "POST", file);
            }
        }

        /// <summary>
        /// Same endpoint and query as UploadFile, but asynchronous, with the result delivered
        /// through the callback.
        /// </summary>
        public void UploadFileAsync(string file, string projectId, string projName, UploadFileCompletedEventHandler uploadFileCallback)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectId", projectId);
                wc.AddQueryString("projectName", projName);
                wc.UploadFileCompleted += uploadFileCallback;
                wc.UploadFileAsync(new Uri(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubUploadProject).FirstOrDefault("/hub/api/projects/uploadproject"))), "POST", file);
            }
        }

        /// <summary>
        /// Returns the decompressed price-list text; errors are not caught here.
        /// </summary>
        public String GetVendorPriceLists()
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                return wc.DownloadStringCompressed(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetVendorPriceLists).FirstOrDefault("/hub/api/userorgroupproperties/getnvendorpricelists")));
            }
        }

        /// <summary>
        /// Returns the decompressed reply for the given project; errors propagate to the caller.
        /// </summary>
        public String GetOpportunityInfoByProjectId(string projectId)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectId", projectId);
                return wc.DownloadStringCompressed(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetOpportunityInfoByProjectId).FirstOrDefault("/hub/api/Projects/GetOpportunityInfoByProjectId")));
            }
        }

        /// <summary>
        /// Builds a page address rather than calling it; with no credentials set yet it is only the
        /// path.
        /// </summary>
        public String GetHubProjectsStandAloneUrl()
        {
            return GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubProjectsStandAlone).FirstOrDefault("/hub/home/hosted/#/projectsstandalone"));
        }

        /// <summary>
        /// A configured postfix makes the address relative to the current tenant server. Otherwise
        /// the absolute BcxAdvisorUrl setting is returned, which may be null.
        /// </summary>
        public String GetBcxAdvisorUrl()
        {
            var uriString = GetHubDalConfigValue(HubConfigurationValue.BcxAdvisorUrlPostfix);
            if (!string.IsNullOrEmpty(uriString))
                return GetHubUri(uriString);
            return GetHubDalConfigValue(HubConfigurationValue.BcxAdvisorUrl);
        }

        /// <summary>
        /// Returned as configured, with no tenant prefix; null when the setting is missing.
        /// </summary>
        public String GetBcxAdvisorControllerUrl()
        {
            return GetHubDalConfigValue(HubConfigurationValue.BcxAdvisorControllerUrl);
        }

        /// <summary>
        /// Returned as text, not parsed; "true" when not configured.
        /// </summary>
        public String IsProductionEnvironment()
        {
            return GetHubDalConfigValue(HubConfigurationValue.IsProductionEnvironment).FirstOrDefault("true");
        }

        /// <summary>
        /// Adds the project id to the query string of the permissions page address.
        /// </summary>
        public String GetHubProjectPermissionsUrl(String projectId)
        {
            // Port = -1 keeps the port out of the string that UriBuilder produces, so the default
            // port does not appear in the result.
            var builder = new UriBuilder(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubProjectPermissions).FirstOrDefault("/hub/home/projectpermissions"))) { Port = -1 };
            var query = HttpUtility.ParseQueryString(builder.Query);
            // Added to any query already present in the configured path rather than replacing it.
            query.Add(HttpUtility.UrlEncode("id"), HttpUtility.UrlEncode(projectId));
            builder.Query = query.ToString();
            return builder.ToString();
        }

        /// <summary>
        /// The NDR id is sent as "tenantid" and the version as "ceversion". The download itself
        /// sits outside the try block, so network errors propagate, while parse errors are logged
        /// and return false.
        /// </summary>
        public bool CanOpenNdsaNdr(string ndrID, string ndrVersion)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("ceversion", ndrVersion);
                wc.AddQueryString("tenantid", ndrID);

                var response = wc.DownloadStringCompressed(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubCanOpenNdr).FirstOrDefault("/hub/api/collectionengine/iseligibletousediscovery")));
                
                try
                {
                    // A reply without an "eligible" member gives a null that cannot convert to
                    // bool, so the conversion throws and the catch returns false.
                    dynamic result = JsonConvert.DeserializeObject(response);
                    return result.eligible;
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.CanOpenNdsaNdr(), Exception: {ex}");
                }
            }

            return false;
        }

        /// <summary>
        /// Pages are 1-based: a pageNumber of 0 or less returns null with total 0, and no request
        /// is sent. take is sent separately from pageSize and is not derived from it.
        /// </summary>
        public IEnumerable<dynamic> GetProjects(out Int32 total, Int32 pageNumber = 1, Int32 pageSize = 10, Int32 take = 10)
        {
            total = 0;
            if (pageNumber <= 0) return null;

            // Example: pageNumber 3 with pageSize 10 gives skip = 20, so the Hub starts after the
            // first two pages.
            var skip = ((pageNumber - 1) * pageSize);
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip");
                wc.Headers["content-type"] = "application/json";

                var postDataObj = new Dictionary<String, String>
                {
                    { "take", take.ToString() },
                    { "skip", skip.ToString() },
                    { "page", pageNumber.ToString() },
                    { "pageSize", pageSize.ToString() }
                };
                var postData = JsonConvert.SerializeObject(postDataObj, Newtonsoft.Json.Formatting.Indented);
                total = 0;
                try
                {
                    // The built-in fallback path has no leading "/", so it relies on how
                    // _serverName ends. The paging values go in the JSON body, not the query.
                    var jsonResponse = wc.UploadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetProjects).FirstOrDefault("hub/api/projects/projects?opportunityId=&filterName=All")), "POST", postData);
                    if (jsonResponse == null) return null;
                    dynamic jsonObj = JsonConvert.DeserializeObject(jsonResponse);

                    // A reply without Data is treated like no result and returns null, with total
                    // left at 0.
                    if (jsonObj.Data == null) return null;

                    // total is the Hub's full count across all pages, not the size of the page
                    // returned.
                    total = jsonObj.Total;

                    return jsonObj.Data.Children();

                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetProjects(), Exception: {ex}");
                }

                return null;
            }
        }

        /// <summary>
        /// from and to are sent as query values that bound the slice of hits. Total stays 0 and
        /// null is returned on any failure or empty reply.
        /// </summary>
        public IEnumerable<dynamic> SearchHub(String criteria, out Int32 Total, Int32 from = 0, Int32 to = 10)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("searchTerm", criteria);
                wc.AddQueryString("from", from.ToString());
                wc.AddQueryString("to", to.ToString());

                Total = 0;
                try
                {
                    var searchResult = wc.DownloadDataCompressed(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubSearch).FirstOrDefault("/hub/api/projects/searchprojects")));
                    if (searchResult == null) return null;

                    // The compressed reply is returned as bytes and decoded as UTF-8 before
                    // parsing.
                    dynamic jsonObj = JsonConvert.DeserializeObject(Encoding.UTF8.GetString(searchResult));
                    Total = jsonObj.Total;

                    return jsonObj.Hits.Children();
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.SearchHub(), Exception: {ex}");
                }

                return null;
            }
        }

        /// <summary>
        /// Sends an HTTP DELETE through HttpWebRequest, copying the Authorization header from
        /// _auth0 by hand.
        /// </summary>
        public bool DeleteFromHub(string projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectId", projectId);

                try
                {
                    // The project id is appended to the configured path unencoded, after
                    // "?ProjectId=".
                    var deleteUrl = GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubDelete).FirstOrDefault("/hub/api/projects/deleteproject") + "?ProjectId=" + projectId);
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(deleteUrl);
                    httpWebRequest.Headers[HttpRequestHeader.Authorization] = _auth0.GetAuthorizationHeader();
                    httpWebRequest.Method = "DELETE";

                    // GetResponse throws WebException for error status codes, so reaching the
                    // return below means the server answered without one. The body is read and
                    // discarded.
                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.DeleteFromHub(), Exception: {ex}");
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the raw reply, or an empty string on failure, which callers cannot tell apart
        /// from an empty reply.
        /// </summary>
        public String GetPreUploadProjectData(string projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("projectId", projectId);
                wc.AddQueryString("projId", projectId);

                try
                {
                    return wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetPreUploadProjectData)));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetPreUploadProjectData(), Exception: {ex}");
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// The project id is sent under the name "itemId"; failure yields an empty string.
        /// </summary>
        public String GetProjectPermissions(string projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                wc.AddQueryString("itemId", projectId);

                try
                {
                    return wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetprojectPermissions)));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetProjectPermissions(), Exception: {ex}");
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Posts the permissions for one project and returns true once any non-error response is
        /// read. The request is built before the try block, so a missing or invalid endpoint
        /// setting throws to the caller.
        /// </summary>
        public bool SetProjectPermissions(string projId, string permissions)
        {
            // permissions is inserted as raw JSON and projId inside quotes, neither escaped. For
            // example, projId "42" and permissions "[]" give {"ProjectId":"42","Permissions":[]}.
            string postData = "{\"ProjectId\":\"" + projId + "\",\"Permissions\":" + permissions + "}";


            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubSetProjectPermissions)));
            httpWebRequest.Headers[HttpRequestHeader.Authorization] = _auth0.GetAuthorizationHeader();
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";

            try
            {
                // The body must be fully written and the stream closed before GetResponse, which
                // sends the request.
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(postData);
                    streamWriter.Flush();
                    streamWriter.Close();

                    // An error status makes GetResponse throw, which the catch turns into false.
                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        String returnResult = streamReader.ReadToEnd();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetProjectPermissions(), Exception: {ex}");
            }

            return false;
        }

        /// <summary>
        /// Returns the raw user list, or an empty string on failure.
        /// </summary>
        public String GetAllUsers()
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                try
                {
                    return wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetAllUsers)));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetProjectPermissions(), Exception: {ex}");
                }
                return String.Empty;
            }
        }
        /// <summary>
        /// Each read performs a fresh network call through GetAllUsers; nothing is cached.
        /// </summary>
        public String Users
        {
            get
            {
                return GetAllUsers();
            }
        }

        /// <summary>
        /// Returns the raw reply, or an empty string on any failure.
        /// </summary>
        public String GetUsersAndGroups()
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.Headers.Add(HttpRequestHeader.Accept, "application/json");
                try
                {
                    return wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetUsersAndGroups)));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.HubGetUsersAndGroups(), Exception: {ex}");
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the analyzer module names from a JSON array of objects with a "Name" member. Any
        /// failure, including an unexpected reply shape, yields an empty list.
        /// </summary>
        public List<String> GetSupportedAnalyzerModules()
        {
            try
            {
                // UseOriginalTokenForBOMAnalyzer chooses between a client built from the original
                // token and one built from the shared _auth0 holder.
                var wc = (UseOriginalTokenForBOMAnalyzer) 
                    ? new ExtendedWebClient(_auth0.GetOrignalToken(), _webClientTimeout)
                    : new ExtendedWebClient(_auth0, _webClientTimeout);

                using (wc)
                {
                    // The configured value is used as a full URL, not passed through GetHubUri, so
                    // it does not follow the tenant server.
                    var response = wc.DownloadString(GetHubDalConfigValue(HubConfigurationValue.GetSupportedAnalyzerModules));
                    if (response != null)
                    {
                        dynamic result = JsonConvert.DeserializeObject(response);
                        // Each element must expose a "Name" member convertible to string;
                        // otherwise the cast throws and the catch returns an empty list.
                        return ((IEnumerable<dynamic>)result).Select(x => (string)x["Name"]).ToList();
                    }

                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetSupportedAnalyzerModules failed ", ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Posts the caller's JSON input to the absolute analyzer URL and returns the reply text,
        /// or an empty string on any failure.
        /// </summary>
        public String ExecuteBOMAnalyzer(String input)
        {
            try
            {
                var wc = (UseOriginalTokenForBOMAnalyzer)
                    ? new ExtendedWebClient(_auth0.GetOrignalToken(), _webClientTimeout)
                    : new ExtendedWebClient(_auth0, _webClientTimeout);
                using (wc)
                {
                    wc.Headers["content-type"] = "application/json";                    
                    return wc.UploadString(GetHubDalConfigValue(HubConfigurationValue.ExecuteBOMAnalyzer), "POST", input);
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetSupportedAnalyzerModules failed ", ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same as ExecuteBOMAnalyzer but against the file-result URL, and it also asks for a
        /// gzip-encoded reply.
        /// </summary>
        public String ExecuteBomAnalyzerFileResult(String input)
        {
            try
            {
                var wc = (UseOriginalTokenForBOMAnalyzer)
                    ? new ExtendedWebClient(_auth0.GetOrignalToken(), _webClientTimeout)
                    : new ExtendedWebClient(_auth0, _webClientTimeout);
                using (wc)
                {
                    wc.Headers["content-type"] = "application/json";
                    wc.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip");
                    return wc.UploadString(GetHubDalConfigValue(HubConfigurationValue.ExecuteBomAnalyzerFileResult), "POST", input);
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetSupportedAnalyzerModules failed ", ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns false only when the file-result URL is not configured. Otherwise it returns true
        /// unless the profile appears in the comma-separated ignore list, and any exception also
        /// ends in true.
        /// </summary>
        public Boolean SupportExecuteBomAnalyzerFileResult(string profile)
        {
            try
            {
                if (String.IsNullOrEmpty(GetHubDalConfigValue(HubConfigurationValue.ExecuteBomAnalyzerFileResult))) 
                    return false;

                String InvalidProfiles = GetHubDalConfigValue(HubConfigurationValue.IgnoreBOMAnylyserFileProfiles);
                // The match ignores case but not spaces: with "a,B", profile "b" gives false,
                // while with "a, B" the entry is " B" and "b" still gives true. A null profile
                // skips the check and returns true.
                if (!String.IsNullOrEmpty(InvalidProfiles) && (profile != null))
                    return !InvalidProfiles.ToUpper().Split(',').Contains(profile?.ToUpper());
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.ToString());
                //Do nothing Always True
            }
            return true;
        }

        public String GetSFDetails()
        {

            try
            {
                // The current in-memory username is sent as the Id, unescaped; before credentials
                // are loaded it is empty.
                var postData = "{\"Id\": \"" + _auth0.Username + "\"}";
                using (ExtendedWebClient webClient = new ExtendedWebClient(_auth0, _webClientTimeout))
                {

                    webClient.Headers["content-type"] = "application/json";
                    var response = webClient.UploadString(GetHubDalConfigValue(HubConfigurationValue.SFDetails),
                                                              "POST", postData);

                    dynamic jsonDetails = JsonConvert.DeserializeObject(response);
                    // Only AccountIdentifier is taken from the reply; a missing member or a failed
                    // request gives an empty string.
                    return jsonDetails.AccountIdentifier;
                }

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetSupportedAnalyzerModules failed ", ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// The input is appended verbatim after the configured path, so the caller must supply any
        /// query separators and encoding.
        /// </summary>
        public String AdvancedSearch( String input)
        {
            try
            {
                using (ExtendedWebClient webClient = new ExtendedWebClient(_auth0, _webClientTimeout))
                {
                    webClient.Headers.Add(HttpRequestHeader.Accept, "application/json");
                    var response = webClient.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubAdvansedSearch) + input));
                    return response;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.AdvancedSearch(), Exception: {ex}");
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the raw reply for the project, or an empty string on failure.
        /// </summary>
        public String GetProjectQuoteId(string projectId)
        {
            using (ExtendedWebClient wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectId", projectId);

                try
                {
                    return wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetProjectQuoteId)));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetProjectQuoteId(), Exception: {ex}");
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Asynchronous: the result reaches the caller only through uploadFileCallback, attached
        /// before the upload starts. The client is disposed as soon as the upload has been started.
        /// </summary>
        public void UploadAttachmentAsync(string file, string projectId, UploadFileCompletedEventHandler uploadFileCallback)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectId", projectId);
                wc.UploadFileCompleted += uploadFileCallback;
                wc.UploadFileAsync(new Uri(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubUploadAttachment).FirstOrDefault("/hub/api/projects/uploadattachment"))), "POST", file);
            }
        }

        /// <summary>
        /// Saves the attachment to filePath and returns the client's result; exceptions are not
        /// caught here.
        /// </summary>
        public bool DownloadAttachment(String attachmentId, string filePath)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("attachmentid", attachmentId);

                return wc.DownloadFile(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubDownloadAttachment).FirstOrDefault("/hub/api/projects/downloadattachment/")), filePath);
            }
        }

        /// <summary>
        /// Returns the raw list for the project, or an empty string on failure.
        /// </summary>
        public String GetAttachments(String projectId)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("projectid", projectId);

                try
                {
                    return wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetAttachments).FirstOrDefault("/hub/api/projects/getattachments/")));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetAttachments(), Exception: {ex}");
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the raw reply for one attachment, or an empty string on failure.
        /// </summary>
        public String GetAttachment(String attachmentId)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                wc.AddQueryString("attachmentid", attachmentId);

                try
                {
                    return wc.DownloadString(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubGetAttachment).FirstOrDefault("/hub/api/projects/getattachment/")));
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetAttachments(), Exception: {ex}");
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Sends an HTTP DELETE through HttpWebRequest with the Authorization header copied from
        /// _auth0. It returns true when no error status is raised and false otherwise.
        /// </summary>
        public bool DeleteAttachment(String attachmentId)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                try
                {
                    // Unlike the other endpoints, this path is fixed and not read from
                    // configuration; the id is appended unencoded.
                    var deleteUrl = GetHubUri("/hub/api/projects/deleteattachment?attachmentId=" + attachmentId);
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(deleteUrl);
                    httpWebRequest.Headers[HttpRequestHeader.Authorization] = _auth0.GetAuthorizationHeader();
                    httpWebRequest.Method = "DELETE";

                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.DeleteAttachment(), Exception: {ex}");
                }

                return false;
            }
        }

        /// <summary>
        /// Downloads a report to filename and returns false on any exception.
        /// </summary>
        public Boolean DownloadReport(string url, string filename)
        {
            using (var wc = new ExtendedWebClient(_auth0, _webClientTimeout))
            {
                try
                {
                    // url must be a path relative to the tenant server, since GetHubUri prefixes
                    // _serverName to it.
                    return wc.DownloadFile(GetHubUri(url), filename);
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.DownloadReport(), Exception: {ex}");
                }

                return false;
            }
        }
    }
}
