/*
 * Part of the updater service that handles four areas. It sorts local update zips into a
 * DdsResponse by the type word in the file name. It lists and downloads plugin CR packages for the
 * UI. It records DB type and user mode changes and keeps the console client's callback channel.
 * Its update-check entry points all lead to InternalCheckForUpdatesToDownload, which fetches a DDS
 * response, stores the available versions, saves ServiceData, notifies the GUI and may start a
 * download. The shared _canCheckUpdates flag, claimed under _syncObj, lets one check or plugin
 * request run at a time; paths that claim it set it back to true once their DDS work ends.
 */
using Contract;
using DDS;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.ServiceModel;
using Updater;
using UpdaterServiceSetting;
using UpdaterUtils;
using System.Text.RegularExpressions;

namespace UpdaterService
{
    public partial class UpdaterService : IUpdaterService, IUpdaterUIService, IConsoleClientService, IDisposable
    {
        #region Local zip files

        /// <summary>
        /// Builds one UpdatePackage from a local zip and puts it in the list that matches the zip's
        /// type word. The version comes from Utils.ExtractVersion, and Full or Delta comes from the
        /// name's suffix. The package's only UrlData carries the disk path instead of a URL.
        /// Example: "app-2.1-Software.zip" gives type "software" and UpdateType.Full, so it goes
        /// into SoftwarePackages. "app-2.1-P1-Db.zip" gives "db" and Delta, so it goes into
        /// DbPackages.
        /// </summary>
        private static void AddZipFileToDdsResponse(DdsResponse ddsResponse, string zip)
        {
            string version = Utils.ExtractVersion(zip);
            UpdateType updateType = GetUpdateTypeFromZipName(zip);
            string zipType = ExtractZipTypeStr(zip);

            // The type word is already lower case from ExtractZipTypeStr, so this ToLower only
            // matters if that method's result changes.
            switch (zipType.ToLower())
            {
                case "updater":
                    ddsResponse.UpdaterPackages.Add(new UpdatePackage(updateType, version,
                        new List<UrlData> { new UrlData { FilePathOnDisk = zip } }));
                    return;
                case "software":
                    ddsResponse.SoftwarePackages.Add(new UpdatePackage(updateType, version,
                        new List<UrlData> { new UrlData { FilePathOnDisk = zip } }));
                    return;
                case "files":
                    ddsResponse.FilesPackages.Add(new UpdatePackage(updateType, version,
                        new List<UrlData> { new UrlData { FilePathOnDisk = zip } }));
                    return;
                case "db":
                    ddsResponse.DbPackages.Add(new UpdatePackage(updateType, version,
                        new List<UrlData> { new UrlData { FilePathOnDisk = zip } }));
                    return;
                // Plugin and CR zips are logged and dropped, so the response gets no package for
                // them and the caller is not told.
                case "plugin":
                    _log.WarnFormat("Can't build plugin package - skipping it.");
                    return;
                case "cr":
                    _log.WarnFormat("Can't build CR package - skipping it.");
                    return;
                default:
                    // Any other last name part, such as a version number when the name has no type
                    // word, ends the whole operation with an exception instead of skipping the
                    // file.
                    throw new Exception("Bad zip type: " + zipType);
            }
        }

        public static UpdateType GetUpdateTypeFromZipName(string zipFilePath)
        {
            // A match means Delta (partial): either a "-P1-<word>" suffix before the extension (e.g.
            // "app-2.1-P1-Db.zip") or a "-Updater" suffix. Any other name, e.g.
            // "app-2.1-Software.zip", is treated as Full.
            if (Regex.Match(zipFilePath, @"(-P1-\w+.Zip)|(-Updater.Zip)", RegexOptions.IgnoreCase).Success)
            {
                return UpdateType.Delta;
            }

            return UpdateType.Full;
        }

        public static string ExtractZipTypeStr(string zipFileName)
        {
            string zipType = null;
            try
            {
                string[] nameParts = Path.GetFileNameWithoutExtension(zipFileName.ToLower()).Split('-');
                // The comparison is on whole parts, so a part such as "myplugin" does not count
                // and the last part is used instead.
                if (nameParts.Any(part => part == "plugin"))
                {
                    zipType = "plugin";
                }
                else
                {
                    zipType = nameParts.Last();
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to extract update type <file = {0}> <Message = {1}>",
                    zipFileName, exc.Message);
            }

            return zipType;
        }

        #endregion Local zip files

        #region Implement IUpdaterService methods

