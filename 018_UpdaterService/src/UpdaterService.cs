using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Contract;
using DownLoadManager;
using log4net;
using Updater;
using UpdaterServiceSetting;
using UpdaterUtils;
using Solbetia.UploadManager;

namespace UpdaterService
{
    /// <summary>
    /// Handles communication to/from client.
    /// Checks for new versions while client app is running.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public partial class UpdaterService : IUpdaterService, IUpdaterUIService, IConsoleClientService, IDisposable
    {
        private const int CHECK_FOR_UPDATER_DEFAULT_INTERVAL = 3600000;
        private const int SCHEDULER_TIMER_INTERVAL = 60000;
        private const int LAUNCHER_KEEP_ALIVE_INTERVAL = 60000;
        private const int BALLOON_TIP_TIMEOUT = 6000;
        private const int ATTEMPTS_CONNECT_DDS_BEFORE_MSG = 10;
        private const int APPLY_SILENT_CONSUME_INTERVAL = 3600000;

        private const string UPDATER_VERSION_REGISTRY_KEYPATH = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{F7A0A504-6E46-4CEE-B82F-D6972EB9FC1A}";
        private const string UPDATER_VERSION_REGISTRY_KEYNAME = "DisplayVersion";
        private const string SELF_UPDATE_SUCCEEDED_FILENAME = "SelfUpdateSucceeded.txt";

        private const string USER_INFO_FILENAME = "UserInfo.txt";
        private const string BALLOON_TITLE = "Solbetia Updater";

        private const string PLUGIN_GA_NAME = "GA";

        public static CrossAppDomainDelegate OnUpdaterNewVersionIsNeededToBeLoaded;

        //Long running object which becomes volatile (not sent in the DownloadComplete callback) when the service stopped waiting.
        private volatile bool _isDisposing;
        private volatile bool _isDisposed;

        //To avoid asking for subcribe in the middle of a build. (can occur when build is failed and re-try and thus new interval is created).
        private volatile bool _waitBeforeBuild;

        private string _updaterFolder;
        private int _maxFailRetriesCount;

        private UploadManager _uploadManager;
        private StatisticsManager _statisticsManager;
        private IDownloadManager _downloadManager;

        private Process _curExecutingProcess; //Used for fail download UI. Otherwise no access.

        private Timer _schedulerTimer;
        private Timer _launcherKeepAliveTimer;
        private Timer _applySilentConsumeTimer;
        private int _attemptToConnectDdsCtr;
        private bool _connectionFailure;

        private bool _newRegisterationDone; //To know if need to check for downoad already existed.

        private IUIContractCallBack _uiContractCallBack;
        private IConsoleClientContractCallBack _consoleClientCallBack;

        private PersistServiceData ServiceData { get; set; }

        private void InitPersistData()
        {
            if (_isDisposed || _isDisposing) return;

            string persistFileInExecutableFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PERSIST_SERVICE_DATA_FILE_NAME);
            string persistFileInUpdaterRootFolder = Path.Combine(_updaterFolder, PERSIST_SERVICE_DATA_FILE_NAME);
            ServiceData = PersistServiceData.Load(persistFileInExecutableFolder, persistFileInUpdaterRootFolder);

            if (ServiceData == null)
            {
                _log.Warn("Persist data was not found - creating new persist data.");
                ServiceData = new PersistServiceData()
                {
                    ClientDataDictionary = new SerializableSafeDictionary<Guid, ClientData>(),
                    ScheduelInfo = new ScheduleInfo(),
                    ProxyInfo = new ProxyInfo(),
                    OsInfo = new OSInfo(),
                };
            }
        }

        public UpdaterService()
        {
            if (!Utils.LoadConfigFile())
            {
                _log.ErrorFormat("Failed to load updater config file. Service will use defaults.");
            }

            if (!Utils.UpdateConfigFile())
            {
                _log.ErrorFormat("Failed to update the updater config file.");
            }

            // Order matters: the root folder must exist before persist data is loaded, and
            // ServiceData must be loaded before any step below reads it.
            InitUpdaterRootFolder();
            InitPersistData();

            _maxFailRetriesCount = Utils.GetValFromAppConfig("MaxFailRetriesCount", 3);
            SetPreparedFoldersLocation(ServiceData.UpdaterWorkingLocation ?? _updaterFolder);

            // A successful self update delays the UI start (by 10 seconds in StartUiAsUser).
            bool shouldDelayUiStart = SetUpdaterVersionIfNeeded();
            InitUserMode();
            StartUiAsUser(shouldDelayUiStart);

            // Software versions are synced from the registry before recovery, so recovery acts on
            // the versions currently installed.
            UpdateClientsSoftwareVersionIfNeeded();
            HandleAllClientsRecovery();
            ApplySchedulerMode();

            RegisterToServicePatch();

            //Session 0 (service) does not have read/write permission to internet.
            if (!IsUserAccountMode())
            {
                InitUploadManager();

                InitStatisticsManager();
            }

            // Runs last and ORs TLS 1.2 into the enabled protocols, keeping any that are already
            // set.
            SetSecurityProtocol();
        }

