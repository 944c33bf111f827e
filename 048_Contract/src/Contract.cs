/*
 * Declares the WCF contracts between an updater service and its clients, along with the enums and
 * serializable types they exchange. IUpdaterUIService and IConsoleClientService require sessions
 * and name callback contracts, so each is duplex: the client calls the service, and the service
 * calls back over the same session through IUIContractCallBack or IConsoleClientContractCallBack.
 * IUpdaterService is plain request/reply with no callback. Operations marked IsOneWay return
 * nothing and the caller does not wait for the service. Unsubscribe is marked IsTerminating, so it
 * closes the session.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using UpdaterServiceSetting;

namespace Contract
{
    /// <summary>
    /// Callback side of the UI duplex channel: the service invokes these members on the client that
    /// opened the IUpdaterUIService session.
    /// </summary>
    [ServiceContract]
    public interface IUIContractCallBack
    {
        [OperationContract(IsOneWay = true)]
        void UpdateVersionsInfo(List<ClientVersionInfo> versionInfoCollection);

        [OperationContract(IsOneWay = true)]
        void SendBalloonMessage(string title, string message, BalloonTipIcon icon, int timeout);

        [OperationContract(IsOneWay = true)]
        void NotifyServiceStatus(Guid id, ServiceStatus status, string statusMsg);

        [OperationContract(IsOneWay = true)]
        void NotifyDownloadProgressAndStatus(long downloadedsize, long totalFilesSize);

        [OperationContract(IsOneWay = true)]
        void InvokeRunProcess(string processPath, string args);

        [OperationContract(IsOneWay = true)]
        void SendPluginCrsList(string pluginName, List<CrInfo> crsList);

        /// <summary>
        /// Unlike most callbacks here, this one is request/reply, so the service blocks until the
        /// client returns a DdsResponse.
        /// </summary>
        [OperationContract]
        DdsResponse GetUpdateResponseEx(DdsRequest ddsRequest);

        [OperationContract(IsOneWay = true)]
        void DownloadFilesEx(Guid id, Dictionary<string, string> downloadDic, Dictionary<string, string> hashToUrlValidatorDict);

        /// <summary>
        /// errorMessage is ref, so its value travels to the client and the client's changed value
        /// travels back with the reply.
        /// </summary>
        [OperationContract]
        RegistrationStatus ValidateUserRegistrationData(RegistrationInfo regInfo, string validateServerUrl,
                                                        ref string errorMessage);
        [OperationContract]
        bool SendTrackingInformationEx(DdsRequest ddsRequest, string name, string data, int version);

        /// <summary>
        /// The C# compiler applies the default deleteUponCompletion at the call site, so it holds
        /// only for callers compiled against this interface.
        /// </summary>
        [OperationContract]
        bool UploadProjectToHubEx(string file, string projectId, string projectName, HubUserInfo hubUserInfo, bool deleteUponCompletion = true);

        [OperationContract]
        List<ProjectUploadStatus> GetProjectsStatusEx();

        [OperationContract(IsOneWay = true)]
        void SetHubDalConfigFilePathEx(string newConfigFilePath);

        [OperationContract]
        DdsResponse GetPluginCrsListEx(RegistrationInfo registrationInfo, string pluginName, string designXpertVersion);  
    }

    /// <summary>
    /// SessionMode.Required forces a sessionful binding, and CallbackContract makes the contract
    /// duplex, so the client must supply an IUIContractCallBack implementation when it connects.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IUIContractCallBack))]
    public interface IUpdaterUIService
    {
        [OperationContract(IsOneWay = true)]
        void Subscribe();

        /// <summary>
        /// IsTerminating closes the session once this call is sent, so later calls on the same
        /// channel fail.
        /// </summary>
        [OperationContract(IsOneWay = true, IsTerminating = true)]
        void Unsubscribe();

        /// <summary>
        /// IsOneWay = false matches WCF's default; it is written out here, and the caller waits for
        /// the SettingData reply.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        SettingData GetDataSetting();

        [OperationContract(IsOneWay = true)]
        void SaveUiData(SettingData data);

        [OperationContract(IsOneWay = true)]
        void StartDownload(Guid id);

        [OperationContract(IsOneWay = true)]
        void CancelDownload(Guid id);

        [OperationContract]
        bool ResetLibrary(Guid id);

        [OperationContract(IsOneWay = true)]
        void CancelBuild(Guid id);

        [OperationContract(IsOneWay = true)]
        void TestOperation(string txt);

        [OperationContract(IsOneWay = true)]
        void CheckForUpdates(Guid id, bool displayUserMsg, bool includeCrs = false);

        [OperationContract(IsOneWay = true)]
        void StartUpdaterSelfUpdate();

        [OperationContract]
        string CreateUserInfoFile();        

        [OperationContract(IsOneWay = true)]
        void GetAvailableCrsForPlugin(Guid id, string pluginName);

        [OperationContract(IsOneWay = true)]
        void DownloadPluginCr(Guid id, CrInfo crInfoToDownload);

        [OperationContract(IsOneWay = false)]
        string GetRuntimeFolderForClient(Guid id);

        /// <summary>
        /// The sequence is sent as a one-way message, so the client gets no confirmation that the
        /// service handled it.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnDownloadExComplete(IEnumerable<string> downloadedFiles, Guid id);

        [OperationContract(IsOneWay = true)]
        void OnDownloadExFail(int downloadStatus, Guid id, IEnumerable<string> downloadedFiles);

        [OperationContract(IsOneWay = true)]
        void ResumeDownloadFromUi(Guid id);

        [OperationContract(IsOneWay = true)]
        void OnUploadProjectToHubExCompleted(bool success, string msg);

        [OperationContract(IsOneWay = false)]
        string GetHubDalConfigFilePathForClient(Guid id);
    }

    /// <summary>
    /// Request/reply contract with no session or callback, so each call stands alone.
    /// </summary>
    [ServiceContract]
    public interface IUpdaterService
    {
        [OperationContract]
        UpdateInfo GetUpdateInfo(Guid id, int processId, bool silentMode);

        [OperationContract]
        [ServiceKnownType(typeof(ClientParams))]
        bool RegisterApplication(Guid clientId, ClientParams clientParams, ProxyInfo proxy, ScheduleInfo scheduler,
                                 bool isSystemAccount, bool overrideExisting);

        [OperationContract]
        bool RecoverRegistration(Guid clientId, ClientParams clientParams);

        [OperationContract]
        bool UnRegisterApplication(Guid id);

        [OperationContract]
        RegistrationStatus RegisterProduct(Guid id, RegistrationInfo regInfo, out string errorMessage);

        [OperationContract]
        RegistrationInfo GetRegistrationInfo(Guid id);

        [OperationContract]
        void NotifyConsumeStatus(Guid id, ConsumeStatus status);

        [OperationContract]
        bool Execute(string fileToExecute, string args);

        [OperationContract]
        bool ExecuteAsync(string fileToExecute, string args);

        [OperationContract]
        ProcessStatus GetExeStatus(string exeFileName);

        /// <summary>
        /// Being one-way, the caller learns nothing about the result; GetExeStatus is the
        /// contract's way to query a process's state.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void KillExeProcess(string exeFileName);

        [OperationContract(IsOneWay = true)]
        void DeleteDirectory(string dirPath);

        [OperationContract]
        bool ChangeUserMode(string userMode);

        [OperationContract]
        bool ChangeDbType(Guid id, string newDbType);

        /// <summary>
        /// errMsg is ref, so the caller's value is sent and the service's value comes back with the
        /// dictionary.
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetUserSettings(Guid id, ref string errMsg);

        [OperationContract]
        bool EnableConsume(Guid id, bool enableConsume);

        [OperationContract]
        bool SetReadySoftwareVersion(Guid id, string softwareReadyVersion);

        [OperationContract]
        bool UploadProjectToHub(string file, string projectId, string projectName, HubUserInfo hubUserInfo, bool deleteUponCompletion = true);

        [OperationContract]
        IEnumerable<ProjectUploadStatus> GetUploadProjectStatuses();
        
        [OperationContract(IsOneWay = true)]
        void SendTrackingInformation(Guid id, string name, string data, int version);
        
    } 
    
    /// <summary>
    /// Callbacks the service raises on a console client subscribed through IConsoleClientService.
    /// </summary>
    [ServiceContract]
    public interface IConsoleClientContractCallBack
    {
        [OperationContract(IsOneWay = true)]
        void UpdateCompleted(bool status, string description);

        [OperationContract(IsOneWay = true)]
        void SelfUpdateStarted(string updaterVersion);
    }

    /// <summary>
    /// Duplex and sessionful like IUpdaterUIService, but its callbacks are limited to update
    /// completion and self-update start.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IConsoleClientContractCallBack))]
    public interface IConsoleClientService
    {
        [OperationContract(IsOneWay = true)]
        void SubscribeConsoleClient();

        [OperationContract(IsOneWay = true)]
        void UnsubscribeConsoleClient();

        [OperationContract(IsOneWay = true)]
        void StartUpdate(Guid id);
        
        /// <summary>
        /// The only request/reply member of this contract, so it is the only one whose caller waits
        /// for the service.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        string GetUpdaterVer();
    }

    /// <summary>
    /// Enums without DataContract attributes are serialized by member name, so renaming a member
    /// breaks clients that still use the old name.
    /// </summary>
    public enum BalloonTipIcon
    {
        Error,
        Info,
        Warning,
        None
    }

    public enum ConsumeStatus
    {
        StartConsuming,
        SkipConsuming,
        EndSucceeded,
        EndFailed
    }

    public enum ProcessStatus
    {
        UnInitialized,
        Running,
        ExitWithError,
        ExitSuccessfully
    }

    /// <summary>
    /// Sent through NotifyServiceStatus, with statusMsg as free text; the members cover download,
    /// build and consume phases, plus UI commands and self-update availability.
    /// </summary>
    public enum ServiceStatus
    {
        DownloadStarted,
        DownloadCompleted,
        DownloadFailed,
        DownloadCancelStarted,
        DownloadCancelCompleted,
        BuildStarted,
        BuildCompleted,
        BuildFailed,
        BuildCancelStarted,
        BuildCancelCompleted,
        ConsumeStarted,
        ConsumeCompleted,
        ConsumeFailed,
        TextUpdate,
        UserMessageUpdate,
        ReloadData,
        RestartClientUiCommand,
        UpdaterSelfUpdateAvailable,
        UpdaterSelfUpdateNotAvailable
    }

    /// <summary>
    /// With [Serializable], the serializer writes every field, and the field names become the wire
    /// member names.
    /// </summary>
    [Serializable]
    public class ProjectUploadStatus
    {
        /// <summary>
        /// Nested in ProjectUploadStatus, so its full name includes the outer class.
        /// </summary>
        public enum ProjectStatus
        {
            WaitingUpload,
            Uploading,
            UploadCompleted,
            UploadFailed,
            ProcessingCompleted
        };

        public string Name;
        public string Id;
        public ProjectStatus Status;
        public DateTime TimeStamp;
    }

    [Serializable]
    public class HubUserInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Tenant { get; set; }

        /// <summary>
        /// Values are stored without checks, so null or empty strings are accepted as given.
        /// </summary>
        public HubUserInfo(string userName, string password, string tenant)
        {
            UserName = userName;
            Password = password;
            Tenant = tenant;
        }
    }
}