        /// <summary>
        /// Writes a plain-text report into the temp folder under the fixed USER_INFO_FILENAME. The
        /// report holds the updater version, the OS version, the OS version string and the 64-bit
        /// flag, then the CurClientParams text of every client with data. It returns the file's
        /// full path. Any exception is logged and turns into a null result, so callers must check
        /// for null before using the path.
        /// </summary>
        public string CreateUserInfoFile()
        {
            try
            {
                var filePath = Path.Combine(Path.GetTempPath(), USER_INFO_FILENAME);
                // File.AppendText adds to an existing file, so the old report is deleted first to
                // start from an empty file.
                if (File.Exists(filePath))
                {
                    Utils.DeleteFile(filePath);
                }

                using (var fileStream = File.AppendText(filePath))
                {
                    fileStream.WriteLine(@"UpdaterVersion:         {0}", ServiceData.UpdaterVersion);
                    fileStream.WriteLine();
                    fileStream.WriteLine("Machine Info:");
                    fileStream.WriteLine(@"OS Version:             {0}", Environment.OSVersion.Version);
                    fileStream.WriteLine(@"OS VersionString:       {0}", Environment.OSVersion.VersionString);
                    fileStream.WriteLine(@"Is64BitOperatingSystem: {0}", Environment.Is64BitOperatingSystem);
                    fileStream.WriteLine();

                    foreach (var clientDataPair in ServiceData.ClientDataDictionary)
                    {
                        ClientData clientData = clientDataPair.Value;
                        // A key whose value is null is logged and left out of the report; the
                        // other clients are still written.
                        if (clientData == null)
                        {
                            _log.ErrorFormat("Could not find data for GUID = {0}", clientDataPair.Key);
                            continue;
                        }
                        fileStream.WriteLine(clientData.CurClientParams);
                        fileStream.WriteLine();
                    }
                }

                return filePath;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to create the user info file. <Eception: {0}>", ex);
                return null;
            }
        }

        /// <summary>
        /// Fetches the CR and plugin GA packages available for one plugin and always ends by
        /// sending a list to the UI. The list is null when the client is unknown, another operation
        /// holds the gate, the DDS request fails or an exception occurs. It is empty but not null
        /// when DDS answered without packages. The gate flag is released straight after the DDS
        /// call, so it is held only while DDS is asked.
        /// </summary>
        public void GetAvailableCrsForPlugin(Guid id, string pluginName)
        {
            _log.InfoFormat("Starting to get CRs for plugin... <PluginName = {0}>", pluginName);

            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                // The UI is still answered, with a null list, so it is not left waiting for this
                // plugin's reply.
                SendPluginCrsListToUi(pluginName, null);
                return;
            }

            List<CrInfo> crsInfoList = null;
            try
            {
                if (TryEnterPluginState(clientData))
                {
                    DdsResponse response = GetCrsForPluginFromDds(clientData, pluginName);
                    // GetCrsForPluginFromDds catches its own exceptions, so this release is
                    // reached even when the request fails and returns null.
                    _canCheckUpdates = true;

                    // A true result from HandleDdsResponse is treated as a failure; the list stays
                    // null and the UI receives null.
                    if (HandleDdsResponse(clientData, response))
                    {
                        _log.Error("Failed to get DDS response...");
                    }
                    else
                    {
                        _log.DebugFormat("Available CRs response <guid = {0}> <Packages = \r\n{1}> ", clientData.ID, response);

                        crsInfoList = new List<CrInfo>();

                        if (!response.CrPackages.IsNullOrEmpty())
                        {
                            foreach (CrUpdatePackage package in response.CrPackages)
                            {
                                // Each CR becomes a CrInfo with the owning plugin name, the CR
                                // name, its description and its target version.
                                var crInfo =
                                    new CrInfo(package.PluginName, package.Name, package.Description,
                                        package.ToVersion);
                                crsInfoList.Add(crInfo);
                            }
                        }

                        if (!response.PluginPackages.IsNullOrEmpty())
                        {
                            foreach (PluginUpdatePackage package in response.PluginPackages)
                            {
                                // For a full plugin package, the package name goes in the
                                // plugin-name slot and PLUGIN_GA_NAME in the CR-name slot. When
                                // the user picks that entry, BuildCrDdsResponseToDownload
                                // recognises the marker and selects the plugin package.
                                var crInfo =
                                    new CrInfo(package.Name, PLUGIN_GA_NAME, package.Description,
                                        package.ToVersion);
                                crsInfoList.Add(crInfo);
                            }
                        }
                    }
                }
                else
                {
                    _log.WarnFormat("Can't start downloading CR - another update is in progress.");
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to get CR for plugin <PluginName = {0}> <Exception = {1}>",
                    pluginName, exc);
            }

            SendPluginCrsListToUi(pluginName, crsInfoList);
        }

