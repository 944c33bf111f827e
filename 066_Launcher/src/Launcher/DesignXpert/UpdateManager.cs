/*
 * Applies a staged update (software, data content, database, and plugins/CRs) onto the Solbetia
 * install folder, and can roll it back from a backup. UpdateProcess checks its preconditions,
 * creates a fresh backup folder and stops matching processes. It then sends each section through
 * MergeUpdate, which moves files from the update folder into place. Files that get replaced are
 * moved into a per-section backup folder, and brand-new files and folders are recorded in a list
 * file. Run-me executables gathered from the software section run last, and any failure triggers
 * RestoreFromLatestBackup, which deletes the listed new items and merges the backed-up sections
 * back. The backup path, the new-items file path, the progress counters and the executable list
 * are instance state shared by all of these steps, so one instance should drive one update or
 * restore at a time.
 */
namespace Launcher.DesignXpert
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using UpdaterServiceSetting;
    using UpdaterUtils;
    using System.Diagnostics;
    using Launcher.Interfaces;
    using Launcher.Utils;
    using System.Timers;

    /// <summary>
    /// Holds per-run state in fields rather than passing it along. UpdateProcess and
    /// RestoreFromLatestBackup both reassign the backup folder, the new-items path and the progress
    /// counters before the helpers read them.
    /// </summary>
    public class UpdateManager : IUpdateManager
    {
        /// <summary>
        /// Logger named after this class; most failures inside the helpers are only logged here and
        /// reported as a false return.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly LauncherConfigData _launcherConfigData;
        private readonly string _solbetiaPath;
        private readonly string _rootBackupFolderPath;
        /// <summary>
        /// Set by CanStartUpdate to the newly created backup folder, and later re-pointed by
        /// RestoreFromLatestBackup to the folder LauncherHelper reports as the latest. Every
        /// section backup path and the new-items file path are built from it.
        /// </summary>
        private string _backupFolderPath;

        /// <summary>
        /// Destination paths of run-me executables found in the software section, run by
        /// RunExecutables after every section is merged. In this class entries are only added and
        /// sorted.
        /// </summary>
        private readonly List<string> _executableFiles;
        /// <summary>
        /// Expected number of progress steps: the file count of the update folder during an update,
        /// or backup files plus new-item entries during a restore.
        /// </summary>
        private int _totalNumFiles;
        /// <summary>
        /// Steps counted so far; UpdateProgressBar adds to it as files move, and
        /// VerifyUpdatedFilesCount compares it with _totalNumFiles at the end.
        /// </summary>
        private int _curNumOfFiles;
        /// <summary>
        /// A progress event fires only when the running count is a multiple of this value or equals
        /// the total; it is 1 until InitProgressBarParams loads the configured value.
        /// </summary>
        private int _progressBarInterval = 1;

        public event EventHandler<UpdateStatusArgs> UpdateStateEvent;
        public event Action<int, int> UpdateProgressBarEvent;
        public event Action<bool> DisplayAbortBtn;

        /// <summary>
        /// Points into the current backup folder; each line is a path prefixed with FILE_PREFIX or
        /// DIR_PREFIX, naming an item that did not exist before the update and must be removed on
        /// restore.
        /// </summary>
        private string _newItemsFilePath;
        private const string NEW_ITEMS_IN_UPDATE_FILENAME = "NewItemsInUpdate.txt";
        private const string FILE_PREFIX = "File:";
        private const string DIR_PREFIX = "Dir:";
        /// <summary>
        /// Combined with a prefix and formatted with a plugin name: for plugin "Foo" the current
        /// list is "FilesInCurrentPluginVersion.Foo.txt" in the root backup folder.
        /// </summary>
        private const string PLUGIN_CONTENT_EXTENTION_TEMPLATE = ".{0}.txt";
        private const string PREVIOUS_PLUGIN_CONTENT_PREFIX = "FilesInPreviousPluginVersion";
        private const string CURRENT_PLUGIN_CONTENT_PREFIX = "FilesInCurrentPluginVersion";
        /// <summary>
        /// Created only while executables run; its elapsed handler shows the abort button after the
        /// interval.
        /// </summary>
        private Timer _displayAbortBtnTimer = null;

        public UpdateManager(LauncherConfigData launcherConfigData)
        {
            // The install and backup root paths are resolved once here and stay fixed for the
            // instance's lifetime.
            _launcherConfigData = launcherConfigData;
            _solbetiaPath = LauncherHelper.GetSolbetiaPath(_launcherConfigData.AppFullPath);
            _rootBackupFolderPath = LauncherHelper.GetBackupRootPath(_launcherConfigData.BackupFullPath);
            _executableFiles = new List<string>();
        }

        private void UpdateStatus(string state, UpdateResult res)
        {
            // Wraps the message and result for subscribers; nothing is raised if no handler is
            // attached.
            UpdateStatusArgs args = new UpdateStatusArgs
            {
                Status = state,
                Result = res
            };
            if (UpdateStateEvent != null)
            {
                UpdateStateEvent(this, args);
            }
        }

        private void UpdateProgressBar(int val = 1)
        {
            // Adds val, which can be a whole directory's file count, then reports. With interval
            // 10 and total 25, single steps report at 10, 20 and 25; a bulk step from 8 to 15
            // reports nothing because 15 is neither a multiple of 10 nor the total.
            _curNumOfFiles += val;
            if ((_curNumOfFiles % _progressBarInterval == 0 || _totalNumFiles == _curNumOfFiles) && UpdateProgressBarEvent != null)
            {
                UpdateProgressBarEvent(_curNumOfFiles, _totalNumFiles);
            }
        }

        private void ResetProgressBar()
        {
            // Unlike UpdateProgressBar, this always raises the event so the display drops back to
            // zero before a restore starts counting.
            _curNumOfFiles = 0;
            UpdateProgressBarEvent?.Invoke(_curNumOfFiles, _totalNumFiles);
        }

        private void HandleError(string errorMsg, Exception ex = null)
        {
            // Logs the message together with the optional exception, then raises it to the UI as
            // an Error result.
            _log.Error(errorMsg, ex);
            UpdateStatus(errorMsg, UpdateResult.Error);
        }

        private void HandleInfo(string infoMessage, UpdateResult res)
        {
            // Same pairing as HandleError at info level, with the caller choosing Processing or
            // Success.
            _log.Info(infoMessage);
            UpdateStatus(infoMessage, res);
        }

        /// <summary>
        /// Main update process method. This method should be called to update a dx version
        /// </summary>
        /// <param name="updateInfo"></param>
        public bool UpdateProcess(UpdateInfo updateInfo)
        {
            // Reported before validation, so subscribers see this message even when CanStartUpdate
            // rejects the request.
            HandleInfo("Preparing to update...", UpdateResult.Processing);
            // A rejected request returns at once without restore or cleanup, because no files have
            // been touched yet.
            if (!CanStartUpdate(updateInfo))
            {
                return false;
            }

            // CRs are converted to PluginsInfo and appended after the plugins, so both travel the
            // same install and cleanup path in that order.
            List<PluginsInfo> lstPluginsAndCrCombined = new List<PluginsInfo>(updateInfo.Versions.PluginsInfos);
            foreach (CrInfo crExtractedFromXml in updateInfo.Versions.CrsInfos)
            {
                lstPluginsAndCrCombined.Add(new PluginsInfo(crExtractedFromXml.PluginName, crExtractedFromXml.Description, crExtractedFromXml.Version));
            }

            bool isSuccess = true;

            try
            {
                // The update folder is counted before any merge, because merging moves files out
                // of it.
                InitProgressBarParams(updateInfo.UpdatesPath);
                // The new-items list lives inside this run's backup folder, so a restore reading
                // that folder finds the items to delete.
                _newItemsFilePath = Path.Combine(_backupFolderPath, NEW_ITEMS_IN_UPDATE_FILENAME);

                // Matching processes running from the install folder are stopped before any file
                // there is moved.
                KillDxProcesses();

                // Each section runs only if its version string is non-empty and every earlier step
                // succeeded; the first false skips all later sections.
                if (!string.IsNullOrEmpty(updateInfo.Versions.SoftwareVersion))
                {
                    HandleInfo("Updating software...", UpdateResult.Processing);
                    isSuccess = UpdateSoftware(updateInfo);
                }

                if (isSuccess && !string.IsNullOrEmpty(updateInfo.Versions.FileVersion))
                {
                    HandleInfo("Updating files content...", UpdateResult.Processing);
                    isSuccess = UpdateFiles(updateInfo);
                }

                if (isSuccess && !string.IsNullOrEmpty(updateInfo.Versions.DBVersion))
                {
                    HandleInfo("Updating database content...", UpdateResult.Processing);
                    isSuccess = UpdateDb(updateInfo);
                }

                if (isSuccess && lstPluginsAndCrCombined.Any())
                {
                    HandleInfo("Updating plugins...", UpdateResult.Processing);
                    isSuccess = UpdatePluginsAndCrs(updateInfo.UpdatesPath, lstPluginsAndCrCombined);
                }

                if (isSuccess)
                {
                    //Run executable files only at the end of the update process
                    HandleInfo("Running executables...", UpdateResult.Processing);
                    // This runs even if no section ran; RunExecutables returns true at once when
                    // nothing was collected.
                    isSuccess = RunExecutables(updateInfo.UpdatesPath);
                }

                if (isSuccess)
                {
                    //Save time of update to be displayed afterwards
                    if (!string.IsNullOrEmpty(updateInfo.Versions.DBVersion) || !string.IsNullOrEmpty(updateInfo.Versions.FileVersion))
                    {
                        // The update time is recorded only when database or file content changed,
                        // not for software-only or plugin-only updates.
                        LauncherHelper.UpdateTimeInRegsitry(_launcherConfigData);
                    }

                    HandleInfo("Update process completed successfully.", UpdateResult.Success);
                }
            }
            catch (Exception ex)
            {
                // An exception here is only logged; the status event for the failure comes from
                // the HandleError call below.
                _log.Error("Exception while trying to update - Update process failed.", ex);
                isSuccess = false;
            }
            if (!isSuccess)
            {
                // The restore's own result is not used; UpdateProcess still returns false after
                // rolling back.
                HandleError("Update process failed.");
                RestoreFromLatestBackup();
            }

            // Verification and general cleanup run on both the success and the failure path; the
            // plugin cleanup runs only after a successful update. Their errors are only logged and
            // never change the result.
            VerifyUpdatedFilesCount();
            if (isSuccess)
            {
                PostUpdateCleanPluginsAndCrs(lstPluginsAndCrCombined);
            }
            PostUpdateCleanup();

            return isSuccess;
        }

        /// <summary>
        /// Kill all DX processes
        /// </summary>
        public void KillDxProcesses()
        {
            //Get all active processes
            Process[] currActiveProcesses = Process.GetProcesses();
            // Process names compared case-insensitively; a match must also run from under the
            // Solbetia folder.
            string[] lstFoldersToKill =
            {
                "java",
                "NFXTFTPServer"
            };
            for (int i = 0; i < lstFoldersToKill.Length; i++)
            {
                string procToKill = lstFoldersToKill[i];

                // FirstOrDefault means at most one process per name is killed. If reading
                // MainModule of any process throws before a match is found, the catch logs it and
                // moves on to the next name.
                try
                {
                    //DX process should run from under the right path.
                    //There is a risk of killing processes that are not DX but has the same process name
                    //It is not presented in the current DX, thus taken into consideration.
                    Process procRes = currActiveProcesses.FirstOrDefault(proc =>
                        proc.ProcessName.Equals(procToKill, StringComparison.CurrentCultureIgnoreCase) &&
                        proc.MainModule.FileName.StartsWith(_solbetiaPath, StringComparison.CurrentCultureIgnoreCase));

                    //Check if we found the desired process
                    if (procRes != null)
                    {
                        _log.InfoFormat("Process found. Killing it. <ProcName = {0}> <ProcFullPath = {1}>", procToKill, procRes.MainModule.FileName);
                        // Kill asks the process to end and returns without waiting for it to exit.
                        procRes.Kill();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Failed to kill process. <ProcessName = {0}> <Exception = {1}>",
                        procToKill, e);
                }
            }
        }

        /// <summary>
        /// Check if all the security issues are fullfiled
        /// </summary>
        private bool CanStartUpdate(UpdateInfo updateInfo)
        {
            //Create backup dir for
            _backupFolderPath = LauncherHelper.CreateNewBackupFolder(_rootBackupFolderPath);
            // The backup folder is created before the other checks, so a request rejected later
            // still leaves an empty timestamped folder behind.
            if (string.IsNullOrEmpty(_backupFolderPath))
            {
                HandleError("Failed to create backup folder, updating failed.");
                return false;
            }

            //Check DX existence
            if (!Directory.Exists(_solbetiaPath))
            {
                HandleError("Solbetia folder could not be found, updating failed.");
                return false;
            }

            // These checks run in order and the first failure reports its own message; Versions
            // must be non-null because UpdateProcess reads its lists right after this returns.
            if (string.IsNullOrEmpty(updateInfo.UpdatesPath))
            {
                HandleError("Failed to get update path, updating failed.");
                return false;
            }

            if (updateInfo.Versions == null)
            {
                HandleError("Failed to get versions of the new update, updating failed.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Count all our files to be able to know when to update our progressBar
        /// </summary>
        private void InitProgressBarParams(string updateDir)
        {
            // Counts every file in every section subfolder, including the executable parameters
            // file that RunExecutables later accounts for by hand.
            _totalNumFiles = SumAllFilesInFolder(updateDir);
            _progressBarInterval = _launcherConfigData.ProgressBarInterval;
        }

        private int SumAllFilesInFolder(string updateDir)
        {
            int fileCounter = 0;
            try
            {
                // Returns 0 when the folder is missing or unreadable; the run still proceeds, and
                // only the final count check will show a mismatch.
                fileCounter = Directory.GetFiles(updateDir, @"*", SearchOption.AllDirectories).Count();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Could not sum how much files are updated in the update. <Exception = {0}>", e);
            }
            return fileCounter;
        }
        private bool UpdateSoftware(UpdateInfo updateInfo)
        {
            // Section folders are named after the CategoryType value, for example
            // updatesPath\Software.
            string softUpdDir = Path.Combine(updateInfo.UpdatesPath, CategoryType.Software.ToString());
            string curSoftVer = LauncherHelper.GetDxSoftwareVersion(_launcherConfigData);
            // The backup folder name carries the version being replaced, for example
            // "Software_5.1"; GetVersionFromDirName reads it back when restoring.
            string backupDir = Path.Combine(_backupFolderPath, $"{CategoryType.Software}_{curSoftVer}");
            Utils.CreateDirectory(backupDir);

            // Only the software section collects run-me executables; every other section passes
            // false.
            bool res = UpdateSection(softUpdDir, _solbetiaPath, backupDir, true);

            if (res)
            {
                //Update software version
                res = LauncherHelper.SetDxSoftwareVersion(updateInfo.Versions.SoftwareVersion, _launcherConfigData);
            }

            return res;
        }

        private bool UpdateFiles(UpdateInfo updateInfo)
        {
            string filesUpdDir = Path.Combine(updateInfo.UpdatesPath, CategoryType.DataContent.ToString());
            // The file-content version is read from the application path, whereas the software
            // version is read from the config data.
            string curFileVer = LauncherHelper.GetDxFileVersion(_launcherConfigData.AppFullPath);
            string backupDir = Path.Combine(_backupFolderPath, $"{CategoryType.DataContent}_{curFileVer}");
            // As with software, the folder name embeds the current version, for example
            // "DataContent_3.2".
            Utils.CreateDirectory(backupDir);

            bool res = UpdateSection(filesUpdDir, _solbetiaPath, backupDir, false);

            if (res)
            {
                //Update file version
                res = LauncherHelper.SetDxFileVersion(updateInfo.Versions.FileVersion, _launcherConfigData.AppFullPath);
            }

            return res;
        }

        private bool UpdateDb(UpdateInfo updateInfo)
        {
            //Get local and update db dirs
            //We don't save the version in the fileVersion txt file (db version is a number in XML)
            //So, we don't update that version

            string dbUpdDir = Path.Combine(updateInfo.UpdatesPath, CategoryType.Database.ToString());
            // The database backup has no version suffix, so RestoreDb looks it up by its exact
            // name.
            string backupDir = Path.Combine(_backupFolderPath, CategoryType.Database.ToString());

            return UpdateSection(dbUpdDir, _solbetiaPath, backupDir, false);
        }

        private bool UpdatePluginsAndCrs(string updatePath, List<PluginsInfo> lstPluginsAndCrCombined)
        {
            // Stops at the first plugin that is missing, empty or fails to merge; plugins already
            // merged stay merged until a restore undoes them.
            bool operationResult = true;

            foreach (PluginsInfo pluginData in lstPluginsAndCrCombined)
            {
                _log.InfoFormat("About to update Plugin/CR <Name:{0}> <Description:{1}> to <version:{2}>",
                    pluginData.Name, pluginData.Description, pluginData.Version);

                // Plugin files live under Plugins\<Name> in the update, but are merged into the
                // Solbetia root, so their relative paths land directly under it.
                string strSourceDir = Path.Combine(updatePath, CategoryType.Plugins.ToString(), pluginData.Name);
                if (!Directory.Exists(strSourceDir))
                {
                    _log.ErrorFormat("Plugin/CR folder is missing. folder does not exists. <PluginName = {0}> <SourceDir = {1}>", pluginData.Name, strSourceDir);
                    operationResult = false;
                    break;
                }

                string[] lstFilesInCurrentUpdate = Directory.GetFiles(strSourceDir, "*.*", SearchOption.AllDirectories);
                // An empty plugin folder counts as a failed update, not as a plugin with nothing
                // to install.
                if (lstFilesInCurrentUpdate.Length == 0)
                {
                    _log.ErrorFormat("Plugin/CR contains 0 files. extracted folder is empty. <PluginName = {0}> <SourceDir = {1}>", pluginData.Name, strSourceDir);
                    operationResult = false;
                    break;
                }

                // The content list must be written before MergeUpdate, because the merge moves the
                // files out of the source folder.
                CreatePluginContentFile(pluginData, strSourceDir, lstFilesInCurrentUpdate);

                // Each plugin gets its own backup folder under Plugins, which RestorePluginsAndCrs
                // merges back one at a time.
                string backupDir = Path.Combine(_backupFolderPath, CategoryType.Plugins.ToString(), pluginData.Name);
                // Passing false selects update mode, so replaced files are backed up and new ones
                // recorded.
                operationResult = MergeUpdate(strSourceDir, _solbetiaPath, backupDir, false);

                if (operationResult)
                {
                    _log.InfoFormat("Plugin/CR installed successfully. <Name = {0}> <Version = {1}>",
                        pluginData.Name, pluginData.Version);
                }
                else
                {
                    _log.ErrorFormat("Failed to install Plugin/CR - MergeUpdate returned false. stopping UpdatePlugins <PluginName = {0}>",
                        pluginData.Name);

                    operationResult = false;
                    break;
                }
            }

            if (operationResult)
            {
                _log.InfoFormat("All Plugins/CRs installed successfully.");
            }

            return operationResult;
        }

        private void CreatePluginContentFile(PluginsInfo pluginData, string strSourceDir, string[] lstFilesInCurrentUpdate)
        {
            //For each xml string
            for (int i = 0; i < lstFilesInCurrentUpdate.Length; i++)
            {
                // Maps each update path to its install path in lower case. With strSourceDir
                // "C:\Upd\Plugins\Foo" and install "C:\Sol", the path
                // "C:\Upd\Plugins\Foo\bin\a.dll" becomes "c:\sol\bin\a.dll".
                lstFilesInCurrentUpdate[i] = lstFilesInCurrentUpdate[i].ToLowerInvariant().Replace(strSourceDir.ToLowerInvariant(), _solbetiaPath.ToLowerInvariant());
            }
            //convert string array to one string that shows in each string one file and save in DB in besides of plugin Name ,Version
            File.WriteAllLines(GetCurrentPluginContentFileName(pluginData.Name), lstFilesInCurrentUpdate);
        }

        private string GetPreviousPluginContentFileName(string strPluginName)
        {
            // Produces FilesInPreviousPluginVersion.<name>.txt; this file is only created by the
            // rename in PostUpdateCleanPluginsAndCrs.
            string strFileName = string.Format(PREVIOUS_PLUGIN_CONTENT_PREFIX + PLUGIN_CONTENT_EXTENTION_TEMPLATE, strPluginName);
            strFileName = Path.Combine(_rootBackupFolderPath, strFileName);

            return strFileName;
        }

        private string GetCurrentPluginContentFileName(string strPluginName)
        {
            // Produces FilesInCurrentPluginVersion.<name>.txt, written by CreatePluginContentFile
            // for this run.
            string strFileName = string.Format(CURRENT_PLUGIN_CONTENT_PREFIX + PLUGIN_CONTENT_EXTENTION_TEMPLATE, strPluginName);
            strFileName = Path.Combine(_rootBackupFolderPath, strFileName);

            return strFileName;
        }

        #region Update helper functions

        /// <summary>
        /// Main function for updating one section in DX (Software, FILES, DB, plugins)
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="destDir"></param>
        /// <param name="backupDir"></param>
        /// <param name="collectExeFiles"></param>
        /// <returns></returns>
        private bool UpdateSection(string sourceDir, string destDir, string backupDir, bool collectExeFiles)
        {
            //Gather all run-me exes in the section
            if (collectExeFiles)
            {
                // Executables are located before the merge while they still sit in the update
                // folder, and are stored under the destination paths they will have afterwards.
                var newExes = CollectExeFilesFromFolder(sourceDir, destDir);
                _executableFiles.AddRange(newExes);
            }

            // Sections always merge in update mode; only the Restore methods call MergeUpdate with
            // restoreMode true.
            return MergeUpdate(sourceDir, destDir, backupDir, false);
        }

        /// <summary>
        /// Collect exe files from current folder
        /// </summary>
        private List<string> CollectExeFilesFromFolder(string sourceDir, string destDir)
        {
            var result = new List<string>();

            if (Directory.Exists(sourceDir))
            {
                try
                {
                    // Matches names containing "@RunMe_" followed later by another "@", searched
                    // through all subfolders.
                    var lstExecutables = Directory.GetFiles(sourceDir, "*@RunMe_*@*", SearchOption.AllDirectories);
                    // Maps each path into the install folder by a case-sensitive substring replace
                    // of the source folder.
                    result.AddRange(lstExecutables.Select(file => file.Replace(sourceDir, destDir)));
                }
                catch (Exception e)
                {
                    _log.WarnFormat("Failed to collect exe files from folder. <Folder = {0}> <Exception = {1}>", sourceDir, e);
                    // Any error discards partial results, so the section merges without running
                    // any of its executables.
                    result = new List<string>();
                }
            }

            return result;
        }

        /// <summary>
        /// Main function for merging update - merging files/folders from source to target (recursively)
        /// </summary>
        private bool MergeUpdate(string sectionSourceDir, string destDir, string sectionBackupDir, bool restoreMode)
        {
            // Turns any exception from the recursion into false. Files moved before the failure
            // stay moved, and undoing them is left to the restore.
            bool mergeResult = true;
            try
            {
                MergeUpdateRecursive(sectionSourceDir, destDir, sectionBackupDir, restoreMode);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Failed to merge update. <SectionSourceDir = {0}> <DestDir = {1}> <SectionBacupDir = {2}> <Exception = {3}>",
                    sectionSourceDir, destDir, sectionBackupDir, e);
                mergeResult = false;
            }

            return mergeResult;
        }

        private void MergeUpdateRecursive(string sourceDir, string destDir, string backupDir, bool restoreMode)
        {
            try
            {
                // A missing destination folder is handled by moving the whole source folder in one
                // step, with no per-file backup needed.
                if (!Directory.Exists(destDir))
                {
                    #region Merge new directory

                    if (!restoreMode)
                    {
                        //Add to list that folder is new
                        _log.DebugFormat("A new folder is added - Adding to list. <Dir = {0}>", destDir);
                        // Only the top new folder is recorded; on restore it is passed to
                        // Utils.DeleteDirectory, which is expected to remove its contents too.
                        // Restore mode records nothing.
                        Utils.AppendLineToFile(_newItemsFilePath, $"{DIR_PREFIX}{destDir}");
                    }

                    _log.DebugFormat("Moving directory to destination. <SourceDir = {0}> <DestDir = {1}>", sourceDir, destDir);
                    if (!Utils.MoveDirectoryWithRetries(sourceDir, destDir))
                    {
                        throw new Exception("Marge failed: Failed to move directory.");
                    }

                    //Update progress more efficiently
                    int countFilesUnderDir = Directory.GetFiles(destDir, "*", SearchOption.AllDirectories).Count();
                    UpdateProgressBar(countFilesUnderDir);

                    #endregion
                }
                else
                {
                    //destDir already exists, check what exists under the directory

                    var dir = new DirectoryInfo(sourceDir);

                    #region Merge files under directory

                    //Files directly under this dir - move files
                    FileInfo[] files = dir.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        //Move files to merged location
                        string destFile = Path.Combine(destDir, Path.GetFileName(file.Name));

                        //Start backup process if needed
                        if (!restoreMode)
                        {
                            //Backup bad version files
                            BackupFile(destDir, backupDir, destFile);
                        }
                        else
                        {
                            //In case of restore, delete current file before restoring old version
                            Utils.DeleteFile(destFile);
                        }

                        //Update location of the needed file to latest version
                        _log.DebugFormat("Moving file to destination. <SourceFile = {0}> <DestFile = {1}>", file.FullName, destFile);
                        File.Move(file.FullName, destFile);
                        // One progress step per file moved, matching how the update folder was
                        // counted.
                        UpdateProgressBar();
                    }

                    #endregion

                    #region Merge sub-dirs under directory

                    //If there is a subdir and it is in destination dir, merge
                    DirectoryInfo[] subDirs = dir.GetDirectories();
                    foreach (DirectoryInfo subDir in subDirs)
                    {
                        //If we have sub directory of files - move recursively
                        string destSubDir = Path.Combine(destDir, subDir.Name);
                        // The backup path mirrors the subfolder's name one level down; in restore
                        // mode it stays null because nothing is backed up.
                        string curBackupDir = restoreMode ? null : Path.Combine(backupDir, subDir.Name);
                        _log.DebugFormat("Moving folder to destination. <SourceDir = {0}> <DestDir = {1}> <BackupDir = {2}> <RestoreMode = {3}>",
                            subDir.FullName, destSubDir, curBackupDir, restoreMode);
                        // Recursion repeats the same rule one level down: move the whole folder if
                        // it is new, otherwise merge file by file.
                        MergeUpdateRecursive(subDir.FullName, destSubDir, curBackupDir, restoreMode);
                    }

                    #endregion
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to move folder. <SourceDir = {0}> <DestDir = {1}> <Exception = {2}>",
                    sourceDir, destDir, e);
                // Rethrown so MergeUpdate returns false; each level of recursion logs the failure
                // on the way up.
                throw;
            }
        }

        /// <summary>
        /// Backup single file, create same hierarchy in backup dir and save original in this location,
        /// also updating to list of new files that were added in the business
        /// </summary>
        private void BackupFile(string sourceDir, string backupDir, string fileToBackup)
        {
            try
            {
                //If current file exists, backup before moving the new file
                if (File.Exists(fileToBackup))
                {
                    // The backup folder is created only when there is something to back up, so
                    // sections that only add files leave no empty folders.
                    Directory.CreateDirectory(backupDir);

                    //Copy current file backup folder - Create same hierarchy in backup folder as the original file has
                    var oldFile = fileToBackup.Replace(sourceDir, backupDir);

                    _log.DebugFormat("Moving file to backup. <SourceFile = {0}> <FileInBackup = {1}>",
                        fileToBackup, oldFile);
                    File.Move(fileToBackup, oldFile);
                }
                else
                {
                    //The file is new - it doesn't appear in the backup and no need to save it.
                    //When we try to restore later, we won't find it and can't restore it.
                    //Add file to txt to be saved, and delete if required while restoring.
                    _log.DebugFormat("A new file is added. Adding to list. <SourceFile = {0}>", fileToBackup);
                    // A file with no previous version gets nothing to restore, so it is recorded
                    // instead and RemoveNewItemsAccordingToList deletes it on rollback.
                    Utils.AppendLineToFile(_newItemsFilePath, $"{FILE_PREFIX}{fileToBackup}");
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Unable to backup a single file. <sourceDir = {0}> <backupDir = {1}> <fileToBackup = {2}> <ex = {3}>",
                    sourceDir, backupDir, fileToBackup, e);
                // Rethrown so the recursion stops and the section fails.
                throw e;
            }
        }

        #endregion

        #region Post Update Actions

        /// <summary>
        /// After update process - delete all old backup folders and save only the last X relevant folders
        /// </summary>
        private void PostUpdateCleanup()
        {
            try
            {
                //BackupFullPath where all versions created to backup the DX version we update from.
                _log.InfoFormat("Start PostUpdateCleanup. <BackupsPath = {0}>",
                    _rootBackupFolderPath);

                //Get all backup folders containing the current update
                var storedBackupsDir = new DirectoryInfo(_rootBackupFolderPath);
                // Only subfolders whose names have exactly this underscore-separated shape are
                // candidates; the plugin content files and other folders are never removed here.
                DirectoryInfo[] allBackupFolders = storedBackupsDir.GetDirectories("????_??_??_??_??_??");
                // Sorted by name in ascending order, so the first entries are deleted and the last
                // BackupsToSave names survive.
                var orderedFolders = allBackupFolders.OrderBy(d => d.Name);
                IServiceManager service = DXLauncher.GetServiceInstance();
                // With 7 folders and BackupsToSave 5, the loop runs for i = 0 and 1 and deletes
                // the two lowest names; if BackupsToSave is at least the count, nothing is
                // deleted.
                for (int i = 0; i < allBackupFolders.Length - _launcherConfigData.BackupsToSave; i++)
                {
                    string folderToDelete = orderedFolders.ElementAt(i).FullName;
                    _log.InfoFormat("Delete folder...  <FolderName = {0}>", folderToDelete);
                    // Deletion goes through the service when one is available, and falls back to
                    // local deletion otherwise.
                    if (service == null)
                    {
                        Utils.DeleteDirectory(folderToDelete);
                    }
                    else
                    {
                        service.DeleteDirectory(folderToDelete);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Cleanup update process failed. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// After update process - clean current plugin content file and rename it to previous plugin content file
        /// </summary>
        private void PostUpdateCleanPluginsAndCrs(List<PluginsInfo> lstPluginsData)
        {
            // One try wraps the whole loop, so an exception for one plugin skips cleanup for all
            // the plugins after it.
            try
            {
                //For each plugin/CR
                foreach (PluginsInfo pluginData in lstPluginsData)
                {
                    #region delete files that removed in current DX version but still exists in previous DX version

                    string currentPluginContentFileName = GetCurrentPluginContentFileName(pluginData.Name);
                    // Both lists are compared case-insensitively. For example, if previous is
                    // {a.dll, b.dll} and current is {a.dll}, then b.dll is deleted from the
                    // install folder.
                    List<string> lstCurrentPluginFiles = Utils.GetAllLinesInFile(currentPluginContentFileName, true);
                    List<string> lstPreviousPluginFiles = Utils.GetAllLinesInFile(GetPreviousPluginContentFileName(pluginData.Name), true);
                    List<string> lstFilesNoLongerPartOfPlugin = new List<string>();

                    foreach (string strFileInPreviousPluginVersion in lstPreviousPluginFiles)
                    {
                        if (!lstCurrentPluginFiles.Contains(strFileInPreviousPluginVersion, StringComparer.InvariantCultureIgnoreCase))
                        {
                            lstFilesNoLongerPartOfPlugin.Add(strFileInPreviousPluginVersion);
                        }
                    }

                    if (!Utils.DeleteFilesList(lstFilesNoLongerPartOfPlugin))
                    {
                        _log.ErrorFormat("Unable to delete files no longer part of the plugin/CR <PluginName = {0}> <ListOfFiles = {1}>",
                            pluginData.Name, string.Join("\n\t", lstFilesNoLongerPartOfPlugin));
                    }

                    #endregion

                    #region rename plugin content file - current to previous

                    // The current list is renamed to "previous" so the next update can compare
                    // against it. This runs only after a successful update.
                    string previousPluginContentFileName = currentPluginContentFileName.Replace(CURRENT_PLUGIN_CONTENT_PREFIX, PREVIOUS_PLUGIN_CONTENT_PREFIX);
                    // Overwrites any older previous-version list, so the next update compares
                    // against this run's contents.
                    if (!Utils.MoveFile(currentPluginContentFileName, previousPluginContentFileName, true))
                    {
                        _log.ErrorFormat("Unable to rename CurrentPluginContent to PreviousPluginContent. <CurrentPluginFile = {0}> <PreviousPluginFile = {1}>",
                            currentPluginContentFileName, previousPluginContentFileName);
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Plugins/CRs cleanup update process failed. <Exception = {0}>", ex);
            }
        }

        private void InitAbortBtnTimer()
        {
            _displayAbortBtnTimer = new Timer();
            // 5 × 60 × 1000 gives 300000 ms, which is five minutes before the abort button is
            // shown.
            _displayAbortBtnTimer.Interval = 5 * 60 * 1000;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so DisplayAbortBtn
            // handlers run off the UI thread. The timer stops and disposes itself, so it fires at
            // most once.
            _displayAbortBtnTimer.Elapsed += (sender, args) =>
            {
                _displayAbortBtnTimer.Stop();
                _displayAbortBtnTimer.Dispose();
                if (DisplayAbortBtn != null)
                {
                    DisplayAbortBtn(true);
                }
            };
            _displayAbortBtnTimer.Start();
        }

        #endregion

        #region Run executable

        private bool RunExecutables(string updatePath)
        {
            // With nothing collected, no timer starts and the abort button events are never
            // raised.
            if (_executableFiles.Count == 0)
            {
                return true;
            }
            InitAbortBtnTimer();

            Dictionary<string, string> dictExesParams = null;
            string exesParamsFilePath = Path.Combine(updatePath, @"@ExeParamsMainFile@.txt");
            if (File.Exists(exesParamsFilePath))
            {
                // Maps executable file names to their argument strings; once loaded, the file is
                // no longer needed.
                dictExesParams = UpdaterUtils.ExecutablesHelper.LoadExesParamsToDict(exesParamsFilePath);

                //Delete params file - execution params are registered in our dictionary (not in file) and will be used,
                //no one should look on this file, and for the users to see as least files as possible,
                //we assume that deletion of now unnecessary file won't fail.
                Utils.DeleteFile(exesParamsFilePath);

                // The parameters file was part of the update folder count, so its deletion is
                // counted as one step to keep the final totals equal.
                UpdateProgressBar(); //This countered in file count
            }

            try
            {
                // Run order comes from ExecutablesHelper.CompareExeVersions, not from discovery
                // order.
                _executableFiles.Sort((s1, s2) => ExecutablesHelper.CompareExeVersions(s1, s2));
                bool bRemainingParamsFile = (dictExesParams != null && dictExesParams.Any());

                foreach (string file in _executableFiles)
                {
                    bool res = false;
                    string strParams = null;
                    if (bRemainingParamsFile)
                    {
                        // Lookup is by file name only, for example "x@RunMe_1@.exe"; a missing
                        // entry leaves the arguments null.
                        dictExesParams.TryGetValue(Path.GetFileName(file), out strParams);
                    }

                    _log.InfoFormat("Executing file. <File = {0}> <Args = {1}>", file, strParams);
                    // The file name decides the runner: service-pattern files go through the
                    // service, and launcher-pattern files are started locally. Any other name
                    // leaves res false and fails the run.
                    if (ExecutablesHelper.IsServiceExeFile(file))
                    {
                        IServiceManager service = DXLauncher.GetServiceInstance();
                        res = service.ExecuteAsync(file, strParams);
                        if (res)
                        {
                            // The service run succeeds only if it both starts and WaitForExe
                            // returns true.
                            res = service.WaitForExe(file, 5000);
                        }
                    }
                    else if (ExecutablesHelper.IsLauncherExeFile(file))
                    {
                        res = Utils.ExecuteFile(file, strParams);
                    }
                    else
                    {
                        _log.Error("Got exe with unknown pattern. Execution failed.");
                    }

                    //Delete the exe in any case
                    Utils.DeleteFile(file);

                    if (!res)
                    {
                        _log.ErrorFormat("Failed to execute the file.  <FileName = {0}>", file);
                        // The first failing executable ends the run, and the later ones are
                        // neither run nor deleted.
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }
            finally
            {
                //Update in any case - necessary if restore is needed
                if (_displayAbortBtnTimer != null)
                {
                    _displayAbortBtnTimer.Stop();
                    _displayAbortBtnTimer.Dispose();
                    _displayAbortBtnTimer = null;
                }
                DisplayAbortBtn?.Invoke(false);
            }

            return true;
        }
        #endregion

        private void VerifyUpdatedFilesCount()
        {
            // Only logs a mismatch. On the failure path the counters have been reset by the
            // restore, so this compares restore totals, not update totals.
            if (_totalNumFiles != _curNumOfFiles)
            {
                string errorMessage = string.Format("Mismatch found: <Total = {0}> <Counted = {1}>", _totalNumFiles,
                    _curNumOfFiles);
                _log.Error(errorMessage);
            }
        }

        #region Restore

        public bool RestoreFromLatestBackup()
        {
            // Public so it can be called on its own; inside an update it runs after a failed step.
            HandleInfo("Start restore process.", UpdateResult.Processing);

            // The folder to restore from is chosen by LauncherHelper, not taken from the folder
            // this instance just created.
            _backupFolderPath = LauncherHelper.GetLatestBackupFolder(_rootBackupFolderPath);
            if (string.IsNullOrEmpty(_backupFolderPath))
            {
                _log.Error("Failed to get backup folder.");
                return false;
            }

            bool result = true;
            try
            {
                ResetProgressBar();

                _newItemsFilePath = Path.Combine(_backupFolderPath, NEW_ITEMS_IN_UPDATE_FILENAME);
                List<string> newItemsList = Utils.GetAllLinesInFile(_newItemsFilePath, true);
                // The list file sits inside the backup folder and is counted as one of its files.
                // For example, 10 backup files including the list plus 3 entries give a total of
                // 13: 3 deletions, 1 step for the list file, then 9 restored files.
                _totalNumFiles = SumAllFilesInFolder(_backupFolderPath) +
                                 newItemsList.Count(); //Count files + directories that are new

                // New items are deleted before any section is restored, so backed-up files are
                // moved back into a tree without those items.
                RemoveNewItemsAccordingToList(newItemsList);
                Utils.DeleteFile(_newItemsFilePath);

                //Update progress bar after file deletion
                UpdateProgressBar();

                // The &= operator does not short-circuit, so every section is attempted even after
                // an earlier one fails, and any failure makes the result false.
                result = RestoreSoftware();
                result &= RestoreFiles();
                result &= RestoreDb();
                result &= RestorePluginsAndCrs();

                //Backup folder should be empty now, after all backup restored
                var nonDeletedFiles = Directory.GetFiles(_backupFolderPath, "*.*", SearchOption.AllDirectories);
                if (nonDeletedFiles.Any())
                {
                    _log.WarnFormat("Backup folder is not empty after restore process complete. " +
                                    "Remained files: \n{0}", string.Join("\n\t", nonDeletedFiles));
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to restore update. <Exception = {0}>", ex);
                result = false;
            }

            //Delete the backup folder once restore completed successfully
            if (result)
            {
                // On failure the backup folder is kept, so its files can still be restored later.
                Utils.DeleteDirectory(_backupFolderPath);
            }

            if (!result)
            {
                HandleError("Restore process failed.");
            }
            else
            {
                HandleInfo("Restore process completed successfully.", UpdateResult.Success);
            }

            return result;
        }

        private bool RestoreSoftware()
        {
            bool res = true;

            try
            {
                var backupDir = new DirectoryInfo(_backupFolderPath);
                // Matches the first top-level folder whose name starts with "Software", whatever
                // version suffix it carries.
                var sectionDir = backupDir.GetDirectories($"{CategoryType.Software}*", SearchOption.TopDirectoryOnly)
                    .FirstOrDefault();
                if (sectionDir != null)
                {
                    // Restore mode with a null backup folder: existing files are deleted and
                    // overwritten, and nothing is recorded as new.
                    res = MergeUpdate(sectionDir.FullName, _solbetiaPath, null, true);
                    string software_version = GetVersionFromDirName(sectionDir.Name);
                    if (!string.IsNullOrEmpty(software_version))
                    {
                        // The version is restored only if the folder name yields one; a failed
                        // merge still leaves res false even if this succeeds.
                        res &= LauncherHelper.SetDxSoftwareVersion(software_version, _launcherConfigData);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to restore software. <Exception = {0}>", ex);
                res = false;
            }

            return res;
        }

        private bool RestoreFiles()
        {
            bool res = true;

            try
            {
                var backupDir = new DirectoryInfo(_backupFolderPath);
                // Same lookup as RestoreSoftware, but for folders whose names start with
                // "DataContent".
                var sectionDir = backupDir.GetDirectories($"{CategoryType.DataContent}*", SearchOption.TopDirectoryOnly)
                    .FirstOrDefault();
                if (sectionDir != null)
                {
                    res = MergeUpdate(sectionDir.FullName, _solbetiaPath, null, true);
                    string file_version = GetVersionFromDirName(sectionDir.Name);
                    if (!string.IsNullOrEmpty(file_version))
                    {
                        res &= LauncherHelper.SetDxFileVersion(file_version, _launcherConfigData.AppFullPath);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to restore files. <Exception = {0}>", ex);
                res = false;
            }

            return res;
        }

        private bool RestoreDb()
        {
            bool res = true;

            try
            {
                // The database backup uses the bare section name, matching how UpdateDb created
                // it.
                var sectionDir = Path.Combine(_backupFolderPath, CategoryType.Database.ToString());
                if (Directory.Exists(sectionDir))
                {
                    res = MergeUpdate(sectionDir, _solbetiaPath, null, true);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to restore db. <Exception = {0}>", ex);
                res = false;
            }

            return res;
        }

        private bool RestorePluginsAndCrs()
        {
            bool res = true;

            try
            {
                var sectionDir = Path.Combine(_backupFolderPath, CategoryType.Plugins.ToString());
                if (Directory.Exists(sectionDir))
                {
                    // Each plugin's backup folder is merged into the install root, mirroring how
                    // UpdatePluginsAndCrs installed it.
                    string[] pluginsDir = Directory.GetDirectories(sectionDir, "*", SearchOption.TopDirectoryOnly);
                    foreach (string curPluginDir in pluginsDir)
                    {
                        res = MergeUpdate(curPluginDir, _solbetiaPath, null, true);
                        if (!res)
                        {
                            //Restore failed - failure handling started at the upper caller (Restore)
                            _log.ErrorFormat("Failed to restore failed plugin/CR. <BackupFolderName = {0}>", curPluginDir);
                            // Stops at the first plugin that fails to restore, leaving later
                            // plugin backups in place.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to restore plugin/CR. <Exception = {0}>", ex);
                res = false;
            }

            return res;
        }

        private void RemoveNewItemsAccordingToList(List<string> newItemsList)
        {
            // Files are removed before directories, and each removal counts as one progress step,
            // matching one step per entry in _totalNumFiles.
            if (!Utils.IsNullOrEmpty(newItemsList))
            {
                //Since file deletion updates progress bar, we have to take into account number of deleted files (lambda)

                //Delete files
                foreach (string newFile in newItemsList.Where(item => item.StartsWith(FILE_PREFIX, StringComparison.CurrentCultureIgnoreCase)))
                {
                    // The prefix is stripped to recover the path as BackupFile recorded it.
                    Utils.DeleteFile(newFile.Replace(FILE_PREFIX, string.Empty));
                    UpdateProgressBar();
                }

                //Delete directories
                foreach (string newDir in newItemsList.Where(item => item.StartsWith(DIR_PREFIX, StringComparison.CurrentCultureIgnoreCase)))
                {
                    // Deleting a recorded folder also removes files that the update moved into it
                    // as part of that folder.
                    Utils.DeleteDirectory(newDir.Replace(DIR_PREFIX, string.Empty));
                    UpdateProgressBar();
                }
            }
        }

        private string GetVersionFromDirName(string dirName)
        {
            string version = null;

            try
            {
                // Splits on underscores: "Software_5.1" gives "5.1", while "Software" or
                // "Software_5_1" yields no version, so the restore leaves the stored version
                // unchanged.
                string[] folderNameAndVersion = dirName.Split('_');
                if (folderNameAndVersion.Count() == 2)
                {
                    version = folderNameAndVersion[1];
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to get version from directory name. <DirName = {0}> <Exception = {1}>", dirName, ex.Message);
            }

            _log.DebugFormat("Version = {0} (DirName = {1})", version, dirName);
            return version;
        }
        #endregion
    }
}
