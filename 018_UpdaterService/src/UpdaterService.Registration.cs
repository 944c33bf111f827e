/*
 * Registers client applications with the updater service, records product registration data and
 * reacts when an update build fails. Clients are registered, merged or recovered into the shared
 * ServiceData, and ServiceData.SaveToFile is called after changes are made. In user-account mode
 * (IsUserAccountMode), registration validation, tracking and hub uploads go through the UI
 * callback _uiContractCallBack; otherwise the service calls DDS, the statistics manager or the
 * upload manager itself. A successful product registration sets _newRegisterationDone and cancels
 * or restarts the client's work. The build-failure handler reads that flag to discard prepared
 * data and start a fresh update check through HandlePostRegistration. Registration entry points
 * return early once _isDisposed or _isDisposing is set.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Contract;
using DDS;
using Solbetia.UploadManager;
using Updater;
using UpdaterServiceSetting;
using log4net;
using UpdaterUtils;

#endregion
#pragma warning disable 1591

namespace UpdaterService
{
    public partial class UpdaterService : IUpdaterService, IUpdaterUIService, IConsoleClientService, IDisposable
    {

    #region IConsoleClientService Members

        /// <summary>
        /// Starts the client's runner in silent mode, but only when the client is idle and has a
        /// ready update; every other case just returns, so the caller gets no result and only the
        /// log shows why nothing ran.
        /// </summary>
        public void OnApplySilentConsume(object sender, ClientData clientData)
        {
            // a flag which tells whether the service is disposed or is being disposed
            if (_isDisposed || _isDisposing)
            {
                // Returns quietly with no log, unlike the other dispose guards in this class.
                return;
            }

            // Idle means no download state at all and an update status of NotInUse, so a running
            // download or build blocks the silent run.
            if (clientData.CurDownloadState != DownloadState.None ||
                clientData.CurUpdateStatus != UpdateStatus.NotInUse)
            {
                _log.WarnFormat("Cannot apply silent consume while the service is busy. Invalid state!. <CurDownloadState: {0}>, <CurUpdateStatus: {1}>",
                                clientData.CurDownloadState, clientData.CurUpdateStatus);
                return;
            }

            // A non-null ReadyUpdateInfo is the only evidence checked here that there is something
            // to consume.
            if (clientData.ReadyUpdateInfo == null)
            {
                _log.WarnFormat("Invoking silent consume failed. clientData.ReadyUpdateInfo  is null for GUID: {0}", clientData.ID);
                return;
            }

            _log.Info("Trying to apply silent consumption.");
            // The runner path comes from the client's current params, so the path merged in by
            // RegisterApplication is the one launched.
            InvokeRunApp(clientData.CurClientParams.RunnerExePath, "/silentMode");
        }


        /// <summary>
        /// Reset states after the build operations failed 
        /// </summary>
        private void OnBuildSelfUpdateFailed(ClientData clientData, BuildFailStatus buildFailStatus)
        {
            // Leaves all state untouched when the service is shutting down, so no counter is
            // incremented and nothing is saved or sent.
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("OnBuildSelfUpdateFailed called while service is being disposed.");
                return;
            }

            // Delete self update temp folder (in case it was created)
            Utils.DeleteDirectory(Utils.GetUpdaterSelfUpdatePendingFolder() + "Tmp", true);

            // Returns the client to the idle state that OnApplySilentConsume and a new build
            // require; clearing CancelTokenSource drops the failed build's token.
            clientData.ResetLibraryState = false;
            clientData.CurUpdateStatus = UpdateStatus.NotInUse;
            clientData.CancelTokenSource = null;
            // The self-update fail counter lives on ServiceData rather than on the client and is
            // saved right after, so the count survives a restart; the log shows it against
            // _maxFailRetriesCount, e.g. "Self update attempt: 2/3".
            ServiceData.SelfUpdateBuildFailCounter++;
            _log.WarnFormat("Self update attempt: {0}/{1}", ServiceData.SelfUpdateBuildFailCounter, _maxFailRetriesCount);
            ServiceData.SaveToFile();
            SendBuildFailNotifications(clientData, buildFailStatus);
            // Reports the end of the cycle to the console client as unsuccessful, after the GUI
            // notifications.
            SendConsoleClientUpdateCompleted(false, "Could not build self update");
            _log.ErrorFormat("Failed building self update. <BuildFailStatus: {0}> ", buildFailStatus);
        }


        /// <summary>
        /// Reset states after the build operations failed 
        /// </summary>        
        private void OnBuildClientUpdateFailed(ClientData clientData, BuildFailStatus buildFailStatus)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("OnBuildClientUpdateFailed called while service is being disposed.");
                return;
            }

            // Prepared data is discarded when it is known to be corrupt, or when a registration
            // was made during this cycle, because UpdateRegistrationInfo cancels the running build
            // and the data was prepared under the previous registration.
            if (buildFailStatus.HasFlag(BuildFailStatus.PreparedUpdateCorrupt) || _newRegisterationDone)
            {
                string targetPathFolder = GetTargetPathFolder(clientData.ID);
                DeletePreparedData(clientData, targetPathFolder);
                DeleteZipFiles();
                PrivateContentHelper.DeleteAllPrivateContentFiles();
            }

            // Same idle reset as the self-update path, so the client can build or download again.
            clientData.ResetLibraryState = false;
            clientData.CurUpdateStatus = UpdateStatus.NotInUse;
            clientData.CancelTokenSource = null;
            // Unlike the self-update path, this counter is per client; it is incremented before
            // the save so the attempt is persisted.
            clientData.BuildFailCounter++;
            _log.WarnFormat("Build update attempt: {0}/{1}", clientData.BuildFailCounter, _maxFailRetriesCount);
            ServiceData.SaveToFile();
            SendBuildFailNotifications(clientData, buildFailStatus);
            _log.ErrorFormat("Failed building update for <id: {0}> , <BuildFailStatus: {1}> ", clientData.ID, buildFailStatus);

            // A pending registration takes precedence over a cancel: HandlePostRegistration clears
            // the flag and starts a fresh check, so a cancel caused by a registration does not
            // also trigger the plain re-check below.
            if (_newRegisterationDone)
            {
                HandlePostRegistration(clientData);
            }
            else if (buildFailStatus.HasFlag(BuildFailStatus.Canceled))
            {
                // A cancel without a new registration re-checks for updates with every flag false,
                // including isStartup.
                CheckForUpdateToDownload(clientData.ID, false, false, false);
            }

            // Sent last, after any new update check has been started.
            SendConsoleClientUpdateCompleted(false, "Build update failed");
        }

        /// <summary>
        /// Handles the service behavior after a new registration had been made (in the middle of a new update process cycle)
        /// </summary>
        private void HandlePostRegistration(ClientData clientData)
        {
            // Invoked only from OnBuildClientUpdateFailed when _newRegisterationDone is set.
            _log.InfoFormat("Calling 'CheckForUpdateToDownload' after registration for Guid:{0}", clientData.ID);
            // The flag is cleared before the check starts, so a later failure in the new cycle is
            // handled as an ordinary build failure.
            _newRegisterationDone = false;
            // Here isStartup is true for every schedule mode except Manual, while
            // RegisterApplication and UpdateRegistrationInfo pass true only for Auto.
            CheckForUpdateToDownload(clientData.ID, ServiceData.ScheduelInfo.Mode != ScheduleMode.Manual /*isStartup*/, false, false);
        }

        /// <summary>
        /// Send User Notifications
        /// </summary>
        /// <param name="clientData"></param>
        /// <param name="failStatus"></param>
        private void SendBuildFailNotifications(ClientData clientData, BuildFailStatus failStatus)
        {
            // No GUI message is sent during shutdown, including the final ReloadData.
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("SendBuildFailNotifications called while service is being disposed.");
                return;
            }

            // Canceled is tested first and wins over any other flag, and a cancel does not set
            // HasError.
            if (failStatus.HasFlag(BuildFailStatus.Canceled))
            {
                NotifyStatusToGui(clientData, ServiceStatus.BuildCancelCompleted, BUILD_CANCEL_MSG);
            }
            else
            {
                // Only the first matching flag in this order picks the message; e.g. GeneralError
                // combined with NoEnoughDiskSpace shows the general message and no balloon.
                if (failStatus.HasFlag(BuildFailStatus.GeneralError))
                {
                    NotifyStatusToGui(clientData, ServiceStatus.BuildFailed, BUILD_FAILED_MSG);
                }
                else if (failStatus.HasFlag(BuildFailStatus.NoEnoughDiskSpace))
                {
                    NotifyStatusToGui(clientData, ServiceStatus.BuildFailed, BUILD_FAILED_MSG_NO_DISK_SPACE);
                    // The disk-space case is the only one that also raises a tray balloon.
                    SendBaloonMessage(BALLOON_TITLE, BUILD_FAILED_MSG_NO_DISK_SPACE, BalloonTipIcon.Error);
                }
                else if (failStatus.HasFlag(BuildFailStatus.ZipFilesNoValid))
                {
                    NotifyStatusToGui(clientData, ServiceStatus.BuildFailed, BUILD_FAILED_MSG);
                }
                else if (failStatus.HasFlag(BuildFailStatus.PreparedUpdateCorrupt))
                {
                    NotifyStatusToGui(clientData, ServiceStatus.BuildFailed, BUILD_FAILED_MSG);
                }
                else
                {
                    // Unknown or empty flag combinations still report a generic failure, and the
                    // log records the raw status.
                    NotifyStatusToGui(clientData, ServiceStatus.BuildFailed, BUILD_FAILED_MSG);
                    _log.WarnFormat("No notification handling for this fail reason. <failStatus = {0}>", failStatus);
                }

                // Set for every failure except a cancel.
                clientData.HasError = true;
            }

            // Sent in both branches so the GUI refreshes its data after the status message.
            NotifyStatusToGui(clientData, ServiceStatus.ReloadData, null);
        }

        /// <summary>
        /// First registration call for a new client data set + clientParams
        /// </summary>
        /// <param name="clientId">The client id</param>
        /// <param name="clientParams">The client params</param>
        /// <param name="proxy"></param>
        /// <param name="scheduler"></param>
        /// <param name="isSystemAccount">Is the client running as system account</param>
        /// <param name="overrideExisting">Should we override existing data - true to override; False will not override and will not register</param>
        /// <returns>False when ClientData already exists, True when new ClientData was created</returns>
        public bool RegisterApplication(Guid clientId, ClientParams clientParams, ProxyInfo proxy, ScheduleInfo scheduler,
                                        bool isSystemAccount, bool overrideExisting)
        {
            // Returns false during shutdown, the same value a caller gets for "already registered"
            // or a failure.
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("RegisterApplication called while service is being disposed.");
                return false;
            }

            try
            {                
                _log.InfoFormat("Registration params: <Guid: {0}>\r\n <Params: {1}>\r\n <Proxy = {2}>\r\n <Scheduler = {3}>\r\n <IsSystemAccount = {4}>",
                              clientId, clientParams, proxy, scheduler, isSystemAccount);                

                // The updater version is refreshed from the registry and saved on every call, even
                // when the registration is then rejected.
                ServiceData.UpdaterVersion = GetUpdaterVersionFromRegistry();
                _log.InfoFormat("Set updater version (from registry). <UpdaterVersion = {0}>", ServiceData.UpdaterVersion);
                ServiceData.SaveToFile();

                // A null result means the client ID is unknown and takes the new-registration
                // path.
                ClientData clientData = ServiceData.GetClientData(clientId);

                if (clientData == null)
                {                    
                    // SetClientParams creates the client entry from the given params; the proxy,
                    // schedule and OS values set next are service-wide, so each new registration
                    // overwrites them.
                    clientData = ServiceData.SetClientParams(clientId, clientParams);
                                                                
                    // Null proxy or scheduler arguments are replaced with default instances so
                    // later calls such as GetWebProxy and Mode reads have an object to work with.
                    ServiceData.ProxyInfo = proxy ?? new ProxyInfo();
                    ServiceData.ScheduelInfo = scheduler ?? new ScheduleInfo();
                    // Exactly one of the two account flags is true, derived from the single
                    // isSystemAccount argument.
                    ServiceData.OsInfo = new OSInfo { SystemAccount = isSystemAccount, UserAccount = !isSystemAccount };
                    clientData.CreateDbInfoMgr();
                    ServiceData.SaveToFile();
                    // Called after ScheduelInfo was set and saved, so the new schedule is the one
                    // applied.
                    ApplySchedulerMode();

                    // The first update check runs on a separate task, so registration returns
                    // without waiting; isStartup is true only when the schedule mode is Auto.
                    Task.Factory.StartNew(()=>CheckForUpdateToDownload(clientId, ServiceData.ScheduelInfo.Mode == ScheduleMode.Auto /*isStartup*/, false, false));
                    NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");
                }
                else
                {
                    _log.WarnFormat("Client already registered to service. <Guid: {0}> <Override = {1}> \r\n<ExistingClientParams: {2}>",
                              clientId, overrideExisting, clientData.CurClientParams);
                    
                    // An existing client's params are changed only when the caller asks for
                    // override; otherwise the call returns false with nothing changed.
                    if (overrideExisting)
                    {                        
                        // Measured before the merge, because the merge copies a valid new
                        // DatabaseType into the current params and a later comparison would always
                        // report no change.
                        bool dbTypeChanged = DatabaseTypeChanged(clientData.CurClientParams, clientParams);
                        // On a merge failure nothing is saved, but fields merged before the
                        // exception stay changed in memory.
                        if (!MergeClientParams(clientData.CurClientParams, clientParams))
                        {
                            return false;
                        }
                        _log.InfoFormat("Client params after merge: \r\n{0}", clientData.CurClientParams);

                        if (dbTypeChanged)
                        {
                            _log.InfoFormat("Database type changed. Creating new DbInfoMgr. <NewDbType = {0}>", clientParams.DatabaseType);
                            // A new DbInfoMgr is created only when the database type actually
                            // changed, e.g. from "Access" to "SQL", not for an empty or "NotSet"
                            // value.
                            clientData.CreateDbInfoMgr();
                        }
                        
                        ServiceData.SaveToFile();

                        if (dbTypeChanged)
                        {
                            _log.InfoFormat("Change in client parameters was found. Reseting library. <Guid = {0}>", clientId);
                            // The library is reset after the save, so the reset works from the
                            // persisted merged params.
                            ResetLibrary(clientId);
                        }

                        // Every successful override clears the self-update availability flag.
                        ServiceData.SelfUpdateAvailable = false;
                        NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");
                        
                    }
                    else
                    {
                        _log.Warn("NOTE: Override = false -> no client params merge.");
                        return false;
                    }
                }

                // True means either a new client was created or an existing one was merged.
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including one from the registry read or the save, is logged and
                // reported as false.
                _log.ErrorFormat("<Exception = {0}>", e);                
                return false;
            }
        }

        /// <summary>
        /// Merges new client params with existing one (if exist)
        /// </summary>
        private bool MergeClientParams(ClientParams existingClientParams, ClientParams newClientParams)
        {
            // Copies only values the caller actually supplied: null or empty strings, "NotSet" for
            // the database type and ApplicationType.None keep the existing values, e.g. a new
            // FileVersion of "" leaves the stored version unchanged.
            try
            {
                if (newClientParams.Versions != null)
                {
                    if(!string.IsNullOrEmpty(newClientParams.Versions.FileVersion))
                    {
                        // Writes into the existing Versions object; if that object is null the
                        // assignment throws and the catch below returns false.
                        existingClientParams.Versions.FileVersion = newClientParams.Versions.FileVersion;
                    }

                    if (!string.IsNullOrEmpty(newClientParams.Versions.DBVersion))
                    {
                        existingClientParams.Versions.DBVersion = newClientParams.Versions.DBVersion;
                    }

                    if (!string.IsNullOrEmpty(newClientParams.Versions.SoftwareVersion))
                    {
                        existingClientParams.Versions.SoftwareVersion = newClientParams.Versions.SoftwareVersion;
                    }
                }

                if (newClientParams.RegInfo != null)
                {
                    if (!string.IsNullOrEmpty(newClientParams.RegInfo.SerialNumber))
                    {
                        // RegInfo is merged field by field here, whereas UpdateRegistrationInfo
                        // replaces the whole RegInfo object.
                        existingClientParams.RegInfo.SerialNumber = newClientParams.RegInfo.SerialNumber;
                    }

                    if (!string.IsNullOrEmpty(newClientParams.RegInfo.UserName))
                    {
                        existingClientParams.RegInfo.UserName = newClientParams.RegInfo.UserName;
                    }

                    if (!string.IsNullOrEmpty(newClientParams.RegInfo.Password))
                    {
                        existingClientParams.RegInfo.Password = newClientParams.RegInfo.Password;
                    }
                }

                if (!string.IsNullOrEmpty(newClientParams.RuntimeId))
                {
                    existingClientParams.RuntimeId = newClientParams.RuntimeId;
                }

                // "NotSet" is treated as no value, matching the check in DatabaseTypeChanged.
                if (!string.IsNullOrEmpty(newClientParams.DatabaseType) && !newClientParams.DatabaseType.Equals("NotSet"))
                {
                    existingClientParams.DatabaseType = newClientParams.DatabaseType;
                }

                if (!string.IsNullOrEmpty(newClientParams.ComputerId))
                {
                    existingClientParams.ComputerId = newClientParams.ComputerId;
                }

                if (!string.IsNullOrEmpty(newClientParams.ClientDbPath))
                {
                    existingClientParams.ClientDbPath = newClientParams.ClientDbPath;
                }

                if (!string.IsNullOrEmpty(newClientParams.PrivateContentXmlPathPattern))
                {
                    existingClientParams.PrivateContentXmlPathPattern = newClientParams.PrivateContentXmlPathPattern;
                }

                // None is the marker for an application type that was not supplied.
                if (newClientParams.AppType != ApplicationType.None)
                {
                    existingClientParams.AppType = newClientParams.AppType;
                }

                if (!string.IsNullOrEmpty(newClientParams.ClientTargetPendingFolder))
                {
                    existingClientParams.ClientTargetPendingFolder = newClientParams.ClientTargetPendingFolder;
                }

                if (!string.IsNullOrEmpty(newClientParams.RunnerExePath))
                {
                    existingClientParams.RunnerExePath = newClientParams.RunnerExePath;
                }
            }

            catch (Exception e)
            {
                // Any exception makes the whole merge report failure, even if some fields were
                // already copied.
                _log.ErrorFormat("Failed to merge ClientData. <Exception = {0}>", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Registration call in the case of 'Recover' from broken service deployment
        /// </summary>
        public bool RecoverRegistration(Guid clientId, ClientParams clientParams)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("Recover registration was called while service is being disposed.");
                return false;
            }

            try
            {
                _log.InfoFormat("Recover registration was called with the params: <Guid: {0}>\r\n <Params: {1}>",
                               clientId, clientParams);

                // Recovery only rebuilds a missing client; it sets no proxy, schedule or OS info
                // and starts no update check, unlike RegisterApplication.
                ClientData clientData = ServiceData.GetClientData(clientId);

                if (clientData == null)
                {                                        
                    clientData = ServiceData.SetClientParams(clientId, clientParams);
                    // Uses RecoverDbInfoMgr instead of CreateDbInfoMgr, which RegisterApplication
                    // uses for new clients.
                    clientData.RecoverDbInfoMgr();                                        
                    ServiceData.SaveToFile();
                    NotifyStatusToGui(clientData,ServiceStatus.ReloadData, "");
                }
                else
                {
                    // An existing client is left untouched and the method still returns true; only
                    // an exception or shutdown gives false.
                    _log.Error("Client data was already exists - skipping recovery.");
                }

                return true;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to recover registration. <Exception = {0}>", e);
            }

            return false;
        }

        /// <summary>
        /// Returns true if newClientParams.DatabaseType is not empty or null, and it is different from currDatabaseType
        /// </summary>        
        private bool DatabaseTypeChanged(ClientParams curClientParams, ClientParams newClientParams)
        {
            // A missing or "NotSet" new type never counts as a change, so MergeClientParams will
            // not copy it either.
            if (string.IsNullOrEmpty(newClientParams.DatabaseType) || newClientParams.DatabaseType.Equals("NotSet"))
            {
                return false;
            }

            // Any real new type counts as a change when there is no current type to compare with.
            if (curClientParams == null || string.IsNullOrEmpty(curClientParams.DatabaseType))
            {
                return true;
            }

            string curDatabaseType = curClientParams.DatabaseType;
            string newDatabaseType = newClientParams.DatabaseType;
            // Compared case-insensitively with the current culture, so "sql" against "SQL" returns
            // false.
            return !curDatabaseType.Equals(newDatabaseType, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Authenticates the username and serial number
        /// </summary>
        public RegistrationStatus RegisterProduct(Guid id, RegistrationInfo regInfo, out string errorMessage)
        {
            // Set first so every return path, including the shutdown guard, leaves a defined out
            // value.
            errorMessage = string.Empty;

            if (_isDisposed || _isDisposing)
            {
                _log.Warn("RegisterProduct called while service is being disposed.");
                return RegistrationStatus.Failed;
            }

            try
            {
                ClientData clientData = ServiceData.GetClientData(id);

                if (clientData == null || clientData.CurClientParams == null)
                {
                    errorMessage = "Could not save user registration data. If the problem persists please contact Solbetia support.";
                    _log.ErrorFormat("Registration Failed - Could not find Client <ID = {0}> or ClientParams are missing", id);
                    return RegistrationStatus.Failed;
                }

                // Validation happens before anything is stored; a non-Succeed status is passed
                // back unchanged together with the message the validator set.
                RegistrationStatus status = ValidateUserRegistrationData(regInfo, ref errorMessage);
                
                if (status != RegistrationStatus.Succeed)
                {
                    return status;
                }

                if (clientData.CurClientParams.RegInfo == null)
                {
                    clientData.CurClientParams.RegInfo = new RegistrationInfo();
                }
                
                _log.InfoFormat("The new regInfo = {0}", regInfo);
                
                // Stores the new data and restarts or cancels the client's current work; the only
                // false result it can give is during shutdown.
                if (!UpdateRegistrationInfo(clientData, regInfo))
                {
                    errorMessage = "Could not save user registration data. If the problem persists please contact Solbetia support.";
                    return RegistrationStatus.Failed;
                                        
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to register product. <Exception = {0}>", e);
                errorMessage = "Unexpected error has occurred during the registration process. If the problem persists please contact Solbetia support.";
                return RegistrationStatus.Failed;
            }

            return RegistrationStatus.Succeed;
        }

        /// <summary>
        /// Validates the user registration data (serial number + username + password) against DDS on server side
        /// </summary>
        private RegistrationStatus ValidateUserRegistrationData(RegistrationInfo regInfo, ref string errorMessage)
        {            
            // The validation endpoint comes from the app config under the "Updater" section, with
            // a built-in default when the key is absent.
            string validateUrl = Utils.GetValFromAppConfig("ValidateRegistrationURL", @"https://updates.example/services/updateV4/updateserver.aspx", "Updater");
            // The proxy is taken from the service-wide ProxyInfo set at registration and is used
            // only in the service-side branch.
            IWebProxy proxy = ServiceData.ProxyInfo.GetWebProxy();

            RegistrationStatus status;
            // In user-account mode the UI process performs the DDS call; without a connected UI
            // the result is Failed with an explanatory message.
            if(IsUserAccountMode())
            {
                _log.Info("User mode: using DDS via UI to check if new registration data is valid!");
                if (_uiContractCallBack != null)
                {
                    status = _uiContractCallBack.ValidateUserRegistrationData(regInfo, validateUrl, ref errorMessage);
                }
                else
                {
                    _log.Warn("It seem that the UpdaterClientUI is not running (and we are in user account). Can't check registration data.");
                    errorMessage = "Could not validate registration data while in User account and Solbetia Updater is down. Please start Solbetia Updater.";
                    status = RegistrationStatus.Failed;
                }
            }
            else
            {
                // A new DDS client is created for each validation, using the configured proxy.
                IDds ddsService = new DdsServiceImpl(proxy);

                status = ddsService.ValidateUserRegistrationData(regInfo, validateUrl, ref errorMessage);
            }

            return status;
        }

        /// <summary>
        /// Updates the registered user's registration information
        /// </summary>
        private bool UpdateRegistrationInfo(ClientData clientData, RegistrationInfo regInfo)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("UpdateRegistrationInfo called while service is being disposed.");
                return false;
            }

            // Replaces the whole RegInfo object with the caller's, so any field left empty in
            // regInfo is empty afterwards.
            clientData.CurClientParams.RegInfo = regInfo;
            ServiceData.SaveToFile();
            // Read by OnBuildClientUpdateFailed: a build cancelled below fails with this flag set
            // and then clears the prepared data and checks again.
            _newRegisterationDone = true;
            string notificationMsg = "Registration changed successfully";

            // Three cases: an active download is cancelled, an active build is cancelled, and an
            // idle client has its available and prepared data cleared and is checked again at
            // once.
            if (clientData.CurDownloadState == DownloadState.Downloading)
            {
                _log.InfoFormat("New registration performed while downloading. Canceling download...");
                notificationMsg += "\nCancelling download process...";
                DoCancelDownload(clientData.ID);
            }
            else if (clientData.CurUpdateStatus != UpdateStatus.NotInUse)
            {
                _log.InfoFormat("New registration performed while building an update. Canceling build...");
                notificationMsg += "\nCancelling install process...";
                CancelBuild(clientData.ID);
            }
            else
            {
                // The idle case does the cleanup and re-check directly, because no failure handler
                // will run for it.
                _log.InfoFormat("New registration performed. Calling DeleteAndClearAllClientAvailAndPrepData and CheckForUpdateToDownload.");
                string targetPathFolder = GetTargetPathFolder(clientData.ID);
                DeleteAndClearAllClientAvailAndPrepData(clientData, targetPathFolder);
                // As in RegisterApplication, isStartup is true only in Auto schedule mode.
                CheckForUpdateToDownload(clientData.ID, ServiceData.ScheduelInfo.Mode == ScheduleMode.Auto /*isStartup*/, false, false);
            }

            // The balloon text lists which cancellation was started, e.g. "Registration changed
            // successfully" followed by "Cancelling download process...".
            SendBaloonMessage(BALLOON_TITLE, notificationMsg, BalloonTipIcon.Info);
            NotifyStatusToGui(clientData, ServiceStatus.ReloadData, null);
            return true;
        }

        /// <summary>
        /// Get the registration information for a given client
        /// </summary>
        public RegistrationInfo GetRegistrationInfo(Guid id)
        {
            // Null is returned for shutdown, for an unknown client and when the client has no
            // RegInfo, so callers cannot tell these apart.
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("GetRegistrationInfo called while service is being disposed.");
                return null;
            }

            ClientData clientData = ServiceData.GetClientData(id);

            if (clientData == null || clientData.CurClientParams == null)
            {
                _log.ErrorFormat("Could not find Client <ID = {0}>", id);
                return null;
            }

            return clientData.CurClientParams.RegInfo;
        }

        /// <summary>
        /// Identifies if the registration params have changed
        /// </summary>
        private bool RegistrationParamsChanged(ClientData clientData, ClientParams newClientParams)
        {
            // Compares the serial number, user name and password by ordinal string equality and
            // reports true if any differs; shutdown or missing current params give false.
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("RegistrationParamsChanged called while service is being disposed.");
                return false;
            }

            ClientParams curClientParams = clientData.CurClientParams;
            
            if (curClientParams == null)
            {
                _log.ErrorFormat("Could not find CurClientParams for GUID = {0}.", clientData.ID);
                return false;
            }

            if (curClientParams.RegInfo.SerialNumber != newClientParams.RegInfo.SerialNumber ||
                curClientParams.RegInfo.UserName != newClientParams.RegInfo.UserName ||
                curClientParams.RegInfo.Password != newClientParams.RegInfo.Password)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unregister an id from the service - used when the client is quiting
        /// </summary>
        public bool UnRegisterApplication(Guid id)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("UnRegisterApplication called while service is being disposed.");
                return false;
            }

            // The data is saved whether or not an entry was removed, and the removal result is
            // returned as is.
            bool res = ServiceData.RemoveClientData(id);
            ServiceData.SaveToFile();
            return res;
        }

        /// <summary>
        /// Sends tracking information to DDS
        /// </summary>
        public void SendTrackingInformation(Guid id, string name, string data, int version)
        {
            // An unknown client ID makes this a logged no-op.
            ClientData clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for guid, tracking info will not be sent. <GUID = {0}>", id);
                return;
            }

            try
            {                
                // The request combines the client's data with the updater version and user-mode
                // string kept on ServiceData; a null request stops the send.
                DdsRequest ddsParams = GenDdsParamsWithMergedVer(clientData, ServiceData.UpdaterVersion, ServiceData.UserModeStr);
                if(ddsParams == null)
                {
                    _log.ErrorFormat("Failed to create DdsRequest params for client, tracking info will not be sent. <ClientId = {0}>", id);
                    return;
                }

                bool success = false;
                // In user-account mode statistics go through the UI callback, and nothing is sent
                // when the UI is not connected.
                if (IsUserAccountMode())
                {
                    _log.Info("User mode: using DDS via UI to send statistics!");
                    if(_uiContractCallBack != null)
                    {
                        success = _uiContractCallBack.SendTrackingInformationEx(ddsParams, name, data, version);
                    }
                    else
                    {
                        _log.Warn("It seem that the IUpdaterClientUI is not running. Skip sending statistics...");
                    }
                }
                else
                {
                    // The statistics manager is shared, so its request params are replaced before
                    // each send.
                    _statisticsManager.DdsRequestParams = ddsParams;
                    _statisticsManager.SendStatistics(name, data, version);
                }

                _log.InfoFormat("Finished sending tracking information. Success = '{0}'", success);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to send tracking info. <Exception = {0}>", e);
            }
        }

        #endregion
        
    #region HUB Members
        /// <summary>
        /// Upload a file to prepare project folder on the HUB
        /// </summary>
        /// <param name="file">The full path to the file to upload (must be a local path)</param>
        /// <param name="projectId">Project Id after project should be created by Registrar</param>
        /// <param name="projectName">The name of the new project</param>
        /// <param name="hubUserInfo">The hub user info</param>
        /// <param name="deleteUponCompletion">Should delete the file after it is uploaded; default: true</param>
        /// <returns>False when file not exist otherwise returns true</returns>
        public bool UploadProjectToHub(string file, string projectId, string projectName, HubUserInfo hubUserInfo, bool deleteUponCompletion = true)
        {
            _log.InfoFormat("Upload file to Hub request received. <File = {0}> <ProjectName = {1}> <DeleteUponCompletion = {2}>", file, projectName, deleteUponCompletion);

            try
            {
                // Existence is checked in this process before either route, so a missing file is
                // rejected before any upload is attempted.
                if (!File.Exists(file))
                {
                    _log.ErrorFormat("File to upload does not exist - upload to Hub failed!");
                    return false;
                }

                bool res = false;
                // In user-account mode the UI process does the upload, and the result stays false
                // when the UI is not connected.
                if (IsUserAccountMode())
                {
                    _log.Info("User mode: uploading to hub via UI!");
                    if (_uiContractCallBack != null)
                    {
                        res = _uiContractCallBack.UploadProjectToHubEx(file, projectId, projectName, hubUserInfo, deleteUponCompletion);
                    }
                    else
                    {
                        _log.Warn("It seem that the IUpdaterClientUI is not running. Upload to HUB failed...");
                    }
                }
                else
                {
                    // The upload manager's result is returned directly.
                    res = _uploadManager.UploadProjectAsync(file, projectId, projectName, hubUserInfo, deleteUponCompletion);
                }
                
                return res;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to upload file to Hub. <Exception = {0}>", e);
                return false;
            }
        }

        /// <summary>
        /// Gets the active projects upload information
        /// </summary>
        /// <returns>Enumerable collection of ProjectUploadStatus</returns>
        public IEnumerable<ProjectUploadStatus> GetUploadProjectStatuses()
        {
            // Starts as an empty list, so an error or a missing UI yields an empty collection
            // rather than null.
            var result = new List<ProjectUploadStatus>();
            try
            {                
                if (IsUserAccountMode())
                {
                    _log.Info("User mode: Getting upload manager projects status via UI!");
                    if(_uiContractCallBack != null)
                    {
                        // The UI's list replaces the local one entirely.
                        result = _uiContractCallBack.GetProjectsStatusEx();
                    }
                    else
                    {
                        _log.Warn("It seem that the IUpdaterClientUI is not running. Failed getting upload manager projects status...");
                    }
                }
                else
                {
                    _log.Debug("Getting HUB projects statuses...");
                    // Each status is read through dynamic binding, so a missing member throws at
                    // run time and the catch below returns the entries already added.
                    foreach (dynamic projectStatus in _uploadManager.GetProjectsStatus())
                    {
                        result.Add(new ProjectUploadStatus
                                       {
                                           Name = projectStatus.Name,
                                           Id = projectStatus.ID,
                                           Status = projectStatus.Status,
                                           TimeStamp = projectStatus.TimeStamp
                                       });
                    }
                }
                
                _log.DebugFormat("Got project statuses for {0} uploaded projects.", result.Count);                
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, and the caller receives whatever was collected.
                _log.Error(e);                
            }
            return result;
        }

        /// <summary>
        /// Shows the completion message as a tray balloon, with an information icon on success and
        /// an error icon otherwise.
        /// </summary>
        private void OnUploadProjectToHubCompleted(bool success, string msg)
        {                        
            var balloonTipIcon = success ? BalloonTipIcon.Info : BalloonTipIcon.Error;
            SendBaloonMessage(BALLOON_TITLE, msg, balloonTipIcon);
        }
        #endregion
    }
}