        /// <summary>
        /// Claims the shared _canCheckUpdates flag for a plugin request. It refuses while this
        /// client is downloading or has any update status other than NotInUse. When it returns
        /// true, the caller must set _canCheckUpdates back to true, or every later check stays
        /// blocked.
        /// </summary>
        private bool TryEnterPluginState(ClientData clientData)
        {
            bool result = false;

            lock (_syncObj)
            {
                if (clientData.CurDownloadState == DownloadState.Downloading ||
                    clientData.CurUpdateStatus != UpdateStatus.NotInUse)
                {
                    return false;
                }

                // If another check or plugin request already holds the flag, this returns false at
                // once instead of waiting for it.
                if (_canCheckUpdates)
                {
                    _canCheckUpdates = false;
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Delivers a plugin's CR list through the UI callback channel. A null list is logged as an
        /// empty string but passed on to the UI as null. When no UI callback is registered, the
        /// list is dropped with a warning. Exceptions from the callback are logged and swallowed,
        /// so the caller always continues.
        /// </summary>
        private void SendPluginCrsListToUi(string pluginName, List<CrInfo> crsList)
        {
            try
            {
                _log.DebugFormat("Sending to the UI CRs list for plugin. <pluginName = {0}> <CRs list = {1}>",
                    pluginName, crsList == null ? "" : string.Join(" , ", crsList));

                if (_uiContractCallBack != null)
                {
                    _uiContractCallBack.SendPluginCrsList(pluginName, crsList);
                }
                else
                {
                    _log.Warn("It seems that the ClientUI is not running. Skip sending plugin CRs list...");
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception sending plugin CRs list. <Exception = {0}>", exc);
            }
        }

        /// <summary>
        /// Downloads one CR or the plugin's GA build that the UI picked. It asks DDS again for that
        /// plugin's packages and then cuts the response down to the requested entry, so the
        /// download uses the package data DDS returns, matched by name. It uses the same gate as
        /// GetAvailableCrsForPlugin. Every failure after the client lookup ends in a balloon and a
        /// GUI message; an unknown GUID only writes a log entry.
        /// </summary>
        public void DownloadPluginCr(Guid id, CrInfo crInfoToDownload)
        {
            _log.InfoFormat("Starting to get download plugin CR... <CrInfoToDownload = {0}>", crInfoToDownload);

            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return;
            }

            bool downloadStarted = false;
            try
            {
                if (TryEnterPluginState(clientData))
                {
                    DdsResponse response =
                        GetCrsForPluginFromDds(clientData, crInfoToDownload.PluginName);
                    _canCheckUpdates = true;

                    if (HandleDdsResponse(clientData, response))
                    {
                        _log.Error("Failed to get DDS response - Can't download CR");
                    }
                    else
                    {
                        _log.DebugFormat("Available CRs response <guid = {0}> <Packages = \r\n\t{1}> ", clientData.ID, response);

                        // Returns null when no package matches, including when the requested CR is
                        // no longer offered by DDS.
                        DdsResponse crToDownload = BuildCrDdsResponseToDownload(response, crInfoToDownload.Name);

                        if (crToDownload == null)
                        {
                            _log.Error("Failed to get the requested CR from the DdsResponse.");
                        }
                        else
                        {
                            // downloadStarted takes DoStartDownload's result, so a refused start
                            // also leads to the failure message below.
                            downloadStarted = DoStartDownload(id, crToDownload);
                        }
                    }
                }
                else
                {
                    _log.WarnFormat("Can't start downloading CR - another update is in progress.");
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to get CR for plugin <CrInfoToDownload = {0}> <Exception = {1}",
                    crInfoToDownload, exc);
            }

            // This message is shown when the gate was busy, DDS failed, no package matched, the
            // start was refused or an exception occurred.
            if (!downloadStarted)
            {
                string failureMsg =
                    string.Format("Can't install {0}. Please try again later or contact Solbetia tech support.",
                        crInfoToDownload != null ? crInfoToDownload.Name : "CR");
                SendBaloonMessage(BALLOON_TITLE, failureMsg, BalloonTipIcon.Error);
                NotifyStatusToGui(clientData, ServiceStatus.UserMessageUpdate, failureMsg);
            }
        }

        /// <summary>
        /// Makes a new DdsResponse that holds only the requested package, so DoStartDownload
        /// receives nothing else from the full plugin response. The PLUGIN_GA_NAME marker picks the
        /// first plugin package. Any other name picks the first CR whose name matches while
        /// ignoring case, so with duplicate names the earlier one wins. It returns null when
        /// nothing matches.
        /// </summary>
        private static DdsResponse BuildCrDdsResponseToDownload(DdsResponse ddsResponse, string crName)
        {
            if (crName == PLUGIN_GA_NAME)
            {
                _log.Info("Requested to download the latest GA of the plugin.");
                var pluginPackage = ddsResponse.PluginPackages.FirstOrDefault();
                if (pluginPackage != null)
                {
                    _log.InfoFormat("Found the GA plugin in the response. <PluginPackage = {0}>", pluginPackage);

                    DdsResponse pluginUpdate = new DdsResponse();
                    pluginUpdate.PluginPackages.Add(pluginPackage);

                    return pluginUpdate;
                }
                else
                {
                    _log.ErrorFormat("No GA packages in the DDS response - can't download plugin.");
                    return null;
                }
            }

            var crPackage = ddsResponse.CrPackages.FirstOrDefault(package => package.Name.Equals(crName, StringComparison.InvariantCultureIgnoreCase));
            if (crPackage != null)
            {
                _log.InfoFormat("Found the requested CR in the response. <CrPackage = {0}>", crPackage);

                DdsResponse crUpdate = new DdsResponse();
                crUpdate.CrPackages.Add(crPackage);

                return crUpdate;
            }
            else
            {
                _log.ErrorFormat("Did not find any matching CR packages in the DDS response - can't download CR.");
                return null;
            }
        }

        /// <summary>
        /// Asks DDS which CRs exist for a plugin, sending the client's registration info and
        /// current software version. In user-account mode the request goes through the UI's
        /// callback, GetPluginCrsListEx. Otherwise a new DdsServiceImpl is built on each call,
        /// using the configured web proxy and the "DDS_GetAvailbaleCrsUrl" setting, with a built-in
        /// default URL. It returns null when the UI is not connected or anything throws, and
        /// callers hand that null to HandleDdsResponse.
        /// </summary>
        private DdsResponse GetCrsForPluginFromDds(ClientData clientData, string pluginName)
        {
            try
            {
                RegistrationInfo regInfo = clientData.CurClientParams.RegInfo;
                string curSoftwareVersion = clientData.CurClientParams.Versions.SoftwareVersion;

                DdsResponse ddsResponse = null;
                if (IsUserAccountMode())
                {
                    _log.Info("User mode: using DDS via UI to get response!");
                    if (_uiContractCallBack != null)
                    {
                        ddsResponse = _uiContractCallBack.GetPluginCrsListEx(regInfo, pluginName, curSoftwareVersion);
                    }
                    else
                    {
                        _log.Warn("It seem that the IUpdaterClientUI is not running. Skip getting updates...");
                    }
                }
                else
                {
                    IDds ddsManager = new DdsServiceImpl(ServiceData.ProxyInfo.GetWebProxy())
                    {
                        AvailableCrsUrl = Utils.GetValFromAppConfig("DDS_GetAvailbaleCrsUrl", "https://dds2.solbetia.example/distributor/api/v1/get-plugin-packages", "Updater")
                    };

                    ddsResponse = ddsManager.GetAvailableCrsForPlugin(regInfo, pluginName, curSoftwareVersion);
                }
                return ddsResponse;
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to get plugin available CRs list <PluginName = {0}> <Exception = {1}>",
                    pluginName, exc);
                return null;
            }
        }

        /// <summary>
        /// Parses the requested DB type name without regard to case, so "access" yields
        /// DbType.Access. A null or unknown name makes Enum.Parse throw; that is logged and the
        /// method returns false. A true result means the request was recorded and a background
        /// check was queued, not that the DB type has already changed.
        /// </summary>
        public bool ChangeDbType(Guid id, string strDbType)
        {
            _log.InfoFormat("Change DbType was requested. <Guid:{0}>, <Requested DbType:{1}>.", id, strDbType);

            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return false;
            }

            bool addRequestSuccessfully = false;
            try
            {
                var requestedDbType = (DbType)Enum.Parse(typeof(DbType), strDbType, true);
                addRequestSuccessfully = ChangeClientDbType(clientData, requestedDbType);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to change Db Type. <Guid:{0}>, <Requested DbType:{1}>. <Exception:{2}", id, strDbType, ex);
            }

            return addRequestSuccessfully;
        }

        /// <summary>
        /// Records the requested DB type, zeroes the build and consume fail counters and saves
        /// ServiceData, then queues a check with downloadNow set to true. The counters are reset so
        /// a client that reached _maxFailRetriesCount can build the new type. The save comes before
        /// the queued check, so the request stays on disk even if that check fails.
        /// </summary>
        private bool ChangeClientDbType(ClientData clientData, DbType newDbType)
        {
            try
            {
                _log.InfoFormat("Change client DbType requested. <RequestedDbType = {0}> , <DbInfoMgr = {1}>", newDbType, clientData.DbInfoMgr);

                clientData.DbInfoMgr.RequestedDbType = newDbType;
                ResetClientFailCounters(clientData);
                ServiceData.SaveToFile();

                // The queued call goes through the CheckForUpdateToDownload gate, so if another
                // check holds it, this call returns false and starts nothing. Its result is not
                // observed here.
                Task.Factory.StartNew((() => CheckForUpdateToDownload(clientData.ID, downloadNow: true)));
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to change DbType. <Exception = {0}>", exc);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Reports the end of an update to the console client, if one subscribed. Callback errors,
        /// such as a closed channel, are logged and do not reach the caller.
        /// </summary>
        private void SendConsoleClientUpdateCompleted(bool status, string description)
        {
            try
            {
                if (_consoleClientCallBack != null)
                {
                    _log.DebugFormat("Sending callback to ConsoleClient <status = {0}> <description = {1}>", status, description);
                    _consoleClientCallBack.UpdateCompleted(status, description);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Tells a subscribed console client that an updater self-update has begun; callback errors
        /// are logged.
        /// </summary>
        private void SendConsoleClientSelfUpdateStarted(string updaterVer)
        {
            try
            {
                if (_consoleClientCallBack != null)
                {
                    _log.DebugFormat("Sending callback to ConsoleClient <updaterVer = {0}>", updaterVer);
                    _consoleClientCallBack.SelfUpdateStarted(ServiceData.UpdaterVersion);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Stores the WCF callback channel of the calling console client, replacing any earlier
        /// one, so only the latest subscriber gets UpdateCompleted and SelfUpdateStarted. Outside a
        /// WCF operation OperationContext.Current is null, and the resulting exception is logged.
        /// </summary>
        public void SubscribeConsoleClient()
        {
            try
            {
                _log.InfoFormat("SubscribeConsoleClient was called!");

                _consoleClientCallBack = OperationContext.Current.GetCallbackChannel<IConsoleClientContractCallBack>();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        public void UnsubscribeConsoleClient()
        {
            _log.InfoFormat("UnsubscribeConsoleClient was called!");
            // With the channel cleared, the two console send methods above do nothing.
            _consoleClientCallBack = null;
        }

        /// <summary>
        /// Runs a check that downloads at once. A false result covers every case that starts
        /// nothing: no updates, an unknown client, a busy client or a held gate. In all of these
        /// the console receives a completion.
        /// </summary>
        public void StartUpdate(Guid id)
        {
            _log.InfoFormat("StartUpdate from ConsoleClient tool was called!");

            if (!CheckForUpdateToDownload(id, true))
            {
                Task.Factory.StartNew(() =>
                {
                    // need to send the ConsoleClient something so it will close properly.
                    SendConsoleClientUpdateCompleted(true, "No update available");
                });
            }
        }

        public string GetUpdaterVer()
        {
            return ServiceData.UpdaterVersion;
        }

        /// <summary>
        /// Collects a client's settings as string pairs: UserMode and UpdaterVersion always, the
        /// three version strings when CurClientParams and its Versions exist, and DbType and
        /// RequestedDbType when their sources exist. It returns null with errMsg set when the
        /// client is missing or an exception occurs; on success errMsg is left unchanged.
        /// </summary>
        public Dictionary<String, String> GetUserSettings(Guid id, ref String errMsg)
        {
            _log.InfoFormat("GetUserSettings for user: <Guid:{0}>.", id);
            Dictionary<String, String> UserSettings = null;
            try
            {
                var clientData = ServiceData.GetClientData(id);
                if (clientData == null)
                {
                    errMsg = "clientData is null";
                    _log.Error(errMsg);
                }
                else
                {
                    UserSettings = new Dictionary<String, String>();
                    UserSettings.Add("UserMode", ServiceData.UserModeStr);
                    UserSettings.Add("UpdaterVersion", ServiceData.UpdaterVersion);
                    if (clientData.CurClientParams != null && clientData.CurClientParams.Versions != null)
                    {
                        UserSettings.Add("DBVersion", clientData.CurClientParams.Versions.DBVersion);
                        UserSettings.Add("FileVersion", clientData.CurClientParams.Versions.FileVersion);
                        UserSettings.Add("SoftwareVersion", clientData.CurClientParams.Versions.SoftwareVersion);
                    }

                    if (clientData.DbInfoMgr != null)
                    {
                        if (clientData.DbInfoMgr.WorkingDb != null)
                        {
                            UserSettings.Add("DbType", clientData.DbInfoMgr.WorkingDb.DatabaseType.ToString());
                        }

                        // The requested type is left out when its integer value is -1.
                        if ((int)clientData.DbInfoMgr.RequestedDbType != -1)
                        {
                            UserSettings.Add("RequestedDbType", clientData.DbInfoMgr.RequestedDbType.ToString());
                        }
                    }

                    _log.DebugFormat("Requested User Settings: {0}",
                        string.Join(" , ",
                            UserSettings.Select(pair => pair.Key + " = " + pair.Value)));
                }
            }
            catch (Exception ex)
            {
                errMsg = string.Format("An error has occured. Exception = {0}.", ex);
                _log.Info(errMsg);
            }

            return UserSettings;
        }

        /// <summary>
        /// Accepts the mode only when DdsServiceImpl.ValidateUserMode approves it. The result is
        /// then the result of saving, so a failed save returns false, but the in-memory UserModeStr
        /// has already changed.
        /// </summary>
        public bool ChangeUserMode(string userMode)
        {
            _log.InfoFormat("Change user mode was requested. <ReqUserMode = {0}>", userMode);

            bool retVal = DdsServiceImpl.ValidateUserMode(userMode);
            if (retVal)
            {
                ServiceData.UserModeStr = userMode;
                retVal = ServiceData.SaveToFile();
            }

            _log.InfoFormat("Change user mode was finished. <Success = {0}>", retVal);

            return retVal;
        }

        /// <summary>
        /// Zeroes the service-wide self-update build and consume counters, then runs a downloading
        /// check. The check needs a client ID, so the first entry of ClientDataDictionary is used.
        /// With an empty dictionary FirstOrDefault yields a null Value, the ID access throws, and
        /// the catch logs it.
        /// </summary>
        public void StartUpdaterSelfUpdate()
        {
            _log.Info("Start updater self update pressed.");
            try
            {
                _log.Debug("Resetting self update build fail counter.");
                ServiceData.SelfUpdateBuildFailCounter = 0;
                ServiceData.SelfUpdateConsumeFailCounter = 0;

                // CheckForUpdatesToDownload has to get a ClientData param
                ClientData firstClientData = ServiceData.ClientDataDictionary.FirstOrDefault().Value;
                CheckForUpdateToDownload(firstClientData.ID, true);
            }
            catch (Exception e)
            {
                _log.Error("Failed to start updater self update.", e);
            }
        }

        /// <summary>
        /// Handles a check requested by a client. It first clears the client's StatusMessage and
        /// saves. An unknown GUID is only logged, and the later check then returns false. A
        /// successful UpdateFromLocalFolder ends the call without asking DDS.
        /// </summary>
        public void CheckForUpdates(Guid id, bool displayUserMsg, bool includeCrs = false)
        {
            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData != null)
            {
                _log.Debug("Clearing StatusMessage... (Check for update from the UI)");
                clientData.StatusMessage = null;
                // No need to notify since gui is checking anyway
                ServiceData.SaveToFile();
            }
            else
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
            }

            if (UpdateFromLocalFolder(id))
            {
                return;
            }

            // If this is a check that is triggered by the the user, we'll give
            // DDS max attempts and tell user.
            // scenario 1 - client run for the first time in manual and asks for updates.
            // scenario 2 - client in manual asks for updates all the time.
            _attemptToConnectDdsCtr = displayUserMsg ? MaxAttempts() : 0;
            // In schedule mode we want to notify only about available updates.

            CheckForUpdateToDownload(id: id, downloadNow: ServiceData.ScheduelInfo.Mode == ScheduleMode.Manual, includeCrs: includeCrs);
        }

        /// <summary>
        /// Retries a download the user asked for: DDS gets the most connection attempts, and the
        /// fail counters are zeroed so an earlier limit does not block it.
        /// </summary>
        public void StartDownload(Guid id)
        {
            // this means that we are manually trying to download a missing update.
            _attemptToConnectDdsCtr = MaxAttempts();

            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData != null)
            {
                ResetClientFailCounters(clientData);
            }

            CheckForUpdateToDownload(id: id, downloadNow: true);
        }

        public void CancelDownload(Guid id)
        {
            DoCancelDownload(id);
        }

        /// <summary>
        /// Cancels a running build only when the client is in CurrentlyBuilt status and has a
        /// CancelTokenSource. The GUI is told that cancelling has begun before Cancel is called.
        /// Cancel only signals the token, and this method does not change CurUpdateStatus itself.
        /// </summary>
        public void CancelBuild(Guid id)
        {
            _log.InfoFormat("Canceling build for <GUID = {0}>", id);

            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for <GUID = {0}>", id);
                return;
            }

            if (clientData.CurUpdateStatus != UpdateStatus.CurrentlyBuilt || clientData.CancelTokenSource == null)
            {
                _log.WarnFormat(
                    "The client is not building an update or no cancellation token source was found. Skipping cancel build. <GUID = {0}>.",
                    id);
                return;
            }

            try
            {
                NotifyStatusToGui(clientData, ServiceStatus.BuildCancelStarted, BUILD_CANCEL_IN_PROGRESS_MSG);

                clientData.CancelTokenSource.Cancel();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat(
                    "Exception while trying to cancel build for client. <Guid = {0}> <Message = {1}>",
                    id, ex.Message);
            }
        }

        /// <summary>
        /// Starts a library reset if TryEnterResetLibraryState allows it and returns true as soon
        /// as the work is queued. The background task zeroes the fail counters, deletes available
        /// and prepared data and all private content files, saves, then runs a downloading check
        /// with the most DDS attempts. It calls InternalCheckForUpdatesToDownload directly, which
        /// skips the gate in CheckForUpdateToDownload.
        /// </summary>
        public bool ResetLibrary(Guid id)
        {
            _log.InfoFormat("Resetting library for <GUID = {0}>", id);

            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for <GUID = {0}>", id);
                return false;
            }

            bool entered = TryEnterResetLibraryState(clientData);
            if (!entered)
            {
                _log.WarnFormat("Failed to enter reset library mode (probably CheckForUpdate, Download or Consume already in process). <Guid = {0}>", clientData.ID);
                return false;
            }

            Task.Factory.StartNew(() =>
            {
                ResetClientFailCounters(clientData);

                _log.Debug("Starting to clean prepared data (if exists).");

                string pathFolder = GetTargetPathFolder(clientData.ID);
                DeleteAndClearAllClientAvailAndPrepData(clientData, pathFolder);

                PrivateContentHelper.DeleteAllPrivateContentFiles();

                ServiceData.SaveToFile();

                _log.InfoFormat(
                    "Cleared and set all params for reset. Attempting to download new library... <GUID = {0}>",
                    clientData.ID);

                _attemptToConnectDdsCtr = MaxAttempts();
                InternalCheckForUpdatesToDownload(clientData, downloadNow: true, includeCrs: false);

                // The flag is set back to true after the check, and again in the fault
                // continuation below, so the next check is not blocked after the reset.
                _canCheckUpdates = true;
            }).ContinueWith((result) =>
            {
                _log.ErrorFormat(
                    "Exception while reseting library from task. <Exception = {0}>",
                    result.Exception);
                _canCheckUpdates = true;
            }, TaskContinuationOptions.OnlyOnFaulted);

            return entered;
        }

        /// <summary>
        /// These are the counters that InternalCheckForUpdatesToDownload compares against
        /// _maxFailRetriesCount before it starts a download.
        /// </summary>
        private void ResetClientFailCounters(ClientData clientData)
        {
            _log.Debug("Resetting consume and build fail counters.");
            clientData.BuildFailCounter = 0;
            clientData.ConsumeFailCounter = 0;
        }

        /// <summary>
        /// The gate in front of InternalCheckForUpdatesToDownload. It returns false without
        /// checking when the service is disposing, the GUID is unknown, the client is downloading
        /// or not in NotInUse status, or another operation holds _canCheckUpdates. Callers cannot
        /// tell these cases apart from "no update". Example: downloadNow false with updates
        /// available returns true, and nothing is downloaded.
        /// </summary>
        public bool CheckForUpdateToDownload(Guid id,
                                             bool downloadNow,
                                             bool includeCrs = false,
                                             bool showOutdateLibraryMessage = false)
        {
            if (_isDisposed || _isDisposing)
            {
                return false;
            }

            ClientData clientData = ServiceData.GetClientData(id);
            if (clientData == null)
            {
                _log.ErrorFormat("Could not find data for GUID = {0}", id);
                return false;
            }

            if (clientData.CurDownloadState == DownloadState.Downloading ||
                clientData.CurUpdateStatus != UpdateStatus.NotInUse)
            {
                return false;
            }

            bool crEnterOk = false;
            // Claiming the flag inside the lock lets only one of two callers arriving together go
            // ahead; the other returns false.
            lock (_syncObj)
            {
                if (_canCheckUpdates)
                {
                    _canCheckUpdates = false;
                    crEnterOk = true;
                }
            }
            if (crEnterOk)
            {
                bool crHasUpdates = InternalCheckForUpdatesToDownload(clientData,
                    downloadNow,
                    includeCrs,
                    showOutdateLibraryMessage);
                // The flag is released after the internal check returns, whatever its result, and
                // without the lock.
                _canCheckUpdates = true;

                return crHasUpdates;
            }
            return false;
        }

        /// <summary>
        /// Runs one full update check for a client. Failed DDS responses mark versions as not
        /// available; updater packages go to self-update first. Otherwise it stores the available
        /// versions and plugin CR names, saves, notifies the GUI, and decides whether anything
        /// counts as an update. It returns true when updates exist and either no download was asked
        /// for or DoStartDownload succeeded. Exceptions are caught inside, so callers get false.
        /// </summary>
        private bool InternalCheckForUpdatesToDownload(ClientData clientData,
                                                       bool downloadNow,
                                                       bool includeCrs,
                                                       bool showOutdateLibraryMessage = false)
        {
            _log.InfoFormat("Starting to check for update. <download flag = {0}> <IncludeCrs = {1}>",
                downloadNow, includeCrs);

            try
            {
                ServiceData.SelfUpdateAvailable = false;

                DdsResponse ddsResponse = GetDdsResponse(clientData);

                // A connection failure flagged in _connectionFailure takes this path even when
                // HandleDdsResponse reports no failure.
                if (HandleDdsResponse(clientData, ddsResponse) || _connectionFailure)
                {
                    clientData.AvailableVerInfo = GenerateNaVersionInfo(clientData);
                    clientData.PluginsThatHaveAvailableCrs = null;

                    ServiceData.SaveToFile();

                    NotifyStatusToGui(clientData, ServiceStatus.ReloadData, "");

                    // The response can be null here, so it is checked before its error code is
                    // read.
                    if (ddsResponse != null && ddsResponse.ServerErrorCode == DdsResponse.ErrorCode.AccountNotActive)
                    {
                        return HandleClientAccountNotActive(clientData, ddsResponse.ServerMessage);
                    }

                    return false;
                }

                // Any updater package sends the whole response to self-update; the other packages
                // in it are not handled on this pass.
                if (!ddsResponse.UpdaterPackages.IsNullOrEmpty())
                {
                    return HandleSelfUpdateFiles(clientData, downloadNow, ddsResponse);
                }

                List<string> privateContentDownloadList = GetPrivateContentDownloadList(clientData, downloadNow);

                clientData.AvailableVerInfo = GetAvailableVersionInfo(ddsResponse, privateContentDownloadList);
                clientData.PluginsThatHaveAvailableCrs = ddsResponse.PluginsThatHaveAvailableCrs;

                ServiceData.SaveToFile();

                NotifyStatusToGui(clientData, ServiceStatus.ReloadData);

                LogDdsResponse(clientData, ddsResponse, privateContentDownloadList);

                // don't display in the balloon tip that crs are available or necessarily list the crs in the user message display
                if (!includeCrs && !ddsResponse.CrPackages.IsNullOrEmpty())
                {
                    // CRs are removed only after the GUI data and PluginsThatHaveAvailableCrs were
                    // taken from the full response, so they affect only the update test and the
                    // download below.
                    ddsResponse.CrPackages.Clear();
                }

                // Make sure there are actual updates excluding CRs
                if (!ddsResponse.HasUpdates(includeCrs)
                    && privateContentDownloadList.IsNullOrEmpty())
                {
                    return false;
                }

                // The outdated-library balloon is shown only for checks that do not download.
                if (showOutdateLibraryMessage && !downloadNow)
                {
                    ShowOutdatedLibraryMessage(clientData, ddsResponse);
                }

                if (downloadNow)
                {
                    // Example: with a limit of 3, a client whose BuildFailCounter is 3 gets the
                    // error message instead of a download until StartDownload, ChangeClientDbType
                    // or ResetLibrary zeroes the counters.
                    if (clientData.BuildFailCounter < _maxFailRetriesCount &&
                        clientData.ConsumeFailCounter < _maxFailRetriesCount)
                    {
                        return DoStartDownload(clientData.ID, ddsResponse, privateContentDownloadList);
                    }

                    // max attempts reached - can't download/build/consume update
                    // Make sure we report to GUI that update has failed
                    SendBaloonMessage(BALLOON_TITLE,
                        "Can't install update. Please try again later or contact Solbetia tech support.", BalloonTipIcon.Error);
                    NotifyStatusToGui(clientData, ServiceStatus.UserMessageUpdate,
                                                  "Can't install update. Please try again later or contact Solbetia tech support.");

                    return false;
                }

                // True here means updates exist and downloadNow was false.
                return true;
            }
            catch (Exception exc)
            {
                _log.ErrorFormat(
                    "Exception while trying to check for update. <Exception = {0}>",
                    exc);

                clientData.AvailableVerInfo = GenerateNaVersionInfo(clientData);
            }

            // Every branch inside the try returns, so only the exception path reaches this call.
            SendNewVerToGui();

            return false;
        }

        /// <summary>
        /// Check whether to show the "Outdated Library" message检查是否显示“过时的库”信息
        /// </summary>
        /// <param name="clientData">Client Data</param>
        /// <param name="ddsResponse">Dds Response</param>
        private void ShowOutdatedLibraryMessage(ClientData clientData, DdsResponse ddsResponse)
        {
            try
            {
                if ("Generic Library".Equals(clientData.CurClientParams.Versions.DBVersion, StringComparison.InvariantCultureIgnoreCase))
                {
                    // ignore generic libraries
                    return;
                }

                // dds response
                if (ddsResponse != null)
                {
                    // With the default of 12, a response whose GetUpdatesCount is 12 shows the
                    // balloon and one with 11 does not, unless a Full DB package is present.
                    int minNumFilesForOutdatedLibraryMessage =
                        Utils.GetValFromAppConfig("OutdatedLibrary_FilesNumToShowMessage",
                                                  defaultVal: 12,
                                                                                    category: "Updater");

                    // check if there's a DB update or more than X files to update.
                    if (ddsResponse.GetUpdatesCount() >= minNumFilesForOutdatedLibraryMessage
                        || ddsResponse.DbPackages.Any(package => package.PackageType == UpdateType.Full))
                    {
                        // The timeout is read from configuration, with 3600000 as the default, and
                        // passed to SendBaloonMessage.
                        int tooltimeout =
                            Utils.GetValFromAppConfig("OutdatedLibrary_BalloonTimeout",
                                                      defaultVal: 3600000,
                                                      category: "Updater");
                        // there are updates - show message at the end of automatic check
                        string appTypeDesc = clientData.CurClientParams.AppType.GetDescription();
                        string msg = string.Format(
                                                    "You are running an old version of {0}, please adjust the Update mode to update your current version",
                                                    appTypeDesc);
                        SendBaloonMessage(BALLOON_TITLE, msg, BalloonTipIcon.Info, tooltimeout);
                    }
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat(
                        "Exception while trying to determine if need to show outdated library message. <Exception = {0}>", exc);
            }
        }

        /// <summary>
        /// Handles a DDS answer that the account is not active; its result becomes the check's
        /// result. The DB type is taken from NextDb when one is set, otherwise from WorkingDb, and
        /// Access is left alone. A client already on the generic library only gets a user message.
        /// Otherwise, unless a generic library is already prepared, the prepared data is deleted
        /// and a generic DB build starts, returning true. Exceptions, such as a null DbInfoMgr, are
        /// logged and return false.
        /// </summary>
        private bool HandleClientAccountNotActive(ClientData clientData, String serverErrorMessage)
        {
            try
            {
                var cleintDBtype = clientData.DbInfoMgr.NextDb != null
                    ? clientData.DbInfoMgr.NextDb.DatabaseType
                    : clientData.DbInfoMgr.WorkingDb.DatabaseType;

                if (cleintDBtype == DbType.Access)
                {
                    _log.Info("Users DB is Access - skipping downgrade.");
                    return false;
                }

                if ("Generic Library".Equals(clientData.CurClientParams.Versions.DBVersion, StringComparison.InvariantCultureIgnoreCase))
                {
                    _log.InfoFormat("The working DB is already generic DB - downgrade not needed.");
                    // The server's own message is shown when it sent one; otherwise a fixed text
                    // about the deactivated or expired account is used.
                    NotifyStatusToGui(clientData, ServiceStatus.UserMessageUpdate, serverErrorMessage != null ? serverErrorMessage : "Your account has been deactivated or has expired.\r\nPlease contact Solbetia Technical Support for further assistance.");
                }
                else if (clientData.ReadyVersionInfo == null ||
                         !"Generic Library".Equals(clientData.ReadyVersionInfo.DBVersion, StringComparison.InvariantCultureIgnoreCase))
                {
                    _log.Info("The working DB is not generic - starting to downgrade to generic DB.");
                    string pathFolder = GetTargetPathFolder(clientData.ID);
                    // will be called on current thread (we're already called from a Task)
                    DeletePreparedData(clientData, pathFolder);
                    StartBuildGenericDbUpdate(clientData);
                    return true;
                }
                else
                {
                    // A prepared generic library already exists, so no new build starts and false
                    // is returned.
                    _log.Info("The working DB is not generic but we already have generic DB prepared - waiting for consume.");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying handle clients not active account. <Exception = {0}>", ex);
            }

            return false;
        }

        /// <summary>
        /// True only when OsInfo exists and its UserAccount flag is set; GetCrsForPluginFromDds
        /// then sends the DDS request through the UI callback.
        /// </summary>
        private bool IsUserAccountMode()
        {
            return ServiceData.OsInfo != null && ServiceData.OsInfo.UserAccount;
        }

        #endregion Implement IUpdaterService methods

    }
}
