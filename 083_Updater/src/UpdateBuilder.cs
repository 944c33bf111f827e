/*
 * Builds a prepared update on disk from downloaded packages. It fills a target folder with
 * software, data content, plugins and database output, and it can also stage a self-update of the
 * updater and a pending launcher folder. A build runs in fixed stages: disk-space check, software
 * extraction, database initialisation, delta DB scripts and file packages, plugins, CRs, private
 * content, and database finalisation. Each stage runs only if the previous ones succeeded. The
 * stages share instance state: the open database helper, the exe-params file path and the
 * fail-status flags. The result is reported through events rather than return values, and every
 * zip goes through a temp folder that is deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using UpdaterUtils;
using Path = System.IO.Path;

namespace Updater
{
    // -------------------------------------------------------------------------
    // UpdateBuilder class. Handles the building of the update package
    // -------------------------------------------------------------------------
    public class UpdateBuilder
    {
        /// <summary>
        /// Event occurs when the update build process is ended and the build succeded
        /// </summary>
        public event Action<string, UpdaterServiceSetting.VersionInfo> BuildSuccededEvent;
        /// <summary>
        /// Event occurs when the update build process is ended and the build failed
        /// </summary>
        public event Action<BuildFailStatus, string, UpdaterServiceSetting.VersionInfo> BuildFailedEvent;

        /// <summary>
        /// Event occurs when the updater self update build process is ended and the build succeded
        /// </summary>
        public event Action<string> BuildSelfUpdateSuccededEvent;
        /// <summary>
        /// Event occurs when the updater self update build process is ended and the build failed
        /// </summary>
        public event Action<BuildFailStatus> BuildSelfUpdateFailedEvent;

        /// <summary>
        /// Event occurs to notify of a progress message in the build process
        /// </summary>
        public event Action<string> ProgressBuildMsgEvent;

        /// <summary>
        /// Static logger for the class; the static helpers below write to it too.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Folder names under the target root; UpdateFolders combines them into the Software,
        /// DataContent/bin, Database/bin and Plugins paths.
        /// </summary>
        public const string SOFTWARE_TAG = "Software";
        private const string DATABASE_TAG = "Database";
        private const string BIN_TAG = "bin";
        public const string DATA_CONTENT_TAG = "DataContent";
        public const string PLUGINS_TAG = "Plugins";
        /// <summary>
        /// Used in the folder naming. Format of end of folder name
        /// </summary>
        public const string DATE_FORMAT = "dd'_'MM'_'yyyy'_'HH'_'mm'_'ss";

        /// <summary>
        /// Reported as DBVersion by BuildGenericDbUpdate instead of a package version.
        /// </summary>
        public const string GENERIC_LIB_VERSION_STR = "Generic Library";
        /// <summary>
        /// App-config key read by ShouldPreApplyBeforePrivateContentDbUpdate; its value is a
        /// semicolon-separated list of zip file names, and the constant below is the default.
        /// </summary>
        public const string FILES_TO_PREAPPLY_CONFIGKEY = "FilesToPreApplyBeforePrivateContentDbUpdate";
        /// <summary>
        /// Defines specific files that need to be treated.
        /// </summary>
        public const string FILES_TO_PREAPPLY_DEFAULTVALUE = "SPRINT-PA-DB.ZIP;";

        // this is the folder on which the update build is executed
        private readonly string _targetRoot;

        /// <summary>
        /// Only the five-argument constructor sets this; InitDbFromPA writes it into a database
        /// extracted from a PA.
        /// </summary>
        private readonly string _runtimeId;
        // the target folder of the client (launcher) update, if needed
        private readonly string _clientTargetPendingFolder;

        // Db path in this instance is not a fully qualified path, but rather a directory containing the db
        private DbInfoManager _dbInfoManager;

        /// <summary>
        /// Database helper for the build in progress. InitDb sets it, the delta-script and
        /// private-content steps use it, and it is disposed and nulled at the end of
        /// BuildClientUpdate or in FinilizeDbUpdate.
        /// </summary>
        private IDatabase _idb;

        /// <summary>
        /// Static, so one token is shared by every instance. The static CreateDatabaseHelper passes
        /// it to each database helper it creates. The last constructor that receives a token sets
        /// it for all builders.
        /// </summary>
        private static CancellationToken _cancellationToken;
        /// <summary>
        /// Path of the exe-params text file that ProcessNonDbZipFile appends to. It must be set (by
        /// BuildClientUpdate or ApplyUpdaterSelfUpdate) before any zip is processed.
        /// </summary>
        private string _mainExeParamsFile;

        /// <summary>
        /// Flags reported by the failure events. Each build sets a base value; later steps may
        /// overwrite it (disk space) or OR in more flags (corrupt, canceled).
        /// </summary>
        private BuildFailStatus _buildFailStatus;

        /// <summary>
        /// The minimal constructor leaves the token, the pending launcher folder and the DB manager
        /// unset. The database build paths dereference _dbInfoManager, so they need the
        /// five-argument constructor.
        /// </summary>
        public UpdateBuilder(String targetPath)
        {
            _targetRoot = targetPath;
        }

        public UpdateBuilder(String targetPath, string clientTargetPendingFolder, CancellationToken cancellationToken) : this(targetPath)
        {
            _clientTargetPendingFolder = clientTargetPendingFolder;
            _cancellationToken = cancellationToken;
        }

        public UpdateBuilder(String targetPath, string runtimeId, DbInfoManager dbInfoManager, CancellationToken cancellationToken, string clientTargetPendingFolder) 
            : this(targetPath, clientTargetPendingFolder, cancellationToken)
        {
            _runtimeId = runtimeId;
            _dbInfoManager = dbInfoManager;
        }

        #region Public Methods & Events

        /// <summary>
        /// Build the installation folder for the updater self update.
        /// The new updater files will be backed to the folder specified in the constructor
        /// </summary>
        public void BuildUpdaterSelfUpdate(UpdaterServiceSetting.DdsResponse ddsResponseToBuild)
        {
            // Stages the new updater in a sibling folder named _targetRoot plus "Tmp" (plain
            // string concatenation, so "C:\Pending" becomes "C:\PendingTmp"). The staged folder is
            // moved onto _targetRoot only if every package applied.
            _log.Info("Starting to build updater self update");

            // Fail status for this path; CanStartBuild may replace it with NoEnoughDiskSpace.
            _buildFailStatus = BuildFailStatus.BuildSelfUpdateFailed;

            string prepUpdaterVer = null;
            // Any previous prepared self-update is removed first, so a failed build leaves no old
            // content at _targetRoot.
            Utils.DeleteDirectory(_targetRoot, true);
            string tmpTargetDir = _targetRoot + "Tmp";

            try
            {
                // On a disk-space failure the downloaded zips are deleted as well, so they will be
                // downloaded again next time.
                if (!CanStartBuild(ddsResponseToBuild))
                {
                    DeleteBuildPackages(ddsResponseToBuild);
                    SendBuildSelfUpdateFailedEvent();
                    return;
                }

                // A null UpdaterPackages list sorts to null; the foreach in ApplyUpdaterSelfUpdate
                // then throws, and the catch below turns that into a failed build.
                var sortedUpdateFiles = SortUpdatePackagesByVersion(ddsResponseToBuild.UpdaterPackages);
                prepUpdaterVer = ApplyUpdaterSelfUpdate(sortedUpdateFiles, tmpTargetDir);

                DeleteBuildPackages(ddsResponseToBuild);
            }
            catch (Exception e)
            {
                // Swallowed so that the failure event below still fires; prepUpdaterVer stays null
                // in that case.
                _log.ErrorFormat("Excpetion was thrown in the update process. Message: '{0}'", e.Message);
            }

            // Success needs both a non-empty version (the last package applied) and a successful
            // move of the staged folder into place.
            if (!string.IsNullOrEmpty(prepUpdaterVer) && (Utils.MoveDirectoryWithRetries(tmpTargetDir, _targetRoot)))
            {
                SendBuildSelfUpdateSuccededEvent(prepUpdaterVer);
            }
            else
            {
                SendBuildSelfUpdateFailedEvent();
            }
        }

        /// <summary>
        /// Returns true when there is no response; otherwise returns whether every downloaded file
        /// of the response was deleted.
        /// </summary>
        private static bool DeleteBuildPackages(UpdaterServiceSetting.DdsResponse ddsResponseToBuild)
        {
            return ddsResponseToBuild == null || Utils.DeleteFilesList(ddsResponseToBuild.GetAllFilesPaths());
        }

        /// <summary>
        /// Orders packages ascending by ToVersion using Utils.CompareVersions. The result is a new
        /// list, so the caller's sequence keeps its order. List.Sort is not stable, so packages
        /// with equal versions may come out in either order. Returns null for null input.
        /// </summary>
        public static List<UpdaterServiceSetting.UpdatePackage> SortUpdatePackagesByVersion(IEnumerable<UpdaterServiceSetting.UpdatePackage> downloadedPackages)
        {
            if (downloadedPackages == null)
            {
                return null;
            }

            var sortedPackages = new List<UpdaterServiceSetting.UpdatePackage>(downloadedPackages);
            sortedPackages.Sort((UpdaterServiceSetting.UpdatePackage s1, UpdaterServiceSetting.UpdatePackage s2) =>
            {
                return Utils.CompareVersions(s1.ToVersion, s2.ToVersion);
            });

            return sortedPackages;
        }

        /// <summary>
        /// Build the installation folder for "ddsResponseToBuild".
        /// The installation folder will be backed to the folder specified in the constructor
        /// </summary>
        public void BuildUpdateFolder(UpdaterServiceSetting.DdsResponse ddsResponseToBuild, IList<string> privateContentFiles, UpdaterServiceSetting.VersionInfo prepVersions)
        {
            // Builds the client update into _targetRoot and reports the outcome through
            // BuildSuccededEvent or BuildFailedEvent carrying the version info collected while
            // building.
            _log.Info("Starting to build Update");
            // A null response means only private content was downloaded, so there are no packages.
            ddsResponseToBuild = ddsResponseToBuild ?? new UpdaterServiceSetting.DdsResponse();

            // The build records versions into this object seeded from prepVersions. It is the one
            // handed to the success or failure event.
            var nextVerInfo = new UpdaterServiceSetting.VersionInfo(prepVersions);

            _buildFailStatus = BuildFailStatus.GeneralError;
            bool success = true;
            try
            {
                if (!CanStartBuild(ddsResponseToBuild))
                {
                    DeleteBuildPackages(ddsResponseToBuild);
                    SendBuildFailedEvent(nextVerInfo);
                    return;
                }

                success = BuildClientUpdate(ddsResponseToBuild, privateContentFiles, nextVerInfo);

                // Zips are deleted only when the setting reads exactly "False" (the default). Any
                // other value, including "false" in lower case, keeps them on disk.
                if (Utils.GetValFromAppConfig("SkipZipsDeletion", "False", "Updater") == "False")
                {
                    DeleteBuildPackages(ddsResponseToBuild);
                }
            }
            catch (Exception e)
            {
                // An exception anywhere in the stages is turned into a failed build, so the DB
                // cleanup and failure event below still run.
                _log.ErrorFormat("Excpetion was thrown in the update process. Message: '{0}'", e.Message);
                success = false;
            }

            if (success)
            {
                SendBuildSuccededEvent(nextVerInfo);
            }
            else
            {
                // BuildClientUpdate always nulls _idb at its end, so a helper is still here only
                // when an exception left the stages early. Its half-built database is deleted.
                if (_idb != null)
                {
                    _log.InfoFormat("Starting baseline DB cleanups...");
                    _idb.Delete();
                }

                // OR-ed onto whatever status the stages set, e.g. NoEnoughDiskSpace from a clone,
                // so the listener sees both the cause and that the prepared folder is unusable.
                _buildFailStatus |= BuildFailStatus.PreparedUpdateCorrupt;
                SendBuildFailedEvent(nextVerInfo);
            }
        }

        /// <summary>
        /// Returns false when the disk-space check fails or throws. Only the shortage case sets
        /// NoEnoughDiskSpace; an exception keeps the caller's base status.
        /// </summary>
        private bool CanStartBuild(UpdaterServiceSetting.DdsResponse ddsResponseToBuild)
        {
            var bRes = true;
            try
            {
                if (!EnoughDiskSpaceToExtract(ddsResponseToBuild))
                {
                    _buildFailStatus = BuildFailStatus.NoEnoughDiskSpace;
                    bRes = false;
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("EnoughDiskSpaceToExtract threw an exception. Build update process failed. Exception: {0}", e.Message);
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Runs the build stages in order, each guarded by the success of the ones before. Software
        /// comes first. InitDb must run before the DB scripts and private content, because both use
        /// _idb. The database is finalised last. A false return stops the remaining stages, but
        /// _idb is still disposed.
        /// </summary>
        private bool BuildClientUpdate(UpdaterServiceSetting.DdsResponse ddsResponseToBuild, IList<string> privateContentFiles, UpdaterServiceSetting.VersionInfo nextVerInfo)
        {
            bool bRes = true;

            var prepDataFolders = new UpdateFolders(_targetRoot);

            // Set before any extraction, because ProcessNonDbZipFile appends exe parameters to
            // this file for every zip it merges.
            _mainExeParamsFile = Path.Combine(_targetRoot, "@ExeParamsMainFile@.txt");
            if (!Utils.IsNullOrEmpty(ddsResponseToBuild.SoftwarePackages))
            {
                bRes = ApplySoftwareUpdates(ddsResponseToBuild.SoftwarePackages, nextVerInfo, prepDataFolders.SoftwareDir);
            }

            // A database is opened when there are DB packages, or when a private-content zip is in
            // the new format or contains a .sql, lib.nlr or lib.sqlite entry.
            if (bRes && (!Utils.IsNullOrEmpty(ddsResponseToBuild.DbPackages) || IsZipsListContainsDbFiles(privateContentFiles)))
            {
                // Prepare the database (db and sqlite)
                bRes = InitDb(ddsResponseToBuild.DbPackages, nextVerInfo);
            }

            // This stage also runs with DB packages but no file packages, since the delta DB
            // scripts are applied inside it.
            if (bRes && (!Utils.IsNullOrEmpty(ddsResponseToBuild.FilesPackages) || !Utils.IsNullOrEmpty(ddsResponseToBuild.DbPackages)))
            {
                bRes = ApplyDbAndFilesUpdates(ddsResponseToBuild.FilesPackages, ddsResponseToBuild.DbPackages, nextVerInfo, prepDataFolders.DataContentDir);
            }

            if (bRes && !Utils.IsNullOrEmpty(ddsResponseToBuild.PluginPackages))
            {
                bRes = ApplyPluginUpdates(ddsResponseToBuild.PluginPackages, nextVerInfo, prepDataFolders.PluginsDir);
            }

            if (bRes && !Utils.IsNullOrEmpty(ddsResponseToBuild.CrPackages))
            {
                // CRs are extracted under the plugins folder named by each CR's PluginName.
                bRes = ApplyCrUpdates(ddsResponseToBuild.CrPackages, nextVerInfo, prepDataFolders.PluginsDir);
            }

            if (bRes && !Utils.IsNullOrEmpty(privateContentFiles))
            {
                // The return value is not used here, so a private-content failure does not change
                // bRes.
                ApplyPrivateContentUpdates(privateContentFiles, prepDataFolders.DataContentDir, nextVerInfo);
            }

            // Cleaning and compacting - optimizing DB file
            if (bRes && _idb != null)
            {
                // Writes the validation file and compacts the database; it also disposes _idb and
                // sets it to null, which makes the check below a no-op.
                bRes = FinilizeDbUpdate(prepDataFolders);
            }

            // Runs on both success and failure so the database helper is never left open after the
            // stages.
            if (_idb != null)
            {
                _idb.Dispose();
                _idb = null;
            }

            return bRes;
        }

        /// <summary>
        /// For each plugin, the folder Plugins/&lt;Name&gt; is deleted and rebuilt. All of its zips
        /// are merged into the bin subfolder through one temp folder named
        /// Tmp_Plugins_&lt;Name&gt;_&lt;ToVersion&gt;. The plugin is recorded in nextVerInfo before
        /// extraction, so a failed plugin is still listed in the info carried by the failure event.
        /// </summary>
        private bool ApplyPluginUpdates(List<UpdaterServiceSetting.PluginUpdatePackage> pluginsPackages, UpdaterServiceSetting.VersionInfo nextVerInfo, string pluginsDir)
        {
            foreach (var pluginPackage in pluginsPackages)
            {
                // Checked between plugins only; a zip already being extracted relies on the token
                // passed into the extraction and merge calls.
                if (_cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                var dest = Path.Combine(pluginsDir, pluginPackage.Name);
                Utils.DeleteDirectory(dest, true);
                var destFinal = Path.Combine(dest, BIN_TAG);
                nextVerInfo.AddPluginInfo(pluginPackage.Name, pluginPackage.Description, pluginPackage.ToVersion);
                var tempFolder = Path.Combine(_targetRoot, string.Format("Tmp_{0}_{1}_{2}", PLUGINS_TAG, pluginPackage.Name, pluginPackage.ToVersion));
                foreach (var urlData in pluginPackage.UrlDataList)
                {
                    if (!ProcessNonDbZipFile(destFinal, tempFolder, urlData.FilePathOnDisk, pluginPackage.ToVersion))
                    {
                        _log.ErrorFormat("Failed to apply plugin. <PluginPackage = {0}>", pluginPackage);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same flow as ApplyPluginUpdates, but the destination is the plugin folder named by
        /// PluginName and the temp folder uses the CR's own Name. Because the destination folder is
        /// deleted first, a CR replaces anything already placed under that plugin folder in this
        /// build, including files from ApplyPluginUpdates.
        /// </summary>
        private bool ApplyCrUpdates(List<UpdaterServiceSetting.CrUpdatePackage> crsPackages, UpdaterServiceSetting.VersionInfo nextVerInfo, string pluginsDir)
        {
            foreach (var crPackage in crsPackages)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                var dest = Path.Combine(pluginsDir, crPackage.PluginName);
                Utils.DeleteDirectory(dest, true);
                var destFinal = Path.Combine(dest, BIN_TAG);
                nextVerInfo.AddCrInfo(crPackage.PluginName, crPackage.Name, crPackage.Description, crPackage.ToVersion);
                var tempFolder = Path.Combine(_targetRoot, string.Format("Tmp_{0}_{1}_{2}", PLUGINS_TAG, crPackage.Name, crPackage.ToVersion));
                foreach (var urlData in crPackage.UrlDataList)
                {
                    if (!ProcessNonDbZipFile(destFinal, tempFolder, urlData.FilePathOnDisk, crPackage.ToVersion))
                    {
                        _log.ErrorFormat("Failed to apply CR. <CrPackage = {0}>", crPackage);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as one zip matches. A zip in the new P1 format counts by its file
        /// name alone; other zips are opened and their entry names are matched against the pattern.
        /// </summary>
        private static bool IsZipsListContainsDbFiles(IList<string> zipFiles)
        {
            if (Utils.IsNullOrEmpty(zipFiles))
            {
                return false;
            }

            return zipFiles.Any(zipFile => IsNewPrivateContentP1Format(zipFile) || Utils.IsAnyEntryMatchInZip(zipFile, pattern: @"(.sql|lib.nlr|lib.sqlite)$"));
        }

        /// <summary>
        /// Sends the progress message, writes nxvalidation.ini into Database/bin, and compacts only
        /// if that file was written. The helper is disposed either way, so _idb is null afterwards.
        /// </summary>
        private bool FinilizeDbUpdate(UpdateFolders prepDataFolders)
        {
            string dbBuildMsg = Utils.GetValFromAppConfig("BuildMsg_FinalizeDb", "Finalizing database... ", "Updater");
            SendProgressBuildMsgEvent(dbBuildMsg);

            bool bRes = GenerateNxValidationFile(prepDataFolders.DbDir);

            if (bRes)
            {
                _idb.Compact();
            }
            _idb.Dispose();
            _idb = null;

            return bRes;
        }

        /// <summary>
        /// Returns false when no database is open or the write fails. The content comes from a
        /// configurable format with three placeholders: the helper's ODBC connection string, "1" or
        /// "0" for whether NextDb is SqlExpress2008, and NextDb's type as an integer. NextDb must
        /// therefore already be set, which each InitDb path does on success.
        /// </summary>
        private bool GenerateNxValidationFile(string location)
        {
            bool bRes = false;
            if (_idb != null)
            {
                var odbcConStr = _idb.GetOdbcConnectionString();

                string nxValidationFormat = Utils.GetValFromAppConfig("NxValidationFileFormat", "CONNECTION = ODBC;{0}\r\nIS_SQL_SERVER = {1}\r\nDBType = {2}", "Updater");

                string isSqlConnection = _dbInfoManager.NextDb.DatabaseType == DbType.SqlExpress2008 ? "1" : "0";

                var nxValidationContent = string.Format(nxValidationFormat, odbcConStr, isSqlConnection, (int)_dbInfoManager.NextDb.DatabaseType);
                bRes = Utils.WriteFile(Path.Combine(location, "nxvalidation.ini"), nxValidationContent);
            }

            return bRes;
        }

        /// <param name="sortedDbPackages">A list of DB packages. The list must be sorted in a version ascending order</param>
        private bool InitDb(List<UpdaterServiceSetting.UpdatePackage> sortedDbPackages, UpdaterServiceSetting.VersionInfo nextVerInfo)
        {
            // Chooses how to get the database for this build. It prefers a PA zip from a full
            // package, then an already prepared NextDb, and otherwise clones the working database.
            string dbBuildMsg = Utils.GetValFromAppConfig("BuildMsg_PrepDb", "Preparing database... ", "Updater");
            SendProgressBuildMsgEvent(dbBuildMsg);

            var bSuccess = false;

            string paFile = null;
            string lastVersion = null;

            // The packages must be sorted ascending; the first full (PA) package that holds a
            // "-PA-DB" zip is used and later ones are skipped.
            foreach (var dbPackage in sortedDbPackages)
            {
                // Only full packages are searched, and only URLs whose file ends in -PA-DB.Zip
                // count; a full package without such a zip is skipped.
                if (dbPackage.PackageType == UpdaterServiceSetting.UpdateType.Full)
                {
                    var url = dbPackage.UrlDataList.FirstOrDefault(urlData => IsDbPA(urlData.FilePathOnDisk));
                    if (url != null)
                    {
                        paFile = url.FilePathOnDisk;
                        lastVersion = dbPackage.ToVersion;
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(paFile))
            {
                bSuccess = InitDbFromPA(paFile);
                // DBVersion is the PA's version even when InitDbFromPA failed; the false result
                // still stops the build.
                nextVerInfo.DBVersion = lastVersion;
            }
            else
            {
                // No PA: a database prepared by an earlier build is reopened and receives more
                // deltas. Otherwise the working database is cloned.
                if (_dbInfoManager.NextDb != null)
                {
                    bSuccess = InitDbFromPrepared();
                }
                else
                {
                    bSuccess = InitDbByClone();
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Clones the working database into a new timestamped folder under DbsRootFolder. The
        /// source helper is disposed by the using block, while the clone stays open in _idb. On
        /// success NextDb points at the clone, with the working database's type.
        /// </summary>
        private bool InitDbByClone()
        {
            _log.Info("Init db by clone.");
            bool bRes = false;
            string dirPostfix = DateTime.Now.ToString(DATE_FORMAT);
            string targetDir = Path.Combine(DbInfoManager.DbsRootFolder, dirPostfix);

            using (IDatabase idbSrc = CreateDatabaseHelper(_dbInfoManager.WorkingDb, DbCreateType.Clone))
            {
                if (idbSrc != null)
                {
                    // Init the database from the current database or copy it from the scratch folder
                    try
                    {
                        // A disk shortage found before cloning and one raised during cloning both
                        // set NoEnoughDiskSpace. Only the thrown case removes the partly written
                        // target folder.
                        if (idbSrc.HasEnoughDiskSpaceToClone(targetDir))
                        {
                            _idb = idbSrc.Clone(targetDir);

                            if (_idb != null)
                            {
                                _dbInfoManager.NextDb = new DbInfo(_idb.GetDbPath(), _idb.GetInstName(), _dbInfoManager.WorkingDb.DatabaseType);
                                bRes = true;
                            }
                        }
                        else
                        {
                            _log.ErrorFormat("Not enough disk space to clone the DB. <DB = {0}>", _dbInfoManager.WorkingDb);
                            _buildFailStatus = BuildFailStatus.NoEnoughDiskSpace;
                        }
                    }
                    catch (DiskSpaceException ex)
                    {
                        _log.ErrorFormat("DiskSpaceException while trying to clone DB. <DiskSpaceException = {0}>", ex);
                        _buildFailStatus = BuildFailStatus.NoEnoughDiskSpace;
                        Utils.DeleteDirectory(targetDir, true);
                    }
                }
            }

            return bRes;
        }

        private bool InitDbFromPrepared()
        {
            _log.Info("Init db from prepared database.");
            // Returns false when the helper cannot be created, for example for an unknown database
            // type or when the constructor throws.
            _idb = CreateDatabaseHelper(_dbInfoManager.NextDb, DbCreateType.Open);
            return (_idb != null);
        }

        /// <summary>
        /// Extracts the PA into a new timestamped folder and discards any previously prepared
        /// database. It finds the type from the extracted files, opens the database and writes the
        /// runtime id into it. NextDb is set only after all of that succeeds; on any failure the
        /// opened database and the extracted folder are deleted.
        /// </summary>
        private bool InitDbFromPA(string paFile)
        {
            _log.InfoFormat("Init db from PA. <PA file: {0}", paFile);
            string dirPostfix = DateTime.Now.ToString(DATE_FORMAT);
            string targetDir = Path.Combine(DbInfoManager.DbsRootFolder, dirPostfix);

            bool bSuccess = Utils.ExtractZipFile(paFile, targetDir, _cancellationToken);

            if (bSuccess)
            {
                if (_dbInfoManager.NextDb != null)
                {
                    // DbCreateType.Delete makes a SQLite helper skip opening the file, so it can
                    // be deleted. NextDb is cleared even if no helper could be made.
                    using (IDatabase dbToCleanup = CreateDatabaseHelper(_dbInfoManager.NextDb, DbCreateType.Delete))
                    {
                        if (dbToCleanup != null)
                        {
                            dbToCleanup.Delete();
                        }

                        _dbInfoManager.NextDb = null;
                    }
                }

                // If no database file is found the type is NotSet, CreateDatabaseHelper returns
                // null, and the else branch fails the build.
                DbType dbTypeInPA = GetDbTypeFromFolder(targetDir);

                _log.DebugFormat("DbType found in PA: '{0}'", dbTypeInPA);

                var dbInfo = new DbInfo
                {
                    DbFolder = targetDir,
                    DatabaseType = dbTypeInPA
                };

                _idb = CreateDatabaseHelper(dbInfo, DbCreateType.Open);

                if (_idb != null)
                {
                    // When we create clone DB from PA, we need to insert the "RuntimeId" from before the PA
                    bSuccess = _idb.InsertRuntimeId(_runtimeId);

                    if (bSuccess)
                    {
                        _dbInfoManager.NextDb = dbInfo;
                    }
                }
                else
                {
                    _log.ErrorFormat("Failed to init database from PA. <paFile = {0}> <DbType = {1}>", paFile, dbTypeInPA);
                    bSuccess = false;
                }
            }

            if (!bSuccess)
            {
                if (_idb != null)
                {
                    _idb.Delete();
                }

                Utils.DeleteDirectory(targetDir, true);
            }

            return bSuccess;
        }

        /// <summary>
        /// Finds the type of the DB.
        /// </summary>
        /// <param name="paFolder">The full path of the PA folder.</param>
        /// <returns>The database type</returns>
        public static DbType GetDbTypeFromFolder(string paFolder)
        {
            // The checks run in order (SQLite, Access, SQL Server), so a folder holding files of
            // several kinds is reported as the first kind found.
            if (!string.IsNullOrEmpty(SQLiteDatabase.SearchDbFile(paFolder)))
            {
                return DbType.Sqlite;
            }

            if (!string.IsNullOrEmpty(MSAccessDatabase.SearchDbFile(paFolder)))
            {
                return DbType.Access;
            }

            if (!string.IsNullOrEmpty(SqlDatabase.SearchDbFile(paFolder)))
            {
                return DbType.SqlExpress2008;
            }

            _log.Error("Could not find the DB type from the extracted PA folder");

            return DbType.NotSet;
        }

        /// <summary>
        /// Get sqlite DB file from a folder
        /// </summary>
        /// <param name="folder">The full path of the folder.</param>
        public static string SearchSqliteDbFilePath(string folder)
        {
            // Returns null, with an error logged, when SQLiteDatabase.SearchDbFile finds nothing.
            string path = SQLiteDatabase.SearchDbFile(folder);

            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }

            _log.ErrorFormat("Could not find the DB in the folder. <Folder = {0}>", folder);

            return null;
        }

        /// <summary>
        /// Creates the helper class matching dbInfo.DatabaseType and passes the shared cancellation
        /// token. It returns null for a null dbInfo, for an unsupported type (the thrown
        /// ArgumentOutOfRangeException is caught here) and for any constructor exception, so
        /// callers must check for null.
        /// </summary>
        public static IDatabase CreateDatabaseHelper(DbInfo dbInfo, DbCreateType createType)
        {
            if (dbInfo == null)
            {
                _log.ErrorFormat("Attempted to create IDatabase without supplying DbInfo.");
                return null;
            }

            try
            {
                switch (dbInfo.DatabaseType)
                {
                    case DbType.Access:
                        return new MSAccessDatabase(dbInfo, openExclusive: false, cancellationToken: _cancellationToken);
                    case DbType.SqlExpress2008:
                        return new SqlDatabase(dbInfo, ct: _cancellationToken);
                    case DbType.Sqlite:
                        // A SQLite helper opens its database unless it is created only to delete
                        // the database.
                        return new SQLiteDatabase(dbInfo, cancellationToken: _cancellationToken, openDb: (createType != DbCreateType.Delete));
                    default:
                        throw new ArgumentOutOfRangeException("dataBaseType");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to init database. <DbInfo = {0}> <Ex = {1}>", dbInfo, ex);
            }
            return null;
        }

        /// <summary>
        /// Applies the updater packages in ascending order into targetDir, each through a
        /// Tmp_Updater_&lt;version&gt; folder. Returns the last package's version on success, and
        /// null if the list is empty, any zip fails or the launcher hand-off fails.
        /// </summary>
        private string ApplyUpdaterSelfUpdate(IEnumerable<UpdaterServiceSetting.UpdatePackage> sortedUpdaterFiles, string targetDir)
        {
            string updateVer = null;

            _mainExeParamsFile = Path.Combine(targetDir, "@ExeParamsMainFile@.txt");

            bool bSuccess = true;

            foreach (UpdaterServiceSetting.UpdatePackage updatePackage in sortedUpdaterFiles)
            {
                updateVer = updatePackage.ToVersion;

                string tempTargetPath = Path.Combine(targetDir, "Tmp_Updater" + "_" + updateVer);

                foreach (UpdaterServiceSetting.UrlData urlData in updatePackage.UrlDataList)
                {
                    bSuccess = ProcessNonDbZipFile(targetDir, tempTargetPath, urlData.FilePathOnDisk, updateVer);

                    if (!bSuccess)
                    {
                        _log.ErrorFormat("Self Update failed. deleting 'updaterPendingTempFolder': {0}", targetDir);
                        break;
                    }
                }

                if (!bSuccess)
                {
                    updateVer = null;
                    break;
                }
            }

            // When a launcher pending folder was given, a Launcher subfolder found in the new
            // updater files is moved out to it.
            if (!string.IsNullOrEmpty(updateVer) && !string.IsNullOrEmpty(_clientTargetPendingFolder))
            {
                bSuccess = HandleClientUpdate(targetDir);

                if (!bSuccess)
                {
                    updateVer = null;
                }
            }

            return updateVer;
        }

        /// <summary>
        /// Applies software packages in ascending version order into the Software folder through
        /// Tmp_Software_&lt;version&gt;. SoftwareVersion ends as the version of the last package
        /// reached. A failing zip stops at once.
        /// </summary>
        private bool ApplySoftwareUpdates(List<UpdaterServiceSetting.UpdatePackage> softwareFiles, UpdaterServiceSetting.VersionInfo nextVerInfo, string softwareDir)
        {
            var sortedSoftwarePackages = SortUpdatePackagesByVersion(softwareFiles);

            foreach (UpdaterServiceSetting.UpdatePackage updatePackage in sortedSoftwarePackages)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                nextVerInfo.SoftwareVersion = updatePackage.ToVersion;
                string tempTargetPath = Path.Combine(_targetRoot, "Tmp_Software" + "_" + nextVerInfo.SoftwareVersion);

                // if it is a PA - delete old files
                if (updatePackage.PackageType == UpdaterServiceSetting.UpdateType.Full)
                {
                    _log.InfoFormat("PA Software was received. Clearing files from previous update...  <PA Version: {0}>", updatePackage.ToVersion);
                    // A full (PA) package is a full snapshot, so the software folder is
                    // cleared before it; delta packages merge on top of what is already
                    // there.
                    Utils.DeleteDirectory(softwareDir, true);
                }

                foreach (UpdaterServiceSetting.UrlData urlData in updatePackage.UrlDataList)
                {
                    bool bSuccess = ProcessNonDbZipFile(softwareDir, tempTargetPath, urlData.FilePathOnDisk, nextVerInfo.SoftwareVersion);

                    if (!bSuccess)
                    {
                        return false;
                    }
                }
            }

            // Runs after all packages, so a Launcher folder is handed off once, after every
            // package has merged into it.
            if (!string.IsNullOrEmpty(_clientTargetPendingFolder))
            {
                bool handleClientUpdateRes = HandleClientUpdate(softwareDir);

                if (!handleClientUpdateRes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves a Launcher folder found in the extracted software into the pending launcher folder
        /// while holding a named mutex. An existing pending folder is renamed to a temp folder, the
        /// new files are merged over it, and it is renamed back. Returns true when there is no
        /// Launcher folder. The extracted Launcher folder is removed from the software folder
        /// whenever it was found, so it is not part of the prepared software.
        /// </summary>
        private bool HandleClientUpdate(string softwareDir)
        {
            _log.InfoFormat("Start handle launcher update. Software directory: {0}", softwareDir);
            var bAppRes = true;

            // If Software/Launcher folder exists - this update includes a new launcher
            string launcherFolder = Utils.GetValFromAppConfig("LauncherSoftwareUpdateFolder", "Launcher", "Updater");
            string clientExtractedFolder = Path.Combine(softwareDir, launcherFolder);

            if (Directory.Exists(clientExtractedFolder))
            {
                _log.InfoFormat("Launcher update found. Starting to prepate it. <DestFolder = {0}>", _clientTargetPendingFolder);

                string finalFolderInTemp = null;
                Mutex clientUpdateMutex = CreateClientUpdateMutex();
                if (clientUpdateMutex != null)
                {
                    // try to create "final folder in temp dir" for client pending folder
                    try
                    {
                        // If the default temp folder cannot be deleted, a timestamped name is used
                        // so a locked leftover does not block this build.
                        finalFolderInTemp = _clientTargetPendingFolder + "_Tmp";
                        if (!Utils.DeleteDirectory(finalFolderInTemp, true))
                        {
                            finalFolderInTemp = _clientTargetPendingFolder + "_Tmp_" + DateTime.Now.ToString(DATE_FORMAT);
                        }

                        _log.InfoFormat("Preparing temp folder {0}", finalFolderInTemp);

                        if (Directory.Exists(_clientTargetPendingFolder))
                        {
                            _log.InfoFormat("Using an existing update: {0}.", _clientTargetPendingFolder);
                            // Moving the current pending update into the temp folder keeps its
                            // files, so the new launcher files are merged on top instead of
                            // replacing them.
                            bAppRes = Utils.MoveDirectoryWithRetries(_clientTargetPendingFolder, finalFolderInTemp);
                        }
                        else
                        {
                            Directory.CreateDirectory(finalFolderInTemp);
                        }

                        if (bAppRes)
                        {
                            _log.InfoFormat("Merging the extracted files from: {0} to temp", clientExtractedFolder);
                            Utils.MergeDirectory(clientExtractedFolder, finalFolderInTemp, true, "dummyVer", _cancellationToken);

                            _log.InfoFormat("Rename the temp to client pending folder: {0}.", _clientTargetPendingFolder);
                            bAppRes = Utils.MoveDirectoryWithRetries(finalFolderInTemp, _clientTargetPendingFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.ErrorFormat("Failed to copy client update to destination directory. <SourceDir = {0}> <DestDir = {1}> <Exception: {2}>", clientExtractedFolder, _clientTargetPendingFolder, ex);
                        bAppRes = false;
                    }

                    ReleaseAndDisposeOfMutex(clientUpdateMutex);
                }
                else
                {
                    bAppRes = false;
                }

                // On failure both the temp and the pending folder are removed, so no half-merged
                // launcher is left to pick up.
                if (!bAppRes)
                {
                    Utils.DeleteDirectory(finalFolderInTemp, true);
                    Utils.DeleteDirectory(_clientTargetPendingFolder, true);
                }

                _log.InfoFormat("Client update folder preperation: <Status = {0}> <Source = {1}> <Dest = {2}>", bAppRes, clientExtractedFolder, _clientTargetPendingFolder);
                Utils.DeleteDirectory(clientExtractedFolder, true);
            }
            else
            {
                _log.Info("Launcher update not found. Continuing...");
            }

            return bAppRes;
        }

        /// <summary>
        /// Makes at most two attempts: counter goes 1, then 0, and the third test (-1 &gt;= 0) ends
        /// the loop. The mutex is created already owned. If it already existed, WaitOne blocks
        /// without a timeout until it is free. An exception, such as an abandoned mutex, disposes
        /// the handle and retries. Returns null if both attempts failed.
        /// </summary>
        private static Mutex CreateClientUpdateMutex()
        {
            Mutex clientUpdateMutex = null;
            // no need for much rety loops, because we're holding the lock only for short periods of time
            // even 2 sec is a very long time
            int counter = 1;
            while (counter-- >= 0)
            {
                // we want out thread to create the mutex.. if it already exists just lock it..
                try
                {
                    bool bCreatedNew;
                    clientUpdateMutex = new Mutex(true, "ClientUpdateMutex", out bCreatedNew);
                    if (!bCreatedNew)
                    {
                        clientUpdateMutex.WaitOne();
                    }
                }
                catch (Exception ex)
                {
                    _log.InfoFormat("Exception while acquiring mutex for consumption. <MutexName = {0}> <Exception = {1}>", "ClientUpdateMutex", ex.Message);
                    if (clientUpdateMutex != null)
                    {
                        clientUpdateMutex.Dispose();
                        clientUpdateMutex = null;
                    }
                    continue;
                }
                break;
            }
            return clientUpdateMutex;
        }

        /// <summary>
        /// Release is attempted even if this thread does not own the mutex. The exception is
        /// logged, and the handle is always disposed.
        /// </summary>
        private static void ReleaseAndDisposeOfMutex(Mutex mutex)
        {
            try
            {
                mutex.ReleaseMutex();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while releasing the client update mutex <Exception: {0}>", ex);
            }

            mutex.Dispose();
        }

        /// <summary>
        /// Merges file packages in ascending order into DataContent/bin through
        /// Tmp_Database_&lt;version&gt;; a full package first clears the folder. It then runs delta
        /// DB packages in ascending order against _idb. DBVersion is set to each package's version
        /// even when the package is full and has no scripts run here.
        /// </summary>
        private bool ApplyDbAndFilesUpdates(List<UpdaterServiceSetting.UpdatePackage> filesPackages, List<UpdaterServiceSetting.UpdatePackage> dbPackages, UpdaterServiceSetting.VersionInfo nextVerInfo, string dataContentDir)
        {
            var sortedFilesPackages = SortUpdatePackagesByVersion(filesPackages);

            // Files update
            foreach (UpdaterServiceSetting.UpdatePackage updatePackage in sortedFilesPackages)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                nextVerInfo.FileVersion = updatePackage.ToVersion;
                string tempTargetPath = Path.Combine(_targetRoot, "Tmp_Database" + "_" + nextVerInfo.FileVersion);

                // if it is a PA - delete old files
                if (updatePackage.PackageType == UpdaterServiceSetting.UpdateType.Full)
                {
                    _log.InfoFormat("PA File was received. Clearing files from previous update...  <PA Version: {0}>", updatePackage.ToVersion);
                    Utils.DeleteDirectory(dataContentDir, true);
                }

                foreach (UpdaterServiceSetting.UrlData urlData in updatePackage.UrlDataList)
                {
                    bool bSuccess = ProcessNonDbZipFile(dataContentDir, tempTargetPath, urlData.FilePathOnDisk, nextVerInfo.FileVersion);

                    if (!bSuccess)
                    {
                        return false;
                    }
                }
            }

            var sortedDbPackages = SortUpdatePackagesByVersion(dbPackages);
            // The last package is found by reference, so only the zips of the highest-version
            // package are applied with isLast set to true.
            var lastDbPackage = Utils.IsNullOrEmpty(sortedDbPackages) ? null : sortedDbPackages.Last();
            foreach (var dbPackage in sortedDbPackages)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                nextVerInfo.DBVersion = dbPackage.ToVersion;

                foreach (UpdaterServiceSetting.UrlData urlData in dbPackage.UrlDataList)
                {
                    // Only delta DB packages run scripts here; full (PA) packages were
                    // already consumed by InitDb.
                    if (dbPackage.PackageType == UpdaterServiceSetting.UpdateType.Delta)
                    {
                        bool bSuccess = ProcessDbZipFile(urlData.FilePathOnDisk, nextVerInfo.DBVersion, dbPackage == lastDbPackage);

                        if (!bSuccess)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Processes private-content zips in list order until cancellation. The value returned
        /// comes from the last zip processed, or false if cancellation stopped the loop.
        /// </summary>
        private bool ApplyPrivateContentUpdates(IList<string> privateContentFiles, string dataContentDir, UpdaterServiceSetting.VersionInfo nextVerInfo)
        {
            bool bRes = true;

            // Iterate on private content zip files and handle private content update
            foreach (string privateContentFile in privateContentFiles)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    bRes = false;
                    break;
                }

                bRes = ProcessPrivateContentZip(privateContentFile, dataContentDir, nextVerInfo);
            }

            return bRes;
        }

        /// <summary>
        /// Fails when free space is not strictly greater than the zips' uncompressed size plus the
        /// margin. With 10 GB free, 8 GB of content and a 2 GB margin, 10 &lt;= 10 fails.
        /// Exceptions are logged and rethrown for CanStartBuild to handle.
        /// </summary>
        private bool EnoughDiskSpaceToExtract(UpdaterServiceSetting.DdsResponse ddsResponseToBuild)
        {
            bool enoughSpace = true;
            try
            {
                long diskFreeSize = Utils.GetDiskFreeSize(_targetRoot);
                long zipsUncompressedSize = Utils.GetZipsListUncompressedSize(ddsResponseToBuild.GetAllFilesPaths());
                long spaceMarginForBuild = Utils.GetDiskSpaceMarginForBuild();

                if (diskFreeSize <= (zipsUncompressedSize + spaceMarginForBuild))
                {
                    _log.ErrorFormat("Not enough disk space to build update. <Free space = {0}> <Downloaded files req space = {1}>", diskFreeSize, zipsUncompressedSize);
                    enoughSpace = false;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat(ex.Message);
                throw;
            }

            return enoughSpace;
        }

        /// <summary>
        /// Extracts the zip into the temp folder, merges it into finalPath, and records exe
        /// parameters for finalPath in the main exe-params file. Returns false if extraction fails
        /// or the merge or record throws. The temp folder is deleted in every case, so callers can
        /// reuse one temp path for several zips.
        /// </summary>
        private bool ProcessNonDbZipFile(string finalPath, string tempTargetPath, string zipFile, string version)
        {
            string buildMsg = string.Format(Utils.GetValFromAppConfig("BuildMsg_ExtractingFile", "Extracting file: {0}", "Updater"), Path.GetFileName(zipFile));
            SendProgressBuildMsgEvent(buildMsg);

            bool bRes = Utils.ExtractZipFile(zipFile, tempTargetPath, _cancellationToken);
            if (bRes)
            {
                string buildMsg2 = string.Format(Utils.GetValFromAppConfig("BuildMsg_ApplyingFile", "Applying file: {0}", "Updater"), Path.GetFileName(zipFile));
                SendProgressBuildMsgEvent(buildMsg2);

                // Copy all the contents of the zip to it's final destination
                try
                {
                    Directory.CreateDirectory(finalPath);
                    Utils.MergeDirectory(tempTargetPath, finalPath, true, version, _cancellationToken);
                    bRes = ExecutablesHelper.AddExeParamsToMainFile(_mainExeParamsFile, finalPath, version);
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Error while trying to process the zip file: '{0}'. Exception: '{1}'", zipFile, ex);
                    bRes = false;
                }
            }

            // Clean up temp folder.
            Utils.DeleteDirectory(tempTargetPath, true);

            return bRes;
        }

        /// <summary>
        /// Applies one delta DB zip to _idb. It extracts into Tmp_&lt;version&gt;. A Schema folder
        /// holding lib.sqlite within two levels selects the new format, applied from the Schema
        /// folder's parent. Otherwise every .sql file is applied until one fails. A zip with no
        /// .sql files and no new-format layout returns true.
        /// </summary>
        private bool ProcessDbZipFile(string file, string version, bool isLast)
        {
            string targetPath = Path.Combine(_targetRoot, "Tmp_" + version);

            bool bRes = Utils.ExtractZipFile(file, targetPath, _cancellationToken);
            if (bRes)
            {
                string buildMsg = string.Format(Utils.GetValFromAppConfig("BuildMsg_ApplyingFile", "Applying file: {0}", "Updater"), Path.GetFileName(file));
                SendProgressBuildMsgEvent(buildMsg);

                try
                {
                    // Check if files needs to be fetched from path in new format
                    if (IsNewDbFolderFormart(targetPath))
                    {
                        string schemaParentDir = Directory.GetParent(Utils.FindFolder(targetPath, "Schema", maxLevel: 2)).FullName;
                        bRes = _idb.ApplyP1New(schemaParentDir, isLast);
                    }
                    else
                    {
                        var sqlFiles = Directory.GetFiles(targetPath, "*.sql", SearchOption.AllDirectories);

                        if (sqlFiles.Any())
                        {
                            foreach (string fileFound in sqlFiles)
                            {
                                bRes = _idb.ApplyP1(fileFound);
                                if (!bRes)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Exception while trying to update Db file. <File = {0}> <Message = {1}>", file, ex.Message);
                    bRes = false;
                }
            }

            // Clean up temp folder.
            Utils.DeleteDirectory(targetPath, true);

            return bRes;
        }

        /// <summary>
        /// Returns false when no Schema folder is found or the search throws.
        /// </summary>
        private bool IsNewDbFolderFormart(string path)
        {
            try
            {
                string schemaDir = Utils.FindFolder(path, "Schema", maxLevel: 2);

                if (!string.IsNullOrEmpty(schemaDir))
                {
                    return File.Exists(Path.Combine(schemaDir, "lib.sqlite"));
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }

            return false;
        }


        /// <summary>
        /// Extracts one private-content zip into a timestamped temp folder. It applies the DB part,
        /// then the file part only if the DB part succeeded. PrivateUpdateExists is set only when
        /// both parts succeed. The temp folder is always deleted.
        /// </summary>
        private bool ProcessPrivateContentZip(string zipFile, string fileTargetFolder, UpdaterServiceSetting.VersionInfo nextVerInfo)
        {
            _log.InfoFormat("Starting to apply private content update file. <Zip = {0}>", zipFile);

            string buildMsg = string.Format(Utils.GetValFromAppConfig("BuildMsg_ExtractingFile", "Extracting file: {0}", "Updater"), Path.GetFileName(zipFile));
            SendProgressBuildMsgEvent(buildMsg);

            string tempFolder = Path.Combine(_targetRoot, "Tmp_Priv_" + DateTime.Now.ToString(DATE_FORMAT));
            bool bRes = Utils.ExtractZipFile(zipFile, tempFolder, _cancellationToken, true);
            
            if (bRes)
            {
                string msg = string.Format(Utils.GetValFromAppConfig("BuildMsg_ApplyingFile", "Applying file: {0}", "Updater"), Path.GetFileName(zipFile));
                SendProgressBuildMsgEvent(msg);


                if (_idb != null)
                {
                    // Set before either format is applied, so the helper knows for this zip
                    // whether to run its pre-apply code.
                    _idb.ShouldRunPreApplyPrivateDbCode = ShouldPreApplyBeforePrivateContentDbUpdate(zipFile);
                }

                // New format: scripts come from the DB subfolder and files from the Files
                // subfolder. Legacy format: DB files and content files share the whole extracted
                // tree.
                if (IsNewPrivateContentP1Format(zipFile))
                {
                    _log.DebugFormat("Private content is in new format <file = {0}>", zipFile);
                    bRes = ApplyPrivateContentDbUpdateViaScripts(tempFolder, nextVerInfo);
                    if (bRes)
                    {
                        bRes = ApplyPrivateContentFilesUpdate(Path.Combine(tempFolder, "Files"), fileTargetFolder, nextVerInfo);
                    }
                }
                else
                {
                    bRes = ApplyPrivateContentDbUpdate(tempFolder, nextVerInfo);
                    if (bRes)
                    {
                        bRes = ApplyPrivateContentFilesUpdate(tempFolder, fileTargetFolder, nextVerInfo);
                    }
                }

                if (bRes)
                {
                    nextVerInfo.PrivateUpdateExists = true;
                }
            }

            Utils.DeleteDirectory(tempFolder, true);

            _log.InfoFormat("Finished to apply private content update file. <Success = {0}> <Zip = {1}>", bRes, zipFile);
            return bRes;
        }

        /// <summary>
        /// Applies the scripts in tempFolder/DB through ApplyP1New, then deletes that folder. It
        /// marks DBVersion as PrivateContent only if no package set a version earlier in this
        /// build. Throws are caught and return false, including when _idb is null.
        /// </summary>
        private bool ApplyPrivateContentDbUpdateViaScripts(string tempFolder, UpdaterServiceSetting.VersionInfo nextVerInfo)
        {
            bool bRes;
            try
            {
                string dbFolder = Path.Combine(tempFolder, "DB");
                bRes = _idb.ApplyP1New(dbFolder);
                Utils.DeleteDirectory(dbFolder, true);

                if (bRes && string.IsNullOrEmpty(nextVerInfo.DBVersion))
                {
                    nextVerInfo.DBVersion = "PrivateContent";
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to apply private content db DataContent update. <Exception = {0}>", ex);
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Compares the zip's file name to each configured name, ignoring case. The default value
        /// yields one entry because empty parts after the trailing ';' are dropped. Any error
        /// returns false.
        /// </summary>
        private static bool ShouldPreApplyBeforePrivateContentDbUpdate(string zipFile)
        {
            try
            {
                //this function only returns true for specific files, so no need to worry about filenames that don't match the config
                var filesToApply = Utils.GetValFromAppConfig(FILES_TO_PREAPPLY_CONFIGKEY, FILES_TO_PREAPPLY_DEFAULTVALUE, "Updater").Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                string strFileName = Path.GetFileName(zipFile);
                var isApplyPreZip = filesToApply.Any(filename => string.Compare(strFileName, filename, StringComparison.InvariantCultureIgnoreCase) == 0);

                return (isApplyPreZip);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// The pattern comes from configuration and is matched against the file name only.
        /// Regex.IsMatch is not anchored, so a match anywhere in the name counts. An invalid
        /// pattern is logged and treated as no match.
        /// </summary>
        private static bool IsNewPrivateContentP1Format(string zipFile)
        {
            try
            {
                var pattern = Utils.GetValFromAppConfig("RegexForP1Format", @"BtOnPremise-PA-DB.zip", "Updater");
                bool isChecksIncrementalPackage = Regex.IsMatch(Path.GetFileName(zipFile), pattern);

                return isChecksIncrementalPackage;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Legacy private content. A lib.nlr file means Access. Otherwise a lib.sqlite file is
        /// searched for and the type becomes SQLite. The first library found is opened as a temp
        /// database and passed with all .sql files to _idb.ApplyPrivateUpdate, then deleted.
        /// Returns true without changes when neither kind of file is present.
        /// </summary>
        private bool ApplyPrivateContentDbUpdate(string tempFolder, UpdaterServiceSetting.VersionInfo nextVerInfo)
        {
            bool bRes = true;

            // Look for the privateContent DataContent
            try
            {
                DbType dbType = DbType.Access;
                List<string> dbFiles = Directory.GetFiles(tempFolder, "*.sql", SearchOption.AllDirectories).Where(name => name.EndsWith(".sql")).ToList();
                List<string> dbLibFiles = Directory.GetFiles(tempFolder, "lib.nlr", SearchOption.AllDirectories).ToList();

                if (!dbLibFiles.Any())
                {
                    dbLibFiles = Directory.GetFiles(tempFolder, "lib.sqlite", SearchOption.AllDirectories).ToList();
                    dbType = DbType.Sqlite;
                }

                if (dbFiles.Any() || dbLibFiles.Any())
                {
                    using (IDatabase tempIDB = CreateDatabaseHelper(new DbInfo(dbLibFiles.FirstOrDefault(), dbType), DbCreateType.Open))
                    {
                        bRes = _idb.ApplyPrivateUpdate(tempIDB, dbFiles);
                        if (tempIDB != null)
                        {
                            tempIDB.Delete();
                        }
                    }

                    // Clean up
                    Utils.DeleteFilesList(dbFiles);

                    if (string.IsNullOrEmpty(nextVerInfo.DBVersion))
                    {
                        nextVerInfo.DBVersion = "PrivateContent";
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to apply private content db DataContent update. <Exception = {0}>", ex);
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Merges everything under tempFolder into the target folder and sets FileVersion to
        /// PrivateContent only if it is still empty. An empty folder returns true without changes.
        /// A missing folder makes GetFiles throw, which is caught and returns false.
        /// </summary>
        private bool ApplyPrivateContentFilesUpdate(string tempFolder, string fileTargetFolder, UpdaterServiceSetting.VersionInfo nextVerInfo)
        {
            bool bRes = true;


            // Then the DataContent/UserContent
            try
            {
                List<string> contentFiles = Directory.GetFiles(tempFolder, "*", SearchOption.AllDirectories).ToList();

                if (contentFiles.Any())
                {
                    _log.InfoFormat("Zip file contains data content files, Merging them.");
                    Directory.CreateDirectory(fileTargetFolder);
                    Utils.MergeDirectory(tempFolder, fileTargetFolder, true, "", _cancellationToken);

                    // Only set file version if not yet set
                    if (string.IsNullOrEmpty(nextVerInfo.FileVersion))
                    {
                        nextVerInfo.FileVersion = "PrivateContent";
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to apply private content DataContent update. <Message = {0}>", ex.Message);
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Case-insensitive suffix test, so "x-pa-db.zip" matches. A null file throws.
        /// </summary>
        public static bool IsDbPA(string file)
        {
            return file.EndsWith("-PA-DB.Zip", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a database-only update from a single SQLite file. The file is copied into a new
        /// timestamped folder under DbsRootFolder and becomes NextDb, and nxvalidation.ini is
        /// written from it. Success needs both the copy and the validation file; either event
        /// carries the generic version string.
        /// </summary>
        public void BuildGenericDbUpdate(string genericDbPath)
        {
            _log.InfoFormat("Starting to build generic DB update. <GenericDbDirPath = {0}>", genericDbPath);

            bool bSuccess = false;

            var verInfo = new UpdaterServiceSetting.VersionInfo { DBVersion = GENERIC_LIB_VERSION_STR };

            try
            {
                string buildMsg = Utils.GetValFromAppConfig("BuildMsg_PrepDb", "Preparing database... ", "Updater");
                SendProgressBuildMsgEvent(buildMsg);
                var sourceDbFilePath = genericDbPath;

                string dbDestinationPath = Path.Combine(DbInfoManager.DbsRootFolder, DateTime.Now.ToString(DATE_FORMAT), Path.GetFileName(sourceDbFilePath));

                if (Utils.CopyFile(sourceDbFilePath, dbDestinationPath))
                {
                    _log.InfoFormat("Generic DB: <DbFullPath = {0}>", dbDestinationPath);

                    var genericDbInfo = new DbInfo
                    {
                        FullPath = dbDestinationPath,
                        DatabaseType = DbType.Sqlite
                    };

                    // NextDb is switched before the validation file is written, so it points at
                    // the copy even if the build then fails.
                    _dbInfoManager.NextDb = genericDbInfo;
                    using (_idb = CreateDatabaseHelper(genericDbInfo, DbCreateType.Open))
                    {
                        var prepDataFolders = new UpdateFolders(_targetRoot);
                        bSuccess = GenerateNxValidationFile(prepDataFolders.DbDir);
                    }
                }
                else
                {
                    _log.Info("Failed to copy generic DB, build failed.");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to build generic DB update. <Exception = {0}>", ex);
            }

            if (bSuccess)
            {
                SendBuildSuccededEvent(verInfo);
            }
            else
            {
                SendBuildFailedEvent(verInfo);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The Canceled flag is added only when a handler is attached and cancellation was
        /// requested. The status is sent with _targetRoot and the collected version info.
        /// </summary>
        private void SendBuildFailedEvent(UpdaterServiceSetting.VersionInfo verInfo)
        {
            if (BuildFailedEvent != null)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    _buildFailStatus |= BuildFailStatus.Canceled;
                }
                BuildFailedEvent(_buildFailStatus, _targetRoot, verInfo);
            }
        }

        private void SendBuildSuccededEvent(UpdaterServiceSetting.VersionInfo verInfo)
        {
            if (BuildSuccededEvent != null)
            {
                BuildSuccededEvent(_targetRoot, verInfo);
            }
        }

        private void SendProgressBuildMsgEvent(string msg)
        {
            if (ProgressBuildMsgEvent != null)
            {
                ProgressBuildMsgEvent(msg);
            }
        }

        private void SendBuildSelfUpdateSuccededEvent(string prepUpdaterVer)
        {
            if (BuildSelfUpdateSuccededEvent != null)
            {
                BuildSelfUpdateSuccededEvent(prepUpdaterVer);
            }
        }

        /// <summary>
        /// Same cancellation handling as SendBuildFailedEvent, but only the status is sent.
        /// </summary>
        private void SendBuildSelfUpdateFailedEvent()
        {
            if (BuildSelfUpdateFailedEvent != null)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    _buildFailStatus |= BuildFailStatus.Canceled;
                }
                BuildSelfUpdateFailedEvent(_buildFailStatus);
            }
        }
        #endregion

        #region Section methods

        /// <summary>
        /// Clearing build files
        /// </summary>
        public bool ClearSectionUpdate(string sectionTypeStr)
        {
            // Renames the section folder under _targetRoot to a timestamped "_ToDelete" name, then
            // deletes it on a background task. The method returns as soon as the rename is done. A
            // missing folder counts as success; a failed rename returns false and leaves the
            // folder in place.
            var bSuccess = true;

            var sectionDir = Path.Combine(_targetRoot, sectionTypeStr);

            if (Directory.Exists(sectionDir))
            {
                // No separator is inserted, so section "Software" becomes "<root>\Software"
                // followed by the timestamp and "_ToDelete". That sibling name is free for the
                // next build at once.
                var tempDirName = sectionDir + DateTime.Now.ToString(DATE_FORMAT) + "_ToDelete";
                bSuccess = Utils.MoveDirectoryWithRetries(sectionDir, tempDirName);

                if (bSuccess)
                {
                    _log.DebugFormat("Renamed dir to temp name. Deleting it... <sectionType = {0}> <Dir = {1}> <TempDirName = {2}>", sectionTypeStr, sectionDir, tempDirName);

                    Task.Factory.StartNew(() =>
                    {
                        _log.InfoFormat("Deleting temp section folder: {0}", tempDirName);
                        Utils.DeleteDirectory(tempDirName, true);
                    });
                }
                else
                {
                    _log.ErrorFormat("Failed to rename dir to temp name. <sectionType = {0}> <Dir = {1}> <TempDirName = {2}>", sectionTypeStr, sectionDir, tempDirName);
                }
            }

            return bSuccess;
        }
        #endregion

        #region Private nested classes
        /// <summary>
        /// Computes the section paths under a target root: Software, DataContent/bin, Database/bin
        /// (where nxvalidation.ini goes) and Plugins. Nothing is created on disk here.
        /// </summary>
        private class UpdateFolders
        {
            public string SoftwareDir { get; private set; }
            public string DataContentDir { get; private set; }
            public string DbDir { get; private set; }
            public string PluginsDir { get; private set; }

            public UpdateFolders(String targetRoot)
            {
                SoftwareDir = Path.Combine(targetRoot, SOFTWARE_TAG);

                DataContentDir = Path.Combine(targetRoot, DATA_CONTENT_TAG);
                DataContentDir = Path.Combine(DataContentDir, BIN_TAG);

                DbDir = Path.Combine(targetRoot, DATABASE_TAG);
                DbDir = Path.Combine(DbDir, BIN_TAG);

                PluginsDir = Path.Combine(targetRoot, PLUGINS_TAG);
            }
        }
        #endregion
    }
}