        /// <summary>
        /// Try add tls1.2. This is for OS/.net that do not have this by default.
        /// </summary>
        private static void SetSecurityProtocol()
        {
            try
            {
                // Uses |= so protocols already enabled for the process stay enabled.
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            }
            catch(Exception ex)
            {
                _log.ErrorFormat("Exception while trying to set SecurityProtocol <Exception = {0}>", ex);
            }
        }

        private void InitStatisticsManager()
        {
            try
            {
                // Uses the first registered client; when the dictionary is empty,
                // FirstOrDefault().Value is null.
                DdsRequest ddsRequestParams = GenDdsParamsWithMergedVer(ServiceData.ClientDataDictionary.FirstOrDefault().Value, ServiceData.UpdaterVersion, ServiceData.UserModeStr);
                _statisticsManager = new StatisticsManager()
                {
                    DdsRequestParams = ddsRequestParams,
                    Proxy = ServiceData.ProxyInfo.GetWebProxy()
                };
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to init StatisticsManager <Exception = {0}>", ex);
            }
        }

        private void InitUploadManager()
        {
            try
            {
                _log.Debug("Starting upload manager...");
                int retryIntervalInSeconds = Utils.GetValFromAppConfig("UploadManger_BusyRetryIntervalInSeconds", 60);
                // A default of -1 is passed through when the key is absent from the config.
                int maxBusyRetries = Utils.GetValFromAppConfig("UploadManger_MaxBusyRetries", -1);
                string hubDalConfigFile = null;

                // With no registered client the hub config path stays null.
                if (ServiceData.ClientDataDictionary.Any())
                {
                    ClientData clientData = ServiceData.ClientDataDictionary.FirstOrDefault().Value;
                    hubDalConfigFile = GetHubDalConfigFilePath(clientData);
                }

                _uploadManager = new UploadManager(retryIntervalInSeconds, maxBusyRetries, hubDalConfigFile);
                _uploadManager.UploadCompleted += OnUploadProjectToHubCompleted;
                _uploadManager.SetWebProxy(ServiceData.ProxyInfo.GetWebProxy());

                _log.Debug("Upload manager started!");
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to init UploadManager and register to it's UploadCompleted event. <Exception = {0}>", ex);
            }

        }

        private void ShutdownStatisticsManager()
        {
            if (_statisticsManager != null)
            {
                _statisticsManager.Shutdown();
                _statisticsManager = null;
            }
        }

