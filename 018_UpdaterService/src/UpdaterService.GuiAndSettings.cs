/*
 * Connects the update service to its UI client and its saved settings. Incoming DDS responses are
 * turned into license, runtime and connection-failure state, then into status, version and balloon
 * notifications that all pass through the one `_uiContractCallBack` WCF callback channel.
 * `Subscribe` must set that channel first; until then notifications are only logged.
 * `GetVersionsInfoTree` merges each client's current, available and prepared versions into the
 * node tree the UI shows, and `GetDataSetting` and `SaveUiData` exchange settings through the
 * shared `ServiceData`. `TestOperation` turns short text commands into calls on the same service
 * methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using Contract;
using Solbetia.Encryption;
using log4net;
using Solbetia.UploadManager;
using Updater;
using UpdaterServiceSetting;
using UpdaterUtils;

namespace UpdaterService
{
    public partial class UpdaterService : IUpdaterService, IUpdaterUIService, IConsoleClientService, IDisposable
    {
        /// <summary>
        /// Writes one log entry for the packages offered and, when the list has entries, one more
        /// for the private-content files. A null response and a response whose update count is zero
        /// both log as "No packages".
        /// </summary>
        private void LogDdsResponse(ClientData clientData, DdsResponse ddsResponse, List<string> privateContList)
        {
            if (ddsResponse != null && ddsResponse.GetUpdatesCount(true) != 0)
            {
                _log.InfoFormat("DDS response <guid = {0}> <Packages = \r\n{1}>", clientData.ID, ddsResponse);
            }
            else
            {
                _log.InfoFormat("DDS response <guid = {0}>: No packages", clientData.ID);
            }

            if (!privateContList.IsNullOrEmpty ())
            {
                _log.InfoFormat("Private content updated files <guid = {0}> <Files count = {1}> <Files = \r\n\t{2}>",
                    clientData.ID, privateContList.Count, String.Join("\r\n\t", privateContList));
            }
        }

        /// <summary>
        /// Returns true only when the self-update download was actually started. Otherwise it marks
        /// the self-update as pending and leaves the choice to the user through the UI.
        /// </summary>
        private bool HandleSelfUpdateFiles(ClientData clientData, bool downloadNow, DdsResponse ddsResponse)
        {
            // The version tree goes to the UI before anything else, so it already reflects the
            // pending self-update when the status notification below arrives.
            SendNewVerToGui();

            _log.InfoFormat("Self update files are available <Files count = {0}> <Files = \r\n\t{1}>", ddsResponse.UpdaterPackages.Count, String.Join("\r\n\t", ddsResponse.UpdaterPackages));

            string msg = String.Empty;

            // After either the build or the consume step has failed `_maxFailRetriesCount` times,
            // the download is refused even when the caller asked for it. Control then falls into
            // the else branch, which reports the failure text as the status message.
            if (ServiceData.SelfUpdateBuildFailCounter >= _maxFailRetriesCount ||
                ServiceData.SelfUpdateConsumeFailCounter >= _maxFailRetriesCount)
            {
                msg = "Can't install update. Please try again later or contact Solbetia tech support.";
                SendBaloonMessage(BALLOON_TITLE, msg, BalloonTipIcon.Info);
                NotifyStatusToGui(clientData, ServiceStatus.TextUpdate, msg);

                // Overriding the parameter locally is what routes control to the "wait for the
                // user" branch below.
                downloadNow = false;
            }

            if (downloadNow)
            {
                _log.Info("Starting to download self update.");
                // The pending flag is cleared here because the download is starting now and the
                // user no longer needs to be asked.
                ServiceData.SelfUpdateAvailable = false;
                NotifyStatusToGui(clientData, ServiceStatus.DownloadStarted);

                // A fresh response holding only `UpdaterPackages` makes `DoStartDownload` fetch
                // just the self-update packages and skip any software, DB or plugin packages in
                // the original response.
                DdsResponse newDdsResponse = new DdsResponse { UpdaterPackages = ddsResponse.UpdaterPackages };
                DoStartDownload(clientData.ID, newDdsResponse);
            }
            else
            {
                _log.Info("Sending notification to GUI about available updater updates. Waiting to user response...");
                // This flag is also exposed through `GetDataSetting`, so the UI can still show the
                // pending self-update after reconnecting.
                ServiceData.SelfUpdateAvailable = true;
                NotifyStatusToGui(clientData, ServiceStatus.UpdaterSelfUpdateAvailable, msg);
            }

            // Saved on both branches, because either `SelfUpdateAvailable` or the status message
            // has just changed.
            ServiceData.SaveToFile();
            return downloadNow;
        }

        /// <summary>
        /// Builds a placeholder `VersionInfo` with "N/A" for every version field. It also adds one
        /// "N/A" entry per plugin and per CR that the client currently reports, so the placeholder
        /// has the same shape as the real data.
        /// </summary>
        private VersionInfo GenerateNaVersionInfo(ClientData clientData)
        {
            VersionInfo emptyVersionInfo = new VersionInfo
            {
                SoftwareVersion = "N/A",
                DBVersion = "N/A",
                FileVersion = "N/A",
            };

            // If the client's current parameters or version lists are missing, the exception is
            // logged and the placeholder built so far is returned. The top-level "N/A" fields are
            // always filled.
            try
            {
                VersionInfo curVersionInfo = clientData.CurClientParams.Versions;

                foreach (PluginsInfo pluginsInfo in curVersionInfo.PluginsInfos)
                {
                    emptyVersionInfo.AddPluginInfo(pluginsInfo.Name, null, "N/A");
                }

                foreach (CrInfo crInfo in curVersionInfo.CrsInfos)
                {
                    emptyVersionInfo.AddCrInfo(crInfo.PluginName, crInfo.Name, null, "N/A");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }

            return emptyVersionInfo;
        }

        /// <summary>
        /// Derives the newest offered versions from a server response. It is static and returns an
        /// empty `VersionInfo` for a null response, and a partly filled one if an exception occurs
        /// part way through.
        /// </summary>
        private static VersionInfo GetAvailableVersionInfo(DdsResponse ddsResponse, List<string> privateContList)
        {
            VersionInfo availableVersionInfo = new VersionInfo();

            try
            {
                if (ddsResponse != null)
                {
                    if (!ddsResponse.SoftwarePackages.IsNullOrEmpty ())
                    {
                        // The packages are ordered by `UpdateBuilder.SortUpdatePackagesByVersion`
                        // and the last one's `ToVersion` is taken. For example, packages going to
                        // 2.1 and 2.3, once sorted, give `SoftwareVersion` 2.3.
                        List<UpdatePackage> list = UpdateBuilder.SortUpdatePackagesByVersion(ddsResponse.SoftwarePackages);
                        availableVersionInfo.SoftwareVersion = list.Last().ToVersion;
                    }

                    if (!ddsResponse.FilesPackages.IsNullOrEmpty ())
                    {
                        List<UpdatePackage> list = UpdateBuilder.SortUpdatePackagesByVersion(ddsResponse.FilesPackages);
                        availableVersionInfo.FileVersion = list.Last().ToVersion;
                    }

                    if (!ddsResponse.DbPackages.IsNullOrEmpty ())
                    {
                        List<UpdatePackage> list = UpdateBuilder.SortUpdatePackagesByVersion(ddsResponse.DbPackages);
                        availableVersionInfo.DBVersion = list.Last().ToVersion;
                    }

                    if (!ddsResponse.PluginPackages.IsNullOrEmpty ())
                    {
                        // Plugin and CR packages are added one entry per package without sorting,
                        // unlike the software, file and DB packages above.
                        foreach (PluginUpdatePackage pkg in ddsResponse.PluginPackages)
                        {
                            availableVersionInfo.AddPluginInfo(pkg.Name, pkg.Description, pkg.ToVersion);
                        }
                    }

                    if (!ddsResponse.CrPackages.IsNullOrEmpty ())
                    {
                        foreach (CrUpdatePackage crPkg in ddsResponse.CrPackages)
                        {
                            availableVersionInfo.AddCrInfo(crPkg.PluginName, crPkg.Name, crPkg.Description, crPkg.ToVersion);
                        }
                    }
                }

                // Set even when the response is null, so private content alone can count as an
                // available update.
                availableVersionInfo.PrivateUpdateExists = !privateContList.IsNullOrEmpty ();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get available versions. <Exception = {0}>", ex);
            }

            return availableVersionInfo;
        }

        /// <summary>
        /// Records what the server returned on the client and returns true when the response should
        /// count as empty. That covers a null response, or one that carries a server message the
        /// user must see.
        /// </summary>
        private bool HandleDdsResponse(ClientData clientData, DdsResponse ddsResponse)
        {
            bool emptyDdsResponse = false;

            if (ddsResponse != null)
            {
                // A server message that is not on the ignore list is shown as a balloon and makes
                // the response count as empty. `ResetLibraryState` is cleared in that case, the
                // same as for a missing response.
                if (ShouldShowDdsErrorMessage(ddsResponse))
                {
                    SendBaloonMessage(BALLOON_TITLE, ddsResponse.ServerMessage, BalloonTipIcon.Info);
                    emptyDdsResponse = true;
                    clientData.ResetLibraryState = false;
                }

                clientData.UpdatedRuntimeId = ddsResponse.RuntimeId;

                // The first successful response after a reported connection failure clears the
                // global failure flag. It then asks the UI to reload, so the error state shown
                // through `HasError` goes away.
                if (_connectionFailure)
                {
                    _connectionFailure = false;
                    NotifyStatusToGui(clientData, ServiceStatus.ReloadData);
                }

                // A rise in remaining days is treated as a license renewal and sets
                // `DisplayRemainingDaysNextPos` to 1. For example, going from 5 stored days to 365
                // triggers it, while 30 falling to 29 does not.
                if (ddsResponse.LicenseRemainingDays > clientData.LicenseRemainingDays)
                {
                    _log.InfoFormat("{0} License renewal detected (or first time check). <PreviousRemainingDays = {1}> <NewRemainingDays = {2}>", clientData.CurClientParams.AppType,
                        clientData.LicenseRemainingDays, ddsResponse.LicenseRemainingDays);
                    clientData.DisplayRemainingDaysNextPos = 1;
                }

                clientData.LicenseRemainingDays = ddsResponse.LicenseRemainingDays;
                _log.DebugFormat("{0} license remaining days - {1}", clientData.CurClientParams.AppType, clientData.LicenseRemainingDays);
            }
            else
            {
                // A null response means the server could not be reached. It always counts as
                // empty, and it feeds the connection-attempt counter below.
                emptyDdsResponse = true;
                clientData.ResetLibraryState = false;

                // The counter is compared before it is incremented. With `MaxAttempts()` at 3,
                // failures 1 to 3 raise it to 3, and failure 4 shows the balloon, resets it to 0
                // and then raises it to 1. After that, the balloon repeats on every third failure.
                if (_attemptToConnectDdsCtr == MaxAttempts())
                {
                    _attemptToConnectDdsCtr = 0;
                    SendBaloonMessage(BALLOON_TITLE, DDS_CONNECTION_FAILURE_MSG, BalloonTipIcon.Info);
                    _connectionFailure = true;
                    NotifyStatusToGui(clientData, ServiceStatus.ReloadData);
                }

                // Only Manual and Auto schedule modes count attempts, so in any other mode the
                // connection-failure balloon is never reached.
                if (ServiceData.ScheduelInfo.Mode == ScheduleMode.Manual ||
                    ServiceData.ScheduelInfo.Mode == ScheduleMode.Auto)
                {
                    _attemptToConnectDdsCtr++;
                }
            }

            return emptyDdsResponse;
        }

        /// <summary>
        /// Reads the "AttempsConnectDds" setting from the "Updater" config section and falls back
        /// to `ATTEMPTS_CONNECT_DDS_BEFORE_MSG`. The key's spelling must match the config file
        /// exactly.
        /// </summary>
        private int MaxAttempts()
        {
            return Utils.GetValFromAppConfig("AttempsConnectDds", ATTEMPTS_CONNECT_DDS_BEFORE_MSG, "Updater");
        }

        /// <summary>
        /// Returns false for an empty message or for one on the ignore list. Any other message, or
        /// any exception while reading the list, returns true, so in doubt the message is shown.
        /// </summary>
        private static bool ShouldShowDdsErrorMessage(DdsResponse ddsResponse)
        {
            try
            {
                if (string.IsNullOrEmpty(ddsResponse.ServerMessage))
                {
                    return false;
                }

                // The ignore list is one semicolon-separated config value with a built-in default.
                // Empty segments are dropped, and the spaces around each entry are removed by the
                // `Trim` in the comparison below.
                string[] notToShowMessages = Utils.GetValFromAppConfig("DdsResponseIgnoreList",
                  "No library update. Current version is up-to-date.; There is no library update for your current library version.; No updates are available at this time.;User Valid",
                  "Updater").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                // Make sure the message is not a part of the ignore list, comparing using equals while disregarding casing.
                if (notToShowMessages.Any (msg => msg.Trim().Equals(ddsResponse.ServerMessage.Trim(), StringComparison.CurrentCultureIgnoreCase)))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to decide if to show DDS message. <Exception Message = {0}>", ex.Message);
            }

            return true;
        }

        /// <summary>
        /// The version tree is built even when no UI is subscribed. Callback exceptions are logged
        /// and not rethrown, so a disconnected UI cannot break the calling update flow.
        /// </summary>
        private void SendNewVerToGui()
        {
            _log.Debug("Send new version to Gui");
            List<ClientVersionInfo> list = GetVersionsInfoTree();

            if (_uiContractCallBack != null)
            {
                try
                {
                    _uiContractCallBack.UpdateVersionsInfo(list);
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
            }
        }

        /// <summary>
        /// Asks the subscribed UI to start a process. The service process does not launch it
        /// directly.
        /// </summary>
        private void InvokeRunApp(string appPathToRun, string args)
        {
            bool invoked = false;

            if (_uiContractCallBack != null)
            {
                _log.DebugFormat("Requesting UI to run process: <path = {0}> <args = {1}>", appPathToRun, args);

                try
                {
                    _uiContractCallBack.InvokeRunProcess(appPathToRun, args);
                    invoked = true;
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
            }
            else
            {
                _log.Warn("_uiContractCallBack is null");
            }

            // Failure is reported to the console client both when no UI is subscribed and when the
            // callback throws, so a waiting console client always gets an answer.
            if (!invoked)
            {
                SendConsoleClientUpdateCompleted(false, "Could not invoke 'consume' (Update is ready). UI not found");
            }
        }

        /// <summary>
        /// A non-null `statusMsg` always overwrites the client's stored `StatusMessage` and saves
        /// `ServiceData`. Because the default is an empty string, a call without a message clears
        /// the stored text; only an explicit null keeps it.
        /// </summary>
        private void NotifyStatusToGui(ClientData clientData, ServiceStatus status, string statusMsg = "")
        {
            if (statusMsg != null)
            {
                clientData.StatusMessage = statusMsg;
                ServiceData.SaveToFile();
            }

            if (_uiContractCallBack != null)
            {
                _log.DebugFormat("Send status to Gui. <Status: {0}> <Message = {1}>", status, statusMsg);

                try
                {
                    _uiContractCallBack.NotifyServiceStatus(clientData.ID, status, statusMsg);
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
            }
            else
            {
                _log.WarnFormat("Can't notification to GUI - _uiContractCallBack is null. <Title = {0}> <Message = {1}>", status, statusMsg);
            }
        }

        /// <summary>
        /// A timeout of 0 means "use the configured timeout for this icon". The caller's message is
        /// logged even when it cannot be delivered.
        /// </summary>
        private void SendBaloonMessage(string title, string message, BalloonTipIcon icon, int timeout = 0)
        {
            if (_uiContractCallBack != null)
            {
                _log.DebugFormat("Sent balloon message. <Title = {0}> <Message = {1}>", title, message);

                try
                {
                    if (timeout == 0)
                    {
                        // The config key is built from the icon's enum name. For example,
                        // `BalloonTipIcon.Info` reads "InfoBalloonTimeout", `None` reads
                        // "DefaultBalloonTimeout", and a missing key falls back to
                        // `BALLOON_TIP_TIMEOUT`.
                        timeout = Utils.GetValFromAppConfig(icon == BalloonTipIcon.None
                            ? "DefaultBalloonTimeout"
                            : icon + "BalloonTimeout", BALLOON_TIP_TIMEOUT, "Updater");
                    }
                    _uiContractCallBack.SendBalloonMessage(title, message, icon, timeout);
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
            }
            else
            {
                _log.WarnFormat("Can't send balloon message - _uiContractCallBack is null. <Title = {0}> <Message = {1}>", title, message);
            }
        }

        /// <summary>
        /// Progress is dropped silently when no UI is subscribed, unlike the status and balloon
        /// calls, which log a warning.
        /// </summary>
        private void NotifyDownloadProgress(long downloadedsize, long totalFilesSize)
        {
            if (_uiContractCallBack != null)
            {
                try
                {
                    _uiContractCallBack.NotifyDownloadProgressAndStatus(downloadedsize, totalFilesSize);
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
            }
        }
    }

    public partial class UpdaterService
    {
        /// <summary>
        /// Must be called from inside a WCF operation, because `OperationContext.Current` is only
        /// set during a service call. Only one callback is held, so a later subscriber replaces the
        /// earlier one.
        /// </summary>
        public void Subscribe()
        {
            _uiContractCallBack = OperationContext.Current.GetCallbackChannel<IUIContractCallBack>();
        }

        /// <summary>
        /// Clears the callback no matter which client calls it. After this, every UI notification
        /// in the service is only logged.
        /// </summary>
        public void Unsubscribe()
        {
            _uiContractCallBack = null;
        }

        /// <summary>
        /// The returned object carries the same `ProxyInfo`, `ScheduleInfo` and `OsInfo` references
        /// that `ServiceData` holds. Only the version tree is built fresh on each call.
        /// </summary>
        public SettingData GetDataSetting()
        {
            return new SettingData()
            {
                ProxyInfo = ServiceData.ProxyInfo,
                ScheduleInfo = ServiceData.ScheduelInfo,
                OSInfo = ServiceData.OsInfo,
                InfoCollectionList = GetVersionsInfoTree(),
                UpdaterVersion = ServiceData.UpdaterVersion,
                SelfUpdateAvailable = ServiceData.SelfUpdateAvailable,
                UpdaterWorkingLocation = ServiceData.UpdaterWorkingLocation,
                DisableResumeDownload = ServiceData.DisableResumeDownload
            };
        }

        /// <summary>
        /// Builds one top-level node per registered client, with child nodes for the DB, files,
        /// private content and plugins. If an exception occurs, the nodes built so far are still
        /// returned.
        /// </summary>
        private List<ClientVersionInfo> GetVersionsInfoTree()
        {
            List<ClientVersionInfo> resInfosList = new List<ClientVersionInfo>();

            try
            {
                foreach (KeyValuePair<Guid, ClientData> clientsPair in ServiceData.ClientDataDictionary)
                {
                    Guid uniqueKey = clientsPair.Key;
                    ClientData clientData = clientsPair.Value;
                    VersionInfo curVersionInfo = clientData.CurClientParams.Versions;
                    VersionInfo availableVerInfo = clientData.AvailableVerInfo;
                    VersionInfo readyVersionInfo = clientData.ReadyVersionInfo;

                    // As a side effect, a client without registration info gets an empty
                    // `RegistrationInfo`, so the license fields below can be read.
                    if (clientData.CurClientParams.RegInfo == null)
                        clientData.CurClientParams.RegInfo = new RegistrationInfo();
                    ClientVersionInfo clientVersionInfo = new ClientVersionInfo
                    {
                        AppId = uniqueKey,
                        Name = clientData.CurClientParams.AppType.GetDescription(),
                        LicenseInfo = new LicenseInfo
                        {
                            SerialNumber = clientData.CurClientParams.RegInfo.SerialNumber,
                            UserName = clientData.CurClientParams.RegInfo.UserName,
                        },
                        CurrentVersion = curVersionInfo.SoftwareVersion,
                        AvailableVersion = availableVerInfo?.SoftwareVersion,
                        PreparedVersion = readyVersionInfo?.SoftwareVersion,
                        IsBuilding = clientData.CurUpdateStatus == UpdateStatus.CurrentlyBuilt,
                        IsConsuming = clientData.CurUpdateStatus == UpdateStatus.CurrentlyConsumed,
                        IsDownloading = clientData.CurDownloadState == DownloadState.Downloading,
                        StatusMessage = clientData.StatusMessage,
                        HasError = clientData.HasError || _connectionFailure
                    };

                    clientVersionInfo.Children = new List<ClientVersionInfo>();
                    // The DB and file children appear only when the client reports a current
                    // version for them. The available and prepared versions alone do not add the
                    // child.
                    if (curVersionInfo.DBVersion != null)
                    {
                        clientVersionInfo.Children.Add(new ClientVersionInfo
                        {
                            AppId = uniqueKey,
                            Name = "KnowledgeBase Library",
                            CurrentVersion = curVersionInfo.DBVersion,
                            AvailableVersion = availableVerInfo?.DBVersion,
                            PreparedVersion = (readyVersionInfo != null && readyVersionInfo.DBVersion != "PrivateContent") ? readyVersionInfo.DBVersion : null
                        });
                    }

                    if (curVersionInfo.FileVersion != null)
                    {
                        clientVersionInfo.Children.Add(new ClientVersionInfo
                        {
                            AppId = uniqueKey,
                            Name = "File Version",
                            CurrentVersion = curVersionInfo.FileVersion,
                            AvailableVersion = availableVerInfo?.FileVersion,
                            PreparedVersion = (readyVersionInfo != null && readyVersionInfo.FileVersion != "PrivateContent") ? readyVersionInfo.FileVersion : null
                        });
                    }

                    // The private-content child appears only when the client has a private-content
                    // XML path. It has no current version and uses "Yes" to mean an update is
                    // available or prepared.
                    if (!string.IsNullOrEmpty(PrivateContentHelper.GetPrivateContentXmlPath(clientData)))
                    {
                        clientVersionInfo.Children.Add(new ClientVersionInfo
                        {
                            AppId = uniqueKey,
                            Name = "Private Content",
                            CurrentVersion = null,
                            AvailableVersion = (availableVerInfo != null && availableVerInfo.PrivateUpdateExists) ? "Yes" : null,
                            PreparedVersion = (readyVersionInfo != null && readyVersionInfo.PrivateUpdateExists) ? "Yes" : null
                        });
                    }

                    var pluginsChildren = BuildPluginsClientVersionInfos(uniqueKey, curVersionInfo, availableVerInfo, readyVersionInfo);
                    if (!pluginsChildren.IsNullOrEmpty ())
                    {
                        clientVersionInfo.Children.AddRange(pluginsChildren);
                    }

                    resInfosList.Add(clientVersionInfo);
                }
            }
            catch (Exception ex)
            {
                _log.Error("GetVersionsInfoTree Failed", ex);
            }

            return resInfosList;
        }

        /// <summary>
        /// Merges installed, available and prepared plugin and CR data into one node per plugin
        /// name. The current, available and prepared stages each fill their own fields on that
        /// node.
        /// </summary>
        private List<ClientVersionInfo> BuildPluginsClientVersionInfos(Guid parentGuid, VersionInfo curVersionInfo, VersionInfo availableVerInfo, VersionInfo readyVersionInfo)
        {
            // Add installed plugins (CRs are considered as a plugin as well)
            Dictionary<string, ClientVersionInfo> pluginsVerInfo = new Dictionary<string, ClientVersionInfo>();

            // Entries are keyed by plugin name, so a later stage updates the same node. For
            // example, plugin "A" installed at 1.0 and offered at 1.1 becomes one node with
            // current 1.0 and available 1.1.
            foreach (PluginsInfo pluginsInfo in curVersionInfo.PluginsInfos)
            {
                pluginsVerInfo[pluginsInfo.Name] = new ClientVersionInfo
                {
                    AppId = parentGuid,
                    Name = pluginsInfo.Name,
                    CurrentVersion = pluginsInfo.Version,
                    IsPlugin = true,
                    CurrentDescription = pluginsInfo.Description,
                };
            }

            foreach (CrInfo crInfo in curVersionInfo.CrsInfos)
            {
                // A CR entry replaces the plugin entry of the same name entirely, using the CR's
                // display version and marking `HasAvailableCRs`.
                pluginsVerInfo[crInfo.PluginName] = new ClientVersionInfo
                {
                    AppId = parentGuid,
                    Name = crInfo.PluginName,
                    CurrentVersion = crInfo.GetDisplayVersion(),
                    IsPlugin = true,
                    CurrentDescription = crInfo.Description,
                    HasAvailableCRs = true,
                };
            }

            // The files that available to be built
            if (availableVerInfo != null && !availableVerInfo.PluginsInfos.IsNullOrEmpty ())
            {
                foreach (PluginsInfo pluginsInfo in availableVerInfo.PluginsInfos)
                {
                    ClientVersionInfo pluginInfo;
                    // A plugin that is offered but not installed gets a new node with no current
                    // version. The later stages follow the same create-or-update pattern.
                    pluginsVerInfo.TryGetValue(pluginsInfo.Name, out pluginInfo);

                    if (pluginInfo == null)
                    {
                        pluginInfo = new ClientVersionInfo
                        {
                            AppId = parentGuid,
                            Name = pluginsInfo.Name,
                            IsPlugin = true
                        };
                        pluginsVerInfo[pluginsInfo.Name] = pluginInfo;
                    }

                    pluginInfo.AvailableDescription = pluginsInfo.Description;
                    pluginInfo.AvailableVersion = pluginsInfo.Version;
                }
            }

            if (availableVerInfo != null && !availableVerInfo.CrsInfos.IsNullOrEmpty ())
            {
                foreach (CrInfo crInfo in availableVerInfo.CrsInfos)
                {
                    ClientVersionInfo pluginInfo;
                    pluginsVerInfo.TryGetValue(crInfo.PluginName, out pluginInfo);

                    if (pluginInfo == null)
                    {
                        pluginInfo = new ClientVersionInfo
                        {
                            AppId = parentGuid,
                            Name = crInfo.PluginName,
                            IsPlugin = true
                        };
                        pluginsVerInfo[crInfo.PluginName] = pluginInfo;
                    }

                    // CR data is applied after plugin data, so for the same plugin name the CR's
                    // available description and version win.
                    pluginInfo.AvailableDescription = crInfo.Description;
                    pluginInfo.AvailableVersion = crInfo.GetDisplayVersion();
                    pluginInfo.HasAvailableCRs = true;
                }
            }

            // The files that have already been built
            if (readyVersionInfo != null && !readyVersionInfo.PluginsInfos.IsNullOrEmpty ())
            {
                foreach (PluginsInfo pluginsInfo in readyVersionInfo.PluginsInfos)
                {
                    ClientVersionInfo pluginInfo;
                    pluginsVerInfo.TryGetValue(pluginsInfo.Name, out pluginInfo);

                    if (pluginInfo == null)
                    {
                        pluginInfo = new ClientVersionInfo
                        {
                            AppId = parentGuid,
                            Name = pluginsInfo.Name,
                            IsPlugin = true
                        };
                        pluginsVerInfo[pluginsInfo.Name] = pluginInfo;
                    }

                    // Prepared fields come from data already built for this client and sit next to
                    // the available fields. This lets the UI show both.
                    pluginInfo.PreparedDescription = pluginsInfo.Description;
                    pluginInfo.PreparedVersion = pluginsInfo.Version;
                }
            }

            if (readyVersionInfo != null && !readyVersionInfo.CrsInfos.IsNullOrEmpty ())
            {
                foreach (CrInfo crInfo in readyVersionInfo.CrsInfos)
                {
                    ClientVersionInfo pluginInfo;
                    pluginsVerInfo.TryGetValue(crInfo.PluginName, out pluginInfo);

                    if (pluginInfo == null)
                    {
                        pluginInfo = new ClientVersionInfo
                        {
                            AppId = parentGuid,
                            Name = crInfo.PluginName,
                            IsPlugin = true
                        };
                        pluginsVerInfo[crInfo.PluginName] = pluginInfo;
                    }

                    pluginInfo.PreparedDescription = crInfo.Description;
                    pluginInfo.PreparedVersion = crInfo.GetDisplayVersion();
                }
            }

            // Now find the parent client and see if there is any update with CR that its associated plugin
            var clientData = ServiceData.GetClientData(parentGuid);
            if (clientData != null && !clientData.PluginsThatHaveAvailableCrs.IsNullOrEmpty ())
            {
                foreach (string pluginWithCrName in clientData.PluginsThatHaveAvailableCrs)
                {
                    ClientVersionInfo pluginInfo;
                    pluginsVerInfo.TryGetValue(pluginWithCrName, out pluginInfo);

                    if (pluginInfo == null)
                    {
                        _log.ErrorFormat("Failed to find a plugin that has the available CR. CR should be available for an existing plugin! <PluginWithAvailableCr = {0}>", pluginWithCrName);
                        continue;
                    }

                    pluginInfo.HasAvailableCRs = true;
                }
            }

            // No ordering is applied to the returned nodes.
            return pluginsVerInfo.Values.ToList();
        }

        public void SaveUiData(SettingData data)
        {
            try
            {
                _log.InfoFormat("Old Data: <ScheduleInfo: {0}> <ProxyInfo: {1}> <DropLocation: {2}> <OsInfo:{3}>",
                    ServiceData.ScheduelInfo, ServiceData.ProxyInfo, ServiceData.UpdaterWorkingLocation, ServiceData.OsInfo);
                _log.InfoFormat("New Data: <ScheduleInfo: {0}> <ProxyInfo: {1}> <DropLocation: {2}> <OsInfo:{3}>",
                    data.ScheduleInfo, data.ProxyInfo, data.UpdaterWorkingLocation, data.OSInfo);

                // Must be computed before `ServiceData.OsInfo` is replaced below, or the old and
                // new accounts would always compare equal.
                bool switchedUserSystemAccounts = !(ServiceData.OsInfo.UserAccount == data.OSInfo.UserAccount);

                ServiceData.ScheduelInfo = data.ScheduleInfo;
                ServiceData.ProxyInfo = data.ProxyInfo;
                ServiceData.OsInfo = data.OSInfo;
                ServiceData.DisableResumeDownload = data.DisableResumeDownload;

                // `IsUserAccountMode()` is called after the new `OsInfo` is stored, so it sees the
                // newly saved mode.
                HandleUploadManagerSettingsChange(switchedUserSystemAccounts, IsUserAccountMode());

                // Re-applies the schedule from the newly stored `ScheduleInfo`.
                ApplySchedulerMode(true);

                ChangePreparedUpdatesDropLocation(data.UpdaterWorkingLocation);

                // Saving comes last. If an earlier step throws, the settings already assigned stay
                // in memory but this save is skipped.
                ServiceData.SaveToFile();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to save UI data. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Returns null when the client is unknown, has no current parameters, or when building the
        /// path throws. A missing folder is logged and never raised to the caller.
        /// </summary>
        public string GetRuntimeFolderForClient(Guid id)
        {
            _log.InfoFormat("Runtime folder requested... <Guid = {0}>", id);

            try
            {
                ClientData clientData = ServiceData.GetClientData(id);
                if (clientData == null)
                {
                    _log.ErrorFormat("Failed to get ClientData. <Guid = {0}>", id);
                    return null;
                }

                if (clientData.CurClientParams == null)
                {
                    _log.ErrorFormat("Failed to get clientData.CurClientParams . <Guid = {0}>", id);
                    return null;
                }

                return GetClientRuntimeFolder(clientData);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get client runtime folder. <Exception = {0}>", ex);
            }

            return null;
        }

        private static string GetClientRuntimeFolder(ClientData clientData)
        {
            string runtimeId = clientData.CurClientParams.RuntimeId;

            // The folder is built next to the client's runner executable. For example,
            // "C:\App\run.exe" with `RuntimeId` "r1" gives "C:\App\DB\files\favorites\r1".
            string clientRuntimeFolder = Path.Combine(Path.GetDirectoryName(clientData.CurClientParams.RunnerExePath),
                                                      "DB\\files\\favorites", runtimeId);
            _log.InfoFormat("<Runtime Folder = {0}>", clientRuntimeFolder);

            return clientRuntimeFolder;
        }

        /// <summary>
        /// Handles three cases. Switching into user-account mode stops the service's upload and
        /// statistics managers, and switching out of it starts them. With no switch in
        /// system-account mode, only the new proxy is pushed.
        /// </summary>
        private void HandleUploadManagerSettingsChange(bool switchedUserSystemAccounts, bool isUserAccount)
        {
            try
            {
                if (switchedUserSystemAccounts)
                {
                    if (isUserAccount)
                    {
                        // Turned ON user account mode, meaning that we should use the GUI's upload manager
                        _log.Info("Detected that user account was turned on (shutting down service upload manager)");
                        ShutdownUploadManager();
                        ShutdownStatisticsManager();
                    }
                    else
                    {
                        // Turned OFF user account, meaning upload manager should be in the service
                        _log.Info("Detected that user account was turned off (running as system account - turning on service upload manager)!");
                        InitUploadManager();
                        InitStatisticsManager();
                    }
                }
                else if (!isUserAccount) // Don't update service upload manager if not running as system account
                {
                    _uploadManager.SetWebProxy(ServiceData.ProxyInfo.GetWebProxy());
                    _statisticsManager.Proxy = ServiceData.ProxyInfo.GetWebProxy();
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while handling upload manager changes. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Parses "command:args" text and runs the matching service operation against the first
        /// registered client. Unknown commands and empty input do nothing.
        /// </summary>
        public void TestOperation(string txt)
        {
            try
            {
                if (string.IsNullOrEmpty(txt))
                {
                    return;
                }

                var firstClient = ServiceData.ClientDataDictionary.FirstOrDefault();
                Guid guid = firstClient.Key;
                // The text is split on every colon and only the part after the first colon is
                // used. For example, "sdwv:1.2.3" gives the command "sdwv" and `firstArg` "1.2.3",
                // while "a:b:c" uses only "b".
                string[] parts = txt.Split(':');
                string command = parts[0];
                string[] commandArgs = parts.Length > 1 ? parts[1].Split(' ') : null;
                string firstArg = commandArgs != null ? commandArgs[0] : null;

                switch (command)
                {
                    case "Cancel Download":
                        DoCancelDownload(guid);
                        return;
                    case "DeleteZip":
                        DeleteZipFiles();
                        return;
                    case "StartDownload":
                        StartDownload(guid);
                        return;
                    case "cfu":
                        CheckForUpdateToDownload(guid, false, false, false);
                        return;
                    case "sbm":
                        SendBaloonMessage("Balloon Tip Title", "Balloon Tip Message\n line 2", BalloonTipIcon.None);
                        return;
                    case "cd":
                        DoCancelDownload(guid);
                        return;
                    case "um":
                        // Restarting and deleting unused DBs run as background tasks, so this call
                        // returns before they finish.
                        Task.Factory.StartNew(() => RestartUpdaterService());
                        return;
                    case "SetDbWorkingVer":
                    case "sdwv":
                        SetDbWorkingVer(guid, firstArg);
                        return;
                    case "SetFileWorkingVer":
                    case "sfwv":
                        SetFileWorkingVer(guid, firstArg);
                        return;
                    case "SetSoftwareWorkingVer":
                    case "sswv":
                        SetSoftwareWorkingVer(guid, firstArg);
                        return;
                    case "SetUpdaterWorkingVer":
                    case "suwv":
                        SetUpdaterWorkingVer(guid, firstArg);
                        return;
                    case "SetUsername":
                        SetUsername(guid, firstArg);
                        return;
                    case "SetPassword":
                        SetPassword(guid, firstArg);
                        return;
                    case "SetSerialNumber":
                        SetSerialNumber(guid, firstArg);
                        return;
                    case "SetRuntimId":
                        SetRuntimId(guid, firstArg);
                        return;
                    // `SetCfuInterval`, `WaitBeforeBuild` and `ChangeUserMode` take only the
                    // argument and act service-wide, not on the first client.
                    case "SetCfuInterval":
                        SetCfuInterval(firstArg);
                        return;
                    case "WaitBeforeBuild":
                        WaitBeforeBuild(firstArg);
                        return;
                    case "DeleteUnusedDbs":
                        Task.Factory.StartNew(() => DeleteUnusedDbs(ServiceData.GetClientData(guid)));
                        return;
                    case "ChangeDbType":
                        ChangeDbType(guid, firstArg);
                        return;
                    case "ChangeUserMode":
                        ChangeUserMode(commandArgs != null ? commandArgs[0] : string.Empty);
                        break;
                }
            }
            catch (ThreadAbortException ex)
            {
                // `ResetAbort` cancels the pending thread abort, so the calling thread carries on
                // after the warning is logged.
                Thread.ResetAbort();
                _log.Warn("TestOperation error ThreadAbortException.", ex);
            }
            catch (Exception ex)
            {
                _log.Error("TestOperation Error:", ex);
            }
        }

        /// <summary>
        /// Any non-empty value other than "0" turns the wait on. For example, "1" enables it, while
        /// "0" or no argument disables it.
        /// </summary>
        private void WaitBeforeBuild(string val)
        {
            _waitBeforeBuild = !string.IsNullOrEmpty(val) && val != "0";
        }

        /// <summary>
        /// A null or empty version is ignored. Otherwise the client's available and prepared data
        /// and its target folder are cleared first, so no stale prepared update stays paired with
        /// the overridden current version.
        /// </summary>
        private void SetDbWorkingVer(Guid id, string ver)
        {
            if (string.IsNullOrEmpty(ver))
            {
                return;
            }

            ClientData clientData = ServiceData.GetClientData(id);
            string targetPath = GetTargetPathFolder(clientData.ID);
            DeleteAndClearAllClientAvailAndPrepData(clientData, targetPath);
            clientData.CurClientParams.Versions.DBVersion = ver;
            // `ReloadData` makes the UI fetch the tree again. Because no message is passed, the
            // client's stored status message is cleared as well.
            NotifyStatusToGui(clientData, ServiceStatus.ReloadData);
        }

        /// <summary>
        /// Same steps as `SetDbWorkingVer`, applied to the client's file version.
        /// </summary>
        private void SetFileWorkingVer(Guid id, string ver)
        {
            if (string.IsNullOrEmpty(ver))
            {
                return;
            }

            ClientData clientData = ServiceData.GetClientData(id);
            string targetPath = GetTargetPathFolder(clientData.ID);
            DeleteAndClearAllClientAvailAndPrepData(clientData, targetPath);
            clientData.CurClientParams.Versions.FileVersion = ver;
            NotifyStatusToGui(clientData, ServiceStatus.ReloadData);
        }
    }
}
