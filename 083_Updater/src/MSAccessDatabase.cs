/*
 * Wraps one password-protected Access database file, opened over OLE DB, behind IDatabase: it
 * opens and relinks the file, compacts, clones and deletes it, applies P1 SQL update files and
 * merges private-content tables. Construction opens the shared _db connection. For non-exclusive
 * opens it then rewrites the linked-file folder stored in TBL_PRODUCTION_TABLES to the database's
 * own folder and refreshes each linked table through DAO, so the main file and its linked files
 * move as a unit. Compact, Clone and Delete first collect the main file plus every linked file
 * while the connection is open, then close _db and work on the files, leaving this instance
 * closed. _shouldCompact is re-armed by P1 applies and private merges and cleared after a full
 * compaction pass. ApplyPrivateUpdate runs the private SQL files through ApplyP1 before merging
 * tables from a SQLite or Access private database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using log4net;
using System.Reflection;
using UpdaterUtils;
using JRO;
using Microsoft.Office.Interop.Access.Dao;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.InteropServices;
using Updater.PrivateContentHandler;
using System.Threading;

namespace Updater
{
    public class MSAccessDatabase : IDatabase
    {
        #region Data Members

        /// <summary>
        /// One logger shared by all instances; the static SearchDbFile and GetAccessDbsToDelete
        /// also log through it.
        /// </summary>
        private readonly static ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// File name looked for by SearchDbFile and the unused-db scan, and the name Clone expects
        /// the main file to have in the target folder.
        /// </summary>
        public const string DEFAULT_DATABASE_NAME = "lib.nlr";
        /// <summary>
        /// Read from app config when the instance is created, with a built-in default. It is reused
        /// for the OLE DB connection string, the DAO open in RefreshLinkedTables and each linked
        /// table's connect string.
        /// </summary>
        private string _password = Utils.GetValFromAppConfig("AccessPassword", "ACCESS_PASSWORD_PLACEHOLDER");

        /// <summary>
        /// Makes Dispose idempotent, so an explicit Dispose followed by the finalizer (or two
        /// explicit calls) closes only once.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// The single connection every query uses. It is null after Close, so GetDbPath returns
        /// empty and IsDbOpen returns false until DoOpen runs again.
        /// </summary>
        private DbConnection _db;
        /// <summary>
        /// Checked between files, tables and batches of P1 statements. Cancelling stops the loop
        /// but does not undo the work already done.
        /// </summary>
        private CancellationToken _cancellationToken;
        private const DbType _databaseType = DbType.Access;

        /// <summary>
        /// Rebuilt on every DoOpen, so it reflects the most recent open mode (exclusive or shared).
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// Backing field for ShouldRunPreApplyPrivateDbCode; decides whether ApplyPrivateUpdate
        /// runs the SQLite-to-Access pre-apply step.
        /// </summary>
        private bool _shouldRunPreApplyPrivateDbCode = false;

        /// <summary>
        /// Starts true so the first Compact call does real work. Compact clears it after a full
        /// pass; ApplyP1 sets it again, and ApplyPrivateUpdate sets it to its merge result.
        /// </summary>
        private bool _shouldCompact = true;

        /// <summary>
        /// Result of the last ApplyPrivateUpdateSqlFiles call. That method resets it to true, and
        /// any failing file sets it false.
        /// </summary>
        private bool _privateSqlFilesApplied = true;
        #endregion

        #region CTORs

        /// <summary>
        /// Resolves the file path before opening. If dbInfo.FullPath is empty but DbFolder is set,
        /// the folder tree is searched for lib.nlr. If both are empty, the constructor throws
        /// ArgumentNullException. If the search finds nothing, the path stays null, DoOpen fails on
        /// File.Exists, and Init throws.
        /// </summary>
        public MSAccessDatabase(DbInfo dbInfo, bool openExclusive, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;

            if (string.IsNullOrEmpty(dbInfo.FullPath))
            {
                if (!string.IsNullOrEmpty(dbInfo.DbFolder))
                {
                    // Writes the found path back into the caller's DbInfo object, so the caller
                    // sees the resolved path afterwards.
                    dbInfo.FullPath = SearchDbFile(dbInfo.DbFolder);
                }
                else
                {
                    throw new ArgumentNullException("dbInfo", "MSAccessDatabase CTOR expects to get valid 'dbInfo' as an argument.");
                }
            }

            Init(dbInfo.FullPath, openExclusive);
        }

        /// <summary>
        /// Used by Clone to open the copied file directly by path, without DbInfo resolution.
        /// </summary>
        private MSAccessDatabase(String dbPath, bool openExclusive, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            Init(dbPath, openExclusive);
        }

        /// <summary>
        /// Every constructed instance has passed a successful open, and for shared opens a
        /// successful relink. Otherwise the connection is closed and a plain Exception is thrown.
        /// Exclusive opens skip RelinkDb, so the linked-table paths are left exactly as stored in
        /// the file.
        /// </summary>
        private void Init(string fullDbPath, bool openExclusive)
        {
            bool result = DoOpen(fullDbPath, _password, openExclusive);
            if (result && !openExclusive)
            {
                result = RelinkDb();
            }

            if (!result)
            {
                Close();
                throw new Exception("Failed to initialize database: " + fullDbPath);
            }
        }

        /// <summary>
        /// The finalizer reuses Dispose so an undisposed instance still releases its OLE DB
        /// connection.
        /// </summary>
        ~MSAccessDatabase()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The flag is set before Close, so an exception thrown further down cannot cause a
            // second close attempt.
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            Close();
            // After an explicit Dispose the finalizer would only repeat the work, so it is
            // suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Open

        /// <summary>
        /// Open <paramref name="dbFilePath"/> db 
        /// </summary>
        /// <param name="dbFilePath">File to open</param>
        /// <param name="password">Password for db</param>
        /// <param name="openExclusive">Determines if exlusive mode is needed</param>
        /// <returns>True if the db was opened</returns>
        private bool DoOpen(string dbFilePath, string password, bool openExclusive)
        {
            // A missing file returns false without logging; the constructor path turns this into
            // Init's exception.
            if (!File.Exists(dbFilePath))
            {
                return false;
            }

            bool res = true;
            try
            {
                _connectionString = CreateConnectionString(dbFilePath, password, openExclusive);
                // Any previous connection is disposed before _db is replaced, which matters when
                // CompactIfNeeded reopens an instance that may still hold a connection.
                Close();
                _db = new OleDbConnection(_connectionString);
                _db.Open();
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Could not open database. <Db = {0}> <Message = {1}>'", dbFilePath, exc.Message);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Builds an ACE OLE DB string with the database password and locking-mode property. For
        /// example, openExclusive=true adds Mode=Share Exclusive, so no other process can open the
        /// file while this connection holds it.
        /// </summary>
        private static string CreateConnectionString(string dbFile, string password, bool openExclusive)
        {
            var connectionString = new OleDbConnectionStringBuilder()
            {
                Provider = "Microsoft.ACE.OLEDB.12.0",
                DataSource = dbFile,
                PersistSecurityInfo = true
            };

            connectionString.Add("Jet OLEDB:Database Password", password);
            connectionString.Add("Jet OLEDB:Database Locking Mode", 0);

            if (openExclusive)
            {
                connectionString.Add("Mode", "Share Exclusive");
            }

            return connectionString.ToString();
        }

        /// <summary>
        /// Only an open connection is disposed and nulled; a connection object in any other state
        /// is left in _db. Exceptions are logged and reported as false, and the callers in this
        /// class ignore that result.
        /// </summary>
        private bool Close()
        {
            try
            {
                if (IsDbOpen())
                {
                    var dbPath = GetDbPath();
                    _log.DebugFormat("Closing DB... <DB = {0}>", dbPath);
                    _db.Dispose();
                    _db = null;
                    _log.DebugFormat("Closed DB <DB = {0}>", dbPath);
                }
            }
            catch (Exception e)
            {
                _log.WarnFormat("Could not close db. <Db = {0}> <Message = {1}>", GetDbPath(), e.Message);
                return false;
            }

            return true;
        }
        #endregion

        #region Compact
        /// <summary>
        /// Compacts the main file and every linked file, then leaves the connection closed. Nothing
        /// reopens it here; CompactIfNeeded does that itself. Cancelling mid-loop returns false
        /// with _shouldCompact still true, so a later call retries all files.
        /// </summary>
        public bool Compact()
        {
            if (!_shouldCompact)
            {
                _log.InfoFormat("DB already compacted. Skipping...");
                return true;
            }

            // SkipCompact is compared case-sensitively, so only the exact text "True" skips. A
            // closed database also skips, because the file list comes from the open connection.
            if (!IsDbOpen() || Utils.GetValFromAppConfig("SkipCompact", "False").Equals("True"))
            {
                _log.Info("Skipping compact...");
                return true;
            }

            var dbFiles = new List<string> { GetDbPath() };
            // Must run before Close, since it queries _db. A null result (a missing linked file or
            // a failed query) means only the main file gets compacted.
            var linkedTables = GetLinkedTables();
            if (linkedTables != null)
                dbFiles.AddRange(linkedTables);

            // Closing releases the file handles so JRO can replace the files on disk.
            Close();
            foreach (string dbFile in dbFiles)
            {
                if (_cancellationToken.IsCancellationRequested)
                    return false;
                Compact(dbFile);
            }

            _shouldCompact = false;
            return true;
        }

        /// <summary>
        /// Compacts one file into TmpDB.nlr in the same folder through the JRO JetEngine COM
        /// object, then moves the result over the original, deleting the original first. On any
        /// exception the temp file is removed and false is returned. The log then shows finalSize
        /// as 0, or both sizes as 0 if the file could not be read.
        /// </summary>
        private bool Compact(string db)
        {
            bool res = true;

            var timer = new System.Diagnostics.Stopwatch();
            timer.Start();
            _log.InfoFormat("Starting to compact library: '{0}' ", db);
            string tmpDb = string.Empty;

            long initialSize = 0, finalSize = 0;
            try
            {
                FileInfo fi = new FileInfo(db);
                initialSize = fi.Length;
                // The temp name is fixed per folder. The caller's loop compacts one file at a
                // time, so the name is reused in sequence.
                tmpDb = Path.Combine(Path.GetDirectoryName(db), "TmpDB.nlr");

                // A config template whose {0} is filled once for the source and once for the
                // destination. It names the Jet 4.0 provider, unlike the ACE provider used for the
                // main connection.
                string acssdbConnectionStr = Utils.GetValFromAppConfig("DxAccessConnStr", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password=ACCESS_PASSWORD_PLACEHOLDER");
                string tmpAccsssdbConnectionStr = string.Format(acssdbConnectionStr, tmpDb);
                string accsssdbConnectionStr = string.Format(acssdbConnectionStr, db);
                JetEngine jet = (JetEngine)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("DE88C160-FF2C-11D1-BB6F-00C04FAE22DA")));
                jet.CompactDatabase(accsssdbConnectionStr, tmpAccsssdbConnectionStr);

                Utils.MoveFile(tmpDb, db, deleteFileBeforeMove: true);
                fi.Refresh();
                finalSize = fi.Length;
                Marshal.ReleaseComObject(jet);
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Failed to compact the file: '{0}'. Message: '{1}'", db, exc.Message);
                Utils.DeleteFile(tmpDb, true, false);
                res = false;
            }

            timer.Stop();
            _log.InfoFormat("Complete compact library. File - {0} , Initial Size - {1}, Final Size - {2} , Execution time - {3}", db, initialSize, finalSize, timer.Elapsed);
            return res;
        }
        #endregion

        /// <summary>
        /// Works only on an open instance, since both the path and the linked-file list come from
        /// the live connection; a closed instance returns false. Either branch closes the
        /// connection before deleting, because open files cannot be removed.
        /// </summary>
        public bool Delete()
        {
            bool res = true;
            if (IsDbOpen())
            {
                string db = GetDbPath();
                _log.InfoFormat("Deleting the DB: '{0}'", db);

                // A non-empty result is taken as the folder under DbsRootFolder that holds this
                // database, and that whole folder is removed rather than individual files.
                string dirUnderDbsRootPath = Utils.GetPathDirUnderDbsRoot(DbInfoManager.DbsRootFolder, db);
                if (!string.IsNullOrEmpty(dirUnderDbsRootPath)) // The DB is part of DBs structure
                {
                    Close();
                    res = Utils.DeleteDirectory(dirUnderDbsRootPath);
                }
                else
                {
                    var dbFiles = new List<string> { db };
                    // As in Compact, a null list means only the main file is deleted.
                    var linkedTables = GetLinkedTables();
                    if (linkedTables != null)
                        dbFiles.AddRange(linkedTables);

                    Close();
                    res = Utils.DeleteFilesList(dbFiles);
                }
            }
            else
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Returns the connection's DataSource, the file path from the connection string. It
        /// returns empty once the instance has been closed by Compact, Clone, Delete or Dispose.
        /// </summary>
        public string GetDbPath()
        {
            if (_db == null)
            {
                return String.Empty;
            }

            return _db.DataSource;
        }

        public string GetInstName()
        {
            return DEFAULT_DATABASE_NAME;
        }

        #region Clone
        /// <summary>
        /// Needs free space of at least the margin plus the main file plus every linked file.
        /// Example: margin 500MB, main 300MB, linked 200MB requires 1000MB free. If any linked file
        /// is missing, GetLinkedTables returns null and only the main file counts. Any exception is
        /// logged and treated as enough space.
        /// </summary>
        public bool HasEnoughDiskSpaceToClone(string targetPath)
        {
            var res = true;
            try
            {
                long diskFreeSpace = Utils.GetDiskFreeSize(targetPath);
                long cloneSize = new FileInfo(GetDbPath()).Length;
                var linkedTables = GetLinkedTables();
                if (!Utils.IsNullOrEmpty(linkedTables))
                {
                    cloneSize += linkedTables.Sum(linkedTable => new FileInfo(linkedTable).Length);
                }

                long margin = Utils.GetDiskSpaceMarginForBuild();
                res = diskFreeSpace >= margin + cloneSize;
                if (!res)
                {
                    _log.ErrorFormat("Not enough disk space to clone the DB. <MinRequiredSpace = {0}MB ({1}MB + {2}MB = Margin + DB size)> <FreeSpace = {3}MB>",
                        (margin + cloneSize) / 1024 / 1024,
                        margin / 1024 / 1024,
                        cloneSize / 1024 / 1024,
                        diskFreeSpace / 1024 / 1024);
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Failed to check if has enough disk space to clone, assuming we have the space. <Exception = {0}>", exc);
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Copies the main and linked files into targetFolder, then opens the copy as a new
        /// instance; this instance is left closed. The result is null on cancel, a copy failure or
        /// an open failure, and in each of those cases targetFolder is deleted.
        /// </summary>
        public IDatabase Clone(string targetFolder)
        {
            if (_db == null || !Utils.CreateDirectory(targetFolder)) // In case no DB was created or was unable to creat the target folder, no point to try and clone
            {
                return null;
            }

            var clonedDbSuccessfully = true;
            var mainDbPath = GetDbPath();
            // Each file's target path is made by replacing this folder text with targetFolder.
            // Example: C:\dbs\a\lib.nlr with target C:\dbs\b becomes C:\dbs\b\lib.nlr.
            var originalFolder = Path.GetDirectoryName(mainDbPath); // Backing up the received db's folder (for later use)

            var db = new List<string> { mainDbPath };
            var linkedTables = GetLinkedTables();
            if (linkedTables != null)
                db.AddRange(linkedTables);

            // Copying waits until the connection is closed so the files are not held open.
            Close(); // We want to first close the connection with the DBs and only then copy them
            foreach (string dbFile in db)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    clonedDbSuccessfully = false;
                    break;
                }

                string targetFile = dbFile.Replace(originalFolder, targetFolder);
                clonedDbSuccessfully = Utils.CopyFile(dbFile, targetFile);
                if (!clonedDbSuccessfully)
                {
                    break;;
                }
            }

            MSAccessDatabase msAccessDb = null;
            if (clonedDbSuccessfully)
            {
                try
                {
                    // The copy is opened non-exclusive, so its Init runs RelinkDb and points the
                    // copied linked tables at targetFolder rather than the original folder. The
                    // main file must be named lib.nlr for this path to exist.
                    msAccessDb = new MSAccessDatabase(Path.Combine(targetFolder, DEFAULT_DATABASE_NAME), false, _cancellationToken);
                }
                catch (Exception exc)
                {
                    _log.ErrorFormat("Failed to clone the Database. <DbToClone = {0}> <Message = {1}>", GetDbPath(), exc.Message);
                }
            }

            // msAccessDb is null for every failure path (copy failure, cancellation or constructor
            // exception), so the partly filled target folder is removed in all of them.
            if (msAccessDb == null) // Only request to delete target folder in case clone fail, but only if obj failed - Otherwise we'll delete it (if we have, since the last time didn't open successfully)
            {
                Utils.DeleteDirectory(targetFolder); 
            }


            return msAccessDb;
        }

        /// <summary>
        /// Returns true when nothing is linked. Otherwise it first stores the current folder as
        /// every row's link path, then re-reads the rows so their computed Location uses the new
        /// folder, and only then refreshes the DAO links.
        /// </summary>
        private bool RelinkDb()
        {
            DataTable table = GetLinkedTablesDataTable();
            if (table == null || table.Rows == null || table.Rows.Count == 0) // Nothing to update      
            {
                return true;
            }

            bool res = UpdatePathParam();
            if (res)
            {
                // Location is built in SQL from Linked_File_Path, so the rows read before the
                // update would still carry the old folder.
                table = GetLinkedTablesDataTable();
                res = table != null && RefreshLinkedTables(table);
            }
            return res;
        }

        /// <summary>
        /// Sets Linked_File_Path on every row of TBL_PRODUCTION_TABLES, since there is no WHERE
        /// clause, using a positional ? parameter as OLE DB requires. It reports success only when
        /// at least one row changed.
        /// </summary>
        private bool UpdatePathParam()
        {
            bool res = false;
            try
            {
                string dbDir = Path.GetDirectoryName(GetDbPath());
                using (DbCommand cmd = _db.CreateCommand())
                {
                    cmd.CommandText = "UPDATE TBL_PRODUCTION_TABLES SET [Linked_File_Path]=?";
                    DbParameter dbDirParam = cmd.CreateParameter();
                    dbDirParam.Value = (object)dbDir ?? string.Empty;
                    cmd.Parameters.Add(dbDirParam);
                    res = cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to update path params. <Message = {0}>", exc.Message);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Opens the main file through DAO with the same password. For each row it points the
        /// TableDef named TblName at its Location file, with the same table name, and refreshes the
        /// link. Example: TblName "X" and Location "D:\db\x.nlr" give
        /// ";DATABASE=D:\db\x.nlr;TABLE=X;PWD=...;". The first exception ends the loop, so later
        /// rows stay unrefreshed, and the DAO database is closed either way.
        /// </summary>
        private bool RefreshLinkedTables(DataTable linkedTablesDt)
        {
            bool res = true;
            string mainDbPath = GetDbPath();

            Microsoft.Office.Interop.Access.Dao.Database daoDb = null;
            try
            {
                DBEngine daoDbEngine = new DBEngine();
                daoDb = daoDbEngine.OpenDatabase(mainDbPath, false, false, "; pwd=" + _password);
                foreach (DataRow linkedTable in linkedTablesDt.Rows)
                {
                    TableDef td = daoDb.TableDefs[linkedTable.Field<string>("TblName").Trim()];
                    td.Connect = string.Format(";DATABASE={0};TABLE={1};PWD={2};",
                        linkedTable.Field<string>("Location").Trim(), linkedTable.Field<string>("TblName").Trim(), _password);
                    td.RefreshLink();
                }
            }

            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while refreshing linked tables. <Db = {0}> <Message = {1}>", mainDbPath, exc.Message);
                res = false;
            }

            if (daoDb != null)
            {
                daoDb.Close();
            }

            return res;
        }

        /// <summary>
        /// All or nothing: returns null when there are no linked rows, when the query fails, or
        /// when any listed file is missing. Several tables linked to one file each add that path,
        /// so the list can hold repeats.
        /// </summary>
        private List<String> GetLinkedTables()
        {
            List<String> linkedTables = null;
            try
            {
                DataTable dt = GetLinkedTablesDataTable();

                if (dt?.Rows != null && dt.Rows.Count > 0)
                {
                    linkedTables = new List<String>();
                    foreach (DataRow row in dt.Rows)
                    {
                        var linkedLocation = row.Field<string>("Location").Trim();
                        if (!File.Exists(linkedLocation))
                        {
                            return null;
                        }
                        linkedTables.Add(linkedLocation);
                    }
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Failed to get linked tables. <Message = {0}>", exc.Message);
                linkedTables = null;
            }

            return linkedTables;
        }
        #endregion

        /// <summary>
        /// Reads the linked rows with Location built in SQL as folder + "\" + file name. Any
        /// failure, such as a null _db or a missing table, is logged at info level and returns
        /// null, which RelinkDb treats as nothing to relink.
        /// </summary>
        private DataTable GetLinkedTablesDataTable()
        {
            try
            {
                using (DbCommand cmd = _db.CreateCommand())
                {
                    cmd.CommandText = "SELECT Table_ID, Table_Name as TblName, [Linked_File_Path] & '\\' & [Linked_Files_Name] as Location FROM TBL_PRODUCTION_TABLES WHERE Is_Linked=true ";
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable table = new DataTable();
                        table.Load(reader);
                        return table;
                    }
                }
            }
            catch (Exception exc)
            {
                _log.InfoFormat("Failed to open get linked tables. <Message = {0}>", exc.Message);
            }

            return null;
        }

        /// <summary>
        /// The new P1 format attaches a SQLite schema database (Schema/lib.sqlite) and runs its
        /// scripts; an Access database cannot attach it, so the package is refused.
        /// </summary>
        public bool ApplyP1New(string dbFolder, bool isLast)
        {
            // Returns false without touching the database, leaving _shouldCompact unchanged.
            _log.ErrorFormat("The new P1 format (SQLite schema and scripts) cannot be applied to an Access database. <DbFolder = {0}> <Db = {1}>", dbFolder, GetDbPath());
            return false;
        }

        /// <summary>
        /// Executes each statement DbQueryBuilder produces from the file on one reused command. A
        /// failing statement is counted and logged but does not fail the apply. The result is false
        /// only for a closed database, an unreadable file or cancellation.
        /// </summary>
        public bool ApplyP1(string fileQueryPath)
        {
            _log.InfoFormat("Starting to apply P1 updates file ('{0}')", fileQueryPath);

            bool applyResult = true;
                
            int rowsToExecute = 0;
            int executedRows = 0;
            int errorCounter = 0;
            Stopwatch timer = new Stopwatch();

            timer.Start();
            if (IsDbOpen())
            {
                List<string> queryList = DbQueryBuilder.GenerateQueryList(fileQueryPath);
                if (queryList != null)
                {
                    // Cancellation is checked before statements 1, 101, 201 and so on for the
                    // default interval of 100, so up to interval minus one statements run after a
                    // cancel request.
                    int cancelInterval = Utils.GetValFromAppConfig("P1CancelRowsInterval", 100); 
                    rowsToExecute = queryList.Count;
                    using (DbCommand cmd = _db.CreateCommand())
                    {
                        foreach (string command in queryList)
                        {
                            //CancellationToken is taking so much time running
                            if (executedRows % cancelInterval == 0) //Better to block only 1 in updateX rows
                            {
                                if (_cancellationToken.IsCancellationRequested)
                                {
                                    applyResult = false;
                                    break;
                                }
                            }
                           

                            try
                            {
                                cmd.CommandText = command;
                                int appliedRows = cmd.ExecuteNonQuery();
                                if (appliedRows == 0)
                                {
                                    _log.DebugFormat("The update SQL statement '{0}' was executed without effected row(s).", command);
                                }
                            }
                            catch (Exception exc)
                            {
                                _log.WarnFormat("Failed to execute command. <Command = {0}> <Reason: {1}>", command, exc.Message);
                                ++errorCounter;
                            }

                            ++executedRows;
                        }
                    }
                    //Marking DB to compact, to compact only if there was an update of access db records
                    _shouldCompact = true;
                    // Runs even when the loop stopped on cancellation, and its result is ignored.
                    // It may close and reopen _db when the file has grown past the threshold.
                    CompactIfNeeded();
                }
                else
                {
                    _log.ErrorFormat("Failed to generate queries list from p1 file. P1 failed. <File = {0}>", fileQueryPath);
                    applyResult = false;
                }
            }
            else
            {
                _log.Error("Database is not open. Can't apply P1 update.");
                applyResult = false;
            }

            timer.Stop();
            _log.InfoFormat("Finished applying P1. Rows to execute: {0} , Executed rows: {1} , Failed rows: {2} , Execution time: {3}",
                    rowsToExecute, executedRows, errorCounter, timer.Elapsed);

            return applyResult;
        }

        /// <summary>
        /// Looks only at the main file's size against the configured threshold, an int in bytes
        /// with a built-in default. Above it, Compact runs (it can still skip for its own reasons)
        /// and the file is reopened shared. The reopen goes through DoOpen directly, so no relink
        /// happens. Any exception, including an empty path from a closed connection, returns false.
        /// </summary>
        private bool CompactIfNeeded()
        {
            bool res = true;
            try
            {
                int compactThreshold = Utils.GetValFromAppConfig("AccessCompactThresholdInBytes", 0x4CCCCCCC);
                FileInfo dbFileInfo = new FileInfo(GetDbPath());
                if (dbFileInfo.Length > compactThreshold)
                {
                    _log.InfoFormat("Access file reached threshold size. Compacting... <DbFullPath = {0}> <FileSize = {1}>",
                        dbFileInfo.FullName, dbFileInfo.Length);
                    Compact();
                    res = DoOpen(dbFileInfo.FullName, _password, false);
                }
            }
            catch (Exception exc)
            {
                _log.Error(exc);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Order matters: the private SQL files go first, and any failure stops everything. A null
        /// private db then counts as success, while a closed one counts as failure. Next comes the
        /// optional pre-apply conversion, and finally the merge, chosen by the private db's runtime
        /// type.
        /// </summary>
        public bool ApplyPrivateUpdate(IDatabase privateDb, List<string> sqlFiles)
        {
            ApplyPrivateUpdateSqlFiles(sqlFiles);
            if (!_privateSqlFilesApplied)
            {
                _log.Error("Failed to apply private content SQL files.");
                return false;
            }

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

            if (ShouldRunPreApplyPrivateDbCode)
            {
                if (!PreApplyPrivateContent(privateDb))
                {
                    _log.Error("Private content pre apply failed - Skipping Db update.");
                    return false;
                }
            }

            Stopwatch timer = new Stopwatch();
            timer.Start();
            List<string> tables = privateDb.GetTables();
            var res = privateDb is SQLiteDatabase ? MergeSqliteTables(privateDb, tables) : MargeAccessTables(privateDb, tables);
            // A failed merge also disarms compaction, so Compact will skip until ApplyP1 re-arms
            // it.
            _shouldCompact = res; // If results succeeded
            timer.Stop();
            _log.DebugFormat("Private update (merge phase) execute time: {0}", timer.Elapsed);
            return res;
        }

        /// <summary>
        /// Stops at the first cancel or failed table. Tables merged earlier keep their inserted
        /// rows.
        /// </summary>
        private bool MergeSqliteTables(IDatabase privateDb, List<string> tables)
        {
            foreach (string table in tables)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                if (!MergeSqliteTable(privateDb, table))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the whole SQLite table with AcceptChangesDuringFill off, so every row stays in the
        /// Added state. The OleDbCommandBuilder then generates INSERTs into the same-named Access
        /// table, and adp.Update inserts each row; three rows read give recordUpdated 3. An empty
        /// table returns true, and any exception, such as a key clash, returns false.
        /// </summary>
        private bool MergeSqliteTable(IDatabase privateDb, string tableName)
        {
            DbConnection privateConn = privateDb.GetDbConnection();
            bool res = false;

            try
            {
                using (DataTable datatable = new DataTable())
                {
                    Stopwatch timer = new Stopwatch();
                    timer.Start();
                    string query = "select * from " + "[" + tableName + "]";
                    // The cast holds because ApplyPrivateUpdate sends only SQLiteDatabase
                    // instances here.
                    using (SQLiteDataAdapter sql = new SQLiteDataAdapter(query, (SQLiteConnection) privateConn))
                    {
                        sql.AcceptChangesDuringFill = false;
                        sql.Fill(datatable);
                    }

                    if (_cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }

                    if (datatable.Rows.Count == 0)
                    {
                        return true; // Nothing to merge
                    }

                    using (DbCommand cmd = _db.CreateCommand())
                    {
                        // The same SELECT is set on the Access side only so the command builder
                        // can read the target schema to build its INSERT.
                        cmd.CommandText = query;
                        using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd as OleDbCommand))
                        {
                            using (OleDbCommandBuilder cb = new OleDbCommandBuilder(adp))
                            {
                                int recordUpdated = adp.Update(datatable);
                                res = true;
                                timer.Stop();
                                _log.InfoFormat("Finished merging table - <TableName = {0}> <ExecutedRows = {1}> <ElapsedTime = {2}>",
                                    tableName, recordUpdated, timer.Elapsed);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to merge table. <Table = {0}> <Exception = {1}>",
                    tableName, exc);
            }

            return res;
        }

        /// <summary>
        /// Copies each table with one Jet INSERT ... SELECT that reads the private file directly,
        /// through the [MS Access;DATABASE=path].[table] syntax, so only the private db's path is
        /// used. SELECT * means the column order must match. The first failure is logged at debug
        /// level and returns false, leaving earlier tables inserted.
        /// </summary>
        private bool MargeAccessTables(IDatabase privateDb, List<string> tables)
        {
            string privateDbPath = privateDb.GetDbPath();

            foreach (string table in tables)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                try
                {
                    using (DbCommand cmd = _db.CreateCommand())
                    {
                        cmd.CommandText = "insert into" + " [" + table + "] " 
                            + "select" + " * " 
                            + "from" + " [MS Access;DATABASE=" + privateDbPath + "].[" + table + "]";

                        int executedRows = cmd.ExecuteNonQuery();
                        _log.DebugFormat("<Table = {0}> <Updated rows = {1}> <Command = {2}>", table, executedRows, cmd.CommandText);
                    }
                }
                catch (Exception exc)
                {
                    _log.Debug(exc);
                    return false;
                }
            }

            return true;
        }

        private void ApplyPrivateUpdateSqlFiles(List<string> sqlFiles)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            // The flag is reset first so the result of an earlier call does not carry over.
            _privateSqlFilesApplied = true;
            if (sqlFiles != null && sqlFiles.Count > 0)
            {
                foreach (var sqlFile in sqlFiles)
                {
                    // Failures do not stop the loop, so every file is attempted. Each ApplyP1 may
                    // compact and reopen the connection.
                    if (!ApplyP1(sqlFile))
                    {
                        _privateSqlFilesApplied = false;
                    }

                }
            }
            timer.Stop();
            _log.InfoFormat("Private content P1's execution time: {0}", timer.Elapsed);
        }

        public bool IsDbOpen()
        {
            // Checks the state as well, since a connection object can still be present but not
            // open.
            return _db != null && _db.State == ConnectionState.Open;
        }

        public DbConnection GetDbConnection()
        {
            // Hands out the shared connection itself. Compact, Clone, Delete and Dispose dispose
            // it, so callers must not keep it across those calls.
            return _db;
        }

        #region Db files handling
        /// <summary>
        /// Searches recursively and returns the first match in the order Directory.GetFiles gives.
        /// It returns null when nothing is found, or when the search throws, for example on a
        /// missing folder.
        /// </summary>
        public static string SearchDbFile(string searchFolder)
        {
            try
            {
                string[] files = Directory.GetFiles(searchFolder, DEFAULT_DATABASE_NAME, SearchOption.AllDirectories);

                if (files.Any())
                {
                    return files.FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to search for access database. <SearchDir = {0}> <Message = {1}>",
                    searchFolder, exc.Message);
            }
            return null;
        }
        #endregion

        #region Single DB Specific

        /// <summary>
        /// Keeps a single RUN_TIME_ID row in TBL_DB_PROP: an existing value is logged, deleted,
        /// then replaced. A null runtimeId is stored as an empty string. The delete and insert are
        /// separate statements, so a failed insert leaves no RUN_TIME_ID row. The result is false
        /// when closed, when nothing is inserted, or on any exception.
        /// </summary>
        public bool InsertRuntimeId(string runtimeId)
        {
            if (!IsDbOpen())
            {
                return false;
            }

            bool result = true;
            _log.DebugFormat("Inserting RuntimeId to DB. <RuntimeId={0}>", runtimeId);

            try
            {
                using (DbCommand cmd = _db.CreateCommand())
                {
                    // Check if RunTimeId already exists and if so delete it
                    cmd.CommandText = "SELECT PROPERTY_VALUE FROM TBL_DB_PROP WHERE PROPERTY='RUN_TIME_ID'";
                    object existingVal = cmd.ExecuteScalar();
                    if (existingVal != null)
                    {
                        _log.ErrorFormat("RuntimId already exists in the table. Replacing the old RuntimeId <Existing RuntimeId = {0}> <New RuntimeID = {1}>", existingVal, runtimeId);
                        cmd.CommandText = "DELETE FROM TBL_DB_PROP WHERE PROPERTY='RUN_TIME_ID'";
                        cmd.ExecuteNonQuery();
                    }

                    // The same command is reused. The earlier SELECT and DELETE had no parameters,
                    // so the one parameter added here lines up with the single ?.
                    cmd.CommandText = "INSERT INTO TBL_DB_PROP (PROPERTY , PROPERTY_VALUE) VALUES ('RUN_TIME_ID', ?)";
                    DbParameter runtimeIdParam = cmd.CreateParameter();
                    runtimeIdParam.Value = (object)runtimeId ?? string.Empty;
                    cmd.Parameters.Add(runtimeIdParam);
                    if (cmd.ExecuteNonQuery() <= 0)
                    {
                        _log.ErrorFormat("Failed insert the runtimeId.");
                        result = false;
                    }
                }
            }
            catch (Exception exc)
            {
                result = false;
                _log.ErrorFormat("Failed insert the runtimeId. <Ex = {0}>", exc);
            }

            return result;
        }

        /// <summary>
        /// Starts from the configured ODBC string, with a built-in Access driver default, and adds
        /// DBQ set to the current path. That path is empty when the connection is closed.
        /// </summary>
        public string GetOdbcConnectionString()
        {
            OdbcConnectionStringBuilder res = new OdbcConnectionStringBuilder(
                Utils.GetValFromAppConfig("OdbcAccessConnStr", "Driver={Microsoft Access Driver (*.mdb, *.accdb)};FIL=MS Access;PWD=ACCESS_PASSWORD_PLACEHOLDER;"))
                    {
                        {"DBQ", GetDbPath()}
                    };
            return res.ConnectionString;
        }

        /// <summary>
        /// Lists only schema rows whose type is TABLE, with trimmed names. It returns null rather
        /// than an empty list when closed, when no tables are found, or on error.
        /// </summary>
        public List<string> GetTables()
        {
            List<string> tables = null;
            try
            {
                if (IsDbOpen())
                {
                    object[] restrictions = { null, null, null, "TABLE" };
                    var tableSchema = ((OleDbConnection) _db).GetOleDbSchemaTable(OleDbSchemaGuid.Tables, restrictions);

                    if (tableSchema != null
                        && tableSchema.Rows != null
                        && tableSchema.Rows.Count > 0)
                    {
                        tables = new List<string>();
                        foreach (DataRow row in tableSchema.Rows)
                        {
                            var tableName = row.Field<string>("TABLE_NAME").Trim();
                            tables.Add(tableName);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("Exception while trying to get the tables. <Exception = {0}>", exc);
            }

            return tables;
        }

        public bool UpdateTable(DataTable dt)
        {
            return true;

        }
        /// <summary>
        /// Picks the provider factory from the connection type's namespace, which serves as the
        /// invariant name here. AcceptChangesDuringFill is off so the rows stay Added, letting
        /// another adapter insert them. Unlike most methods, errors are not caught. The result is
        /// null only when closed.
        /// </summary>
        public DataTable LoadTable(string tableName)
        {
            if (!IsDbOpen())
            {
                return null;
            }

            using (DbDataAdapter adapter = DbProviderFactories.GetFactory(_db.GetType().Namespace).CreateDataAdapter())
            {
                adapter.AcceptChangesDuringFill = false;

                using (DbCommand cmd = _db.CreateCommand())
                {
                    cmd.CommandText = string.Format("SELECT * FROM [{0}]", tableName);
                    adapter.SelectCommand = cmd;
                    DataTable dt = new DataTable();

                    adapter.Fill(dt);
                    dt.TableName = tableName;
                    return dt;
                }
            }
        }
        #endregion

        #region Unused DBs

        /// <summary>
        /// Candidates are every lib.nlr under DbsRootFolder plus the default folder's file if it
        /// exists, minus the active paths, compared by full string while ignoring case. Example:
        /// A\lib.nlr and B\lib.nlr with A active returns only B. Paths written differently, such as
        /// relative versus absolute, do not match.
        /// </summary>
        private static List<DbInfo> GetAccessDbsToDelete(List<string> activeDbPaths, string defaultDbFolder)
        {
            List<string> dbsToDelete = Directory.GetFiles(DbInfoManager.DbsRootFolder, DEFAULT_DATABASE_NAME, SearchOption.AllDirectories).ToList();

            if (!string.IsNullOrEmpty(defaultDbFolder))
            {
                string defaultDbPath = Path.Combine(defaultDbFolder, DEFAULT_DATABASE_NAME);
                if (File.Exists(defaultDbPath))
                {
                    dbsToDelete.Add(defaultDbPath);
                }
            }

            foreach (string activeDbPath in activeDbPaths)
            {
                dbsToDelete.RemoveAll(dbPath => activeDbPath.Equals(dbPath, StringComparison.CurrentCultureIgnoreCase));
            }

            return dbsToDelete.Select(dbPath => new DbInfo(dbPath, DbType.Access)).ToList();
        }

        /// <summary>
        /// Set by callers to enable PreApplyPrivateContent inside ApplyPrivateUpdate; the default
        /// is false.
        /// </summary>
        public bool ShouldRunPreApplyPrivateDbCode
        {
            get { return _shouldRunPreApplyPrivateDbCode; }
            set { _shouldRunPreApplyPrivateDbCode = value; }
        }

        /// <summary>
        /// The current file is protected only through GetDbPath, so this must run while the
        /// connection is open; otherwise an empty path is added and nothing real is protected.
        /// </summary>
        public void DeleteUnusedDbs(DbInfo otherActiveDb, string defaultDbFolder)
        {
            List<string> activeDbPaths = new List<string> { GetDbPath() }; // We should add the current one anyway
            if (otherActiveDb != null)
            {
                activeDbPaths.Add(otherActiveDb.FullPath);
            }

            var dbsToDelete = GetAccessDbsToDelete(activeDbPaths, defaultDbFolder);
            if (!Utils.IsNullOrEmpty(dbsToDelete))
            {
                _log.InfoFormat("Starting to delete unused databases. <Dbs = \n{0}>", string.Join("\n", dbsToDelete));
                foreach (var dbInfo in dbsToDelete)
                {
                    _log.InfoFormat("Deleting unused db <DbInfo = {0}>", dbInfo);
                    // Each candidate gets its own instance for deletion, and Delete needs that
                    // instance open. The using block disposes it afterwards even when creation
                    // returned null.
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
        #endregion

        /// <summary>
        /// Passes the shared connection and token to the handler, so any cancellation or failure
        /// there leaves this database partly converted.
        /// </summary>
        public bool PreApplyPrivateContent(IDatabase privateDb)
        {
            // Currently, only SQLite --> MSAccess convert available pre apply code
            return SprintPrivateContentHandler.PreApplyPrivateContentFromSqliteToMSAccess(privateDb, _cancellationToken, _db);
        }

        public bool IsTableExists(string strTableName)
        {
            _log.Debug("Method not yet implemented!");
            return false;
        }

        /// <summary>
        /// The returned command is bound to the shared connection. It is null when closed, and
        /// callers own its disposal.
        /// </summary>
        public IDbCommand CreateDbCommand()
        {
            if (IsDbOpen())
                return _db.CreateCommand();
            else
                return null;
        }
    }
}
