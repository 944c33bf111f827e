/*
 * Wraps one SQLite database file behind IDatabase: the constructor resolves the file path
 * (searching a folder for lib.sqlite when no full path is given) and optionally opens a
 * System.Data.SQLite connection, which every other operation shares through _db. Updates flow in
 * through ApplyP1 (one SQL statement per list entry), ApplyP1New (script folders run against a
 * schema database attached as Lib_src) and ApplyPrivateUpdate (SQL files first, then a
 * table-by-table merge from a private SQLite or Access database). Clone copies the file to a new
 * folder and opens the copy, and DeleteUnusedDbs deletes other lib.sqlite files while excluding
 * the active paths. Most write paths wrap their work in a transaction and watch the shared
 * cancellation token. Dispose, Delete and failed initialisation all go through Close, which
 * releases the connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Data.Odbc;
using System.Data.OleDb;
using StringBuilder = System.Text.StringBuilder;

using log4net;
using Updater.PrivateContentHandler;
using UpdaterUtils;

namespace Updater
{
    /// <summary>
    /// Holds at most one open connection at a time; _db is null until a successful open and again
    /// after Close.
    /// </summary>
    public class SQLiteDatabase : IDatabase, IDisposable
    {
        /// <summary>
        /// File name used both when searching a folder for a database and when building clone and
        /// cleanup paths.
        /// </summary>
        public const string DEFAULT_DATABASE_NAME = "lib.sqlite";
        /// <summary>
        /// The single connection shared by all queries, transactions and ATTACH/DETACH calls; null
        /// when not open.
        /// </summary>
        private DbConnection _db;
        /// <summary>
        /// Captured at construction and checked by Compact, the P1 and merge loops, and passed on
        /// to the pre-apply handler and to clones.
        /// </summary>
        CancellationToken _cancellationToken;
        /// <summary>
        /// Set even when openDb is false, so Delete and path lookups work without an open
        /// connection.
        /// </summary>
        private string _dbFullPath;
        private bool _isDisposed;
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Fallback ODBC connection string used by GetOdbcConnectionString when the
        /// OdbcSQLiteConnStr setting is absent; its database keys are overwritten with this file's
        /// path.
        /// </summary>
        const string DEFAULT_ODBC_CONNSTR = "Driver={SQLite3 ODBC Driver};Version=3;Cache Size=50000;Read Only=True;LongNames=0;Timeout=1000;NoTXN=0;SyncPragma=OFF;PRAGMA cache_size= 50000;PRAGMA count_changes=OFF;PRAGMA temp_store=2;StepAPI=0;";

        private const DbType _databaseType = DbType.Sqlite;

        /// <summary>
        /// Backing field for ShouldRunPreApplyPrivateDbCode; false unless set by the caller.
        /// </summary>
        private bool _shouldRunPreApplyPrivateDbCode;

        /// <summary>
        /// With openDb false the instance only records the path, so IsDbOpen stays false and query
        /// methods that check it return early.
        /// </summary>
        public SQLiteDatabase(DbInfo dbInfo, CancellationToken cancellationToken, bool openDb = true)
        {
            _cancellationToken = cancellationToken;

            // A missing FullPath is resolved from DbFolder; if the search finds nothing FullPath
            // becomes null and, with openDb true, Init then fails and throws.
            if (string.IsNullOrEmpty(dbInfo.FullPath))
            {
                // search the path for the db
                if (!string.IsNullOrEmpty(dbInfo.DbFolder))
                {
                    dbInfo.FullPath = SearchDbFile(dbInfo.DbFolder);
                }
                else
                {
                    // Thrown only when neither a full path nor a folder to search is supplied.
                    throw new ArgumentNullException("dbInfo", "SQLiteDatabase CTOR expects to get valid 'dbInfo' as an argument.");
                }
            }

            _dbFullPath = dbInfo.FullPath;
            
            if (openDb)
            {
                Init(dbInfo.FullPath);
            }
        }

        /// <summary>
        /// Turns a failed open into an exception after calling Close, so callers never receive an
        /// instance whose constructor reported failure.
        /// </summary>
        private void Init(string fullDbPath)
        {
            if (!OpenDbConnection(fullDbPath))
            {
                Close();
                throw new Exception("Failed to initialize database: " + fullDbPath);
            }
        }

        /// <summary>
        /// Finalizer path; Dispose guards against running twice and suppresses finalization
        /// afterwards.
        /// </summary>
        ~SQLiteDatabase()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Repeated Dispose calls, including from the finalizer after an explicit Dispose,
            // return here without touching the connection again.
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            Close();

            // Forces a full garbage collection after the connection is closed, then removes this
            // object from the finalization queue.
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reduces the size of the DB
        /// </summary>
        public bool Compact()
        {
            // A closed database or the setting SkipCompact equal to exactly "True" counts as
            // success, so the caller continues without compaction.
            if (!IsDbOpen() || Utils.GetValFromAppConfig("SkipCompact", "False") == "True")
            {
                _log.Info("Skipping compact...");
                return true;
            }

            // Cancellation is reported as false only here, before any work starts; once VACUUM
            // begins the method runs to the end.
            if (_cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            _log.InfoFormat("Starting to compact the SQLite DB: '{0}'", _dbFullPath);
            var watch = new Stopwatch();
            watch.Start();

            // Both sizes stay 0 in the log when reading the file or running the commands throws.
            long prevFileSize = 0;
            long finalFileSize = 0;
            try
            {
                FileInfo fileInfo = new FileInfo(_dbFullPath);
                prevFileSize = fileInfo.Length;

                using (var command = _db.CreateCommand())
                {
                    _log.Debug("Vacuuming database...");
                    // VACUUM rebuilds the whole file and runs before ANALYZE so the statistics
                    // describe the rebuilt tables.
                    command.CommandText = "VACUUM";
                    command.ExecuteNonQuery();

                    _log.Debug("Analyzing database...");

                    // AnalyzeSkipTables is a semicolon-separated list; for example "Log;Audit"
                    // removes tables named log or AUDIT too, since the comparison ignores case,
                    // and empty entries such as a trailing ";" are dropped.
                    var tablesToSkip = Utils.GetValFromAppConfig("AnalyzeSkipTables", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    var tables = GetTables();
                    foreach (var skipTable in tablesToSkip)
                    {
                        tables.RemoveAll(tblName => tblName.Equals(skipTable, StringComparison.InvariantCultureIgnoreCase));
                    }

                    foreach (var table in tables)
                    {
                        // Table names come from GetTables and are concatenated without quoting.
                        command.CommandText = "ANALYZE " + table;
                        command.ExecuteNonQuery();
                    }
                }

                fileInfo.Refresh();
                finalFileSize = fileInfo.Length;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to compact the SQLite DB. Message: '{0}'", ex.Message);
            }

            watch.Stop();
            _log.InfoFormat("Compact SQLite DB has completed. " +
                "File - {0} , Initial Size - {1}, Final Size - {2} , Execution time - {3}", _dbFullPath, prevFileSize, finalFileSize, watch.Elapsed);

            return true;
        }

        /// <summary>
        /// Delete the DB file
        /// </summary>
        public bool Delete()
        {
            bool res = true;
            // The connection is closed first so the file is no longer held open when it is
            // deleted.
            Close();
            string dbPath = GetDbPath();
            _log.InfoFormat("Deleting the DB: '{0}'", dbPath);
            string dirUnderDbs;

            // A non-empty result is the directory under DbsRootFolder that contains the database,
            // and that whole directory is removed; otherwise only the file itself is deleted.
            dirUnderDbs = Utils.GetPathDirUnderDbsRoot(DbInfoManager.DbsRootFolder, dbPath);
            if (!string.IsNullOrEmpty(dirUnderDbs))
            {
                res = Utils.DeleteDirectory(dirUnderDbs, true);
            }
            else
            {
                // if the db is not under 'DbsRootFolder' we don't want to delete the folder it's in.
                res = Utils.DeleteFile(dbPath, true);
            }
            
            return res;
        }

        public string GetDbPath()
        {
            return _dbFullPath;
        }

        public string GetInstName()
        {
            return DEFAULT_DATABASE_NAME;
        }

        /// <summary>
        /// Check and see if we have enough disk space to clone for a P0 update.
        /// </summary>
        public bool HasEnoughDiskSpaceToClone(string targetPath)
        {
            // Starts as true so that any failure while measuring falls through to "has space"
            // rather than blocking the clone.
            bool hasEnoughDiskSpaceToClone = true;
            try
            {
                // the required space is the DB size + a margin of free space.
                long diskFreeSize = Utils.GetDiskFreeSize(targetPath);
                long sqliteDbSize = new FileInfo(GetDbPath()).Length;
                long diskSpaceMargin = Utils.GetDiskSpaceMarginForBuild();

                // All values are bytes; for example a 500 MB margin plus a 1200 MB database needs
                // 1700 MB, so 1600 MB free gives false.
                long minRequiredSpace = diskSpaceMargin + sqliteDbSize;
                hasEnoughDiskSpaceToClone = (diskFreeSize >= minRequiredSpace);

                if (!hasEnoughDiskSpaceToClone)
                {
                    _log.ErrorFormat("Not enough disk space to clone the DB. " +
                        "<MinRequiredSpace = {0}MB ({1}MB + {2}MB = Margin + DB size)> " +
                        "<FreeSpace = {3}MB>", (minRequiredSpace / 1024 / 1024), (diskSpaceMargin / 1024 / 1024), (sqliteDbSize / 1024 / 1024), (diskFreeSize / 1024 / 1024));
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to check if has enough disk space to clone, assuming we have the space. " + 
                    "<Exception = {0}>", ex);
                // On any exception the check reports enough space, so a measurement failure never
                // blocks cloning.
                hasEnoughDiskSpaceToClone = true;
            }

            return hasEnoughDiskSpaceToClone;
        }

        // If the clone doesn't succeed with this type (SQLitDatabase), this type has the responsibility to
        // clean itself and the targetFolder.
        public IDatabase Clone(string targetFolder)
        {
            // Create Target Folder
            if (_db == null || !Utils.CreateDirectory(targetFolder))
            {
                // Returns null without deleting anything when there is no connection object or the
                // target folder cannot be created.
                return null;
            }

            string targetPath;
            string sourcePath;
            string dbPath = GetDbPath();
            bool copy;
            SQLiteDatabase cloneDb = null;
            string sourceDir = Path.GetDirectoryName(dbPath);

            // Moves the file into the target folder by replacing its directory part; for example
            // C:\dbs\a\lib.sqlite with target C:\dbs\b becomes C:\dbs\b\lib.sqlite.
            targetPath = dbPath.Replace(sourceDir, targetFolder);
            sourcePath = dbPath;
            copy = Utils.CopyFile(sourcePath, targetPath);

            if (copy)
            {
                try
                {
                    // The new instance is built with only DbFolder set, so its constructor
                    // searches the target folder for lib.sqlite and opens it; any failure there
                    // throws and is caught below.
                    cloneDb = new SQLiteDatabase(new DbInfo { DbFolder = targetFolder, Name = DEFAULT_DATABASE_NAME, DatabaseType = DbType.Sqlite}, _cancellationToken);
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Failed to clone the Database. <DbToClone = {0}> <Message = {1}>", GetDbPath(), ex.Message);
                }
            }

            // clean on failure
            if (cloneDb == null)
            {
                // A failed copy or open removes the whole target folder, so the caller only has to
                // handle a null result.
                Utils.DeleteDirectory(targetFolder, true);
            }
            
            return cloneDb;
        }

        /// <summary>
        /// Applies every statement of a P1 file inside one transaction; individual statement
        /// failures are counted and logged but do not fail the run, and only cancellation or a
        /// missing or unreadable list returns false.
        /// </summary>
        public bool ApplyP1(string fileQueryPath)
        {
            _log.InfoFormat("Starting to apply P1 updates file ('{0}')", fileQueryPath);
            bool result = true;
            int rowsCount = 0;
            int executedUpdatesCount = 0;
            int failedUpdatesCount = 0;

            var watch = new Stopwatch();
            watch.Start();
            if (IsDbOpen())
            {
                List<string> queries = DbQueryBuilder.GenerateQueryList(fileQueryPath);
                if (queries != null)
                {
                    // Cancellation is polled only every P1CancelRowsInterval statements; with the
                    // default 100 it is checked before statements 0, 100, 200 and so on.
                    int p1CancelRowsInterval = Utils.GetValFromAppConfig("P1CancelRowsInterval", 100);
                    rowsCount = queries.Count;
                    using (DbTransaction transaction = _db.BeginTransaction())
                    {
                        using (DbCommand command = _db.CreateCommand())
                        {
                            foreach (var query in queries)
                            {
                                // executedUpdatesCount also counts failed statements, so the
                                // polling interval does not drift when statements throw.
                                if (executedUpdatesCount % p1CancelRowsInterval == 0 && _cancellationToken.IsCancellationRequested)
                                {
                                    result = false;
                                    break;  // leave the 'foreach' loop
                                }

                                try
                                {
                                    command.CommandText = query;

                                    // Zero affected rows is logged at debug level only and still
                                    // counts as a success.
                                    if (command.ExecuteNonQuery() == 0)
                                    {
                                        _log.DebugFormat("The update SQL statement '{0}' was executed without effected row(s).", query);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _log.WarnFormat("Failed to execute command. <Command = {0}> <Reason: {1}>", query, ex.Message);
                                    failedUpdatesCount++;
                                }

                                executedUpdatesCount++;
                            }
                        }

                        // Only cancellation sets result to false inside the loop, so a run with
                        // failed statements still commits the ones that succeeded.
                        if (result)
                        {
                            transaction.Commit();
                        }
                        else
                        {
                            transaction.Rollback();
                        }
                    }
                }
                else
                {
                    _log.ErrorFormat("Failed to generate queries list from p1 file. P1 failed. <File = {0}>", fileQueryPath);
                    result = false;
                }
            }
            else
            {
                _log.Error("Database is not open. Can't apply P1 update.");
                result = false;
            }

            watch.Stop();
            _log.InfoFormat("Finished applying P1. <Rows to execute: {0}> <Executed rows: {1}> <Failed rows: {2}> <Execution time: {3}>", 
                rowsCount, executedUpdatesCount, failedUpdatesCount, watch.Elapsed);
            
            return result;
        }


        /// <summary>
        /// Runs a P1 update laid out as folder Schema (holding a .sqlite file), Pre, Post and
        /// Maintenance; the Schema database is attached as Lib_src so scripts can read from it.
        /// </summary>
        public bool ApplyP1New(string dbFolder, bool isLast)
        {
            if (!Directory.Exists(dbFolder))
            {
                _log.ErrorFormat("'DB' folder does not exist <{0}>", dbFolder);
                return false;
            }

            bool res = true;
            bool lib_src_attached = false;
            try
            {
                var schemFolder = Path.Combine(dbFolder, "Schema");
                if (!Directory.Exists(schemFolder))
                {
                    _log.ErrorFormat("schemaFolder does not exist <{0}>", schemFolder);
                    return false;
                }

                // The recursive search takes the first .sqlite file found under Schema.
                string srcDbPath = Directory.GetFiles(schemFolder, "*.sqlite", SearchOption.AllDirectories).FirstOrDefault();
                if (string.IsNullOrEmpty(srcDbPath))
                {
                    _log.ErrorFormat("Could not find schema file at folder: {0}", schemFolder);
                    return false;
                }

                lib_src_attached = AttachDb(srcDbPath, "Lib_src");
                // Early returns before this point leave nothing attached, so they do not need the
                // detach below.
                if (!lib_src_attached) { return false; }

                // Post runs only after Pre succeeded; each folder commits its own transaction, so
                // Pre changes remain when Post fails.
                res = RunScripts(dbFolder, "Pre");
                if (res)
                {
                    res = RunScripts(dbFolder, "Post");
                }

                // Maintenance scripts run only on the last update of a sequence; both operands are
                // plain bools, so & and && give the same result here.
                if (res & isLast)
                {
                    res = RunScripts(dbFolder, "Maintenance");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from RunScripts outside its own try, such as a missing script folder
                // in Directory.GetFiles, end up here and make the result false.
                _log.Error(ex);
                res = false;
            }

            // The detach runs after the catch so Lib_src is released on success, script failure
            // and exceptions alike.
            if (lib_src_attached)
            {
                DetachDb("Lib_src");
            }

            return res;
        }

        /// <summary>
        /// Runs every file in one folder as a SQL script inside a single transaction; any exception
        /// leaves the transaction uncommitted so it is rolled back on dispose, and false is
        /// returned.
        /// </summary>
        private bool RunScripts(string p1DbFolder, string scriptFolder)
        {
            string folder = Path.Combine(p1DbFolder, scriptFolder);

            var files = Directory.GetFiles(folder).ToList();
            if (Utils.IsNullOrEmpty(files))
            {
                _log.InfoFormat("No script files. <folder = {0}> ", folder);
                // An empty folder counts as success, so an update without scripts in that phase
                // continues.
                return true;
            }

            // Execution order is file-name order under the default string comparer; for example
            // 10_a.sql runs before 2_b.sql, so names need zero-padded prefixes to keep numeric
            // order.
            files.Sort();

            _log.InfoFormat("Running scripts... <folder = {0}>", folder);
            try
            {
                using (DbTransaction tx = _db.BeginTransaction())
                {
                    foreach (var scriptFile in files)
                    {
                        _log.InfoFormat("Start applying P1 script: {0}", scriptFile);
                        string script = File.ReadAllText(scriptFile);
                        // Blank scripts are logged as errors but skipped; they do not fail the
                        // transaction.
                        if (string.IsNullOrWhiteSpace(script))
                        {
                            _log.ErrorFormat("No content found in script: {0}", scriptFile);
                            continue;
                        }

                        using (DbCommand command = _db.CreateCommand())
                        {
                            command.CommandText = script;
                            // The whole file goes into one command, so a script may hold several
                            // statements; executedRows is whatever the provider reports for that
                            // batch.
                            int executedRows = command.ExecuteNonQuery();
                            _log.InfoFormat("Finished applying P1 script: {0}. <executedRows = {1}>", scriptFile, executedRows);
                        }
                    }

                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying applying P1 script. <Exception = {0}>", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the private update
        /// </summary>
        public bool ApplyPrivateUpdate(IDatabase privateDb, List<string> sqlFiles)
        {
            // SQL files are applied first, each through ApplyP1 with its own transaction; any one
            // returning false stops the update before the merge.
            if (!ApplyPrivateUpdateSqlFiles(sqlFiles))
            {
                _log.Error("Failed to apply private content SQL files.");
                return false;
            }

            // in cases where there is no private DB
            if (privateDb == null)
            {
                _log.Info("Private content db is null - No Db update is available.");
                return true;
            }

            if (!privateDb.IsDbOpen())
            {
                _log.Error("Private content db closed - Skipping Db update.");
                return false;
            }

            // The pre-apply step runs only when the caller set ShouldRunPreApplyPrivateDbCode, and
            // its failure skips the merge.
            if(this.ShouldRunPreApplyPrivateDbCode)
            {
                if (!PreApplyPrivateContent(privateDb))
                {
                    _log.Error("Private content pre apply failed - Skipping Db update.");
                    return false;
                }
            }

            Stopwatch watch = new Stopwatch();
            watch.Start();

            List<string> tables = privateDb.GetTables();
            bool result;
            // A SQLite private database is merged through ATTACH; any other IDatabase is treated
            // as an OleDb (Access) source by MergeAccessTables.
            if (privateDb is SQLiteDatabase)
            {
                result = MergeSqliteTables(privateDb, tables);
            }
            else
            {
                result = MergeAccessTables(privateDb, tables);
            }

            watch.Stop();
            _log.DebugFormat("Private update (merge phase) execute time: {0}", watch.Elapsed);

            return result;
        }
        
        #region Methods

        public bool IsDbOpen()
        {
            // A connection object that exists but is not in the Open state counts as closed.
            return (_db != null && _db.State == ConnectionState.Open);
        }

        public DbConnection GetDbConnection()
        {
            return _db;
        }

        /// <summary>
        /// Get table names
        /// </summary>
        /// <returns>an empty list on failure</returns>
        public List<string> GetTables()
        {
            List<string> tables = new List<string>();
            try
            {
                using (var schemaTable = _db.GetSchema("Tables"))
                {
                    foreach (DataRow row in schemaTable.Rows)
                    {
                        // Keeps only rows whose TABLE_TYPE is "table", so views are left out; the
                        // names feed ANALYZE and merge loops.
                        if (row["TABLE_TYPE"].ToString().Equals("table", StringComparison.CurrentCultureIgnoreCase))
                        {
                            tables.Add(row["TABLE_NAME"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception, such as a null connection, the names collected so far are
                // returned rather than throwing.
                _log.Error(ex);
            }

            return tables;
        }

        public bool UpdateTable(DataTable dt)
        {
            return true;
        }

        public DataTable LoadTable(string tableName)
        {
            return new DataTable();
        }

        public static string SearchDbFile(string searchFolder)
        {
            try
            {
                // Searches all subfolders; when several files match, whichever GetFiles lists
                // first is used.
                var files = Directory.GetFiles(searchFolder, DEFAULT_DATABASE_NAME, SearchOption.AllDirectories);
                if (files.Any())
                {
                    return files.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to search for SQLite database. <SearchDir = {0}> <Message = {1}>",
                    searchFolder, ex.Message);
            }

            // Null means no file was found or the search threw, for example on a missing folder;
            // the constructor then carries a null path into Init.
            return null;
        }

        /// <summary>
        /// Keeps a single RUN_TIME_ID row in TBL_DB_PROP by deleting any existing one before
        /// inserting the new value.
        /// </summary>
        public bool InsertRuntimeId(string runtimeId)
        {
            if (!IsDbOpen())
            {
                return false;
            }

            bool res = true;

            _log.DebugFormat("Inserting RuntimeId to DB. <RuntimeId={0}>", runtimeId);

            try
            {
                using (var cmd = _db.CreateCommand())
                {
                    cmd.CommandText = "SELECT PROPERTY_VALUE FROM TBL_DB_PROP WHERE PROPERTY='RUN_TIME_ID'";
                    var oldRuntimeId = cmd.ExecuteScalar();
                    // A property that exists with a NULL value is returned as DBNull, which is not
                    // null, so it is also deleted and replaced.
                    if (oldRuntimeId != null)
                    {
                        // log and delete
                        _log.InfoFormat("RuntimeId already exists in the table. Replacing the old RuntimeId <Existing RuntimeId = {0}> <New RuntimeID = {1}>", 
                            oldRuntimeId, runtimeId);
                        cmd.CommandText = "DELETE FROM TBL_DB_PROP WHERE PROPERTY='RUN_TIME_ID'";
                        cmd.ExecuteNonQuery();
                    }

                    // insert the new id
                    cmd.CommandText = "INSERT INTO TBL_DB_PROP (PROPERTY , PROPERTY_VALUE) VALUES ('RUN_TIME_ID', @runtimeId)";
                    var param = cmd.CreateParameter();
                    param.ParameterName = "runtimeId";
                    // A null runtimeId is stored as an empty string rather than as NULL.
                    param.Value = (object)runtimeId ?? string.Empty;
                    cmd.Parameters.Add(param);
                    var rowsExec = cmd.ExecuteNonQuery();
                    // Zero inserted rows is treated as failure even though no exception was
                    // thrown.
                    if (rowsExec <= 0)
                    {
                        _log.ErrorFormat("Failed insert the runtimeId.");
                        res = false;
                    }
                }
            }
            catch (Exception ex)
            {
                res = false;
                _log.ErrorFormat("Failed insert the runtimeId. <Ex = {0}>", ex);
            }

            return res;
        }

        public string GetOdbcConnectionString()
        {
            // The connection string comes from OdbcSQLiteConnStr or the read-only default and is
            // parsed so individual keys can be overwritten.
            var sb = new OdbcConnectionStringBuilder(Utils.GetValFromAppConfig("OdbcSQLiteConnStr", DEFAULT_ODBC_CONNSTR));

            // Both Database and Data Source are set to this file's path, replacing any values in
            // the configured string.
            sb["Database"] = GetDbPath();
            sb["Data Source"] = GetDbPath();

            return sb.ConnectionString;
        }

        /// <summary>
        /// Deletes any unused, previously cloned databases. Active DBs are explicitly excluded from candidacy as a means 
        /// of ensuring that even accidental state change (one would have to go far out of their way to find and alter 
        /// the hard coded lists) of metadata will never cause harm to data.
        /// </summary>
        /// <param name="otherActiveDb">Another current database that is not the one being opened, but that must be explicitly excluded from consideration for deletion</param>
        /// <param name="defaultDbFolder">The folder of the default DB</param>
        public void DeleteUnusedDbs(DbInfo otherActiveDb, string defaultDbFolder)
        {
            // always start with a list of currently active DBs
            var explicitlyExcludedDbs = new List<string>();
            // The database this instance was opened on is always excluded, even when otherActiveDb
            // is null.
            explicitlyExcludedDbs.Add(GetDbPath());

            // if there are any other current DBs, add them to the list
            if (otherActiveDb != null)
            {
                explicitlyExcludedDbs.Add(otherActiveDb.FullPath);
            }

            // determine which found DBs are candidates for deletion (any without an active cache)
            var databasesToDelete = GetSQLiteDbsToDelete(explicitlyExcludedDbs, defaultDbFolder);

            // if any DBs are in our "hitlist," delete them
            if (!Utils.IsNullOrEmpty(databasesToDelete))
            {
                _log.InfoFormat("Starting to delete unused databases. <Dbs = \n{0}>", string.Join("\n", databasesToDelete));
                foreach (var dbInfo in databasesToDelete)
                {
                    _log.InfoFormat("Deleting unused db <DbInfo = {0}>", dbInfo);
                    // Each candidate is opened in delete mode and removed through its own Delete,
                    // which may remove its whole directory under DbsRootFolder; a null helper is
                    // only logged.
                    using (IDatabase db = UpdateBuilder.CreateDatabaseHelper(dbInfo, DbCreateType.Delete))
                    {
                        if (db != null)
                        {
                            db.Delete();
                        }
                        else
                        {
                            _log.ErrorFormat("Failed to create an IDatabase instance of DB, it will not be deleted. <DbInfo = {0}>", dbInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Preapply content to the DB
        /// </summary>
        public bool PreApplyPrivateContent(IDatabase privateDb)
        {
            // Delegates to the shared handler with this file's path and the same cancellation
            // token; its return value decides whether the merge runs.
            return SprintPrivateContentHandler.PreApplyPrivateContentFromSqliteToSqlite(privateDb, this.GetDbPath(), _cancellationToken);
        }

        /// <summary>
        /// Checks if the table exists.
        /// </summary>
        /// <param name="strTableName"></param>
        /// <returns>Returns true if the table exists, otherwise returns false.</returns>
        public bool IsTableExists(string strTableName)
        {
            // A closed database reports that no table exists rather than throwing.
            if (!IsDbOpen())
            {
                return false;
            }

            bool bResult = false;

            // The table name is passed as a parameter and compared against sqlite_master entries
            // of type table, so views with the name are not matched.
            string strQuery = string.Format(@"SELECT name FROM sqlite_master WHERE type='table' AND name = @tableName");

            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandText = strQuery;
                var param = cmd.CreateParameter();
                param.ParameterName = "tableName";
                param.Value = strTableName;
                cmd.Parameters.Add(param);

                object objName = cmd.ExecuteScalar();
                if (null != objName)
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Creates and returns a new database command.
        /// </summary>
        /// <returns>Returns IDbCommand, null if DB not open</returns>
        public IDbCommand CreateDbCommand()
        {
            // Callers receive null instead of a command bound to a closed or missing connection.
            if (IsDbOpen())
            {
                return _db.CreateCommand();
            }

            return null;
        }

        /// <summary>
        /// Set by the caller before ApplyPrivateUpdate to run PreApplyPrivateContent ahead of the
        /// merge.
        /// </summary>
        public bool ShouldRunPreApplyPrivateDbCode
        {
            get { return _shouldRunPreApplyPrivateDbCode; }
            set { _shouldRunPreApplyPrivateDbCode = value; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Lists every lib.sqlite under DbsRootFolder plus the default one, then drops the active
        /// paths; whatever remains is returned for deletion.
        /// </summary>
        private static List<DbInfo> GetSQLiteDbsToDelete(List<string> activeDbPaths, string defaultDbFolder)
        {
            var dbPaths = Directory.GetFiles(DbInfoManager.DbsRootFolder, DEFAULT_DATABASE_NAME, SearchOption.AllDirectories).ToList();
            // add the default DB
            if (!string.IsNullOrEmpty(defaultDbFolder))
            {
                var defaultDbPath = Path.Combine(defaultDbFolder, DEFAULT_DATABASE_NAME);
                // The default database is added only when its file actually exists.
                if (File.Exists(defaultDbPath))
                {
                    dbPaths.Add(defaultDbPath);
                }
            }

            foreach (var activeDbPath in activeDbPaths)
            {
                // Active paths are compared case-insensitively, so C:\Dbs\lib.sqlite and
                // c:\dbs\LIB.sqlite are treated as the same file and kept.
                dbPaths.RemoveAll(dbPath => activeDbPath.Equals(dbPath, StringComparison.CurrentCultureIgnoreCase));
            }

            return dbPaths.Select(dbPath => new DbInfo(dbPath, DbType.Sqlite)).ToList();
        }

        private bool OpenDbConnection(string dbFilePath)
        {
            try
            {
                // The existence check stops a missing file from being opened, where SQLite could
                // otherwise create a new empty database.
                if (!File.Exists(dbFilePath))
                {
                    _log.ErrorFormat("Database file does not exists. <dbFilePath = {0}>", dbFilePath);
                    return false;
                }

                // DxSqliteConnStrFormat must contain {0}, which receives the file path; the
                // default also sets a 50000-page cache.
                var conStr = string.Format(Utils.GetValFromAppConfig("DxSqliteConnStrFormat",
                    "Data Source={0};Version=3;Cache Size=50000;"), dbFilePath);
                _db = new SQLiteConnection(conStr);
                this._db.Open();
            }
            catch (Exception ex)
            {
                // Exceptions from building or opening the connection become false; Init then
                // closes and throws.
                _log.ErrorFormat("Could not open database. <Db = {0}> <Exception = {1}>'", dbFilePath, ex);
                return false;
            }

            return true;
        }

        private bool ApplyPrivateUpdateSqlFiles(List<string> sqlFiles)
        {
            bool result = true;
            var watch = new Stopwatch();
            watch.Start();

            // A null or empty list skips the loop and succeeds.
            if (sqlFiles != null && sqlFiles.Count > 0)
            {
                // apply the SQL files if exists

                foreach (var sqlFile in sqlFiles)
                {
                    // &= keeps running the remaining files after a failure but makes the overall
                    // result false if any file failed.
                    result &= ApplyP1(sqlFile);
                }
            }

            watch.Stop();
            _log.InfoFormat("Private content P1's execution time: {0}", watch.Elapsed);
            return result;
        }

        /// <summary>
        /// Access merge uses a DataSet plus a command builder rather than ATTACH. The return value
        /// is false when a table merge fails or is cancelled, and the transaction is rolled back.
        /// </summary>
        private bool MergeAccessTables(IDatabase privateDb, List<string> tables)
        {
            bool result = true;
            using (DbTransaction transaction = _db.BeginTransaction())
            {
                foreach (var table in tables)
                {
                    // Cancellation is checked before each table, and the first failed table ends
                    // the loop so the transaction is rolled back.
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        result = false;
                        break;
                    }

                    if (!MergeAccessTable(privateDb, table, transaction))
                    {
                        result = false;
                        break;
                    }
                }

                try
                {
                    if (result)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        _log.Error("Merge failed, performing rollback...");
                        transaction.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies one table from the OleDb source into the same-named SQLite table within the given
        /// transaction; false on cancellation or any exception, true for an empty source table.
        /// </summary>
        private bool MergeAccessTable(IDatabase privateDb, string tableName, DbTransaction transaction)
        {
            // The connection is cast to OleDbConnection below, so a non-OleDb connection throws
            // there and the table fails.
            DbConnection connPrivDb = privateDb.GetDbConnection();

            bool result = false;

            var watch = new Stopwatch();
            watch.Start();
            try
            {
                using (DataSet dataSet = new DataSet("PA"))
                {
                    string selectAllQuery = "select * from [" + tableName + "]";

                    using (OleDbDataAdapter accessAdapter = new OleDbDataAdapter(selectAllQuery, (OleDbConnection)connPrivDb))
                    {
                        // Important for not having missing records.
                        accessAdapter.AcceptChangesDuringFill = false;

                        accessAdapter.Fill(dataSet, tableName);
                    }

                    if (_cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }

                    DataTable dt = dataSet.Tables[0];

                    // An empty source table counts as merged without touching the target.
                    if (dt.Rows.Count == 0)
                    {
                        return true;
                    }

                    using (DbCommand command = _db.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // The same SELECT is used against SQLite so the command builder can derive
                        // INSERT commands from the target table's schema.
                        command.CommandText = selectAllQuery;

                        using (SQLiteDataAdapter sqliteAdapter = new SQLiteDataAdapter(command as SQLiteCommand))
                        {
                            using (SQLiteCommandBuilder cb = new SQLiteCommandBuilder(sqliteAdapter))
                            {
                                // Update sends the Added rows as INSERTs through the builder's
                                // commands; updated is the number of rows written.
                                int updated = sqliteAdapter.Update(dt);
                                result = true;

                                watch.Stop();
                                _log.InfoFormat("Finished merging table - <TableName = {0}> <ExecutedRows = {1}> <ElapsedTime = {2}>", tableName, updated, watch.Elapsed);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to merge table. <Table = {0}> <Exception = {1}>", tableName, ex);
            }

            return result;
        }

        /// <summary>
        /// Merge all the tables according to tables list.
        /// Using attach and not sqliteAdapter tables because - sqliteBeforeUpdate event tables require very big amount of memory.
        /// sqliteAdapter tables doesn't let us to 'shut off' these events so we won't use it.
        /// </summary>
        private bool MergeSqliteTables(IDatabase privateDb, List<string> tables)
        {
            // Merging needs the private file attached under a fixed alias; if the attach fails
            // nothing is merged.
            if (!AttachDb(privateDb.GetDbPath(), "PRIV_DB_TO_MERGE"))
            {
                return false;
            }

            bool result = true;

            using (DbTransaction transaction = _db.BeginTransaction())
            {
                foreach (var table in tables)
                {
                    // The short-circuit skips merging once cancellation is requested; either
                    // cancellation or a failed table rolls back every table merged so far.
                    if (_cancellationToken.IsCancellationRequested || !MergeSqliteTable(table, "PRIV_DB_TO_MERGE", transaction))
                    {
                        result = false;
                        break;
                    }
                }

                try
                {
                    if (result)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        _log.Error("Merge failed, performing rollback...");
                        transaction.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex);
                }
            }

            // The alias is detached after the transaction block has ended, whether it committed or
            // rolled back.
            DetachDb("PRIV_DB_TO_MERGE");

            return result;
        }

        /// <summary>
        /// The file path is bound as a parameter, but the alias is concatenated into the SQL, so it
        /// must be a plain identifier such as Lib_src or PRIV_DB_TO_MERGE.
        /// </summary>
        public bool AttachDb(string dbPath, string tmpName)
        {
            string query = "ATTACH @dbPath AS " + tmpName;
            try
            {
                _log.DebugFormat("Attaching to db for merge. DB = <{0}>", dbPath);
                using (DbCommand command = _db.CreateCommand())
                {
                    command.CommandText = query;
                    var param = command.CreateParameter();
                    param.ParameterName = "dbPath";
                    // A null path is bound as an empty string instead of NULL.
                    param.Value = (object)dbPath ?? string.Empty;
                    command.Parameters.Add(param);
                    command.ExecuteNonQuery();

                    return true;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
            
            return false;
        }

        /// <summary>
        /// Copies all rows with INSERT INTO t SELECT * FROM alias.t, which relies on both tables
        /// having the same column count and order.
        /// </summary>
        private bool MergeSqliteTable(string tbl, string privDbAlias, DbTransaction transaction)
        {
            bool result = false;

            var watch = new Stopwatch();
            watch.Start();
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(string.Format("INSERT INTO {0} SELECT * FROM {1}.{2}", tbl, privDbAlias, tbl)))
                {
                    // The command is built without a connection, so both transaction and
                    // connection are set explicitly before executing.
                    command.Transaction = transaction as SQLiteTransaction;
                    command.Connection = _db as SQLiteConnection;
                    int executedRows = command.ExecuteNonQuery();
                    result = true;

                    watch.Stop();
                    _log.InfoFormat("Finished merging table - <TableName = {0}> <ExecutedRows = {1}> <ElapsedTime = {2}>", tbl, executedRows, watch.Elapsed);
                }
            }
            catch (Exception ex)
            {
                // A failed insert, such as a missing table or a constraint violation, is logged
                // and reported as false so the caller rolls back.
                _log.ErrorFormat("Exception while trying to merge table. <Table = {0}> <Message = {1}>", tbl, ex.Message);
            }
            
            return result;
        }

        /// <summary>
        /// Detaches a database attached by AttachDb; false when the alias is unknown or the command
        /// fails.
        /// </summary>
        public bool DetachDb(string tmpName)
        {
            string query = "DETACH " + tmpName;
            try
            {
                _log.DebugFormat("Detaching from db for merge");
                using (DbCommand command = _db.CreateCommand())
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Only an open connection is closed, disposed and cleared; a connection object in any
        /// other state is left as it is.
        /// </summary>
        private void Close()
        {
            try
            {
                if (IsDbOpen())
                {
                    _db.Close();
                    _db.Dispose();
                    _db = null;
                }
            }
            catch (Exception ex)
            {
                // Close errors are logged as warnings and never thrown, so Dispose and Delete
                // continue after them.
                _log.WarnFormat("Could not close db. <Db = {0}> <Message = {1}>", GetDbPath(), ex.Message);
            }
        }
        #endregion
    }
}
