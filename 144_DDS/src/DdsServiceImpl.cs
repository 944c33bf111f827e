/*
 * Asks a DDS server for updates and available CRs by POSTing JSON built from a client request,
 * then maps the JSON reply into UpdaterServiceSetting response and package objects. It also
 * validates registration data through a GET with query parameters that returns XML, and hands
 * tracking calls to OldDdsServiceImpl. DxUpdatesUrl and AvailableCrsUrl must be set before the
 * matching call, and every request goes through the proxy given to the constructor. Most failures
 * are logged and turned into a null result or a status value rather than thrown, so callers must
 * check for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;
using IWebProxy = System.Net.IWebProxy;


namespace DDS
{
    /// <summary>
    /// Public calls catch their own exceptions. Helpers such as the package converters throw, and
    /// rely on those callers to turn the exception into a null response.
    /// </summary>
    public class DdsServiceImpl : IDds
    {
        /// <summary>
        /// Set once in the constructor and used by every outgoing request, including the
        /// OldDdsServiceImpl built for tracking.
        /// </summary>
        private readonly IWebProxy _proxy;
        /// <summary>
        /// Milliseconds, so 60 seconds, applied to the JSON POSTs only; registration validation
        /// sets its own 50 second timeout.
        /// </summary>
        private const int _timeout = 60000;
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Read by GetUpdateResponse on each call; a null or malformed value makes new Uri throw,
        /// which the general catch there turns into a null result.
        /// </summary>
        public string DxUpdatesUrl { get; set; }
        /// <summary>
        /// Read by GetAvailableCrsForPlugin in the same way DxUpdatesUrl is read for update checks.
        /// </summary>
        public string AvailableCrsUrl { get; set; }

        /// <summary>
        /// The proxy is stored as given and assigned to HttpWebRequest.Proxy, where null means no
        /// proxy is used.
        /// </summary>
        public DdsServiceImpl(IWebProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>
        /// Builds the request body, POSTs it, and converts the reply. The result is null on any
        /// failure except HTTP 407, which yields a response that carries only a proxy message.
        /// Callers must treat null as "no information".
        /// </summary>
        public UpdaterServiceSetting.DdsResponse GetUpdateResponse(UpdaterServiceSetting.DdsRequest ddsRequest)
        {
            UpdaterServiceSetting.DdsResponse ddsResponse = null;

            try
            {
                _log.Debug("Getting DDS updates using the new API!");
                var requestObject = CreateDxUserInfo(ddsRequest);
                var json = SendAndGetJson(DxUpdatesUrl, requestObject);
                ddsResponse = ConvertToDdsResponse(json);
            }
            catch (WebException webException)
            {
                // Reads the status code from the exception's response body, or falls back to 500
                // when there is no response.
                HttpStatusCode statusCode = GetWebExceptionHttpStatusCode(webException);
                // Only 407 is turned into a result here; any other WebException leaves ddsResponse
                // null.
                if (statusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    ddsResponse = new UpdaterServiceSetting.DdsResponse()
                    {
                        ServerMessage = "Proxy authentication error - please check you have entered a valid user name and password."
                    };
                }
            }
            catch (Exception exception)
            {
                // Also reached by exceptions thrown from the package converters, so one bad
                // package makes the whole call return null.
                string exceptionMessage = GetaAllExceptionMessages(exception);
                _log.ErrorFormat("Failed to get DDS response. <Exception = {0}>", exceptionMessage);
            }

            return ddsResponse;
        }

        /// <summary>
        /// POSTs requestObject as JSON and returns the raw response body. A non-success status
        /// makes GetResponse throw a WebException, which each caller inspects for its status code.
        /// </summary>
        private string SendAndGetJson(string addressStr, object requestObject)
        {
            _log.DebugFormat("DDS address for request = {0}", addressStr);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(addressStr));
            request.ContentType = "application/json";
            request.Method = "POST";
            request.Proxy = _proxy;
            request.Timeout = _timeout;
            // Write the data that needs to be sent
            using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
            {
                string requestJson = SerializeObject(requestObject);
                streamWriter.Write(requestJson);
                streamWriter.Flush();
                // Only the logged copy is masked; the body already written still holds the real
                // password.
                _log.DebugFormat("Sent info (New API): {0}",
                    ReplaceJsonFieldValue(requestJson, "Password", "*****"));
            }
            // Read the response which is in JSON format.
            string json = null;
            // The body is read to the end as text, with no check on the content type.
            using (var streamReader = new System.IO.StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
            {
                json = streamReader.ReadToEnd();
            }
            // The whole response body is logged at debug level, package URLs included.
            _log.Debug(json);
            return json;
        }

        /// <summary>
        /// Returns null when the JSON cannot be deserialized. Otherwise each package list is copied
        /// only when it is present and non-empty, so an absent list leaves the target list as it
        /// was. ContentFilesPackages feed FilesPackages and ContentDbPackages feed DbPackages.
        /// </summary>
        public UpdaterServiceSetting.DdsResponse ConvertToDdsResponse(string jsonResponse)
        {
            var serverResponse = DeserializeObject<GetUpdatesResponse>(jsonResponse);
            if (serverResponse == null)
            {
                _log.ErrorFormat("Failed to parse server json response. <jsonResponse = {0}>", jsonResponse);
                return null;
            }

            UpdaterServiceSetting.DdsResponse ddsResponse = new UpdaterServiceSetting.DdsResponse();
            if (serverResponse.UpdaterPackages != null && serverResponse.UpdaterPackages.Any())
            {
                ddsResponse.UpdaterPackages.AddRange(ConvertToUpdatePackages(serverResponse.UpdaterPackages));
            }

            if (serverResponse.SoftwarePackages != null && serverResponse.SoftwarePackages.Any())
            {
                ddsResponse.SoftwarePackages.AddRange(ConvertToUpdatePackages(serverResponse.SoftwarePackages));
            }

            if (serverResponse.ContentFilesPackages != null && serverResponse.ContentFilesPackages.Any())
            {
                ddsResponse.FilesPackages.AddRange(ConvertToUpdatePackages(serverResponse.ContentFilesPackages));
            }

            if (serverResponse.ContentDbPackages != null && serverResponse.ContentDbPackages.Any())
            {
                ddsResponse.DbPackages.AddRange(ConvertToUpdatePackages(serverResponse.ContentDbPackages));
            }

            if (serverResponse.PluginPackages != null && serverResponse.PluginPackages.Any())
            {
                ddsResponse.PluginPackages.AddRange(ConvertToPluginUpdatePackages(serverResponse.PluginPackages));
            }

            if (serverResponse.CRPackages != null && serverResponse.CRPackages.Any())
            {
                ddsResponse.CrPackages.AddRange(ConvertToCrUpdatePackages(serverResponse.CRPackages));
            }

            if (serverResponse.PluginsAvailableCRs != null && serverResponse.PluginsAvailableCRs.Any())
            {
                ddsResponse.PluginsThatHaveAvailableCrs.AddRange(serverResponse.PluginsAvailableCRs);
            }

            // Copied whether or not the fields were present; Newtonsoft leaves an absent int at 0
            // and an absent string at null.
            ddsResponse.LicenseRemainingDays = serverResponse.LicenseExpirationRemainingDays;
            ddsResponse.RuntimeId = serverResponse.Runtime;

            // DatabaseType is logged only and is not copied into the response.
            _log.DebugFormat("DDS Returned DatabaseType: {0}", serverResponse.DatabaseType);

            // A validation error is added on top of any packages already converted; it does not
            // clear them.
            if (serverResponse.ValidationError != null)
            {
                _log.ErrorFormat("DDS validation error. <Code = {0}> <Message = {1}>",
                                 serverResponse.ValidationError.ErrorCode, serverResponse.ValidationError.Message);

                ddsResponse.ServerErrorCode = ConvertErrorCode(serverResponse.ValidationError);
                ddsResponse.ServerMessage = serverResponse.ValidationError.Message;
            }
            return ddsResponse;
        }

        /// <summary>
        /// Maps each server package to an UpdatePackage, keeping input order. A package with a null
        /// or empty file list throws and aborts the whole list. For example, with three packages
        /// where the second has no files, nothing is returned.
        /// </summary>
        public List<UpdaterServiceSetting.UpdatePackage> ConvertToUpdatePackages(List<Package> serverPackages)
        {
            List<UpdaterServiceSetting.UpdatePackage> updatePackages = new List<UpdaterServiceSetting.UpdatePackage>();
            foreach (var package in serverPackages)
            {
                if (package.Files == null || !package.Files.Any())
                {
                    throw new Exception(string.Format("Invalid package from server - the package does not contain files. <PackageToVersion = {0}>", package.ToVersion));
                }
                // One UrlData per file, keeping the file order and pairing each URL with its hash.
                List<UpdaterServiceSetting.UrlData> urlDatas = package.Files.Select(fileDetails => new UpdaterServiceSetting.UrlData(fileDetails.Url, fileDetails.Hash)).ToList();
                var updatePackage = new UpdaterServiceSetting.UpdatePackage(ConvertToUpdateType(package.Type),package.ToVersion, urlDatas);
                updatePackages.Add(updatePackage);
            }
            return updatePackages;
        }

        /// <summary>
        /// Only Full and Delta are mapped. Any other value throws, and through
        /// ConvertToUpdatePackages that turns the whole update response into null.
        /// </summary>
        private UpdaterServiceSetting.UpdateType ConvertToUpdateType(PackageTypeEnum ddsUpdateType)
        {
            switch (ddsUpdateType)
            {
                case PackageTypeEnum.Full:
                    return UpdaterServiceSetting.UpdateType.Full;
                case PackageTypeEnum.Delta:
                    return UpdaterServiceSetting.UpdateType.Delta;
                default:
                    throw new ArgumentOutOfRangeException("ddsUpdateType", ddsUpdateType, null);
            }
        }

        /// <summary>
        /// Same rule as ConvertToUpdatePackages: any plugin package without files throws, and Name,
        /// Description and Version pass through unchanged.
        /// </summary>
        public List<UpdaterServiceSetting.PluginUpdatePackage> ConvertToPluginUpdatePackages(List<PluginPackage> serverPackages)
        {
            List<UpdaterServiceSetting.PluginUpdatePackage> updatePackages = new List<UpdaterServiceSetting.PluginUpdatePackage>();
            foreach (var package in serverPackages)
            {
                if (package.Files == null || !package.Files.Any())
                {
                    throw new Exception(string.Format("Invalid package from server - the package does not contain files. <PackageToVersion = {0}>", package.Version));
                }
                List<UpdaterServiceSetting.UrlData> urlDatas = package.Files.Select(fileDetails => new UpdaterServiceSetting.UrlData(fileDetails.Url, fileDetails.Hash)).ToList();
                var updatePackage = new UpdaterServiceSetting.PluginUpdatePackage(package.Name, package.Description, package.Version, urlDatas);
                updatePackages.Add(updatePackage);
            }
            return updatePackages;
        }

        /// <summary>
        /// Each CR keeps its owning PluginName alongside its own name and version; a CR with no
        /// files throws for the whole list.
        /// </summary>
        public List<UpdaterServiceSetting.CrUpdatePackage> ConvertToCrUpdatePackages(List<CrPackage> serverPackages)
        {
            List<UpdaterServiceSetting.CrUpdatePackage> updatePackages = new List<UpdaterServiceSetting.CrUpdatePackage>();
            foreach (var package in serverPackages)
            {
                if (package.Files == null || !package.Files.Any())
                {
                    throw new Exception(string.Format("Invalid package from server - the package does not contain files. <PackageToVersion = {0}>", package.Version));
                }

                List<UpdaterServiceSetting.UrlData> urlDatas = package.Files.Select(fileDetails => new UpdaterServiceSetting.UrlData(fileDetails.Url, fileDetails.Hash)).ToList();
                var updatePackage = new UpdaterServiceSetting.CrUpdatePackage(package.PluginName, package.Name, package.Description, package.Version, urlDatas);
                updatePackages.Add(updatePackage);
            }
            return updatePackages;
        }

        /// <summary>
        /// Compact output by default. On failure it logs and returns null instead of throwing, so
        /// the request body can end up empty.
        /// </summary>
        private string SerializeObject<T>(T obj, bool indent = false)
        {
            try
            {
                var formatting = indent ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None;
                return JsonConvert.SerializeObject(obj, formatting);
            }
            catch (Exception exception)
            {
                _log.Error("Exception while trying to serialize request object.", exception);
                return null;
            }
        }

        /// <summary>
        /// Returns default(T), which is null for the response classes, when the JSON cannot be
        /// parsed; callers test for null to detect this.
        /// </summary>
        private T DeserializeObject<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception exception)
            {
                _log.Error("Exceptionw while trying to deserialize request object.", exception);
                return default(T);
            }
        }

        /// <summary>
        /// Flattens DdsRequest into the nested DXUserInfo the server expects. The result is null if
        /// any of the nested parts it reads is null.
        /// </summary>
        private GetDXUpdatesRequest CreateDxUserInfo(UpdaterServiceSetting.DdsRequest ddsRequest)
        {
            DatabaseTypeEnum dbType;
            // Parsing ignores case. On failure TryParse leaves dbType at the enum's default value,
            // and the request is still built with it. A null ClientParameters throws here, outside
            // the try, so it reaches the caller's general catch.
            if (!Enum.TryParse(ddsRequest.ClientParameters.DatabaseType, true, out dbType))
            {
                _log.ErrorFormat("Failed to parse DB type. <DbTypeStr = {0}>", ddsRequest.ClientParameters.DatabaseType);
            }

            // Any NullReferenceException from RegInfo, Versions or InstalledVersions is caught
            // here and logged, and the method returns null.
            try
            {
                var request = new GetDXUpdatesRequest
                    {
                        DXUserInfo = new DXUserInfo
                            {
                                Username = ddsRequest.ClientParameters.RegInfo.UserName,
                                Password = ddsRequest.ClientParameters.RegInfo.Password,
                                SerialNumber = ddsRequest.ClientParameters.RegInfo.SerialNumber,
                                UpdaterVersion = ddsRequest.UpdaterVersion,
                                DesignXpertVersion = ddsRequest.ClientParameters.Versions.SoftwareVersion,
                                ContentDbVersion = ddsRequest.ClientParameters.Versions.DBVersion,
                                ContentFilesVersion = ddsRequest.ClientParameters.Versions.FileVersion,
                                InstalledDesignXpertVersion = ddsRequest.InstalledVersions.SoftwareVersion,
                                InstalledContentDbVersion = ddsRequest.InstalledVersions.DBVersion,
                                InstalledContentFilesVersion = ddsRequest.InstalledVersions.FileVersion,
                                MachineInformation = GetMachineInformation(ddsRequest.ClientParameters),
                                ApplicationType = TranslateAppType(ddsRequest.ClientParameters.AppType),
                                DatabaseType = dbType,
                                UserMode = ParseUserMode(ddsRequest.UserMode),
                                Runtime = ddsRequest.ClientParameters.RuntimeId,
                                DesignXpertLastLaunch = ddsRequest.ClientParameters.ClientLastLaunchTime,
                                Plugins = TranslatePluginsList(ddsRequest.ClientParameters.Versions.PluginsInfos),
                                Crs = TranslateCrsList(ddsRequest.ClientParameters.Versions.CrsInfos)
                            }
                    };
                return request;
            }
            catch (Exception exception)
            {
                _log.ErrorFormat("Failed to build DXUserInfo object. <DdsRequest = {0}> <Exception = {1}>", ddsRequest, exception);
            }
            return null;
        }

        /// <summary>
        /// Always returns a list, empty when the input is null or empty, so the JSON carries an
        /// empty array rather than null.
        /// </summary>
        private List<PluginInfo> TranslatePluginsList(List<UpdaterServiceSetting.PluginsInfo> pluginVersion)
        {
            List<PluginInfo> pluginInformationList = new List<PluginInfo>();

            if (pluginVersion != null && pluginVersion.Any())
            {
                foreach (var pluginInfo in pluginVersion)
                {
                    PluginInfo pluginInformation = new PluginInfo
                    {
                        Name = pluginInfo.Name,
                        Version = pluginInfo.Version
                    };

                    pluginInformationList.Add(pluginInformation);
                }
            }

            return pluginInformationList;
        }

        /// <summary>
        /// Same contract as TranslatePluginsList: null or empty input gives an empty list.
        /// PluginName is carried so each CR stays tied to its plugin.
        /// </summary>
        private List<CrInfo> TranslateCrsList(List<UpdaterServiceSetting.CrInfo> crsVersions)
        {
            List<CrInfo> crInformationList = new List<CrInfo>();

            if (crsVersions != null && crsVersions.Any())
            {
                foreach (var crInfo in crsVersions)
                {
                    CrInfo crInformation = new CrInfo
                    {
                        PluginName = crInfo.PluginName,
                        Name = crInfo.Name,
                        Version = crInfo.Version
                    };

                    crInformationList.Add(crInformation);
                }
            }

            return crInformationList;
        }

        /// <summary>
        /// Only the two listed client types map across. Anything else is logged and sent as None,
        /// and the request still goes out.
        /// </summary>
        private AppTypeEnum TranslateAppType(UpdaterServiceSetting.ApplicationType clientAppType)
        {
            AppTypeEnum ddsAppType = AppTypeEnum.None;
            switch (clientAppType)
            {
                case UpdaterServiceSetting.ApplicationType.DesignXpert:
                    ddsAppType = AppTypeEnum.DesignXpert;
                    break;
                case UpdaterServiceSetting.ApplicationType.SalesXpertPlus:
                    ddsAppType = AppTypeEnum.SalesXpertPlus;
                    break;
                default:
                    _log.ErrorFormat("client ApplicationType is not defined. <ClientApplicationType = {0}>", clientAppType);
                    break;
            }
            return ddsAppType;
        }

        /// <summary>
        /// ComputerId comes from the client parameters, but the OS fields describe the machine
        /// running this code. On failure it returns null, which leaves MachineInformation null in
        /// the request.
        /// </summary>
        private static MachineInfo GetMachineInformation(UpdaterServiceSetting.ClientParams request)
        {
            try
            {
                _log.DebugFormat("MachineInfo: <MachineId = {0}> <OSVersion = {1}> <OSIs64Bit = {2}> <OSName = {3}>", request.ComputerId,
                                 Environment.OSVersion.Version, Environment.Is64BitOperatingSystem, Environment.OSVersion.VersionString);
                return new MachineInfo()
                {
                    MachineId = request.ComputerId,
                    OSVersion = Environment.OSVersion.Version,
                    OSIs64Bit = Environment.Is64BitOperatingSystem,
                    OSName = Environment.OSVersion.VersionString
                };
            }
            catch (Exception exception)
            {
                _log.ErrorFormat("Failed to get MachineInfo. <Exception = {0}>", exception);
            }
            return null;
        }

        /// <summary>
        /// Case-insensitive parse with Production as the fallback. The Beta flag is then ORed on
        /// top, so "Production" plus the marker file gives Production | Beta.
        /// </summary>
        private static UserModeEnum ParseUserMode(string userModeStr)
        {
            UserModeEnum userMode;
            if (!Enum.TryParse(userModeStr, true, out userMode))
            {
                _log.ErrorFormat("Failed to parse user mode. Assuming production. <userModeStr = {0}>", userModeStr);
                userMode = UserModeEnum.Production;
            }

            // Only the presence of the file in the application base directory matters; its
            // contents are never read.
            bool isBeta = System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BetaMode.txt"));
            if (isBeta)
            {
                userMode |= UserModeEnum.Beta;
            }
            return userMode;
        }

        /// <summary>
        /// Checks that the numeric value is a defined ErrorCodeEnum member, then parses that
        /// member's name into the response enum. For example, an undefined value such as a raw 99
        /// fails the first check and gives None.
        /// </summary>
        private static UpdaterServiceSetting.DdsResponse.ErrorCode ConvertErrorCode(ErrorInfo errorInfo)
        {
            // ErrorCodeEnum and DdsResponse.ErrorCode share their member names (None ... RequestFailed).
            UpdaterServiceSetting.DdsResponse.ErrorCode errorCode;
            if (Enum.IsDefined(typeof(ErrorCodeEnum), errorInfo.ErrorCode) && Enum.TryParse(errorInfo.ErrorCode.ToString(), out errorCode))
            {
                return errorCode;
            }
            // Unknown codes map to None while ServerMessage is still set by the caller, so
            // a message can arrive with no error code.
            _log.ErrorFormat("Failed to convert error code - invalid sourceError. <SourceError = {0}>", errorInfo.ErrorCode);
            return UpdaterServiceSetting.DdsResponse.ErrorCode.None;
        }

        /// <summary>
        /// Unlike GetUpdateResponse, a 503 here yields a non-null response flagged with
        /// RequestFailed.
        /// </summary>
        public UpdaterServiceSetting.DdsResponse GetAvailableCrsForPlugin(Contract.RegistrationInfo registrationInfo, string pluginName, string designXpertVersion)
        {
            // Stays null on every failure path except HTTP 503 and 407.
            UpdaterServiceSetting.DdsResponse ddsResponse = null;

            try
            {
                _log.Debug("Getting CRS for plugin using the new API!");
                // The credentials go straight into the top-level JSON fields, without the
                // DXUserInfo wrapper used for update checks. A null registrationInfo throws here
                // and is caught below.
                var requestObject = new GetCrsForPluginRequest()
                {
                    SerialNumber = registrationInfo.SerialNumber,
                    Username = registrationInfo.UserName,
                    Password = registrationInfo.Password,
                    PluginName = pluginName,
                    DesignXpertVersion = designXpertVersion

                };
                // Uses the same POST helper as update checks, so the password is masked in the log
                // in the same way.
                var json = SendAndGetJson(AvailableCrsUrl, requestObject);
                ddsResponse = ConvertCrsToDdsResponse(json);
            }
            catch (WebException webException)
            {
                HttpStatusCode statusCode = GetWebExceptionHttpStatusCode(webException);
                if (statusCode == HttpStatusCode.ServiceUnavailable)
                {
                    _log.WarnFormat("DDS service is unavailable - returning empty response.");
                    // Empty package lists with RequestFailed, so callers can tell an unavailable
                    // service from other failures, which return null.
                    ddsResponse = new UpdaterServiceSetting.DdsResponse() { ServerErrorCode = UpdaterServiceSetting.DdsResponse.ErrorCode.RequestFailed };
                }
                else if (statusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    ddsResponse = new UpdaterServiceSetting.DdsResponse()
                    {
                        ServerMessage = "Proxy authentication error - please check you have entered a valid user name and password."
                    };
                }
            }
            catch (Exception exception)
            {
                string exceptionMessage = GetaAllExceptionMessages(exception);
                _log.ErrorFormat("Failed to get DDS response. <Exception = {0}>", exceptionMessage);
            }

            return ddsResponse;
        }

        /// <summary>
        /// Null when the JSON cannot be parsed. The single GaPluginPackage is wrapped in a one-item
        /// list to reuse the plugin converter, so it throws too if it has no files.
        /// </summary>
        public UpdaterServiceSetting.DdsResponse ConvertCrsToDdsResponse(string jsonResponse)
        {
            var serverResponse = DeserializeObject<GetCrsForPluginResponse>(jsonResponse);
            if (serverResponse == null)
            {
                _log.ErrorFormat("Failed to parse server json response. <jsonResponse = {0}>", jsonResponse);
                return null;
            }

            UpdaterServiceSetting.DdsResponse ddsResponse = new UpdaterServiceSetting.DdsResponse();
            if (serverResponse.CrPackages != null && serverResponse.CrPackages.Any())
            {
                ddsResponse.CrPackages.AddRange(ConvertToCrUpdatePackages(serverResponse.CrPackages));
            }

            if (serverResponse.GaPluginPackage != null)
            {
                ddsResponse.PluginPackages.AddRange(ConvertToPluginUpdatePackages(new List<PluginPackage> { serverResponse.GaPluginPackage }));
            }

            // Handled the same way as in ConvertToDdsResponse: the code and message are added
            // while the converted packages are kept.
            if (serverResponse.ValidationError != null)
            {
                _log.ErrorFormat("DDS validation error. <Code = {0}> <Message = {1}>",
                                 serverResponse.ValidationError.ErrorCode, serverResponse.ValidationError.Message);

                ddsResponse.ServerErrorCode = ConvertErrorCode(serverResponse.ValidationError);
                ddsResponse.ServerMessage = serverResponse.ValidationError.Message;
            }
            return ddsResponse;
        }

        /// <summary>
        /// This method is used in order to hide the users's password from the log (for test purposes).
        /// It simply replace the value of the relevant field in a json string (with the value): 
        /// </summary>
        /// <param name="jsonStr"></param>
        /// <param name="fieldName"></param>
        /// <param name="valueToReplace"></param>
        /// <returns>new string with the replaced value</returns>
        public static string ReplaceJsonFieldValue(string jsonStr, string fieldName, string valueToReplace)
        {
            string result = "";
            try
            {
                // "Password":".*?"
                string regexPattern = string.Format("\"{0}\":\\s*\".*?\"", fieldName);

                // "Password":"*****"
                string replacementStr = string.Format("\"{0}\":\"{1}\"", fieldName, valueToReplace);

                result = System.Text.RegularExpressions.Regex.Replace(jsonStr, regexPattern, replacementStr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Also true when the field already held the replacement value, so that case logs
                // the warning too.
                if (jsonStr == result)
                {
                    _log.WarnFormat("Could not find/replace attribute {0} in the json string!", fieldName);
                }
            }
            catch (Exception exception)
            {
                _log.ErrorFormat("Exception while trying to replace json field <{0}>. <Exception = {1}>", fieldName, exception);
            }
            return result;
        }

        /// <summary>
        /// Returns the HTTP status of the failed request, or 500 when there is none, for example
        /// after a timeout or a name-resolution failure. Reading the body here consumes the
        /// response stream, so it can't be read again afterwards.
        /// </summary>
        private HttpStatusCode GetWebExceptionHttpStatusCode(WebException webException)
        {
            var result = HttpStatusCode.InternalServerError;  // Default status code.
            try
            {
                if (webException.Response != null)
                {
                    // The cast assumes the request was an HTTP one; any other response type throws
                    // InvalidCastException, which is caught and leaves the result at 500.
                    HttpWebResponse webResponse = (HttpWebResponse)webException.Response;
                    using (var streamReader = new System.IO.StreamReader(webResponse.GetResponseStream()))
                    {
                        string webResponseJson = streamReader.ReadToEnd();
                        // Set only after the body has been read, so a failure while reading also
                        // leaves the result at 500.
                        result = webResponse.StatusCode;
                        _log.ErrorFormat("DDS WebException: <HttpStatusCode = {0}> <Web Response Body = {1}> <Exception Message = {2} ", result, webResponseJson, webException.Message);
                    }
                }
                else
                {
                    _log.ErrorFormat("DDS WebException has no response attribute. <Exception = {0}>", webException);
                }
            }
            catch (Exception exception)
            {
                _log.ErrorFormat("Exception while trying to extract message from WebException. <Exception = {0}> <OriginalWebException = {1}>", exception, webException);
            }
            return result;
        }

        /// <summary>
        /// This method only send tracking information to the DDS server (with respond to the old API )
        /// </summary>
        /// <param name="ddsRequest"></param>
        /// <param name="name"></param>
        /// <param name="data"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool SendTrackingInformation(UpdaterServiceSetting.DdsRequest ddsRequest, string name, string data, int version)
        {
            var oldDds = new OldDdsServiceImpl(_proxy);
            return oldDds.SendTrackingInformation(ddsRequest, name, data, version);
        }

        /// <summary>
        /// Sends the credentials as escaped GET query parameters and reads the XML reply. It
        /// succeeds only when the first AuthCode element holds exactly "1". Any WebException, HTTP
        /// error statuses included, is reported as Timeout, and any other exception is reported as
        /// Failed. errorMessage is changed only on the null or incomplete input path and when the
        /// reply holds a non-empty M element.
        /// </summary>
        public Contract.RegistrationStatus ValidateUserRegistrationData(Contract.RegistrationInfo regInfo, string validateServerUrl, ref string errorMessage)
        {
            _log.Info("Validating user registration data");

            if (regInfo == null || !regInfo.ContainAllFields())
            {
                errorMessage = "RegistrationInfo is null or missing data";
                _log.ErrorFormat(errorMessage);
                return Contract.RegistrationStatus.Failed;
            }

            try
            {
                // EscapeDataString percent-encodes reserved characters, for example "a&b" becomes
                // "a%26b", so a value can't split or add query parameters.
                string encodedUserName = Uri.EscapeDataString(regInfo.UserName);
                string encodedPassword = Uri.EscapeDataString(regInfo.Password);
                string encodedSerialNumber = Uri.EscapeDataString(regInfo.SerialNumber);


                string ddsRequestString = validateServerUrl +
                                          string.Format("?username={0}&password={1}&serial_number={2}&request_type=6",
                                                        encodedUserName, encodedPassword, encodedSerialNumber);
                var request = WebRequest.Create(ddsRequestString);
                request.Proxy = _proxy;
                // 50 seconds, slightly shorter than the 60 second timeout used for the JSON POSTs.
                request.Timeout = 50000;  //50 seconds

                using (System.IO.Stream stream = request.GetResponse().GetResponseStream())
                {
                    // DTDs are ignored and no resolver is set, so the reader loads no external
                    // entities.
                    var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    XDocument xDocument;
                    using (XmlReader xmlReader = XmlReader.Create(stream, readerSettings))
                    {
                        xDocument = XDocument.Load(xmlReader);
                    }
                    _log.DebugFormat("DDS registration validation response: \n{0}", xDocument);

                    // Searches the whole tree and compares against a name with no namespace, so an
                    // AuthCode element in a namespace would not match.
                    var element = xDocument.Descendants().FirstOrDefault(n => n.Name == "AuthCode");
                    if (element == null)
                    {
                        _log.Error("Non valid Response from server - could not find 'AuthCode' element");
                        return Contract.RegistrationStatus.Failed;
                    }
                    // Exact string compare: " 1" or "01" counts as a failure.
                    if (element.Value != "1")
                    {
                        // The error text is taken from the first element named M anywhere in the
                        // reply.
                        var errorMsgElement = xDocument.Descendants().FirstOrDefault(n => n.Name == "M");
                        if (errorMsgElement != null && !string.IsNullOrEmpty(errorMsgElement.Value))
                        {
                            errorMessage = errorMsgElement.Value;
                            _log.ErrorFormat("Validate registration data has failed. <Message = {0}>", errorMessage);
                        }
                        return Contract.RegistrationStatus.Failed; ;
                    }
                    _log.InfoFormat("Validating registration data has succeeded!");
                }
                return Contract.RegistrationStatus.Succeed;
            }
            catch (WebException webException)
            {
                _log.ErrorFormat("Validate registration data has failed. <Message = {0}>", webException.Message);
                return Contract.RegistrationStatus.Timeout;
            }
            catch (Exception exception)
            {
                _log.ErrorFormat("Validate registration data has failed. <Message = {0}>", exception.Message);
                return Contract.RegistrationStatus.Failed;
            }
        }

        /// <summary>
        /// Starts with the top message and then appends one line for every exception in the chain,
        /// the top one included. For outer "A" with inner "B", the result is "A\nInnerException
        /// message: A\nInnerException message: B". A null input gives null.
        /// </summary>
        public static string GetaAllExceptionMessages(Exception ex)
        {
            if (ex == null)
                return null;
            string awr = ex.Message;

            for (Exception x = ex; x != null; x = x.InnerException)
            {
                awr = awr + "\nInnerException message: " + (string.IsNullOrEmpty(x.Message) ? string.Empty : x.Message);
            }
            return awr;
        }

        /// <summary>
        /// Delegates to OldDdsServiceImpl, so both classes accept the same user-mode strings.
        /// </summary>
        public static bool ValidateUserMode(string userModeStr)
        {
            return OldDdsServiceImpl.ValidateUserMode(userModeStr);
        }
    }
    /// <summary>
    /// Wrapper that makes the POST body {"DXUserInfo":{...}}; the property name is the JSON key.
    /// </summary>
    internal class GetDXUpdatesRequest
    {
        public DXUserInfo DXUserInfo { get; set; }
    }
    /// <summary>
    /// Property names become the JSON field names, so renaming one changes what the server
    /// receives. Renaming Password would also stop ReplaceJsonFieldValue from masking it in the
    /// log.
    /// </summary>
    internal class DXUserInfo
    {
        public AppTypeEnum ApplicationType { get; set; }
        public string ContentDbVersion { get; set; }
        public string ContentFilesVersion { get; set; }
        public DatabaseTypeEnum DatabaseType { get; set; }
        public string Password { get; set; }
        public string Runtime { get; set; }
        public string SerialNumber { get; set; }
        public UserModeEnum UserMode { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// Copied as-is from ClientParameters.ClientLastLaunchTime, with no unit conversion here.
        /// </summary>
        public long DesignXpertLastLaunch { get; set; }
        public string DesignXpertVersion { get; set; }
        public string InstalledContentDbVersion { get; set; }
        public string InstalledContentFilesVersion { get; set; }
        public string InstalledDesignXpertVersion { get; set; }
        public MachineInfo MachineInformation { get; set; }
        public string UpdaterVersion { get; set; }
        public List<PluginInfo> Plugins { get; set; }
        public List<CrInfo> Crs { get; set; }
    }
    /// <summary>
    /// OSVersion and OSName are read from Environment on the machine running this code, not
    /// reported by the client.
    /// </summary>
    internal class MachineInfo
    {
        public string MachineId { get; set; }
        public Version OSVersion { get; set; }
        public string OSName { get; set; }
        public bool OSIs64Bit { get; set; }
    }
    /// <summary>
    /// One entry per installed plugin, built by TranslatePluginsList.
    /// </summary>
    internal class PluginInfo
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }
    /// <summary>
    /// PluginName ties the CR to its plugin, so two plugins can each have a CR with the same Name.
    /// </summary>
    internal class CrInfo
    {
        public string PluginName { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
    }
    /// <summary>
    /// Deserialization target for the update reply. Any list may be absent, and
    /// ConvertToDdsResponse checks each one for null. PluginsAvailableCRs is copied as plain
    /// strings without conversion.
    /// </summary>
    internal class GetUpdatesResponse
    {
        public DatabaseTypeEnum DatabaseType { get; set; }
        public int LicenseExpirationRemainingDays { get; set; }
        public string Runtime { get; set; }
        public ErrorInfo ValidationError { get; set; }
        public List<Package> UpdaterPackages { get; set; }
        public List<Package> SoftwarePackages { get; set; }
        public List<Package> ContentFilesPackages { get; set; }
        public List<Package> ContentDbPackages { get; set; }
        public List<PluginPackage> PluginPackages { get; set; }
        public List<CrPackage> CRPackages { get; set; }
        public List<string> PluginsAvailableCRs { get; set; }
    }

    /// <summary>
    /// Url and Hash are copied in pairs into UrlData, and neither is checked for null or format
    /// here.
    /// </summary>
    public class FileDetails   // This is used when returning info about a all kind of packages types (sw,db,plugin, etc...)
    {
        public string Url { get; set; }
        public string Hash { get; set; }
    }

    /// <summary>
    /// Type must be Full or Delta, and Files must hold at least one entry, or conversion throws.
    /// </summary>
    public class Package  // This is used for sw,db packages...
    {
        public PackageTypeEnum Type { get; set; }
        public string ToVersion { get; set; }
        public List<FileDetails> Files { get; set; }
    }

    /// <summary>
    /// Files must be non-empty; conversion does not check Name and Version.
    /// </summary>
    public class PluginPackage     // This is used for plugins packages
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public List<FileDetails> Files { get; set; }
    }

    /// <summary>
    /// Same file rule as the other packages; PluginName is passed through to CrUpdatePackage first.
    /// </summary>
    public class CrPackage      // This is used for CRS packages.
    {
        public string Name { get; set; }
        public string PluginName { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public List<FileDetails> Files { get; set; }
    }

    /// <summary>
    /// Its presence marks a server-side validation failure. Message starts as an empty string, so
    /// it stays non-null when the field is absent from the JSON.
    /// </summary>
    internal class ErrorInfo // This is sort of a symmarize response with erro code when error happened
    {
        public ErrorCodeEnum ErrorCode { get; set; }
        public string Message { get; set; } = string.Empty;
    }

    /// <summary>
    /// Serialized as a flat object. The Password property name is what the log masking matches.
    /// </summary>
    internal class GetCrsForPluginRequest
    {
        public string Password { get; set; }
        public string Username { get; set; }
        public string SerialNumber { get; set; }
        public string PluginName { get; set; }
        public string DesignXpertVersion { get; set; }
    }

    /// <summary>
    /// Any of the three may be absent. GaPluginPackage is a single package, not a list, and is
    /// checked for null before conversion.
    /// </summary>
    internal class GetCrsForPluginResponse
    {
        public ErrorInfo ValidationError { get; set; }
        public PluginPackage GaPluginPackage { get; set; }
        public List<CrPackage> CrPackages { get; set; }
    }
}
