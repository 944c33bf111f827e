/*
 * Wraps one API client so that the BPM upload calls, the SalesXpert account, revision and
 * task-list calls and a version query are all reachable through one object that implements three
 * connector interfaces. The static constructor reads a settings file beside the assembly once and
 * stores the timeout, server URL, gzip flag, enable flag and debug flag in static fields. Each
 * instance then builds its own API client from those shared values plus the user name and password
 * it is given. Every public operation after that forwards straight to that client with no checks
 * or changes, in synchronous and Task-returning pairs.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Solbetia.Hub.Sprint.ApiClient;
using Solbetia.Hub.Sprint.ApiClient.Interfaces;
using Solbetia.Hub.Sprint.BPM.Models.BPMRequests;
using Solbetia.Hub.Sprint.BPM.Models.BPMResponses;
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.AccountTeamManagmentWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS;
using Newtonsoft.Json;
using JalreTix;

namespace Solbetia.Hub.Sprint.Connector.DAL.HubDAL
{
    /// <summary>
    /// All three interfaces are served by a single object, so the BPM and SalesXpert members share
    /// one client, one credential pair and one timeout.
    /// </summary>
    public class SprintConnector : Solbetia.Hub.Sprint.Connector.Interfaces.ISxServer, Solbetia.Hub.Sprint.Connector.Interfaces.ISprintDAL, Solbetia.Hub.Sprint.Connector.Interfaces.IBpmServer
    {
        /// <summary>
        /// Set only by the static constructor. GetHubDalConfigValue reads every setting from it, so
        /// it must be assigned before any other static field is read.
        /// </summary>
        private static readonly Configuration _hubDALConfig;

        /// <summary>
        /// The configured timeout, kept apart from the client's live value so that
        /// InitializeToDefault can put it back after a caller changes Timeout.
        /// </summary>
        private static readonly int _defaultTimeout;
        private static readonly string _serverName;
        /// <summary>
        /// True when the debug marker file exists next to the assembly. Only the file's presence is
        /// checked, never its contents.
        /// </summary>
        private static readonly bool _debugMode;
        private static readonly bool _acceptGzipEncoding;
        /// <summary>
        /// Read from configuration but not checked by any operation in this class. It is only
        /// exposed through Enable, so calls still go to the server when it is false.
        /// </summary>
        private static readonly bool _enable;
        public static bool Enable => _enable;
        /// <summary>
        /// Created once per instance in the constructor and never replaced. Every forwarding member
        /// and Timeout go through it.
        /// </summary>
        private readonly IApiClient _apiClient;
        #region BPM Server

        #region BPM
        /// <summary>
        /// The BPM members hand the request object to the same-named client method and return its
        /// response unchanged.
        /// </summary>
        public BPMBoolResponse UploadPDD(BPMOutboundXmlDocRequest request) => _apiClient.UploadPDD(request);
        public System.Threading.Tasks.Task<BPMBoolResponse> UploadPDDAsync(BPMOutboundXmlDocRequest request) => _apiClient.UploadPDDAsync(request);
        public BPMBoolResponse UploadEEOR(BPMOutboundXmlDocRequest request) => _apiClient.UploadEEOR(request);
        public System.Threading.Tasks.Task<BPMBoolResponse> UploadEEORAsync(BPMOutboundXmlDocRequest request) => _apiClient.UploadEEORAsync(request);              
        #endregion

        #endregion   

        #region SX Server

        #region AccountTeamManagmentWS
        /// <summary>
        /// The account-team members follow the same pattern. FindUserRelatedProjects takes only an
        /// email string rather than a request object.
        /// </summary>
        public SxBoolResponse DoesUserExistInDC(DoesUserExistsInDCSxRequest request) => _apiClient.DoesUserExistInDC(request);
        public System.Threading.Tasks.Task<SxBoolResponse> DoesUserExistInDCAsync(DoesUserExistsInDCSxRequest request) => _apiClient.DoesUserExistInDCAsync(request);
        public SxBoolResponse FindUserRelatedProjects(string userEmail) => _apiClient.FindUserRelatedProjects(userEmail);
        public System.Threading.Tasks.Task<SxBoolResponse> FindUserRelatedProjectsAsync(string userEmail) => _apiClient.FindUserRelatedProjectsAsync(userEmail);
        public SxBoolResponse UpdateUserRelatedProjectsInfo(UpdateUserRelatedProjectsInfoSxRequest request) => _apiClient.UpdateUserRelatedProjectsInfo(request);
        public System.Threading.Tasks.Task<SxBoolResponse> UpdateUserRelatedProjectsInfoAsync(UpdateUserRelatedProjectsInfoSxRequest request) => _apiClient.UpdateUserRelatedProjectsInfoAsync(request);
        #endregion

        #region RevisionsWS

        /// <summary>
        /// The revision-service members that follow are all direct pass-throughs. Any exception or
        /// error response from the client reaches the caller as it is.
        /// </summary>
        public GetRevisionsSxResponse GetRevisions(SxGenericRequest request) => _apiClient.GetRevisions(request);
        public System.Threading.Tasks.Task<GetRevisionsSxResponse> GetRevisionsAsync(SxGenericRequest request) => _apiClient.GetRevisionsAsync(request);
        public GetRevisionsSxResponse GetRevisionsWithPredicate(SxGenericRequest request) => _apiClient.GetRevisionsWithPredicate(request);
        public System.Threading.Tasks.Task<GetRevisionsSxResponse> GetRevisionsWithPredicateAsync(SxGenericRequest request) => _apiClient.GetRevisionsWithPredicateAsync(request);
        public SxBoolResponse GetProjectHierarchy(SxGenericRequest request) => _apiClient.GetProjectHierarchy(request);
        public System.Threading.Tasks.Task<SxBoolResponse> GetProjectHierarchyAsync(SxGenericRequest request) => _apiClient.GetProjectHierarchyAsync(request);
        /// <summary>
        /// This overload takes a request and returns an SxBoolResponse. The parameterless
        /// GetVersion further down is a separate call that returns a plain string.
        /// </summary>
        public SxBoolResponse GetVersion(GetVersionSxRequest request) => _apiClient.GetVersion(request);
        public System.Threading.Tasks.Task<SxBoolResponse> GetVersionAsync(GetVersionSxRequest request) => _apiClient.GetVersionAsync(request);
        public SxBoolResponse GetDiff(GetDiffSxRequest request) => _apiClient.GetDiff(request);
        public System.Threading.Tasks.Task<SxBoolResponse> GetDiffAsync(GetDiffSxRequest request) => _apiClient.GetDiffAsync(request);
        public SxBoolResponse UpdateRevisionMetaData(UpdateRevisionMetaDataSxRequest request) => _apiClient.UpdateRevisionMetaData(request);
        public System.Threading.Tasks.Task<SxBoolResponse> UpdateRevisionMetaDataAsync(UpdateRevisionMetaDataSxRequest request) => _apiClient.UpdateRevisionMetaDataAsync(request);
        public CreateAndCheckoutSxResponse CreateAndCheckout(CreateAndCheckoutSxRequest request) => _apiClient.CreateAndCheckout(request);
        public System.Threading.Tasks.Task<CreateAndCheckoutSxResponse> CreateAndCheckoutAsync(CreateAndCheckoutSxRequest request) => _apiClient.CreateAndCheckoutAsync(request);
        /// <summary>
        /// CheckinAsync, PartialCheckin, GetIsLatestVersion and UndoCheckin all take the same
        /// CheckInSxRequest type but call different client methods.
        /// </summary>
        public CheckinSxResponse Checkin(CheckInSxRequest request) => _apiClient.Checkin(request);
        public System.Threading.Tasks.Task<CheckinSxResponse> CheckinAsync(CheckInSxRequest request) => _apiClient.CheckinAsync(request);
        public SxBoolResponse PartialCheckin(CheckInSxRequest request) => _apiClient.PartialCheckin(request);
        public System.Threading.Tasks.Task<SxBoolResponse> PartialCheckinAsync(CheckInSxRequest request) => _apiClient.PartialCheckinAsync(request);
        public GetIsLatestVersionSxResponse GetIsLatestVersion(CheckInSxRequest request) => _apiClient.GetIsLatestVersion(request);
        public System.Threading.Tasks.Task<GetIsLatestVersionSxResponse> GetIsLatestVersionAsync(CheckInSxRequest request) => _apiClient.GetIsLatestVersionAsync(request);
        public CheckOutSxResponse Checkout(CheckoutSxRequest request) => _apiClient.Checkout(request);
        public System.Threading.Tasks.Task<CheckOutSxResponse> CheckoutAsync(CheckoutSxRequest request) => _apiClient.CheckoutAsync(request);
        public SxBoolResponse GetUserInfo(SxGenericRequest request) => _apiClient.GetUserInfo(request);
        public System.Threading.Tasks.Task<SxBoolResponse> GetUserInfoAsync(SxGenericRequest request) => _apiClient.GetUserInfoAsync(request);
        public UndoCheckinSxResponse UndoCheckin(CheckInSxRequest request) => _apiClient.UndoCheckin(request);
        public System.Threading.Tasks.Task<UndoCheckinSxResponse> UndoCheckinAsync(CheckInSxRequest request) => _apiClient.UndoCheckinAsync(request);
        public SxBoolResponse GetUsersByDCRoles(SxGenericRequest request) => _apiClient.GetUsersByDCRoles(request);
        public System.Threading.Tasks.Task<SxBoolResponse> GetUsersByDCRolesAsync(SxGenericRequest request) => _apiClient.GetUsersByDCRolesAsync(request);
        public GetCheckoutRevStatusSxResponse GetCheckoutRevStatus(GetCheckoutRevStatusSxRequest request) => _apiClient.GetCheckoutRevStatus(request);
        public System.Threading.Tasks.Task<GetCheckoutRevStatusSxResponse> GetCheckoutRevStatusAsync(GetCheckoutRevStatusSxRequest request) => _apiClient.GetCheckoutRevStatusAsync(request);
        public SynchronizeSxResponse Synchronize(SynchronizeSxRequest request) => _apiClient.Synchronize(request);
        public System.Threading.Tasks.Task<SynchronizeSxResponse> SynchronizeAsync(SynchronizeSxRequest request) => _apiClient.SynchronizeAsync(request);
        public SxBoolResponse UndoCheckout(UndoCheckoutSxRequest request) => _apiClient.UndoCheckout(request);
        public System.Threading.Tasks.Task<SxBoolResponse> UndoCheckoutAsync(UndoCheckoutSxRequest request) => _apiClient.UndoCheckoutAsync(request);
        /// <summary>
        /// The project is named by a bare string here rather than wrapped in a request object.
        /// </summary>
        public SxBoolResponse DeleteProject(string ProjectName) => _apiClient.DeleteProject(ProjectName);
        public System.Threading.Tasks.Task<SxBoolResponse> DeleteProjectAsync(string ProjectName) => _apiClient.DeleteProjectAsync(ProjectName);
        public SxStringResponse GetServerTime() => _apiClient.GetServerTime();
        public System.Threading.Tasks.Task<SxStringResponse> GetServerTimeAsync() => _apiClient.GetServerTimeAsync();
        public SxBoolResponse UpdateUserInfo(UpdateUserInfoSxRequest request) => _apiClient.UpdateUserInfo(request);
        public System.Threading.Tasks.Task<SxBoolResponse> UpdateUserInfoAsync(UpdateUserInfoSxRequest request) => _apiClient.UpdateUserInfoAsync(request);
        public CheckVersionNumSxResponse CheckVersionNum(CheckVersionNumSxRequest request) => _apiClient.CheckVersionNum(request);
        public System.Threading.Tasks.Task<CheckVersionNumSxResponse> CheckVersionNumAsync(CheckVersionNumSxRequest request) => _apiClient.CheckVersionNumAsync(request);
        #endregion

        #region TaskListWS
        /// <summary>
        /// The task-list service members, forwarded the same way.
        /// </summary>
        public GetTaskListSxResponse GetTaskList(GetTaskListSxRequest request) => _apiClient.GetTaskList(request);
        public System.Threading.Tasks.Task<GetTaskListSxResponse> GetTaskListAsync(GetTaskListSxRequest request) => _apiClient.GetTaskListAsync(request);
        public UpdateTasksSxResponse UpdateTasks(UpdateTasksSxRequest request) => _apiClient.UpdateTasks(request);
        public System.Threading.Tasks.Task<UpdateTasksSxResponse> UpdateTasksAsync(UpdateTasksSxRequest request) => _apiClient.UpdateTasksAsync(request);
        public SxBoolResponse SetSubmittedDate(SetSubmittedDateSxRequest request) => _apiClient.SetSubmittedDate(request);
        public System.Threading.Tasks.Task<SxBoolResponse> SetSubmittedDateAsync(SetSubmittedDateSxRequest request) => _apiClient.SetSubmittedDateAsync(request);

        /// <summary>
        /// Forwarded like the rest; nothing here keeps these members apart from the ordinary
        /// task-list calls.
        /// </summary>
        public TestGetTaskListSxResponse TestGetTaskList(TestGetTaskListSxRequest request) => _apiClient.TestGetTaskList(request);
        public System.Threading.Tasks.Task<TestGetTaskListSxResponse> TestGetTaskListAsync(TestGetTaskListSxRequest request) => _apiClient.TestGetTaskListAsync(request);
        #endregion

        #region Version
        /// <summary>
        /// Returns a string straight from the client rather than a response wrapper.
        /// </summary>
        public string GetVersion() => _apiClient.GetVersion();
        public System.Threading.Tasks.Task<string> GetVersionAsync() => _apiClient.GetVersionAsync();
        #endregion
        #endregion

        /// <summary>
        /// Reads and writes the client's own timeout. A change lasts for this instance until
        /// InitializeToDefault or another set, and other instances are not affected.
        /// </summary>
        public int Timeout
        {
            get => _apiClient.Timeout;
            set => _apiClient.Timeout = value;
        }

        /// <summary>
        /// Runs once, the first time the type is used, so edits to the settings file or the debug
        /// marker made after that point are not seen until the process restarts.
        /// </summary>
        static SprintConnector()
        {
            // Files are found relative to the directory of the executing assembly, not the
            // process's working directory.
            string executingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string hubDalConfigFilePath = Path.Combine(executingPath, SprintDAL.SPRINT_CONFIG_FILE);

            // A missing file is only logged. Loading carries on, and each later setting lookup
            // falls back to the default passed in beside it.
            if (!File.Exists(hubDalConfigFilePath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.LoadHubDALSettingFile(), missing config file: {hubDalConfigFilePath}");
            }
            // Opens the file as a standalone exe-style configuration, so its appSettings section
            // is read apart from the application's own config file.
            _hubDALConfig = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = hubDalConfigFilePath }, ConfigurationUserLevel.None); ;
            _debugMode = File.Exists(Path.Combine(executingPath, SprintDAL.SOLBETIA_DEBUG_FILE));
            // Every setting follows the same path. GetHubDalConfigValue returns the raw string or
            // null, then the parse helper gets a default of the expected type, here 180000 for the
            // timeout.
            _defaultTimeout = GetHubDalConfigValue(HubConfigurationValue.TimeOut).ParseToValueType(180000);
            // The server URL is a reference type, so it goes through ParseToReferenceType with a
            // built-in URL as its default.
            _serverName = GetHubDalConfigValue(HubConfigurationValue.HubServerName).ParseToReferenceType("https://sync-server.example");
            _acceptGzipEncoding = GetHubDalConfigValue(HubConfigurationValue.AcceptGzipEncoding).ParseToValueType(true);
            // Gzip and enable both receive true as their default, so a settings file that lacks
            // these keys does not switch them off.
            _enable = GetHubDalConfigValue(HubConfigurationValue.Enable).ParseToValueType(true);
        }

        /// <summary>
        /// Builds a new client on every call. Only the credentials differ per instance; every other
        /// option comes from the static fields read at type load.
        /// </summary>
        public SprintConnector(string username, string password)
        {
            IApiClientLogger apiClientLogger = new SprintLogger();
            IApiClientJsonSerializer jsonSerializer = new SprintSerializer();
            // ProxyResolver compares its argument to "https" ignoring case. "HTTPS" gets the HTTPS
            // proxy, while "http" or any other value gets the HTTP proxy.
            ApiClientOptions apiClientOptions = new ApiClientOptions()
            {
                UserName = username,
                Password = password,
                IsDebugMode = _debugMode,
                ServerUrl = _serverName,
                Timeout = _defaultTimeout,
                AcceptGzipEncoding = _acceptGzipEncoding,
                Logger = apiClientLogger,
                Serializer = jsonSerializer,
                ProxyResolver = p => p.Equals("https", StringComparison.InvariantCultureIgnoreCase) ? ProxySettingHelper.ProxySetting.Instance.GetProxy(ProxySettingHelper.Utils.ProxyType.Https)
                : ProxySettingHelper.ProxySetting.Instance.GetProxy(ProxySettingHelper.Utils.ProxyType.Http)
            };
            // From here on every member uses this client. The options object, logger and
            // serializer are not kept in fields of this class.
            _apiClient = new ApiClient.ApiClient(apiClientOptions);
        }

        /// <summary>
        /// Looks up the appSettings key named after the enum member's ToString text, for example
        /// TimeOut.
        /// </summary>
        internal static string GetHubDalConfigValue(HubConfigurationValue value)
        {

            try
            {
                // When the key is absent, the collection indexer yields null and reading .Value
                // throws. The catch below turns that into a logged error and a null result.
                return _hubDALConfig.AppSettings.Settings[value.ToString()].Value;
            }
            catch (Exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"HubDAL.GetHubDalConfigValue(), Failed to retrive value:{value.ToString()}");
            }

            // Reached only after a failed lookup. Callers must cope with null, as the parse
            // helpers in the static constructor do by getting a default.
            return null;
        }

        public void InitializeToDefault()
        {
            // Restores the timeout read from configuration after Timeout has been changed. Other
            // client settings are left as they are.
            _apiClient.Timeout = _defaultTimeout;
        }
    }
}
