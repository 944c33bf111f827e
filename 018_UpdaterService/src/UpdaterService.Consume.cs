/*
 * Handles the consume side of the updater and the client requests that surround it, keeping one
 * ClientData per client GUID in ServiceData. Consume progress arrives through NotifyConsumeStatus,
 * which hands it to a background task: the client's CurUpdateStatus moves from WaitingConsume to
 * CurrentlyConsumed, and the end of a consume either merges the ready version into the client's
 * params or rolls back all prepared data. While consuming, a keep-alive timer polls the launcher
 * process every minute and treats its disappearance as a failed consume. Downloads, builds and
 * library resets are claimed through small lock-guarded TryEnter*State transitions on _syncObj.
 * Most state changes are followed by ServiceData.SaveToFile so they survive a restart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;
using Contract;
using DownLoadManager;
using log4net;
using UpdaterServiceSetting;
using UpdaterUtils;
using System.Threading;
using Solbetia.UploadManager;
using Updater;


namespace UpdaterService
{
    public partial class UpdaterService : IUpdaterService, IUpdaterUIService, IConsoleClientService, IDisposable
    {
        /// <summary>
        /// Refuses to toggle while a consume is pending or running, so the flag cannot change in
        /// the middle of one. An unknown id also returns false. Otherwise the inverse of the
        /// argument is stored and the result of persisting is returned.
        /// </summary>
        public bool EnableConsume(Guid id, bool enableConsume)
        {
            var clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return false;
            }

            if (clientData.CurUpdateStatus == UpdateStatus.WaitingConsume ||
                clientData.CurUpdateStatus == UpdateStatus.CurrentlyConsumed)
            {
                _log.InfoFormat(
                    "Cannot change the EnableConsume state while consuming updates. clientData.CurUpdateStatus = {0}",
                    clientData.CurUpdateStatus);

                return false;
            }

            _log.InfoFormat("Changing EnableConsume state to: {0}", enableConsume);
            // The stored flag is negated: passing enableConsume = true writes IsConsumeDisabled =
            // false.
            clientData.IsConsumeDisabled = !enableConsume;
            return ServiceData.SaveToFile();
        }

        /// <summary>
        /// Runs the file through Utils.ExecuteFile and returns its result. Once disposal has begun
        /// it is refused with false, so no new process is started during shutdown.
        /// </summary>
        public bool Execute(string fileToExecute, string args)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.WarnFormat("Execute called while service is being disposed. File: {0}", fileToExecute);
                return false;
            }
            return Utils.ExecuteFile(fileToExecute, args);
        }

        /// <summary>
        /// Starts a process without waiting and keeps it in _curExecutingProcess, so GetExeStatus
        /// and KillExeProcess can later poll or stop it. Only one tracked process exists: a
        /// leftover one is killed and disposed before the new start. Any exception, from the
        /// cleanup or from the start, is logged and reported as false.
        /// </summary>
        public bool ExecuteAsync(string fileToExecute, string args)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.WarnFormat("Execute called while service is being disposed. File: {0}", fileToExecute);
                return false;
            }

            try
            {
                if (_curExecutingProcess != null)
                {
                    _log.ErrorFormat("CurExecutingProcess is not null. Doing cleanup...");
                    _curExecutingProcess.Kill();
                    _curExecutingProcess.Dispose();
                    _curExecutingProcess = null;
                }

                // If the start itself throws, the field keeps the null assigned by the cleanup
                // above, or stays null if nothing was tracked.
                _curExecutingProcess = Utils.ExecuteFileAsync(fileToExecute, args);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Polling counterpart of ExecuteAsync. No tracked process and a name mismatch both return
        /// ExitWithError, and a mismatch also kills and drops the tracked process. After the
        /// process exits, the exit code decides the result and the process is released. A second
        /// poll after exit therefore finds a null field and returns ExitWithError.
        /// </summary>
        public ProcessStatus GetExeStatus(string exeFileName)
        {
            if (_curExecutingProcess == null)
            {
                _log.ErrorFormat("No process object found for: {0}", exeFileName);
                return ProcessStatus.ExitWithError;
            }

            // The whole StartInfo.FileName string is compared, ignoring case. A request for a bare
            // file name does not match a process whose FileName holds a full path.
            if (!_curExecutingProcess.StartInfo.FileName.Equals(exeFileName,
                StringComparison.CurrentCultureIgnoreCase))
            {
                _log.ErrorFormat("CurExecutingProcess filename is different from the requested: {0}. Killing it ...",
                    _curExecutingProcess.StartInfo.FileName);
                
                _curExecutingProcess.Kill();
                _curExecutingProcess.Dispose();
                _curExecutingProcess = null;
                return ProcessStatus.ExitWithError;
            }

            // ExitCode is read only after HasExited is true. Utils.IsExitCodeSuccess decides
            // whether the code counts as success.
            if (_curExecutingProcess.HasExited)
            {
                bool isExitCodeSuccess = Utils.IsExitCodeSuccess(_curExecutingProcess.ExitCode);
                _log.InfoFormat("Exit code: '{0}', Success: {1}", _curExecutingProcess.ExitCode, isExitCodeSuccess);
                _curExecutingProcess.Dispose();
                _curExecutingProcess = null;
                return isExitCodeSuccess ? ProcessStatus.ExitSuccessfully : ProcessStatus.ExitWithError;
            }

            _log.DebugFormat("Exe <{0}> is still running...", exeFileName);
            return ProcessStatus.Running;
        }

        /// <summary>
        /// Kills the tracked process even when its file name differs from the requested one; the
        /// mismatch is only logged. Unlike GetExeStatus, it neither disposes nor clears the field.
        /// A later GetExeStatus call with the matching name then sees HasExited and releases the
        /// process.
        /// </summary>
        public void KillExeProcess(string exeFileName)
        {
            _log.InfoFormat("Killing request for exe: {0}", exeFileName);

            if (_curExecutingProcess == null)
            {
                _log.ErrorFormat("No process object found for: {0}", exeFileName);
                return;
            }

            if (!_curExecutingProcess.StartInfo.FileName.Equals(exeFileName,
                StringComparison.CurrentCultureIgnoreCase))
            {
                _log.ErrorFormat("CurExecutingProcess filename is different from the requested: {0}. Killing it anyway...",
                    _curExecutingProcess.StartInfo.FileName);
            }

            _curExecutingProcess.Kill();
        }

        /// <summary>
        /// Deletion runs on a background task and the call returns at once. The bool returned by
        /// Utils.DeleteDirectory is not passed back to the caller.
        /// </summary>
        public void DeleteDirectory(string dirToDelete)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.WarnFormat("DeleteDirectory was called while service is being disposed. Directory to delete: {0}", dirToDelete);
                return;
            }

            _log.DebugFormat("Deleting the following folder: <{0}>", dirToDelete);
            Task.Factory.StartNew(() => { return Utils.DeleteDirectory(dirToDelete, true); });
        }

        /// <summary>
        /// Only allowed while the client is CurrentlyConsumed and has ReadyUpdateInfo. It
        /// overwrites ReadyVersionInfo.SoftwareVersion, which HandleEndConsume merges into the
        /// client's Versions after a successful consume. Returns the SaveToFile result. Any failed
        /// guard or any exception returns false.
        /// </summary>
        public bool SetReadySoftwareVersion(Guid id, string softwareReadyVersion)
        {
            _log.InfoFormat(@"Request to change the ready software version received. <Id = {0}> <NewReadyVersion = {1}>",
                id,
                softwareReadyVersion); 

            var result = false;
            try
            {
                ClientData clientData = ServiceData.GetClientData(id);

                if (clientData == null)
                {
                    _log.ErrorFormat("Could not find data for GUID = {0}", id);
                    return false;
                }

                if (clientData.ReadyUpdateInfo == null)
                {
                    _log.ErrorFormat("No ReadyUpdateInfo for the client. <Id = {0}>", id);
                    return false;
                }

                if (clientData.CurUpdateStatus != UpdateStatus.CurrentlyConsumed)
                {
                    _log.ErrorFormat("Client is not in consume status. <Id = {0}> <ClientStatus = {1}>",
                        id, clientData.CurUpdateStatus);
                    return false;
                }

                _log.InfoFormat("Changing ready software version. <OldReadyVersion = {0}> <NewReadyVersion = {1}>",
                    clientData.ReadyVersionInfo.SoftwareVersion, softwareReadyVersion);

                clientData.ReadyVersionInfo.SoftwareVersion = softwareReadyVersion;
                result = ServiceData.SaveToFile();
            }

            catch (Exception ex)
            {
                _log.ErrorFormat(@"Exception while trying to ser software ready version. <Exception = {0}>", ex);
            }

            return result;
        }

        /// <summary>
        /// Entry point for consume progress reports. Any status other than StartConsuming stops the
        /// launcher keep-alive timer at once, on the calling thread, so the timer cannot fire and
        /// declare a failure while the end of the consume is still being handled. The state change
        /// itself runs on a background task.
        /// </summary>
        public void NotifyConsumeStatus(Guid id, ConsumeStatus status)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("NotifyConsumeStatus called while service is being disposed.");
                return;
            }
            
            //Don't wait for consume handling
            if (status != ConsumeStatus.StartConsuming)
            {
                if(_launcherKeepAliveTimer != null)
                {
                    _launcherKeepAliveTimer.Dispose();
                    _launcherKeepAliveTimer = null;
                }
            }
            
            // The caller returns before DoNotifyConsumeStatus runs, so it learns nothing about the
            // outcome. SaveToFile runs after the handling, including after its early returns.
            Task.Factory.StartNew(() =>
            {
                DoNotifyConsumeStatus(id, status);
                ServiceData.SaveToFile();
            });
        }

        /// <summary>
        /// Relays the callback to OnDownloadComplete on a background task, so the notifying side
        /// does not wait for the download handling.
        /// </summary>
        public void OnDownloadExComplete(IEnumerable<string> downloadedFiles, Guid id)
        {
            Task.Factory.StartNew(() =>
            {
                OnDownloadComplete(downloadedFiles, id);
            });
        }

        /// <summary>
        /// downloadStatus arrives as an int and is cast to DownloadStatus. An enum cast does not
        /// check that the value is a defined member.
        /// </summary>
        public void OnDownloadExFail(int downloadStatus, Guid id, IEnumerable<string> downloadedFiles)
        {
            Task.Factory.StartNew(() =>
            {
                OnDownloadFail((DownloadStatus)downloadStatus, id, downloadedFiles);
            });
        }

        /// <summary>
        /// Resumes only while the client is still marked Downloading; any other state is ignored
        /// without logging. The clientData object found here is the one handed to the task.
        /// </summary>
        public void ResumeDownloadFromUi(Guid id)
        {
            var clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("No client data was found for guid. <ID = {0}>", id);
                return;
            }

            if (clientData.CurDownloadState == DownloadState.Downloading)
            {
                Task.Factory.StartNew(() =>
                {
                    ResumeDownload(clientData);
                });
            }
        }

        /// <summary>
        /// Relays the upload result to OnUploadProjectToHubCompleted on a background task.
        /// </summary>
        public void OnUploadProjectToHubExCompleted(bool success, string msg)
        {
            Task.Factory.StartNew(() =>
            {
                OnUploadProjectToHubCompleted(success, msg);
            });
        }

        /// <summary>
        /// Returns null both for an unknown id and when GetHubDalConfigFilePath throws, so the two
        /// cases look the same to the caller.
        /// </summary>
        public string GetHubDalConfigFilePathForClient(Guid id)
        {
            try
            {
                var clientData = ServiceData.GetClientData(id);

                if (clientData == null)
                {
                    _log.ErrorFormat("No client data was found for guid. <ID = {0}>", id);
                    return null;
                }

                return GetHubDalConfigFilePath(clientData);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get the upload manager config file. <Exception = {0}>", ex);
            }

            return null;
        }

        /// <summary>
        /// Applies a consume status to the client. StartConsuming moves it to CurrentlyConsumed,
        /// clears HasError and starts the keep-alive timer. SkipConsuming returns it to NotInUse.
        /// Every other status ends the consume.
        /// </summary>
        private void DoNotifyConsumeStatus(Guid id, ConsumeStatus status)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("DoNotifyConsumeStatus called while service is being disposed.");
                return;
            }
            
            var clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return;
            }
            
            //Just to be on the safe side, in case we crashed before deleting this file.
            Utils.DeleteFile(Utils.GetConsumeStatusPersistPath(), true, false);
                
            // The leftover consume-status file is removed before the status is applied, whatever
            // that status is.
            _log.InfoFormat("consumption status for ID = {0} is :{1}", id, status);

            if (status == ConsumeStatus.StartConsuming)
            {
                if(_launcherKeepAliveTimer == null)
                {
                    // The timer first fires after 60 seconds and then every 60 seconds. It is
                    // created only when none exists, so repeated StartConsuming reports keep the
                    // first timer and the clientData it captured.
                    _launcherKeepAliveTimer = new Timer((sender) => { OnLauncherKeepAlive(sender, clientData); }, null, 60000, 60000);
                }
               
                _log.InfoFormat("Changing UpdateStatus from: {0} To:{1}", clientData.CurUpdateStatus, UpdateStatus.CurrentlyConsumed);
                clientData.CurUpdateStatus = UpdateStatus.CurrentlyConsumed;
                clientData.HasError = false;
                // The empty string is passed as the GUI message for the consume-started
                // notification.
                NotifyStatusToGui(clientData, ServiceStatus.ConsumeStarted, "");
                return;
            }

            if (status == ConsumeStatus.SkipConsuming)
            {
                // HasError is left unchanged here. NotifyConsumeStatus has already disposed the
                // timer for this status.
                clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                return;
            }

            // Everything that is neither StartConsuming nor SkipConsuming lands here, unrecognised
            // values included. Only EndSucceeded is treated as a success.
            HandleEndConsume(clientData, status == ConsumeStatus.EndSucceeded);
        }

        /// <summary>
        /// Timer callback that checks whether the launcher process, whose id is in CurClientParams,
        /// is still alive. If it is gone while consuming, the consume is failed, which also stops
        /// the timer. If it is gone while only waiting to consume, the wait is dropped and the
        /// client returns to NotInUse. Any other state is also treated as a failed consume. The
        /// null check on the timer field stops a callback from acting after the timer has been
        /// disposed and cleared.
        /// </summary>
        public void OnLauncherKeepAlive(object sender, ClientData clientData)
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            if (!IsLauncherRunning(clientData.CurClientParams.LauncherProcessID) && _launcherKeepAliveTimer != null)
            {
                _log.WarnFormat("Could not find the launcher process (probably crashed) <State = {0}> <Launcher process ID = {1}>",
                    clientData.CurUpdateStatus, clientData.CurClientParams.LauncherProcessID);

                if (clientData.CurUpdateStatus == UpdateStatus.CurrentlyConsumed)
                {
                    _log.Warn("Invoking consume failure...");
                    string targetPath = GetTargetPathFolder(clientData.ID);
                    HandleConsumeFailed(clientData, targetPath);
                    return;
                }

                if (clientData.CurUpdateStatus == UpdateStatus.WaitingConsume)
                {
                    _log.Warn("No consumption started. Exiting consume state.");
                    _launcherKeepAliveTimer.Dispose();
                    _launcherKeepAliveTimer = null;
                    clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                    ServiceData.SaveToFile();
                    return;
                }

                _log.Error("Unhandled state - Invoking consume failure...");
                string failedTargetPath = GetTargetPathFolder(clientData.ID);
                HandleConsumeFailed(clientData, failedTargetPath);
                return;
            }

            _log.Debug("Client still alive, do nothing...");
        }

        /// <summary>
        /// Process.GetProcessById throws when no running process has that id, so any exception is
        /// read as "not running". The check is by id only: an unrelated process that reuses the
        /// same pid still counts as running.
        /// </summary>
        private static bool IsLauncherRunning(int launcherID)
        {
            var processPid = launcherID;
            try
            {
                Process.GetProcessById(processPid);
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat(@"The client process was terminated while consuming didn't finish, launcher id is = {0} <Exception: {1}>",
                    launcherID, ex);
            }
            return false;
        }

        /// <summary>
        /// Promotes NextDb to WorkingDb after a successful consume and deletes the replaced working
        /// database on a background task. A pending DB type change is completed when NextDb has the
        /// requested type: the type is written to CurClientParams.DatabaseType and RequestedDbType
        /// goes back to NotSet.
        /// </summary>
        private static void OnDbConsumptionCompleted(ClientData clientData)
        {
            var dbInfoManager = clientData.DbInfoMgr;
            // Example: RequestedDbType = B and NextDb.DatabaseType = B completes the change. If
            // NextDb is of another type, the request stays pending. When no change is requested,
            // the && stops before NextDb is read.
            if (dbInfoManager.RequestedDbType != DbType.NotSet && dbInfoManager.RequestedDbType == dbInfoManager.NextDb.DatabaseType)
            {
                _log.InfoFormat(@"Setting client's DB type as the requested - change request completed. <RequestedDbType = {0}>", dbInfoManager.RequestedDbType);
                clientData.CurClientParams.DatabaseType = dbInfoManager.RequestedDbType.ToString();
                dbInfoManager.RequestedDbType = DbType.NotSet;
            }

            // The old WorkingDb is captured before the swap, so the background task deletes the
            // database that was replaced and not the new one.
            var dbToDelete = dbInfoManager.WorkingDb;
            dbInfoManager.WorkingDb = dbInfoManager.NextDb; //No IDatabase dispose required here since we're just switching variables.
            dbInfoManager.NextDb = null;

            Task.Factory.StartNew(() =>
            {
                // CreateDatabaseHelper can return null; the old database then stays on disk and
                // only an error is logged.
                using (IDatabase dbHelper = UpdateBuilder.CreateDatabaseHelper(dbToDelete, DbCreateType.Open))
                {
                    if (dbHelper != null)
                    {
                        dbHelper.Delete();
                    }
                    else
                    {
                        _log.ErrorFormat(
                            "Failed to create an IDatabase instance of dbInfoManager.WorkingDb, DB will not be deleted. <dbToDelete = {0}>", dbToDelete);
                    }
                }
            });
        }

        /// <summary>
        /// Finishes a consume. On success it resets the fail counter, deletes the prepared target
        /// folder, switches databases when the update carried a DB version, merges the ready
        /// versions into CurClientParams.Versions and clears the ready data. It then either builds
        /// a download that finished during the consume, or returns the client to NotInUse. On
        /// failure it rolls back through HandleConsumeFailed. Any exception discards all prepared
        /// and available data and resets both status fields to idle.
        /// </summary>
        private void HandleEndConsume(ClientData clientData, bool isSuccess)
        {
            _log.DebugFormat("Cleanup Buildinfo directories after end consume result = {0}", isSuccess);

            string targetPath = GetTargetPathFolder(clientData.ID);
            try
            {
                if (isSuccess)
                {
                    clientData.ConsumeFailCounter = 0;
                    // The prepared update has been applied, so its folder is deleted synchronously
                    // before the versions are merged.
                    Utils.DeleteDirectory(targetPath, true);

                    //ReadyVersionInfo may not have DBVersion:
                    //1. If the result of an update process was DownloadState.DownloadReady and then UpdateStatus.CurrentlyConsumed
                    // After Consumption is completed, DBVersion will be empty and the Db will not be changed, if one exists
                    // Why? This scenario only occurs when a DB change was requested.
                    // Since the second part of this requirement (change request) is performed after DownloadState.DownloadReady
                    // Cancelling a change request from the UI during that time, will cause us to lose the information of which type 
                    // should be downloaded (the Db we're looking for was on the DB dir in of the dropLocation ("current" DB)).
                    // 2. Download failed, so lets just continue, usually because a DB wasn't in the ddsResponse
                    if (!string.IsNullOrEmpty(clientData.ReadyVersionInfo.DBVersion))
                    {
                        OnDbConsumptionCompleted(clientData);
                    }

                    // MergeVersionInfos must run before ClearReadyUpdateVerAndInfo below, because
                    // that call nulls ReadyVersionInfo.
                    clientData.CurClientParams.Versions =
                        VersionInfo.MergeVersionInfos(clientData.CurClientParams.Versions,
                            clientData.ReadyVersionInfo);
                    ClearReadyUpdateVerAndInfo(clientData);
                    // Refreshes the hub DAL config path after the versions are merged.
                    SetHubDalConfigFilePath(clientData);

                    // Read after OnDbConsumptionCompleted, which resets RequestedDbType when the
                    // requested type was just installed. This is therefore true only when a type
                    // change is still outstanding.
                    bool requestedDbChanged = clientData.DbInfoMgr.RequestedDbType != DbType.NotSet;

                    // A download that completed during the consume was parked as DownloadReady. It
                    // is built right away unless a DB type change is still outstanding. In that
                    // case the zips are deleted and the state reset, so the check below can fetch
                    // content for the requested type.
                    if (clientData.CurDownloadState == DownloadState.DownloadReady)
                    {
                        if (!requestedDbChanged)
                        {
                            _log.DebugFormat("Start Resume build after end consume succeeded, ID = {0}", clientData.ID);
                            // The return skips the NotInUse reset, the save and the console
                            // completion message. StartBuildFromReadyDownload sets CurrentlyBuilt
                            // itself.
                            StartBuildFromReadyDownload(clientData);
                            return;
                        }
                        else
                        {
                            _log.InfoFormat("CurDownloadState was DownloadState.DownloadReady but DB type was changed. Deleting downloaded files.");
                            DeleteZipFiles();
                            clientData.CurDownloadState = DownloadState.None;
                        }
                    }

                    // The ReloadData notification comes after the status is reset, so the GUI
                    // reloads with the client already idle.
                    clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                    NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");

                    ServiceData.SaveToFile();

                    bool updateStarted = false;
                    // DB might have changed: 
                    // * currently it will only change after "ConsumeUpdateActions.RestartClient", but this operation will kill the client so there is no need to update it.
                    // * in the future we should handle/test the process after consuming an update without restart of the client - then we might need to update the client after this kind of operation.
                    // this is done to ensure the client is using the latest db
                    if (requestedDbChanged)
                    {
                        // A forced update check runs for the outstanding DB type change. The
                        // console client is told the update completed only when no new update was
                        // started here.
                        updateStarted = CheckForUpdateToDownload(clientData.ID, true, false, false);
                    }

                    if (!updateStarted)
                    {
                        SendConsoleClientUpdateCompleted(true, "");
                    }
                }
                else
                {
                    // The failure path also fails the consume, cancels downloads and discards
                    // prepared data; afterwards an update check runs and the console client
                    // receives a failure.
                    HandleConsumeFailed(clientData, targetPath);

                    // launcher consume failed - check for update, 
                    CheckForUpdateToDownload(clientData.ID, true, false, false);

                    SendConsoleClientUpdateCompleted(false, "Consume failed");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat(@"Exception while trying to handle end consume!!! <Exception = {0}>", ex);
                // After an exception the client is forced back to idle with every prepared and
                // pending item discarded, so the next check starts from scratch.
                DeleteAndClearAllClientAvailAndPrepData(clientData, targetPath);
                clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                clientData.CurDownloadState = DownloadState.None;

                SendConsoleClientUpdateCompleted(false, "Consume failed. Ex.Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Moves a parked DownloadReady download into a build. The DdsResponse and the
        /// private-content flag are read into locals before ClearClientDownloadFiles runs, so the
        /// build receives them whatever that call resets.
        /// </summary>
        private void StartBuildFromReadyDownload(ClientData clientData)
        {
            clientData.CurUpdateStatus = UpdateStatus.CurrentlyBuilt;
            clientData.CurDownloadState = DownloadState.None;
            // Private content is signalled by a non-null list, even when the list is empty.
            bool isPrivateContentInDdsResponse = clientData.DownloadPrivateContentFiles != null;
            DdsResponse ddsResponse = clientData.DdsResponseToDownload;
            ClearClientDownloadFiles(clientData);
            StartBuildUpdate(clientData, ddsResponse, isPrivateContentInDdsResponse);
        }

        /// <summary>
        /// Common failure path for a consume. It stops the keep-alive timer, counts the attempt,
        /// cancels any running download, discards prepared and available data, marks the client
        /// NotInUse with HasError, notifies the GUI twice (failure message, then reload) and
        /// persists. In this code, only a successful consume resets ConsumeFailCounter.
        /// </summary>
        private void HandleConsumeFailed(ClientData clientData, string targetPath)
        {
            _log.ErrorFormat("Failed consuming an update for <id: {0}>", clientData.ID);
            if (_launcherKeepAliveTimer != null)
            {
                _launcherKeepAliveTimer.Dispose();
                _launcherKeepAliveTimer = null;
            }

            //Mark the consumption attempt.
            clientData.ConsumeFailCounter++;
            // Example: with _maxFailRetriesCount = 3, the second failure logs "Consume update
            // attempt: 2/3". The counter is not compared with the limit here.
            _log.WarnFormat("Consume update attempt: {0}/{1}", clientData.ConsumeFailCounter,
                _maxFailRetriesCount);

            // A running download is cancelled because the pending DdsResponse and its zip files
            // are discarded next.
            DoCancelDownload(clientData.ID);
            DeleteAndClearAllClientAvailAndPrepData(clientData, targetPath);
            clientData.CurUpdateStatus = UpdateStatus.NotInUse;
            clientData.HasError = true;
            NotifyStatusToGui(clientData, ServiceStatus.ConsumeFailed, CONSUME_FAILED_MSG);
            // A null message is passed with the reload notification, unlike the empty strings used
            // elsewhere.
            NotifyStatusToGui(clientData, ServiceStatus.ReloadData, null);

            ServiceData.SaveToFile();
        }

        /// <summary>
        /// Discards everything prepared or pending for a client: the target folder, a prepared
        /// NextDb, the ready update info and version, the downloaded zip files when a DdsResponse
        /// is pending, and AvailableVerInfo.
        /// </summary>
        private void DeleteAndClearAllClientAvailAndPrepData(ClientData clientData, string targetPath)
        {
            DeletePreparedData(clientData, targetPath);
            if (clientData.DdsResponseToDownload != null)
            {
                // DeleteZipFiles takes no client argument. It is called only when this client has
                // a pending DdsResponse.
                DeleteZipFiles();
                clientData.DdsResponseToDownload = null;
            }
            clientData.AvailableVerInfo = null;
        }

        /// <summary>
        /// Removes a client's prepared update: its target folder, a prepared NextDb and the ready
        /// update info and version.
        /// </summary>
        private void DeletePreparedData(ClientData clientData, string targetPath)
        {
            if (Directory.Exists(targetPath))
            {
                // The folder is first renamed with a _ToDelete suffix and then deleted in the
                // background. The call returns quickly and the original path is free at once; for
                // example, a folder named Build becomes Build_ToDelete.
                string tempFolder = targetPath + "_ToDelete";
                Utils.MoveDirectory(targetPath, tempFolder);
                Task.Factory.StartNew(() => { return Utils.DeleteDirectory(tempFolder, true); });
            }

            if (clientData.DbInfoMgr != null && clientData.DbInfoMgr.NextDb != null)
            {
                // NextDb is captured in a local before the field is nulled, so the background task
                // still deletes the database that was prepared.
                DbInfo nextDbToDelete = clientData.DbInfoMgr.NextDb;
                Task.Factory.StartNew(() =>
                {
                    using (IDatabase dbHelper = UpdateBuilder.CreateDatabaseHelper(nextDbToDelete, DbCreateType.Open))
                    {
                        if (dbHelper != null)
                        {
                            dbHelper.Delete();
                        }
                    }
                });
                clientData.DbInfoMgr.NextDb = null;
            }

            // This also persists ServiceData, through ClearReadyUpdateVerAndInfo.
            ClearReadyUpdateVerAndInfo(clientData);
        }

        /// <summary>
        /// Drops the prepared update's info and version and saves immediately. Callers that change
        /// status fields afterwards save again.
        /// </summary>
        private void ClearReadyUpdateVerAndInfo(ClientData clientData)
        {
            clientData.ReadyUpdateInfo = null;
            clientData.ReadyVersionInfo = null;
            ServiceData.SaveToFile();
        }

        /// <summary>
        /// Builds the request used to ask for updates. The search params are a clone of
        /// CurClientParams with versions merged with ReadyVersionInfo, so the request counts
        /// content already prepared but not yet consumed. The client's stored Versions go in as a
        /// separate argument. A pending DB type change forces DBVersion to -1, and a library reset
        /// also clears file, plugin and CRS versions. Returns null when the client has no params.
        /// </summary>
        public static UpdaterServiceSetting.DdsRequest GenDdsParamsWithMergedVer(ClientData clientData,
            string updaterVersion, string userMode)
        {
            // null if there is no client
            if (clientData.CurClientParams == null)
            {
                return null;
            }

            _log.DebugFormat("Clients DbInfoMgr: {0}", clientData.DbInfoMgr);

            // merge current clients Ver info with the prepared (next) update,
            // we might have downloaded a partial update only (db/plugins/crs) so we need to check the actual version after all pendings consumes
            ClientParams clientParamsToSearch = clientData.CurClientParams.Clone();
            var mergedVersionInfo = VersionInfo.MergeVersionInfos(clientParamsToSearch.Versions,
                clientData.ReadyVersionInfo);
            clientParamsToSearch.Versions = mergedVersionInfo;

            // Makes sure DbInfoMgr and WorkingDb exist before they are read. If they had to be
            // created, ResetLibraryState is set, so the reset branch below applies.
            CreateDbInfoManagerIfNeeded(clientData);

            // This is the type the client will have after pending consumes: NextDb's type if a new
            // DB is prepared, otherwise the working DB's type.
            var dbTypeBeforeChange = clientData.DbInfoMgr.NextDb != null? clientData.DbInfoMgr.NextDb.DatabaseType : clientData.DbInfoMgr.WorkingDb.DatabaseType;
            var requestedDbType = clientData.DbInfoMgr.RequestedDbType;
            // Example: working DB of type A, no NextDb, RequestedDbType = B. The types differ, so
            // DBVersion is sent as -1 and DatabaseType as B. If the requested type already equals
            // the effective type, the DB version is kept.
            if (requestedDbType != DbType.NotSet && dbTypeBeforeChange != requestedDbType)
            {
                _log.InfoFormat("Change in db type detected - Reseting DB only. <dbTypeBeforeChange = {0}> <requestedDbType = {1}", dbTypeBeforeChange,
                    requestedDbType);
                clientParamsToSearch.Versions.DBVersion = "-1";
            }

            // Sends the requested type when one is pending, otherwise the effective type computed
            // above.
            clientParamsToSearch.DatabaseType = requestedDbType != DbType.NotSet
                ? requestedDbType.ToString()
                : dbTypeBeforeChange.ToString();

            // A library reset asks for everything again: DB and file versions -1, with no plugin
            // or CRS infos.
            if (clientData.ResetLibraryState)
            {
                clientParamsToSearch.Versions.DBVersion = "-1";
                clientParamsToSearch.Versions.FileVersion = "-1";
                clientParamsToSearch.Versions.PluginsInfos = null;
                clientParamsToSearch.Versions.CrsInfos = null;
            }
            // The merged, overridden params and the client's stored Versions are passed together
            // with the updater version and user mode.
            return new DdsRequest(clientParamsToSearch, clientData.CurClientParams.Versions, updaterVersion, userMode);
        }

        /// <summary>
        /// Recovers from a missing DbInfoMgr or WorkingDb by creating a new manager and forcing a
        /// library reset. The current DB and file versions are set to N/A when the client has
        /// params and versions.
        /// </summary>
        private static void CreateDbInfoManagerIfNeeded(ClientData clientData)
        {
            if (clientData.DbInfoMgr == null || clientData.DbInfoMgr.WorkingDb == null)
            {
                _log.Error("clientData.DbInfoMgr or clientData.DbInfoMgr.WorkingDb is null. Creating new DbInfoMgr and resetting library.");
                clientData.CreateDbInfoMgr();

                if (clientData.CurClientParams != null && clientData.CurClientParams.Versions != null)
                {
                    // will force the Library Reset 
                    clientData.CurClientParams.Versions.DBVersion = "N/A";
                    clientData.CurClientParams.Versions.FileVersion = "N/A";
                }
                clientData.ResetLibraryState = true;
            }
        }

        /// <summary>
        /// Starts downloading for an idle client. UpdateStatus must be NotInUse, and then
        /// DownloadState is claimed from None to Downloading under the lock. Files are fetched only
        /// when there is a DdsResponse or a private content list. Returns whether the download
        /// state was claimed.
        /// </summary>
        private bool DoStartDownload(Guid id, DdsResponse ddsResponse, List<string> privateContentFiles = null)
        {
            var clientData = ServiceData.GetClientData(id);
            
            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return false;
            }

            if (clientData.CurUpdateStatus != UpdateStatus.NotInUse)
            {
                _log.InfoFormat("Download skipped for ID {0}, since UpdateStatus = {1}", id, clientData.CurUpdateStatus);
                return false;
            }

            bool isSuccess = TryEnterDownloadState(clientData);
            if (isSuccess)
            {
                if (ddsResponse != null || privateContentFiles != null)
                {
                    // The targets are stored and saved before DownloadFiles runs, so completion
                    // handlers and a restart can find what was requested.
                    clientData.DdsResponseToDownload = ddsResponse;
                    clientData.DownloadPrivateContentFiles = privateContentFiles;
                    clientData.HasError = false;
                    ServiceData.SaveToFile();
                    NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");
                    // The silent consume timer is stopped before the new download begins.
                    StopSilentConsumeTimer();
                    DownloadFiles(ddsResponse, privateContentFiles, clientData);
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Disposes and clears the silent consume timer. Calling it again when no timer exists does
        /// nothing.
        /// </summary>
        private void StopSilentConsumeTimer()
        {
            if (_applySilentConsumeTimer != null)
            {
                _applySilentConsumeTimer.Dispose();
                _applySilentConsumeTimer = null;
            }
        }
 
        /// <summary>
        /// Returns null when the client has no params, when no private content XML path is known,
        /// or when fetching the list throws; all three cases return the same null. saveNewDates is
        /// passed straight to PrivateContentHelper.
        /// </summary>
        private List<string> GetPrivateContentDownloadList(ClientData clientData, bool saveNewDates)
        {
            if (clientData.CurClientParams == null)
            {
                _log.ErrorFormat("Could not find CurClientParams for GUID = {0}", clientData.ID);
                return null;
            }
            string filePath = PrivateContentHelper.GetPrivateContentXmlPath(clientData);

            if(string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            List<string> downloadList = null;
            try
            {
                // The proxy from ServiceData.ProxyInfo is used to fetch the file list.
                IWebProxy webProxy = ServiceData.ProxyInfo.GetWebProxy();
                downloadList = PrivateContentHelper.GetPrivateContentFilesInfoToDwonload(filePath, webProxy, saveNewDates);
            }
            catch (Exception ex)
            {
                // cannot find the data file, so cannot get the files to download
                _log.ErrorFormat(@"Exception while trying to get private content files to download. Skipping them. <Message = {0}>",
                    ex.Message);
            }

            return downloadList;
        }

        /// <summary>
        /// Acts only when the client is Downloading: it tells the GUI a cancel has started and asks
        /// the shared _downloadManager to cancel. The download state is not changed here, and the
        /// call does not wait for the cancel to finish.
        /// </summary>
        private void DoCancelDownload(Guid id)
        {
            _log.InfoFormat("Start cancel downloading for guid = {0}", id);
            
            var clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return;
            }

            if (clientData.CurDownloadState == DownloadState.Downloading)
            {
                NotifyStatusToGui(clientData, ServiceStatus.DownloadCancelStarted, DOWNLOAD_CANCEL_IN_PROGRESS_MSG);
                
                if (_downloadManager != null)
                {
                    _downloadManager.CancelDownloading();
                }
            }
        }

        /// <summary>
        /// The TryEnter*State methods are compare-and-set transitions under _syncObj, so two
        /// threads cannot both move a client out of the same idle state. Consume goes from NotInUse
        /// to WaitingConsume and is refused while a library reset is pending.
        /// </summary>
        private bool TryEnterConsumeState(ClientData clientData)
        {
            bool isSuccess = false;

            lock (_syncObj)
            {
                if (!clientData.ResetLibraryState && clientData.CurUpdateStatus == UpdateStatus.NotInUse)
                {
                    isSuccess = true;
                    clientData.CurUpdateStatus = UpdateStatus.WaitingConsume;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Moves a client from NotInUse to CurrentlyBuilt. The download state is not checked here.
        /// </summary>
        private bool TryEnterBuildState(ClientData clientData)
        {
            bool isSuccess = false;

            lock (_syncObj)
            {
                if (clientData.CurUpdateStatus == UpdateStatus.NotInUse)
                {
                    isSuccess = true;
                    clientData.CurUpdateStatus = UpdateStatus.CurrentlyBuilt;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Guards the separate download axis: None to Downloading, regardless of CurUpdateStatus.
        /// </summary>
        private bool TryEnterDownloadState(ClientData clientData)
        {
            bool isSuccess = false;

            lock (_syncObj)
            {
                if (clientData.CurDownloadState == DownloadState.None)
                {
                    isSuccess = true;
                    clientData.CurDownloadState = DownloadState.Downloading;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Requires the service-wide _canCheckUpdates flag plus a client that is idle on both axes.
        /// On success it clears _canCheckUpdates, so no second reset can be entered until the flag
        /// is set true again.
        /// </summary>
        private bool TryEnterResetLibraryState(ClientData clientData)
        {
            bool isSuccess = false;

            lock (_syncObj)
            {
                if (_canCheckUpdates && clientData.CurDownloadState == DownloadState.None &&
                    clientData.CurUpdateStatus == UpdateStatus.NotInUse)
                {
                    isSuccess = true;
                    _canCheckUpdates = false;
                    clientData.ResetLibraryState = true;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Opens an IDatabase helper for WorkingDb and hands it NextDb and the client's
        /// ClientDbPath, when known, for DeleteUnusedDbs. A missing manager, WorkingDb or helper is
        /// only logged, and exceptions are logged and swallowed.
        /// </summary>
        public void DeleteUnusedDbs(ClientData clientData)
        {
            try
            {
                if (clientData.DbInfoMgr == null)
                {
                    _log.WarnFormat("DbInfoMgr is null -  No unused Db cleanups will occur");
                    return;
                }
                if (clientData.DbInfoMgr.WorkingDb == null)
                {
                    _log.WarnFormat("DbInfoMgr.WorkingDb is null -  No unused Db cleanups will occur");
                    return;
                }

                string backupRestoreFolder = null;
                if (clientData.CurClientParams != null)
                {
                    backupRestoreFolder = clientData.CurClientParams.ClientDbPath;
                }

                using (IDatabase curDbHandler = UpdateBuilder.CreateDatabaseHelper(clientData.DbInfoMgr.WorkingDb,
                    DbCreateType.Open))
                {
                    if (curDbHandler != null)
                    {
                        curDbHandler.DeleteUnusedDbs(clientData.DbInfoMgr.NextDb, backupRestoreFolder);
                    }
                    else
                    {
                        _log.ErrorFormat(
                            "Failed to create an IDatabase instance of WorkingDb, No unused Db cleanups will occur <DbInfo = {0}>",
                            clientData.DbInfoMgr.WorkingDb);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to delete unused Db's. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Moves the updater's working location. Empty input, or the current location compared
        /// ignoring case, does nothing. Prepared updates of every client with ReadyUpdateInfo and
        /// all private content files are discarded while the old location is still set.
        /// SetPreparedFoldersLocation then repoints the DB and private content roots. Afterwards
        /// each client reloads its GUI data and rechecks for updates.
        /// </summary>
        private void ChangePreparedUpdatesDropLocation(string newLocation)
        {
            if (String.IsNullOrEmpty(newLocation) ||
                    newLocation.Equals(ServiceData.UpdaterWorkingLocation, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            Utils.CreateDirectory(newLocation);
            _log.InfoFormat("User changed the DropLocation Folder. <Old Location: {0}> , <New Location: {1}>.",
                ServiceData.UpdaterWorkingLocation, newLocation);

            foreach (var guid in ServiceData.ClientDataDictionary.Keys)
            {
                ClientData clientData = ServiceData.GetClientData(guid);
                if (clientData == null)
                {
                    _log.ErrorFormat("Could not find data for GUID = {0}", guid);
                    continue;
                }

                if (clientData.ReadyUpdateInfo != null)
                {
                    _log.InfoFormat(@"Clear ready Updates in old location. <GUID = {0}>", clientData.ID);
                    // The target path is computed while the old working location is still set,
                    // before SetPreparedFoldersLocation changes it.
                    string targetPath = GetTargetPathFolder(clientData.ID);
                    DeleteAndClearAllClientAvailAndPrepData(clientData, targetPath);
                }
            }

            _log.Info("Deleting private content files from old location...");
            PrivateContentHelper.DeleteAllPrivateContentFiles();

            SetPreparedFoldersLocation(newLocation);
            ServiceData.SaveToFile();
            _log.InfoFormat(@"Changed drop location successfully. <Updater Working Location: {0}>",
                ServiceData.UpdaterWorkingLocation);

            // The second pass runs after the new location is saved, so the checks and GUI reloads
            // use the new roots.
            foreach (var guid in ServiceData.ClientDataDictionary.Keys)
            {
                ClientData clientData = ServiceData.GetClientData(guid);
                if (clientData == null)
                {
                    continue;
                }

                NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");

                // The check is passed whether the schedule mode is Auto.
                CheckForUpdateToDownload(clientData.ID, ServiceData.ScheduelInfo.Mode == ScheduleMode.Auto, false, false);
            }
        }

        /// <summary>
        /// Saves the new working location, then places the Databases and private content roots
        /// under it using app config keys, with Databases and PrivateContentDropFolder as defaults.
        /// Example: location X with no config override gives Path.Combine(X, "Databases") as
        /// DbInfoManager.DbsRootFolder.
        /// </summary>
        private void SetPreparedFoldersLocation(string location)
        {
            ServiceData.UpdaterWorkingLocation = location;
            ServiceData.SaveToFile();

            //Set Databases location 
            var databaseDir = Utils.GetValFromAppConfig("DatabasesFolder", "Databases", "Updater");
            DbInfoManager.DbsRootFolder = Path.Combine(ServiceData.UpdaterWorkingLocation, databaseDir);

            //Set PrivateContents location
            var privateFolder = Utils.GetValFromAppConfig("PrivateContentFolder", "PrivateContentDropFolder", "Updater");
            PrivateContentHelper.PrivateContentRootFolder = Path.Combine(ServiceData.UpdaterWorkingLocation, privateFolder);
        }

        public bool UpdateFromLocalFolder(Guid id)
        {
            var guidData = ServiceData.GetClientData(id);
            if (guidData == null) return false;
            try
            {
                var OfflineUpdateFolder = Path.Combine(_updaterFolder, "@UpdateMe@");
                if (Directory.Exists(OfflineUpdateFolder))
                {
                    // Only the top directory is searched; zips in subfolders are ignored.
                    var zipFiles = Directory.GetFiles(OfflineUpdateFolder, "*.zip", SearchOption.TopDirectoryOnly).ToList();
                    if (zipFiles.Any())
                    {
                        SendBaloonMessage(BALLOON_TITLE, "Starting to build update from \n"+ OfflineUpdateFolder, BalloonTipIcon.Info, 0);
                        _log.InfoFormat("Found the below zip files to 'OfflineUpdate' in folder {0}:\n{1}", OfflineUpdateFolder, String.Join("\n\t", zipFiles));
                        DdsResponse ddsResponse = new DdsResponse();
                        foreach (var zipFile in zipFiles)
                        {
                            AddZipFileToDdsResponse(ddsResponse, zipFile);
                        }
                        if (!ddsResponse.HasUpdates(false))
                        {
                            _log.Warn("Failed to build packages for update");
                            return false;
                        }
                        // The download-state check is made outside the lock. TryEnterBuildState
                        // then claims the update status under _syncObj.
                        if (guidData.CurDownloadState == DownloadState.None && TryEnterBuildState(guidData))
                        {
                            StartBuildUpdate(guidData, ddsResponse, false);
                            return true;
                        }
                        else
                        {
                            _log.WarnFormat("Offline update is not applied. <BuildState = {0}> <DownloadState = {1}", guidData.CurUpdateStatus, guidData.CurDownloadState);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to apply offline file. <Exception = {0}>", ex);
            }
            return false;
        }
    }
}
