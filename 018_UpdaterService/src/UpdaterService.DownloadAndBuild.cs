/*
 * Downloads the packages named in a DDS update response, plus any private content files, and then
 * builds a client update, an updater self update or a generic DB update from them. GetDdsResponse
 * fetches the response, either through the UI callback in user account mode or directly over HTTP.
 * DownloadFiles then maps each URL to a disk path and a hash, and hands the work to the UI or to a
 * local DownloadMgr. That manager's events are bound to the client Guid and lead to
 * OnDownloadComplete or OnDownloadFail. OnDownloadComplete validates the files and enters the
 * build state; StartBuildUpdate then runs an UpdateBuilder on a pool task whose events end in the
 * OnBuild*Succeeded/Failed handlers. Most steps first check the shared _isDisposed/_isDisposing
 * flags, and persist ClientData changes through ServiceData.SaveToFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Contract;
using DDS;
using DownLoadManager;
using log4net;
using Solbetia.UploadManager;
using UpdaterServiceSetting;
using UpdaterUtils;
using Updater;

namespace UpdaterService
{
    public partial class UpdaterService : IUpdaterService, IDisposable, IUpdaterUIService, IConsoleClientService
    {
        /// <summary>
        /// Shows a license expiry warning once for each threshold in NextRemainingDaysArr that has
        /// been reached. DisplayRemainingDaysNextPos indexes the next threshold still to warn
        /// about. For example, if the array held 30, 7, 1 and the position were 0, then 5 remaining
        /// days shows one warning and moves the position to 2. No further warning appears until the
        /// days drop to 1.
        /// </summary>
        private void DisplayRemainingDaysWarningIfNeeded(ClientData clientData)
        {
            try
            {
                // Nothing to do when every threshold has been used or the days are still above the
                // pending threshold; this keeps the balloon from repeating on every call.
                if (clientData.DisplayRemainingDaysNextPos >= NextRemainingDaysArr.Length ||
                    clientData.LicenseRemainingDays > NextRemainingDaysArr[clientData.DisplayRemainingDaysNextPos])
                {
                    return;
                }

                // The position is not advanced here, so the same threshold is tested again on the
                // next call once a positive day count arrives.
                if (clientData.LicenseRemainingDays <= 0)
                {
                    return; //If days == 0 = no data or temp license
                }

                // Only a count above 1 gets the plural: 1 gives "1 day." and 2 gives "2 days.".
                string msg = string.Format("Your {0} license will expire in {1} day{2}",
                    clientData.CurClientParams.AppType.GetDescription(),
                    clientData.LicenseRemainingDays,
                    (clientData.LicenseRemainingDays) > 1 ? "s." : ".");

                SendBaloonMessage(BALLOON_TITLE, msg, BalloonTipIcon.Warning, 30000);

                // Skips every threshold the current count already satisfies, not just one, so a
                // sudden drop from 40 to 5 days does not cause a second warning for a threshold
                // already passed.
                while (clientData.DisplayRemainingDaysNextPos < NextRemainingDaysArr.Length &&
                       clientData.LicenseRemainingDays <= NextRemainingDaysArr[clientData.DisplayRemainingDaysNextPos])
                {
                    clientData.DisplayRemainingDaysNextPos++;
                }
                _log.DebugFormat("New DisplayRemainingDaysNextPos is: {0}", clientData.DisplayRemainingDaysNextPos);
            }
            catch (Exception ex)
            {
                // The state is logged together with the exception so a bad index or day count can
                // be seen in the log.
                _log.ErrorFormat("Exception details: <RemainingDays = {0}> <RemainingDaysNextPos = {1}> <Exception = {2}>",
                    clientData.LicenseRemainingDays,
                    clientData.DisplayRemainingDaysNextPos,
                    ex);
            }
        }

        /// <summary>
        /// Returns null while disposing, when no request could be generated, in user mode with no
        /// UI callback, or when any step throws; otherwise it returns the response from the UI or
        /// from a direct service call.
        /// </summary>
        private DdsResponse GetDdsResponse(ClientData clientData)
        {
            if (_isDisposed || _isDisposing)
            {
                return null;
            }

            DdsResponse ddsResponse = null;
            try
            {
                DdsRequest ddsRequestParams = GenDdsParamsWithMergedVer(clientData, ServiceData.UpdaterVersion, ServiceData.UserModeStr);

                if (ddsRequestParams == null)
                {
                    return null;
                }

                // In user account mode the request is not sent from this process; it is forwarded
                // to the connected UI through _uiContractCallBack.
                if (IsUserAccountMode())
                {
                    _log.Info("User mode: using DDS via UI to get response!");
                    if (_uiContractCallBack != null)
                    {
                        ddsResponse = _uiContractCallBack.GetUpdateResponseEx(ddsRequestParams);
                    }
                    else
                    {
                        _log.Warn("It seem that the IUpdaterClientUI is not running. Skip getting updates...");
                    }
                }
                else
                {
                    // A new service object is built for every call, with the current proxy
                    // settings and an endpoint read from the "DDS_GetUpdateUrl" app config value
                    // (a default is used when the value is absent).
                    IDds ddsService = new DdsServiceImpl(ServiceData.ProxyInfo.GetWebProxy())
                    {
                        DxUpdatesUrl = Utils.GetValFromAppConfig(
                                        "DDS_GetUpdateUrl",
                                        "https://dds2.vendor.example/distributor/api/v1/get-dx-updates",
                                        "Updater")
                    };

                    ddsResponse = ddsService.GetUpdateResponse(ddsRequestParams);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }

            return ddsResponse;
        }

        /// <summary>
        /// Builds the URL-to-path and URL-to-hash maps first, so a duplicate URL throws before any
        /// state is saved or a download starts. Any exception is turned into a DownloadStatus.Error
        /// failure through OnDownloadFail.
        /// </summary>
        private void DownloadFiles(DdsResponse ddsResponse, IEnumerable<string> privateContentFiles, ClientData clientData)
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            // Only the Guid is carried into the handlers; each handler looks up the ClientData
            // again through ServiceData.GetClientData.
            Guid id = clientData.ID;
            try
            {
                Dictionary<string, string> downloadFilesDictionary = BuildDownloadDictionary(ddsResponse, privateContentFiles);
                Dictionary<string, string> hashDictionary = BuildHashDictionary(ddsResponse);

                // Persists the FilePathOnDisk values that BuildDownloadDictionary set on the
                // response's URL data, together with the rest of the service state, before the
                // download begins.
                ServiceData.SaveToFile();

                if (IsUserAccountMode())
                {
                    _log.Info("Downloading as user account...");
                    if (_uiContractCallBack != null)
                    {
                        _uiContractCallBack.DownloadFilesEx(id, downloadFilesDictionary, hashDictionary);
                    }
                    else
                    {
                        // With no UI to run the download, the pending lists are cleared and the
                        // state goes back to None, so the client is not left marked as
                        // downloading.
                        _log.Info("UI seem to be down, skipping download...");
                        ClearClientDownloadFiles(clientData);
                        clientData.CurDownloadState = DownloadState.None;
                    }
                }
                else
                {
                    var proxy = ServiceData.ProxyInfo.GetWebProxy();
                    var downloadValidator = new DownloadValidator(hashDictionary);

                    // _downloadManager is a single field, so the previous manager is released
                    // before a new one takes its place.
                    DisposeDownloadManager(id);

                    _downloadManager = new DownloadMgr(proxy, downloadValidator, true, ServiceData.DisableResumeDownload);
                    // The handlers are closures over id, because the manager's events carry only
                    // file lists and status, not the client.
                    _downloadManager.DownloadSucceded += OnDownloadSucceeded(id);
                    _downloadManager.DownloadFailed += OnDownloadFailed(id);
                    _downloadManager.ProgressChangeHandler += DownloadProgressChangeHandler;
                    _downloadManager.DownloadFiles(downloadFilesDictionary);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to  start download - initiating download failed. <Exception = {0}>", ex);
                // OnDownloadFail runs on a pool task instead of inside the catch, so the failure
                // handling, which may start a new update check, runs apart from this call.
                Task.Factory.StartNew(() => OnDownloadFail(DownloadStatus.Error, id, null));
            }
        }

        private void DisposeDownloadManager(Guid id)
        {
            if (_downloadManager != null)
            {
                _downloadManager.DownloadSucceded -= OnDownloadSucceeded(id);
                _downloadManager.DownloadFailed -= OnDownloadFailed(id);
                _downloadManager.ProgressChangeHandler -= DownloadProgressChangeHandler;
                _downloadManager = null;
            }
        }

        /// <summary>
        /// Wraps OnDownloadComplete in a closure that fixes the client Guid, so the Action shape
        /// matches the DownloadSucceded event.
        /// </summary>
        private Action<IEnumerable<string>> OnDownloadSucceeded(Guid id)
        {
            return
                (downloadedFiles) =>
                {
                    OnDownloadComplete(downloadedFiles, id);
                };
        }

        /// <summary>
        /// Same closure pattern for failures: the status and the partial file list are forwarded
        /// along with the fixed Guid.
        /// </summary>
        private Action<DownloadStatus, IEnumerable<string>> OnDownloadFailed(Guid id)
        {
            return
                (downloadStatus, downloadedFiles) =>
                {
                    OnDownloadFail(downloadStatus, id, downloadedFiles);
                };
        }


        /// <summary>
        /// Maps each download URL to its local file. DDS package URLs go under
        /// UpdaterWorkingLocation plus the "ZipsDropFolder" config value, and private content URLs
        /// go under PrivateContentRootFolder. Each package's FilePathOnDisk is set as a side
        /// effect. A repeated package URL throws ArgumentException, and a private content URL
        /// already present makes Dictionary.Add throw as well.
        /// </summary>
        private Dictionary<string, string> BuildDownloadDictionary(DdsResponse ddsResponse, IEnumerable<string> privateContentFiles)
        {
            string outputSubDir = Utils.GetValFromAppConfig("ZipsDropFolder", "ZipsDropFolder", "Updater");
            string zipsFolderPath = System.IO.Path.Combine(ServiceData.UpdaterWorkingLocation, outputSubDir);
            var downloadDictionary = new Dictionary<string, string>();

            if (ddsResponse != null)
            {
                foreach (var urlData in ddsResponse.GetAllPackagesUrlData())
                {
                    // The duplicate check is deliberate: two entries for one URL would mean two
                    // targets for one key.
                    if (downloadDictionary.ContainsKey(urlData.Url))
                    {
                        _log.Error("There are DUPLICATE Url(s) in in the response from DDS - not building download dictionary.");
                        throw new ArgumentException("Duplicate Url(s) in DDS response '" + urlData.Url + "'", "urlData");
                    }

                    var filePath = BuildFileNameFromUrlAndDir(urlData.Url, zipsFolderPath);
                    urlData.FilePathOnDisk = filePath;
                    downloadDictionary.Add(urlData.Url, filePath);
                }
            }

            // Private content files are added after the packages and carry no hash, because
            // BuildHashDictionary reads only the DDS packages.
            if (!Utils.IsNullOrEmpty(privateContentFiles))
            {
                foreach (var privateContentFile in privateContentFiles)
                {
                    var filePath = BuildFileNameFromUrlAndDir(privateContentFile, PrivateContentHelper.PrivateContentRootFolder);
                    downloadDictionary.Add(privateContentFile, filePath);
                }
            }

            return downloadDictionary;
        }

        /// <summary>
        /// The file name comes from Uri.LocalPath, which excludes the query string. A URL whose
        /// path ends in /files/pkg.zip?sig=1 gives pkg.zip, joined onto targetDir. A relative or
        /// malformed URL makes the Uri constructor throw UriFormatException.
        /// </summary>
        private string BuildFileNameFromUrlAndDir(string url, string targetDir)
        {
            string fileName = Path.GetFileName(new Uri(url).LocalPath);
            return Path.Combine(targetDir, fileName);
        }

        /// <summary>
        /// Returns null, not an empty map, when there is no response; this null is passed straight
        /// to DownloadValidator.
        /// </summary>
        private Dictionary<string, string> BuildHashDictionary(DdsResponse ddsResponse)
        {
            if (ddsResponse == null)
            {
                _log.Debug("There are no files in the response from DDS - not building hash dictionary.");
                return null;
            }

            var hashDictionary = new Dictionary<string, string>();
            foreach (var urlData in ddsResponse.GetAllPackagesUrlData())
            {
                if (hashDictionary.ContainsKey(urlData.Url))
                {
                    _log.Error("There are DUPLICATE Url(s) in in the response from DDS - not building hash dictionary.");
                    throw new ArgumentException("Duplicate Url(s) in DDS response '" + urlData.Url + "'", "urlData");
                }
                hashDictionary.Add(urlData.Url, urlData.Hash);
            }
            return hashDictionary;
        }

        /// <summary>
        /// Progress events that arrive after disposal has started are dropped, not forwarded.
        /// </summary>
        private void DownloadProgressChangeHandler(long downloadedSize, long totalSize)
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            NotifyDownloadProgress(downloadedSize, totalSize);
        }

        /// <summary>
        /// Called from the download manager's success event or from the UI path. It waits for
        /// _waitBeforeBuild, reloads the client, and strips private content from the list. It then
        /// checks that every package file arrived and either starts the build or parks the download
        /// as DownloadReady.
        /// </summary>
        private void OnDownloadComplete(IEnumerable<string> downloadedFiles, Guid id)
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            // Blocks the calling thread, polling every 5 seconds, for as long as _waitBeforeBuild
            // stays true; there is no time limit.
            while (_waitBeforeBuild)
            {
                _log.Debug("Sleeping...");
                System.Threading.Thread.Sleep(5000);
            }

            ClientData clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return;
            }

            bool newPrivateContent = false;
            // The presence of private content is kept only as a flag. Those files are removed from
            // the list so the package check compares package files alone.
            if (PrivateContentHelper.ContainsPrivateContentFiles(downloadedFiles))
            {
                newPrivateContent = true;
                // Where is lazy, so this filter is applied again each time downloadedFiles is
                // enumerated.
                downloadedFiles = downloadedFiles.Where((file) => !PrivateContentHelper.IsPrivateContentFile(file));
            }

            // A missing package is handled exactly like a download error, including the cleanup
            // and re-check done in OnDownloadFail.
            if (!ValidateAllPackagesInDownloadedList(clientData.DdsResponseToDownload, downloadedFiles))
            {
                OnDownloadFail(DownloadStatus.Error, id, downloadedFiles);
                return;
            }

            NotifyStatusToGui(clientData, ServiceStatus.DownloadCompleted, "");
            if (TryEnterBuildState(clientData))
            {
                DdsResponse ddsResponse = clientData.DdsResponseToDownload;
                // The state is reset before the build starts, so the client no longer shows as
                // downloading while the build runs.
                clientData.CurDownloadState = DownloadState.None;
                ClearClientDownloadFiles(clientData); // data is now stored on the stack, we don't need it on the fields
                StartBuildUpdate(clientData, ddsResponse, newPrivateContent);
            }
            else
            {
                // DdsResponseToDownload is not cleared on this branch, so the downloaded files
                // stay recorded and the saved state marks them ready for a later build.
                clientData.CurDownloadState = DownloadState.DownloadReady;
                ServiceData.SaveToFile(); // save the correct state on file
                SendConsoleClientUpdateCompleted(false, "Could not start build process");
            }
        }

        /// <summary>
        /// Returns true when there is no response, since no package is expected. Otherwise every
        /// path from GetAllFilesPaths must match a downloaded path, ignoring case. Any exception
        /// counts as failure.
        /// </summary>
        private bool ValidateAllPackagesInDownloadedList(DdsResponse ddsResponse, IEnumerable<string> downloadedFiles)
        {
            try
            {
                if (ddsResponse == null)
                {
                    return true;
                }

                foreach (var ddsRequestFilePath in ddsResponse.GetAllFilesPaths())
                {
                    // Linear search per expected file: 10 expected paths against 10 downloaded
                    // ones can mean up to 100 comparisons.
                    if (!downloadedFiles.Any(filePath => filePath.Equals(ddsRequestFilePath, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        _log.ErrorFormat("Package URL is not in the downloaded file list. <Url = {0}>", ddsRequestFilePath);
                        return false;
                    }
                }
                
                return true;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to validate that all packages were downloaded. <Exception = {0}>", e);
                return false;
            }
        }

        /// <summary>
        /// Drops the pending response and private content list and saves. While disposing it does
        /// nothing, so the saved pending state is left untouched.
        /// </summary>
        private void ClearClientDownloadFiles(ClientData clientData)
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            clientData.DdsResponseToDownload = null;
            clientData.DownloadPrivateContentFiles = null;
            ServiceData.SaveToFile();
        }

        private void StartBuildUpdate(ClientData clientData, DdsResponse ddsResponse, bool newPrivateContent)
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            // A non-empty UpdaterPackages list selects the self update path. Every other case goes
            // to the client build, including a null response that comes with new private content.
            if (ddsResponse != null && !Utils.IsNullOrEmpty(ddsResponse.UpdaterPackages))
            {
                StartBuildSelfUpdate(clientData, ddsResponse);
            }
            else
            {
                StartBuildClientUpdate(clientData, ddsResponse, newPrivateContent);
            }

        }

        /// <summary>
        /// Starts an updater self update build on a pool task. A fresh CancellationTokenSource is
        /// stored on the client so the build can be cancelled through clientData. The builder's
        /// events report success, failure and progress text back for this client.
        /// </summary>
        private void StartBuildSelfUpdate(ClientData clientData, DdsResponse ddsResponse)
        {
            clientData.HasError = false;
            NotifyStatusToGui(clientData, ServiceStatus.BuildStarted, "");
            // Replaces any earlier token source on the client, so only the newest build is reached
            // by a cancel through clientData.
            clientData.CancelTokenSource = new System.Threading.CancellationTokenSource();

            var downloadFolder = Utils.GetUpdaterSelfUpdatePendingFolder();
            var targetPath = GetClientTargetPendingFolder(clientData);

            var updateBuilder = new UpdateBuilder(downloadFolder, targetPath, clientData.CancelTokenSource.Token);
            updateBuilder.BuildSelfUpdateSuccededEvent +=
                (prepVer) =>
                {
                    OnBuildSelfUpdateSucceeded(clientData, prepVer);
                };

            updateBuilder.BuildSelfUpdateFailedEvent +=
                (failParams) =>
                {
                    OnBuildSelfUpdateFailed(clientData, failParams);
                };

            updateBuilder.ProgressBuildMsgEvent +=
                (msg) =>
                {
                    NotifyStatusToGui(clientData, ServiceStatus.TextUpdate, msg);
                };

            Task.Factory.StartNew(() =>
            {
                updateBuilder.BuildUpdaterSelfUpdate(ddsResponse);
            });
        }

        /// <summary>
        /// Returns null when CurClientParams is missing; the builders then get a null pending
        /// folder, and the warning logged here reports the consequence.
        /// </summary>
        private static string GetClientTargetPendingFolder(ClientData clientData)
        {
            string targetPath = null;
            if (clientData.CurClientParams != null)
            {
                targetPath = clientData.CurClientParams.ClientTargetPendingFolder;
            }
            else
            {
                _log.Warn("Can't find clientData.CurClientParams - if launcher update exists it will not be applied.");
            }

            return targetPath;
        }

        /// <summary>
        /// Builds a client update into the drop folder for the client's application type. An empty
        /// target path sets the status to NotInUse and returns without any GUI notification.
        /// Exceptions thrown by the build task are routed to OnBuildClientUpdateFailed with
        /// GeneralError by the OnlyOnFaulted continuation.
        /// </summary>
        private void StartBuildClientUpdate(ClientData clientData, DdsResponse ddsResponse, bool newPrivateContent)
        {
            Guid id = clientData.ID;
            var targetPath = GetTargetPathFolder(id);
            if (String.IsNullOrEmpty(targetPath))
            {
                clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                _log.ErrorFormat("Failed to get target path folder. <Guid = {0}>", id);
                return;
            }
            _log.InfoFormat("Target build path for: Id = {0} targetPath: {1}", id, targetPath);

            NotifyStatusToGui(clientData, ServiceStatus.BuildStarted, "");
            clientData.HasError = false;

            List<string> privateContentFiles = null;
            // Private content is collected when the response carries DB or file packages, or when
            // private content was just downloaded; a null response with newPrivateContent true
            // still collects it.
            if ((ddsResponse != null && (!Utils.IsNullOrEmpty(ddsResponse.DbPackages) || !Utils.IsNullOrEmpty(ddsResponse.FilesPackages))) || newPrivateContent)
            {
                privateContentFiles = PrivateContentHelper.GetPrivateContentFiles();
            }

            clientData.CancelTokenSource = new System.Threading.CancellationTokenSource();

            var targetPathPending = GetClientTargetPendingFolder(clientData);
            var updateBuilder = new UpdateBuilder(
                                    targetPath,
                                    clientData.UpdatedRuntimeId,
                                    clientData.DbInfoMgr,
                                    clientData.CancelTokenSource.Token,
                                    targetPathPending);

            updateBuilder.BuildSuccededEvent +=
                (path, updatedVerInfo) =>
                {
                    OnBuildClientUpdateSucceeded(clientData, path, updatedVerInfo);
                };

            updateBuilder.BuildFailedEvent +=
                (failParams, xmlFullPath, verInfo) =>
                {
                    OnBuildClientUpdateFailed(clientData, failParams);
                };

            updateBuilder.ProgressBuildMsgEvent +=
                msg =>
                {
                    NotifyStatusToGui(clientData, ServiceStatus.TextUpdate, msg);
                };

            // BuildUpdateFolder also receives ReadyVersionInfo, the version of the last update
            // built for this client.
            Task.Factory.StartNew(
                () =>
                {
                    updateBuilder.BuildUpdateFolder(ddsResponse, privateContentFiles, clientData.ReadyVersionInfo);
                }
            ).ContinueWith(
                result =>
                {
                    _log.Error("Client build task reached a faulted state!");
                    Utils.PrintUnhandledAggregateException(result.Exception);
                    OnBuildClientUpdateFailed(clientData, BuildFailStatus.GeneralError);
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Builds an update from the generic SQLite DB found under the runner's folder. For
        /// RunnerExePath C:\App\bin\run.exe the search folder is C:\App\bin\DB\files\Generic. The
        /// build state must be entered first. Unlike the client build, the builder gets an empty
        /// pending folder and the task has no fault continuation.
        /// </summary>
        private void StartBuildGenericDbUpdate(ClientData clientData)
        {
            try
            {
                if (TryEnterBuildState(clientData))
                {
                    Guid id = clientData.ID;
                    var targetPath = GetTargetPathFolder(id);
                    // After entering the build state, a missing target path or DB sets the status
                    // back to NotInUse, so the client does not stay marked as building.
                    if (String.IsNullOrEmpty(targetPath))
                    {
                        clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                        _log.ErrorFormat("Failed to get target path folder. <Guid = {0}>", id);
                        return;
                    }

                    string genericDbDir = Path.Combine(
                        Path.GetDirectoryName(clientData.CurClientParams.RunnerExePath), "DB", "files", "Generic");
                    // An empty result means no DB file was found, and the build is not started.
                    string dbPath = UpdateBuilder.SearchSqliteDbFilePath(genericDbDir);
                    if (string.IsNullOrEmpty(dbPath))
                    {
                        clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                        _log.ErrorFormat("Failed to find generic DB. <genericDbDir = {0}>", genericDbDir);
                        return;
                    }

                    NotifyStatusToGui(clientData, ServiceStatus.BuildStarted, "");
                    clientData.HasError = false;

                    clientData.CancelTokenSource = new System.Threading.CancellationTokenSource();

                    var updateBuilder = new UpdateBuilder(
                        targetPath, clientData.UpdatedRuntimeId, clientData.DbInfoMgr, clientData.CancelTokenSource.Token, String.Empty);

                    updateBuilder.BuildSuccededEvent += (path, updatedVerInfo) =>
                        {
                            OnBuildClientUpdateSucceeded(clientData, path, updatedVerInfo);
                        };

                    updateBuilder.BuildFailedEvent += (failParams, xmlFullPath, verInfo) =>
                        {
                            OnBuildClientUpdateFailed(clientData, failParams);
                        };

                    updateBuilder.ProgressBuildMsgEvent += msg =>
                        {
                            NotifyStatusToGui(clientData, ServiceStatus.TextUpdate, msg);
                        };

                    Task.Factory.StartNew(() =>
                    {
                        updateBuilder.BuildGenericDbUpdate(dbPath);
                    });
                }
                else
                {
                    _log.ErrorFormat("Failed to start building generic DB update (Could not enter build state) <CurUpdateStatus = {0}>", clientData.CurUpdateStatus);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to build generic DB update <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Cleans up after a failed or cancelled download. It clears the date of private content
        /// that did not fully arrive, and deletes the zip folder when the download was cancelled or
        /// resume is disabled. It then notifies, resets the client's download state, and starts
        /// post-registration handling or a new update check.
        /// </summary>
        private void OnDownloadFail(DownloadStatus downloadStatus, Guid id, IEnumerable<string> succeededDownloadedFiles)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("OnDownloadFail - Failed while Service is Disposing.");
                return;
            }

            ClientData clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return;
            }

            if (!Utils.IsNullOrEmpty(clientData.DownloadPrivateContentFiles))
            {
                // Null stands for "no private content succeeded", both when nothing at all was
                // downloaded and when the list is empty.
                var succeededPrivateContentFiles = succeededDownloadedFiles == null || Utils.IsNullOrEmpty(succeededDownloadedFiles) ? null :
                    succeededDownloadedFiles.Where((file) => PrivateContentHelper.IsPrivateContentFile(file)).ToList();
                
                // Example: 3 private content files were requested and 2 arrived, so the counts
                // differ and both lists are passed on to RemovePrivateContentFilesDate.
                if (succeededPrivateContentFiles == null || succeededPrivateContentFiles.Count() != clientData.DownloadPrivateContentFiles.Count())
                {
                    PrivateContentHelper.RemovePrivateContentFilesDate(clientData.DownloadPrivateContentFiles, succeededPrivateContentFiles);
                }
            }

            // When resume is allowed and the user did not cancel, the partial zips stay on disk so
            // a later download can resume them.
            if (downloadStatus == DownloadStatus.Cancel || ServiceData.DisableResumeDownload)
            {
                DeleteZipFiles();
            }

            SendDownloadFailNotifications(downloadStatus, clientData);

            clientData.ResetLibraryState = false;
            clientData.CurDownloadState = DownloadState.None;
            ClearClientDownloadFiles(clientData);
            // After a new registration the post-registration flow runs instead of the plain update
            // re-check.
            if (_newRegisterationDone)
            {
                HandlePostRegistration(clientData);
            }
            else
            {
                CheckForUpdateToDownload(id, false, false, false);
            }

            SendConsoleClientUpdateCompleted(false, "Download fail");
        }

        /// <summary>
        /// Maps the failure status to a GUI status and message. Lack of disk space and pre-download
        /// errors also show an error balloon; other errors only reach the GUI. Every status except
        /// Cancel sets HasError.
        /// </summary>
        private void SendDownloadFailNotifications(DownloadStatus downloadStatus, ClientData clientData)
        {
            if (downloadStatus == DownloadStatus.Cancel)
            {
                // A user cancel is reported as DownloadCancelCompleted with the cancel message. It
                // returns early and does not set HasError.
                NotifyStatusToGui(clientData, ServiceStatus.DownloadCancelCompleted, DOWNLOAD_CANCEL_MSG);
                return;
            }

            if (downloadStatus == DownloadStatus.NoDiskSpace)
            {
                NotifyStatusToGui(clientData, ServiceStatus.DownloadFailed, DOWNLOAD_NO_ENOUGH_DISK_SPACE_MSG);
                SendBaloonMessage(BALLOON_TITLE, DOWNLOAD_NO_ENOUGH_DISK_SPACE_MSG, BalloonTipIcon.Error, 0);
            }

            else if (downloadStatus == DownloadStatus.PreDownloadError)
            {
                NotifyStatusToGui(clientData, ServiceStatus.DownloadFailed, DOWNLOAD_NOT_STARTED);
                SendBaloonMessage(BALLOON_TITLE, DOWNLOAD_NOT_STARTED, BalloonTipIcon.Error, 0);
            }
            else
            {
                NotifyStatusToGui(clientData, ServiceStatus.DownloadFailed, DOWNLOAD_FAILED_MSG);
            }

            clientData.HasError = true;
        }

        /// <summary>
        /// Renames the zip folder with a "_ToDelete" suffix and deletes the renamed copy on a pool
        /// task. The original path is free as soon as the move returns, while the recursive delete
        /// runs in the background. Leftover "_ToDelete" folders are swept in
        /// OnBuildClientUpdateSucceeded.
        /// </summary>
        private void DeleteZipFiles()
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            try
            {
                string outputSubDir = Utils.GetValFromAppConfig("ZipsDropFolder", "ZipsDropFolder", "Updater");
                string zipSourceFolder = System.IO.Path.Combine(ServiceData.UpdaterWorkingLocation, outputSubDir);
                if (Directory.Exists(zipSourceFolder))
                {
                    var tempFolder = zipSourceFolder + "_ToDelete";

                    Utils.MoveDirectory(zipSourceFolder, tempFolder);
                    Task.Factory.StartNew(() => Utils.DeleteDirectory(tempFolder, true));
                }
            }
            catch (Exception ex)
            {
                _log.Error("Delete Zip files failed", ex);
            }
        }

        /// <summary>
        /// Returns UpdaterWorkingLocation joined with a folder name chosen by application type; for
        /// example DesignXpert gives &lt;working&gt;\DxUpdaterDropFolder. The name is used directly
        /// as a folder and is not looked up in config. An empty string means disposing, an unknown
        /// client or missing params, and callers treat it as failure.
        /// </summary>
        private string GetTargetPathFolder(Guid id)
        {
            if (_isDisposed || _isDisposing)
            {
                return string.Empty;
            }

            ClientData clientData = ServiceData.GetClientData(id);

            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return string.Empty;
            }

            string dropFolderPath = string.Empty;

            var clientParams = clientData.CurClientParams;
            if (clientParams != null)
            {
                string valueName;

                switch (clientParams.AppType)
                {
                    case ApplicationType.DesignXpert:
                        valueName = "DxUpdaterDropFolder";
                        break;
                    case ApplicationType.SalesXpertPlus:
                        valueName = "SxpUpdaterDropFolder";
                        break;
                    default:
                        valueName = "DefaultUpdaterDropFolder";
                        break;
                }

                dropFolderPath = Path.Combine(ServiceData.UpdaterWorkingLocation, valueName);
            }

            return dropFolderPath;
        }

        /// <summary>
        /// Order matters: the prepared version and reset counter are saved, and the UI is
        /// restarted, before RestartUpdaterService runs last, because that call disposes this
        /// service.
        /// </summary>
        private void OnBuildSelfUpdateSucceeded(ClientData clientData, string prepUpdaterVersion)
        {
            if (_isDisposed || _isDisposing)
            {
                _log.Warn("BuildUpdaterSelfUpdateSucceeded called while service is being disposed.");
                return;
            }

            ServiceData.PreparedUpdaterVersion = prepUpdaterVersion;
            ServiceData.SelfUpdateBuildFailCounter = 0;
            _log.InfoFormat("Finished successfully building updater self update <PreparedVersion = {0}>. Preparing to restart service.", prepUpdaterVersion);

            RestartUi(clientData);
            clientData.CurUpdateStatus = UpdateStatus.NotInUse;
            ServiceData.SaveToFile();
            // The console permission is revoked right away, 
            // so we need to call this in order to release the envirnoment setup.
            SendConsoleClientSelfUpdateStarted(ServiceData.UpdaterVersion);
            RestartUpdaterService();
        }

        private void RestartUi(ClientData clientData)
        {
            try
            {
                // A recorded self update consume failure means the UI is first given time to
                // reconnect before it is shut down.
                if (ServiceData.SelfUpdateConsumeFailCounter > 0)
                {
                    _log.Warn("Found previous failure in self update consume. Will wait before restart.");
                    WaitForUiBeforeRestart();
                }

                // Takes the first process named UpdaterClientUI whose main module file is
                // UpdaterClientUI.exe. Reading MainModule can throw for processes this account
                // cannot open, which the catch below logs.
                var uiProcess = System.Diagnostics.Process.GetProcessesByName("UpdaterClientUI")
                    .FirstOrDefault(
                        process => Path.GetFileName(process.MainModule.FileName)
                                         .Equals("UpdaterClientUI.exe", StringComparison.CurrentCultureIgnoreCase));

                if (uiProcess != null)
                {
                    // The UI is asked through the status channel to restart itself. It gets 10
                    // seconds to exit before it is killed.
                    NotifyStatusToGui(clientData, ServiceStatus.RestartClientUiCommand, "");
                    if (!uiProcess.WaitForExit(10000))
                    {
                        _log.Info("Killing UpdaterClientUI...");
                        uiProcess.Kill();
                    }
                }
                else
                {
                    _log.Warn("UpdaterClientUI is not running, skipping it's shutdown.");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to restart service UI. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Polls every 200 ms until the UI callback is connected or the budget is used up; the
        /// default 10000 allows up to 50 polls. Time is counted by sleep amounts, not a clock, and
        /// one more second is always added after the loop.
        /// </summary>
        private void WaitForUiBeforeRestart(int maxTimeToWait = 10000) 
        {
            int i = 0;
            while (_uiContractCallBack == null && i < maxTimeToWait)
            {
                System.Threading.Thread.Sleep(200);
                i += 200;
            }
            _log.DebugFormat("Waited time before UI restart: {0}/{1}", i, maxTimeToWait);
            System.Threading.Thread.Sleep(1000); // Wait the new timer cycle time
        }

        private void RestartUpdaterService()
        {
            // After we report the service, the consumer (service which is consuming dll)
            // will request removal of current Updater domain via UpdaterLoader and load new one with same instnace of UpdaterLoader.

            // We should report and restart self, even if PreparedUpdaterVersion == UpdaterVersion
            // to cleanup download after self update - (checkForUpdateToDownload will never be called if this is not here - even with ForceCheckUpdate).
            if (OnUpdaterNewVersionIsNeededToBeLoaded != null)
            {
                _isDisposing = true; // To preven calling IUpdaterService methods while we unload our domain.

                OnUpdaterNewVersionIsNeededToBeLoaded(); 
                
                // Clearing the handler makes the reload request fire at most once; a second call
                // finds it null and does nothing.
                OnUpdaterNewVersionIsNeededToBeLoaded = null;
                
                // With no subscriber the whole block is skipped. The service is then not disposed
                // and keeps running with PreparedUpdaterVersion recorded.
                Dispose();
            }
        }

        /// <summary>
        /// Records a finished client build as the ready update and resets this client's build and
        /// download state. A pending UpdatedRuntimeId is promoted into CurClientParams. It then
        /// re-checks for updates and, unless that check starts new work after a runtime change,
        /// starts the silent-consume timer. An empty updatePath records nothing; exceptions are
        /// logged by message only.
        /// </summary>
        private void OnBuildClientUpdateSucceeded(ClientData clientData, string updatePath, VersionInfo updatedVerInfo)
        {
            if (_isDisposed || _isDisposing)
            {
                return;
            }

            try
            {
                if (!String.IsNullOrEmpty(updatePath))
                {
                    clientData.ReadyUpdateInfo = new UpdateInfo
                                                        {
                                                            Status = UpdateState.NewUpdate,
                                                            UpdatesPath = updatePath,
                                                            Versions = updatedVerInfo
                                                        };

                    clientData.ReadyVersionInfo = updatedVerInfo;
                    clientData.AvailableVerInfo = null;

                    // A pending runtime ID means the build switched runtimes. That drives the
                    // promotion below, the BuildCompleted notice and a forced update check.
                    bool resetRuntimeId = !String.IsNullOrEmpty(clientData.UpdatedRuntimeId);

                    if (resetRuntimeId)
                    {
                        clientData.CurClientParams.RuntimeId = clientData.UpdatedRuntimeId;
                        clientData.UpdatedRuntimeId = null;
                    }

                    clientData.CancelTokenSource = null;
                    // Library reset is cleared only when the build produced a DB or file version.
                    if (updatedVerInfo.DBVersion != null || updatedVerInfo.FileVersion != null)
                    {
                        clientData.ResetLibraryState = false;
                    }
                    DeleteUnusedDbs(clientData);
                    DeleteZipFiles();
                    clientData.CurUpdateStatus = UpdateStatus.NotInUse;
                    clientData.StatusMessage = null;
                    clientData.BuildFailCounter = 0;
                    ServiceData.SaveToFile();
                    _log.InfoFormat("Finished successfully building update for id: {0} at: {1}", clientData.ID,
                                         updatePath);

                    if (resetRuntimeId)
                    {
                        NotifyStatusToGui(clientData, ServiceStatus.BuildCompleted, "");
                    }

                    _log.InfoFormat("Updates are ready. <ReadyVersions = {0}>", updatedVerInfo);
                    var forceCheck = resetRuntimeId;

                    // to prevent new update building while we are not done with this one
                    if (!CheckForUpdateToDownload(clientData.ID, forceCheck, false, false) || !resetRuntimeId)
                    {
                        // The balloon is shown only while a process named netedit is running.
                        if (Utils.GetRunningProcess("netedit") != null)
                        {
                            SendBaloonMessage(BALLOON_TITLE, "Ready to update, please restart DesignXpert!",
                                              BalloonTipIcon.Info, 0);
                        }


                        // We want to use timer for giving time to UI to show popup in case there is new exe to consume.
                        var interval = Utils.GetValFromAppConfig("ApplySilentConsumeIntervalMs", 3600000, "Updater");
                        // Due time 0 fires the callback at once, then it repeats every interval;
                        // the default 3600000 ms is one hour.
                        _applySilentConsumeTimer = new System.Threading.Timer(
                            (sender) =>
                                {
                                    OnApplySilentConsume(sender, clientData);
                                },
                            null,
                            0,
                            interval);

                        Utils.DeleteAllFilesAndFoldersWithSuffix(ServiceData.UpdaterWorkingLocation, "_ToDelete");
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to add update to the ready updates list. Exception: {0}", e.Message);
            }
        }

        /// <summary>
        /// Passes the runtime's HubDAL.config path to whichever side does uploads: the UI in user
        /// account mode, or the local upload manager. A null path means the runtime has no such
        /// file.
        /// </summary>
        private void SetHubDalConfigFilePath(ClientData clientData)
        {
            try
            {
                string configFilePath = GetHubDalConfigFilePath(clientData);

                if (IsUserAccountMode())
                {
                    _log.Info("User mode: Setting new config file path for HUB!");
                    if (_uiContractCallBack != null)
                    {
                        _uiContractCallBack.SetHubDalConfigFilePathEx(configFilePath);
                    }
                    else
                    {
                        _log.Warn("It seem that the IUpdaterClientUI is not running. Failed setting new config file path...");
                    }
                }
                else
                {
                    // Outside user mode the path goes straight to _uploadManager, in this process.
                    _uploadManager.SetHubDalConfigFilePath(configFilePath);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to notify the upload manager about RuntimeId change. <Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Returns &lt;runtime folder&gt;\HubDAL.config when that file exists. It returns null when
        /// the file is missing or building the path throws.
        /// </summary>
        private string GetHubDalConfigFilePath(ClientData clientData)
        {
            string configFilePath = null;
            try
            {
                configFilePath = Path.Combine(GetClientRuntimeFolder(clientData), "HubDAL.config");
                if (!File.Exists(configFilePath))
                {
                    _log.Debug("Runtime Hub config file does not exist - using default file.");
                    configFilePath = null;
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to get HubDal config file path. <Exception = {0}>", e);
            }

            return configFilePath;
        }
    }
}