        private void ShutdownUploadManager()
        {
            try
            {
                if (_uploadManager != null)
                {
                    _log.Debug("Shutting down upload manager...");
                    _uploadManager.Shutdown();
                    // The handler is detached only after Shutdown, so a completion raised during
                    // shutdown still reaches it.
                    _uploadManager.UploadCompleted -= OnUploadProjectToHubCompleted;
                    _uploadManager = null;
                    _log.Debug("Upload manager shut down!");
                }
                else
                {
                    _log.Warn("Upload manager is already shut down - doing nothing...");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to shutdown UploadManager. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// This is a specific patch for a broken registration to AccessControl that happend in a versions that used DxUpdater v16.0.0.87.
        /// </summary>
        private void RegisterToServicePatch()
        {
            try
            {
                // this is only a patch for service version build 87 which we released without a clientnumber in the registration
                if (ServiceData.UpdaterVersion == "16.0.0.87")
                {
                    _log.InfoFormat("Service Version: 16.0.0.87");
                    var clientData = ServiceData.ClientDataDictionary.FirstOrDefault().Value;
                    if (clientData == null)
                    {
                        _log.ErrorFormat("No client data exists.");
                        return;
                    }

                    if (clientData.CurClientParams == null)
                    {
                        _log.ErrorFormat("CurClientParams == null");
                        return;
                    }

                    if (clientData.CurClientParams.RegInfo == null)
                    {
                        _log.ErrorFormat("RegInfo == null");
                        return;
                    }

                    if (string.IsNullOrEmpty(clientData.CurClientParams.RegInfo.SerialNumber))
                    {
                        _log.InfoFormat("Empty serial number detected. Initiating re-registration (After 5 second sleep)");
                        // Runs on a background task after a 5 second wait, so the constructor is
                        // not blocked by the re-registration.
                        Task.Factory.StartNew(() =>
                        {
                            Thread.Sleep(5000);

                            // enable AC and register again
                            Utils.SetValToRegistry(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Solbetia\Solbetia SalesXpert+\Disable", string.Empty, 0);

                            Utils.ExecuteFile(clientData.CurClientParams.RunnerExePath, "/regToService /override");
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }
        }

        private void StartUiAsUser(bool delayUiStart)
        {
            Task.Factory.StartNew(() =>
            {
                if (delayUiStart)
                {
                    _log.Debug("Delaying UI startup as user for 10 seconds...");
                    Thread.Sleep(10000);
                }

                string uiPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdaterClientUI.exe");
                _log.DebugFormat("Starting UI as user... <UiPath = {0}>", uiPath);
                // The UI process is started in the current user's session, not in the service
                // session.
                ImpersonationHelper.CreateProcessAsCurrentUser(uiPath, "/hide");
            });
        }

        /// <summary>
        /// Updates the current updater version (that is saved in the persist file) with a version of a valid self update or a version that is written in the registry (if exists and is greater than the one in the persist file).
        /// </summary>
        /// <returns>True, if a self update was applied successfully.</returns>
        private bool SetUpdaterVersionIfNeeded()
        {
            // The registry is read first, so a newer registry version becomes the base before any
            // self update can overwrite it with the prepared version.
            UpdateUpdaterVersionFromRegistry();

            string selfUpdateSucceededFilePath = Path.Combine(_updaterFolder, SELF_UPDATE_SUCCEEDED_FILENAME);

            bool selfUpdateSucceeded = File.Exists(selfUpdateSucceededFilePath);
            if (selfUpdateSucceeded)
            {
                //Apply self update by running a CreateInstallerApp of new version.
                //This method deletes temp files in the prepared folder.
                selfUpdateSucceeded = RunServiceExesIfExist();
                if (!selfUpdateSucceeded)
                {
                    _log.Error("Failed to run service executables. Self update failed, deleting success file.");
                    // The success marker is removed here so the second check below sees a failure
                    // and the marker cannot trigger another attempt on the next start.
                    Utils.DeleteFile(selfUpdateSucceededFilePath, true, false);
                }
            }

            if (selfUpdateSucceeded)
            {
                //Self update indication - new update version will replace old in the persist file and the registry.
                if (!string.IsNullOrEmpty(ServiceData.PreparedUpdaterVersion))
                {
                    ServiceData.UpdaterVersion = ServiceData.PreparedUpdaterVersion;
                    SetUpdaterVersionToRegistry(); //Update registry with version from persist

                    ServiceData.SelfUpdateConsumeFailCounter = 0;

                    _log.InfoFormat("Self update succeeded - new updater version: {0}", ServiceData.UpdaterVersion);
                }
                else
                {
                    _log.ErrorFormat("Self Update succeeded but new updater version was not found in persist file. Keeping old version.");
                }
                Utils.DeleteFile(selfUpdateSucceededFilePath, true, false); //Delete "self update success" file in root folder.
            }
            else
            {
                if (!string.IsNullOrEmpty(ServiceData.PreparedUpdaterVersion))
                {
                    // The counter only grows while a prepared version exists; it is reset to zero
                    // only when a self update succeeds.
                    ServiceData.SelfUpdateConsumeFailCounter++;
                    _log.WarnFormat("Failed to apply self update. <AttemptNum: {0}/{1}>", ServiceData.SelfUpdateConsumeFailCounter, _maxFailRetriesCount);
                }
            }
            // The prepared version is cleared on both paths, so a failed self update is counted
            // once per start and is not re-applied from stale data.
            ServiceData.PreparedUpdaterVersion = null;
            ServiceData.SaveToFile();

            return selfUpdateSucceeded;
        }

        private void UpdateUpdaterVersionFromRegistry()
        {
            string regUpdaterVersion = GetUpdaterVersionFromRegistry();

            try
            {
                // The registry version wins when the persist value is empty or older. An equal or
                // older registry value leaves the persist value unchanged.
                if (string.IsNullOrEmpty(ServiceData.UpdaterVersion) || Utils.CompareVersions(regUpdaterVersion, ServiceData.UpdaterVersion) > 0)
                {
                    _log.InfoFormat("Updating updater version in persist file to registry version. <OldVersion = {0}> <RegistryVersion = {1}>", ServiceData.UpdaterVersion, regUpdaterVersion);
                    ServiceData.UpdaterVersion = regUpdaterVersion;
                    // Once the version is taken from the registry, a pending self update flag is
                    // cleared.
                    ServiceData.SelfUpdateAvailable = false;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed while attempting to compare registry version with persist version. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Deletes files marked @ToDelete@ in the entire updater root folder, then searches it for files marked @RunMe_UpdaterService@.
        /// Each found file is renamed, executed and deleted.
        /// </summary>
        /// <returns>True if valid UpdaterService file exists, false otherwise.</returns>
        private bool RunServiceExesIfExist()
        {
            bool success = true;

            try
            {
                string updaterRootFolder = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);

                // The @ToDelete@ sweep runs before the @RunMe_UpdaterService@ search, so leftovers
                // from a previous run are cleared first and are never executed.
                string[] filesToDelete = Directory.GetFiles(updaterRootFolder, "*@ToDelete@*", SearchOption.AllDirectories);
                if (!filesToDelete.IsNullOrEmpty())
                {
                    _log.InfoFormat("Found files to delete. <FileCount = {0}> <Files = \r\n\t{1}>", filesToDelete.Length, string.Join("\r\n\t", filesToDelete));
                    Utils.DeleteFilesList(filesToDelete);
                }

                string[] updaterExeFiles = Directory.GetFiles(updaterRootFolder, "*@RunMe_UpdaterService@*", SearchOption.AllDirectories);
                if (updaterExeFiles.IsNullOrEmpty())
                {
                    _log.InfoFormat("No service exe found. Continuing as usual...");
                    return true;
                }

                _log.InfoFormat("Service exe's were found. <FileCount = {0}> <Files = \r\n\t{1}>", updaterExeFiles.Length, string.Join("\r\n\t", updaterExeFiles));

                foreach (string sourcePath in updaterExeFiles)
                {
                    // After the first failed move or run, later files are no longer renamed or
                    // executed, but each one is still deleted so it is not picked up again on the
                    // next start.
                    if (success) //Split to stages
                    {
                        // The copy takes a timestamped name ending in @ToDelete@, so if deleting
                        // it fails here, the next call's @ToDelete@ sweep removes it.
                        string updaterExeCopy = sourcePath.Replace("@RunMe_UpdaterService@", DateTime.Now.ToString("dd'_'MM'_'yyyy'_'HH'_'mm'_'ss") + "@ToDelete@");
                        success = Utils.MoveFile(sourcePath, updaterExeCopy, true); //Rename
                        if (success)
                        {
                            success = Utils.ExecuteFile(updaterExeCopy, null); //Run
                            // Deleted whether or not execution succeeded, so a failed run never
                            // leaves a renamed copy behind under its original marker.
                            Utils.DeleteFile(updaterExeCopy, true, false); //Make sure file does not stay if exeuction failed.
                        }
                    }
                    Utils.DeleteFile(sourcePath, true, false); //Delete the new file (inside "prepared" folder)
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to run services executables. <Exception = {0}>", ex);
                success = false;
            }

            return success;
        }

        private void InitUserMode()
        {
            if (string.IsNullOrEmpty(ServiceData.UserModeStr))
            {
                // Set only when empty, so a user mode already saved in the persist file overrides
                // the config value.
                ServiceData.UserModeStr = Utils.GetValFromAppConfig("UserMode", DDS.DdsService.UserMode.Production.ToString());
                _log.InfoFormat("Initializing UserModeStr in persist. <UserModeStr = {0}>", ServiceData.UserModeStr);
            }
        }

        /// <summary>
        /// Update the current software version with a version that is written in the registry (if exists and is greater than the one in the persist file)
        /// </summary>
        private void UpdateClientsSoftwareVersionIfNeeded()
        {
            foreach (Guid id in ServiceData.ClientDataDictionary.Keys)
            {
                var clientData = ServiceData.GetClientData(id);
                if (clientData != null)
                {
                    UpdateClientSoftwareVersionIfNeeded(clientData);
                }
            }
        }

        private string GetUpdaterVersionFromRegistry()
        {
            return Utils.GetValFromRegistry(UPDATER_VERSION_REGISTRY_KEYPATH, UPDATER_VERSION_REGISTRY_KEYNAME, DEFAULT_UPDATER_VERSION);
        }

        private bool SetUpdaterVersionToRegistry()
        {
            return Utils.SetValToRegistry(UPDATER_VERSION_REGISTRY_KEYPATH, UPDATER_VERSION_REGISTRY_KEYNAME, ServiceData.UpdaterVersion);
        }

        private void InitUpdaterRootFolder()
        {
            _updaterFolder = Utils.GetUpdaterRootFolder();
            Utils.CreateDirectory(_updaterFolder);
        }

        /// <summary>
        /// Start timer which will periodically check for changes in server.
        /// </summary>
        private void ApplySchedulerMode(bool invokeByUser = false)
        {
            // Any existing timer is disposed first, so switching modes never leaves two scheduler
            // timers running.
            if (_schedulerTimer != null)
            {
                _schedulerTimer.Dispose();
                _schedulerTimer = null;
            }

            if (ServiceData.ScheduelInfo.Mode == ScheduleMode.Schedule)
            {
                // Reset so that the one-per-window guard in SchedulerTimerElapsed does not block
                // the first slot after a mode change.
                _lastDownloadTimeByScheduler = DateTime.MinValue;
                int periodInMs = Utils.GetValFromAppConfig("SchedulerIntevalMs", SCHEDULER_TIMER_INTERVAL);
                // A due time of 0 fires the first check immediately; the default period is 60000
                // ms (1 minute).
                _schedulerTimer = new Timer(SchedulerTimerElapsed, null, 0, periodInMs);
            }
            else if (ServiceData.ScheduelInfo.Mode == ScheduleMode.Auto)
            {
                if (invokeByUser)
                {
                    //If user request check for updates, we use only the count the fails to decide when UI will be shownForFail
                    _attemptToConnectDdsCtr = this.MaxAttempts();
                }
                int periodInMs = Utils.GetValFromAppConfig("CheckForUpdateIntevalMs", CHECK_FOR_UPDATER_DEFAULT_INTERVAL);
                // The default period is 3600000 ms (1 hour), and the first check also fires
                // immediately.
                _schedulerTimer = new Timer(AutoTimerElapsed, null, 0, periodInMs);
            }
        }

        private void HandleAllClientsRecovery()
        {
            foreach (Guid id in ServiceData.ClientDataDictionary.Keys)
            {
                ClientData clientData = ServiceData.GetClientData(id);
                if (clientData == null)
                {
                    _log.ErrorFormat("Could not find data for GUID = {0}", id);
                    continue;
                }
                HandleClientRecovery(clientData);
            }
        }

        private void UpdateClientSoftwareVersionIfNeeded(ClientData clientData)
        {
            if (clientData.CurClientParams == null || clientData.CurClientParams.Versions == null)
            {
                _log.ErrorFormat("Clients CurClientParams or clientData.CurClientParams.Versions - software version will not be updated. <ClientID = {0}>", clientData.ID);
                return;
            }

            string regSoftwareVersion = GetClientSoftwareVersion(clientData);
            if (string.IsNullOrEmpty(regSoftwareVersion))
            {
                _log.ErrorFormat("Could not get clients software version. <ClientID = {0}>", clientData.ID);
                return;
            }

            try
            {
                bool shouldUpdateVersion = false;
                bool cleanReadyUpdates = false;

                // A registry version newer than the ready update makes that update obsolete, so
                // its software section is also cleared.
                if (clientData.ReadyVersionInfo != null && !string.IsNullOrEmpty(clientData.ReadyVersionInfo.SoftwareVersion) && Utils.CompareVersions(regSoftwareVersion, clientData.ReadyVersionInfo.SoftwareVersion) > 0)
                {
                    _log.InfoFormat("Registry contains a newer version than in ready to install. <RegVer = {0}> <ReadyToInstallVer = {1}>", regSoftwareVersion, clientData.ReadyVersionInfo.SoftwareVersion);
                    shouldUpdateVersion = true;
                    cleanReadyUpdates = true;
                }
                else if (Utils.CompareVersions(regSoftwareVersion, clientData.CurClientParams.Versions.SoftwareVersion) != 0)
                {
                    _log.InfoFormat("Registry contains a newer version than current version. <RegVer = {0}> <CurrVersion = {1}>", regSoftwareVersion, clientData.CurClientParams.Versions.SoftwareVersion);
                    shouldUpdateVersion = true;
                }

                if (shouldUpdateVersion)
                {
                    TryUpdateDxSoftwareVersion(clientData, regSoftwareVersion, cleanReadyUpdates);
                }
                // Saved even when nothing changed.
                ServiceData.SaveToFile();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to update client software version. <ClientId = {0}> <Exception = {1}>", clientData.ID, ex);
            }
        }

        private void TryUpdateDxSoftwareVersion(ClientData clientData, string currSoftwareVer, bool cleanReadyUpdates)
        {
            // Versions are never changed while an update is being consumed or waiting to be
            // consumed.
            if (clientData.CurUpdateStatus == UpdateStatus.CurrentlyConsumed || clientData.CurUpdateStatus == UpdateStatus.WaitingConsume)
            {
                _log.Warn("The client is currently consuming an update - software version will not be updated.");
                return;
            }

            if (clientData.CurUpdateStatus == UpdateStatus.NotInUse)
            {
                clientData.CurClientParams.Versions.SoftwareVersion = currSoftwareVer;
                if (clientData.CurDownloadState == DownloadState.None)
                {
                    _log.Info("Client is not in any update state - updating software version.");
                }
                else
                {
                    _log.Info("The client was in download state - we abort it and perform cleanups.");
                    clientData.CurDownloadState = DownloadState.None;
                    clientData.DdsResponseToDownload = null;
                    clientData.DownloadPrivateContentFiles = null;
                    // Leaving download state also drops the partial downloads, so no stale zips
                    // get resumed later.
                    DeleteZipFiles();
                }

                if (cleanReadyUpdates)
                {
                    _log.Info("Performing ready software update cleanups");
                    clientData.ReadyVersionInfo.SoftwareVersion = null;
                    new UpdateBuilder(GetTargetPathFolder(clientData.ID)).ClearSectionUpdate("Software");
                }
                return;
            }

            if (clientData.CurUpdateStatus == UpdateStatus.CurrentlyBuilt)
            {
                _log.Info("Client is in build state - updating software version. Prepared update will be on build fail event.");
                // Only the version is updated during a build; the cleanup is left to the build
                // fail handler.
                clientData.CurClientParams.Versions.SoftwareVersion = currSoftwareVer;
                return;
            }

            _log.InfoFormat("Could not update DesignXpert software version. <CurUpdateStatus = {0}> <CurDownloadState = {1}>", clientData.CurUpdateStatus, clientData.CurDownloadState);
        }

        private string GetClientSoftwareVersion(ClientData clientData)
        {
            if (clientData.CurClientParams.AppType == ApplicationType.None)
            {
                _log.WarnFormat("Unknown client type supplied. <AppType = {0}>", clientData.CurClientParams.AppType);
                return null;
            }

            string appDescription = ExtensionMethods.GetDescription(clientData.CurClientParams.AppType);
            // The registry key path is built from the AppType description; a missing value returns
            // null, which the caller treats as an error.
            string softwareVersion = Utils.GetValFromRegistry(string.Format(@"HKEY_LOCAL_MACHINE\Software\SolbeTia\SolbeTia {0}\Registration", appDescription), "Product Version", null);
            _log.InfoFormat("Extracted version (via registry) for DX client. <DxSoftwareVer = {0}", softwareVersion);
            return softwareVersion;
        }

        /// <summary>
        /// Detects cases where we should download. Typically happens upon service restart.
        /// </summary>
        /// <param name="clientData"></param>
        private void HandleClientRecovery(ClientData clientData)
        {
            if (_isDisposed || _isDisposing) return;
            switch (clientData.CurUpdateStatus)
            {

                case UpdateStatus.CurrentlyBuilt:

                    //Selfupdate
                    if (Directory.Exists(Utils.GetUpdaterSelfUpdatePendingFolder() + "Tmp"))
                    {
                        Task.Factory.StartNew(() => this.OnBuildSelfUpdateFailed(clientData, Updater.BuildFailStatus.BuildSelfUpdateFailed));
                            
                        return;
                    }

                    // Any other interrupted build is reported as a general failure, so it gets
                    // retried instead of left half done.
                    Task.Factory.StartNew(() => this.OnBuildClientUpdateFailed(clientData, BuildFailStatus.GeneralError));
                    return;

                case UpdateStatus.WaitingConsume:
                    // Starts only after one full 60000 ms interval, giving the launcher time to
                    // report in.
                    _launcherKeepAliveTimer = new Timer((sender) => this.OnLauncherKeepAlive(sender, clientData), null, LAUNCHER_KEEP_ALIVE_INTERVAL, LAUNCHER_KEEP_ALIVE_INTERVAL);
                    break;

                case UpdateStatus.CurrentlyConsumed:
                    ResumeConsume(clientData);
                    break;
            }

            switch (clientData.CurDownloadState)
            {
                case DownloadState.Downloading:
                    if(this.IsUserAccountMode() == false)
                        ResumeDownload(clientData);
                    break;

                case DownloadState.DownloadReady:
                    StartBuildFromReadyDownload(clientData);
                    break;

                default:
                    if (clientData.ResetLibraryState)
                    {
                        //This is the case where the user wants us to search for download even if we already have ready update to consume.
                        Task.Factory.StartNew(() => CheckForUpdateToDownload(clientData.ID, true, false, false));
                        break;
                    }

                    //Handle silent consume timer only if we have a ready-update
                    if (clientData.ReadyUpdateInfo != null)
                    {
                        int applyConsumeIntervalMs = Utils.GetValFromAppConfig("ApplySilentConsumeIntervalMs", APPLY_SILENT_CONSUME_INTERVAL);
                        // A due time of 0 makes the first silent consume attempt run immediately,
                        // then once per interval (default 1 hour).
                        _applySilentConsumeTimer = new Timer((sender) => this.OnApplySilentConsume(sender, clientData), null, 0, applyConsumeIntervalMs);
                    }
                    break;
            }
        }

        private void ResumeConsume(ClientData clientData)
        {
            if (_isDisposed || _isDisposing) return;
            string launcherConsumePersist = Utils.GetConsumeStatusPersistPath();

            if (!File.Exists(launcherConsumePersist))
            {
                _log.ErrorFormat("No ConsumeStatusPersist file exists (Launcher fell before the file was created). <file = {0}>", launcherConsumePersist);
                // Without the launcher's file the consume outcome cannot be known, so the client
                // is returned to the idle state.
                clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                return;
            }

            ConsumeStatus consumeStatus = GetConsumeStatusFromFile(launcherConsumePersist);
            _log.InfoFormat("Launcher consume file status: {0}", consumeStatus);

            Task.Factory.StartNew(() => NotifyConsumeStatus(clientData.ID, consumeStatus));
        }

        private ConsumeStatus GetConsumeStatusFromFile(string launcherConsumePersist)
        {
            ConsumeStatus consumeStatus = ConsumeStatus.EndFailed;
            if (_isDisposed || _isDisposing) return consumeStatus;
            List<string> consumeStatusFileLines = Utils.GetAllLinesInFile(launcherConsumePersist);
            if (consumeStatusFileLines.Any())
            {
                // Expects a line such as "ConsumeState=Completed"; the key match ignores case.
                string line = consumeStatusFileLines.FirstOrDefault(line1 => line1.StartsWith("ConsumeState", StringComparison.CurrentCultureIgnoreCase));
                if (line != null)
                {
                    string[] keyVal = line.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    // Only a line that splits into exactly two parts is parsed. A missing value or
                    // an extra '=' leaves the status as UnknownStatus.
                    if (keyVal.Count() == 2 && !Enum.TryParse(keyVal[1], true, out consumeStatus))
                    {
                        consumeStatus = ConsumeStatus.EndFailed;
                    }
                }
            }
            return consumeStatus;
        }

        /// <summary>
        /// Try resume download in the case the service restarted while the client was in Downloading state as the service stopped.
        /// </summary>
        /// <param name="clientData"></param>
        private void ResumeDownload(ClientData clientData)
        {
            if (_isDisposed || _isDisposing) return;
            _log.InfoFormat("Starting to resume download for client. <ID = {0}>", clientData.ID);

            bool performDownloadCleanups = true;
            try
            {
                //Recover got info where there are files that were not downloaded
                if (clientData.DdsResponseToDownload != null || !clientData.DownloadPrivateContentFiles.IsNullOrEmpty())
                {
                    DownloadFiles(clientData.DdsResponseToDownload, clientData.DownloadPrivateContentFiles, clientData);
                    // Cleanup is skipped only when DownloadFiles returns without throwing; any
                    // exception falls through to the cleanup below.
                    performDownloadCleanups = false;
                }
                else
                {
                    _log.InfoFormat("Although we were in download state no files were found. Returning to normal state.");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to resume download for client. <ID = {0}>. <Message = {1}>", clientData.ID, ex.Message);
            }

            //No private content - if we reached here it means that there was an exception - so perform download cleanups.
            if (performDownloadCleanups)
            {
                _log.DebugFormat("Performing cleanups and exiting download state for client <Guid = {0}>", clientData.ID);
                DeleteZipFiles();
                PrivateContentHelper.DeleteAllPrivateContentFiles();
                clientData.CurDownloadState = DownloadState.None;
            }
        }

        /// <summary>
        /// A timer that runs at a specified interval - the interval can be configured and if there isn't one in the config files - a default will be taking (1 minute).
        /// This timer checks the time of the day to check if there are downloads to make according to the settings, but in order to understand if a scheduled slot has passed it is required to count at certain intervals in order to correctly understand.
        /// </summary>
        /// <param name="sender"></param>
        private DateTime _lastDownloadTimeByScheduler = DateTime.MinValue;

        private readonly object _syncObj = new object();
        private bool _canCheckUpdates = true;

        private void SchedulerTimerElapsed(object sender)
        {
            if (_isDisposed) return;
            if (ServiceData.ScheduelInfo.Mode != ScheduleMode.Schedule) return;

            DateTime now = DateTime.Now;
            DateTime schedTime = ServiceData.ScheduelInfo.Time;

            if (ServiceData.ScheduelInfo.WeekDaily != DailySchedule.Daily && now.DayOfWeek != ServiceData.ScheduelInfo.ToDayOfWeek())
            {
                return; //If needed to run in specific day continue only if during this day.
            }

            // The allowed window runs from the scheduled hour and minute of today to 60 minutes
            // after it. For example, 14:30 allows checks until 15:30.
            DateTime minTime = new DateTime(now.Year, now.Month, now.Day, schedTime.Hour, schedTime.Minute, 0);
            DateTime maxTime = minTime.AddMinutes(60);
            if (now < minTime || now > maxTime) return;

            //Extra check: to avoid more than one download per day
            if ((now - _lastDownloadTimeByScheduler).TotalMinutes < 60)
            {
                return;
            }

            //Check scheduler for all clients.
            bool checkedForUpdateAtLeastForOneClient = false;
            foreach (Guid id in ServiceData.ClientDataDictionary.Keys)
            {
                if (CheckForUpdateToDownload(id, true))
                {
                    checkedForUpdateAtLeastForOneClient = true;
                }
            }

            if (checkedForUpdateAtLeastForOneClient)
            {
                // The time is recorded only if at least one client actually checked, so a failed
                // attempt can retry on the next tick within the window.
                _lastDownloadTimeByScheduler = now;
            }
        }

        /// <summary>
        /// A timer that run automatically until the days pass since the last date of check update succeed.
        /// </summary>
        /// <param name="sender"></param>
        private void AutoTimerElapsed(object sender)
        {
            if (_isDisposed || _isDisposing) return;
            foreach (Guid id in ServiceData.ClientDataDictionary.Keys)
            {
                CheckForUpdateToDownload(id, true);
            }
        }

        /// <summary>
        /// Contract method between the UI and the service on user's actions.
        /// This method gets called when the UI fails to find the service's callback.
        /// </summary>
        /// <param name="id">The intended GUID of who the call is coming.</param>
        /// <param name="processId">ID of sender process.</param>
        /// <param name="silentMode">Launcher's silent consume.</param>
        /// <returns></returns>
        public UpdateInfo GetUpdateInfo(Guid id, int processId, bool silentMode)
        {
            if (_isDisposed || _isDisposing) return null;
            _log.InfoFormat("<Guid = {0}> <ProcessId = {1}>", id, processId);

            UpdateInfo updateInfo = null;
            ClientData clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID - returning ClientNotRegistered status. <Guid = {0}>", id);
                return new UpdateInfo() { Status = UpdateState.ClientNotRegistered };
            }

            //This is the only (actual) contract call asking for updates.
            //It is recognized as the last launch, and to be the only one while the launcher is open.
            if (!silentMode)
            {
                DisplayRemainingDaysWarningIfNeeded(clientData);
                if (clientData.CurClientParams != null)
                {
                    // Stored as the binary form of UTC time, so it does not depend on the local
                    // time zone.
                    clientData.CurClientParams.ClientLastLaunchTime = DateTime.Now.ToUniversalTime().ToBinary();
                    ServiceData.SaveToFile();
                }

                // The update check runs on a background task so the launcher's call returns
                // without waiting for the network.
                Task.Factory.StartNew(() => CheckForUpdateToDownload(clientData.ID, false, false, true));
            }

            if (clientData.ReadyUpdateInfo == null)
            {
                _log.DebugFormat("clientData.ReadyUpdateInfo is null for GUID = {0}", id);
                return null;
            }

            if (clientData.IsConsumeDisabled)
            {
                // The balloon is shown for 10000 ms.
                SendBaloonMessage(BALLOON_TITLE, "Cannot apply updates while test library is mounted", BalloonTipIcon.Warning, 10000);
                _log.DebugFormat("Skip consume since it was disabled by an outside tool (Test library Tool or 'DbSwapper')");
                return null;
            }
            
            //If an update is in consume process or waiting to be consumed - an update should be returned.
            try
            {
                if (TryEnterConsumeState(clientData))
                {
                    updateInfo = clientData.ReadyUpdateInfo;
                    clientData.CurClientParams.LauncherProcessID = processId;
                    // The keep-alive timer watches the launcher process registered just above and
                    // first fires after 60000 ms.
                    _launcherKeepAliveTimer = new Timer((sender) => this.OnLauncherKeepAlive(sender, clientData), null, LAUNCHER_KEEP_ALIVE_INTERVAL, LAUNCHER_KEEP_ALIVE_INTERVAL);
                    // Only the keep-alive timer is stopped on Completed or Cancel, so silent
                    // consume can take over again if the launcher fails.
                    StopSilentConsumeTimer(); //Since we are not in silent mode anymore - no reason to keep consume timer unless something will go wrong (that is why we stop 'Keep Alive' timer in ConsumeStatus.Completed or 'Cancel' scenarios and we do not stop consume timer in 'Cancel' or 'Completed' scenarios).
                }
                else
                {
                    if (clientData.CurUpdateStatus == UpdateStatus.CurrentlyBuilt)
                    {
                        _log.InfoFormat("<CurUpdateStatus = {0}> - Update is not available.", clientData.CurUpdateStatus);
                    }
                    else
                    {
                        _log.WarnFormat("<CurUpdateStatus = {0}> - Launcher probably crashed before notifying end consume", clientData.CurUpdateStatus);
                    }
                }
                // Saved even when entering the consume state failed.
                ServiceData.SaveToFile();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            return updateInfo;
        }
    }
}
