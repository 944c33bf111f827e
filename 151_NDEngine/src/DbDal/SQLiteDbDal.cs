/*
 * Stores the results of a network discovery in a SQLite file and reads them back: nodes, per-node
 * attributes, IP addresses, CLI command output, LLDP and SNMP controller data, expansion tables,
 * states, configuration, credentials and REST API results. The constructor resolves the working
 * database path and unpacks an NDF archive when given one. OpenDb must succeed before any query,
 * because it creates the connection and runs SchemaCheck, which adds missing tables and columns;
 * CloseDb or Save then packs the working file back into the archive. Most writers use INSERT OR
 * REPLACE with a sub-select that looks up the existing RecordId, so saving a key again overwrites
 * one row instead of adding another. Most multi-row writes run in a transaction under a static
 * lock shared by every instance, while reads take no lock, and query methods log their errors and
 * return values such as null, -1, Constants.NO_ID, empty collections or string.Empty instead of
 * throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;
using NDCliClient;
using NDEngine.General;
using NDEngine.Utils;
using Newtonsoft.Json;

namespace NDEngine.DbDal
{
    /// <summary>
    /// An instance owns one database file and one connection held in _dbConnection. The expected
    /// order is construction, OpenDb, any number of data calls, then CloseDb; Save may be called in
    /// between to write the archive without ending the session. Callers must check each method's
    /// failure value, because almost every method catches and logs its own exceptions.
    /// </summary>
    public class SQLiteDbDal : IDbDal
    {
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Path of the SQLite file that is actually opened: the given path for a plain database, or
        /// the extracted working copy when the constructor received an NDF archive. An empty value
        /// makes OpenDb return false without creating a connection.
        /// </summary>
        private readonly string _dbPath;
        /// <summary>
        /// Path of the NDF archive the database came from, or null for a plain database file. When
        /// it is set, CloseDb and Save write the working file back into it, and GetSrcFilePath
        /// reports it instead of _dbPath.
        /// </summary>
        private readonly string _zipSource;

        /// <summary>
        /// Null until OpenDb succeeds and again after CloseDb. Public methods that query it while
        /// it is null fail inside their try block, log the exception and return their usual failure
        /// value.
        /// </summary>
        private SQLiteConnection _dbConnection;

        /// <summary>
        /// Pivot query that returns one row per node in NODES_TABLE, with each named attribute from
        /// ATTRIBUTES_TABLE as its own column. It uses one LEFT JOIN per attribute, so a node that
        /// lacks an attribute still appears, with null in that column. The text is a format string:
        /// {0} receives a run number, and only the ErrosWarnings join is restricted to that run,
        /// while every other attribute is joined from any run. Any literal brace added to this text
        /// must be doubled for string.Format.
        /// </summary>
        private readonly string SQL_GET_ALL_DEVICES_NODES =
              @"select
    N.NodeId as NodeId,
    N.IpAddress as IpAddress,
    N.Name as Name,
    SKU.AttrVal as SKU,
    SN.AttrVal as SerialNumber,
    O.AttrVal as SysOID,
    Desc.AttrVal as Description,
    Vend.AttrVal as Vendor,
    N.RunId as RunId,
    Err.AttrVal as ErrosWarnings,
    Loc.AttrVal as Location,
    Sw.AttrVal as SoftwareVersion,
    Mac.AttrVal as MACAddress,
    PhoneDn.AttrVal as PhoneDn,
    Ios.AttrVal as IOSVersion,
    CdpDevIdQ.AttrVal as CDPDeviceId,
    CdpPlatformQ.AttrVal as  CDPPlatform,
    MatchMACQ.AttrVAl as MatchMAC,
    CLIVersionsQ.AttrVAl as CLIVersions
from
NODES_TABLE N
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'Vendor') Vend on N.NodeId = Vend.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'Description') Desc on N.NodeId = Desc.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'SKU') SKU on N.NodeId = SKU.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'SerialNumber') SN on N.NodeId = SN.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'SysOID') O on N.NodeId = O.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'ErrosWarnings' and RunID = {0}) Err on N.NodeId = Err.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'Location') Loc on N.NodeId = Loc.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'SoftwareVersion') Sw on N.NodeId = Sw.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'MACAddress') Mac on N.NodeId = Mac.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'PhoneDn') PhoneDn on N.NodeId = PhoneDn.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'IOSVersion') Ios on N.NodeId = Ios.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'CDPDeviceId') CdpDevIdQ on N.NodeId = CdpDevIdQ.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'CDPPlatform') CdpPlatformQ on N.NodeId = CdpPlatformQ.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'MatchMAC') MatchMACQ on N.NodeId = MatchMACQ.NodeId
LEFT JOIN
(select NodeId, AttrVal from ATTRIBUTES_TABLE where AttrName = 'CLIVersions') CLIVersionsQ on N.NodeId = CLIVersionsQ.NodeId
";

        /// <summary>
        /// Names of the flag columns that SchemaCheck adds to IP_ADDRESSES_TABLE and that
        /// TrySaveIpAddressInternal sets to 1, recording whether an address row was written from
        /// SNMP data or from CLI data. The name is pasted into SQL text rather than bound, so it
        /// must stay a plain column identifier.
        /// </summary>
        private readonly string IS_SNMP_COL = "IsSNMP";
        private readonly string IS_CLI_COL = "IsCLI";

        /// <summary>
        /// Only decides paths and does not open anything. NDFHelper.IsNDFFile receives the
        /// extension as Path.GetExtension returns it, including the leading dot. When it accepts
        /// that extension, the archive is extracted at once and the extracted file becomes _dbPath.
        /// Exceptions from extraction are not caught here and reach the caller of the constructor.
        /// </summary>
        public SQLiteDbDal(string dbPath)
        {
            if (NDFHelper.IsNDFFile(Path.GetExtension(dbPath)))
            {
                _zipSource = dbPath;
                _dbPath = NDFHelper.ExtractDiscoveryFile(_zipSource);
            }
            else
            {
                _dbPath = dbPath;
            }
        }

        /// <summary>
        /// Opens the connection and brings the schema up to date, returning true only when the
        /// connection opened. SchemaCheck logs and swallows its own errors, so a schema update that
        /// fails part way still yields true, and the later tables and columns are then not added.
        /// On any exception while building or opening the connection, the half-created connection
        /// is disposed and the field reset to null, so IsDbOpen then reports false.
        /// </summary>
        public bool OpenDb()
        {
            // Covers a null path and an extraction that produced no path; no connection object is
            // created in either case.
            if (string.IsNullOrEmpty(_dbPath))
            {
                return false;
            }

            try
            {
                var connectionString = BuildConnectorString(_dbPath);
                _dbConnection = new SQLiteConnection(connectionString);
                _dbConnection.Open();
                // Runs on the open connection before any other method may use it, since several
                // writers below target tables and columns that only this step may create.
                SchemaCheck();
                return true;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Unable to open db file <FileName = {0}> <Exception = {1}>", _dbPath, e);
                Console.WriteLine(e.ToString());
            }

            // Only reached after an exception, because the successful path has already returned,
            // so this clean-up never closes a working connection.
            if (_dbConnection != null)
            {
                _dbConnection.Dispose();
                _dbConnection = null;
            }
            return false;
        }

        /// <summary>
        /// Adapts a database that may have been created without this class's tables. For each of
        /// six tables it asks sqlite_master whether the table exists and creates it if it does not.
        /// It then reads the column list of IP_ADDRESSES_TABLE and adds IsSNMP and IsCLI when they
        /// are absent. All steps run in a fixed order inside one try, so the first failure skips
        /// every later step and is only logged. A table that already exists keeps its layout
        /// whatever it is; IP_ADDRESSES_TABLE is the only existing table that gets altered.
        /// </summary>
        private void SchemaCheck()
        {
            try
            {
                bool bFound = false;
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT name FROM sqlite_master WHERE type='table' AND name='CLI_COMMANDS_EX'";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Read() returns true exactly when sqlite_master returned a row, meaning a
                        // table with this name exists; the same check is repeated for each table
                        // below.
                        bFound = reader.Read();
                    }
                }

                if (!bFound)
                {
                    // The UNIQUE clause with ON CONFLICT REPLACE keeps one row per node, command
                    // text and serialized attribute list. The same command saved with a different
                    // DxAttributeList therefore becomes a separate row. RunId falls back to 0 when
                    // an insert omits it.
                    const string createTablesQuery = @"CREATE TABLE CLI_COMMANDS_EX (
     Id INTEGER       PRIMARY KEY AUTOINCREMENT,
    NodeId INTEGER       REFERENCES NODES_TABLE(NodeId), 
    CommandText VARCHAR(255),
    CommandResult STRING, 
    DxAttributeList STRING,
    RunId INTEGER       NOT NULL   DEFAULT(0), 
	Unique(NodeId, CommandText, DxAttributeList) ON CONFLICT REPLACE )";
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = createTablesQuery;
                        command.ExecuteNonQuery();
                    }
                }

                bFound = false;
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT name FROM sqlite_master WHERE type='table' AND name='LLDP_INFO'";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        bFound = reader.Read();
                    }
                }

                if (!bFound)
                {
                    // Keeps one row per node and OID. A later save of the same pair replaces the
                    // earlier row, so RunId always shows the run that last wrote that pair.
                    const string createTablesQuery = @"CREATE TABLE LLDP_INFO (
     RecordId INTEGER       PRIMARY KEY AUTOINCREMENT,
    NodeId INTEGER       REFERENCES NODES_TABLE(NodeId), 
    OID VARCHAR(255),
    Result STRING, 
    RunId INTEGER       NOT NULL   DEFAULT(0), 
	Unique(NodeId, OID) ON CONFLICT REPLACE )";
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = createTablesQuery;
                        command.ExecuteNonQuery();
                    }
                }

                bFound = false;
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT name FROM sqlite_master WHERE type='table' AND name='SNMP_MERAKI_CONTROLLER_INFO'";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        bFound = reader.Read();
                    }
                }

                if (!bFound)
                {
                    // Rows are keyed by SNMP key and OID rather than by node, so
                    // DeleteDeviceByNodeId does not remove this data; only re-saving a key and OID
                    // replaces it.
                    const string createTablesQuery = @"CREATE TABLE SNMP_MERAKI_CONTROLLER_INFO (RecordId INTEGER       PRIMARY KEY AUTOINCREMENT, 
    SnmpKey VARCHAR(255), 
    OID VARCHAR(255), 
    Result STRING, 
    RunId INTEGER       NOT NULL   DEFAULT(0), 
    Unique(SnmpKey, OID) ON CONFLICT REPLACE)";
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = createTablesQuery;
                        command.ExecuteNonQuery();
                    }
                }

                bFound = false;
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT name FROM sqlite_master WHERE type='table' AND name='TMP_MAC_ADDRESSES'";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        bFound = reader.Read();
                    }
                }

                if (!bFound)
                {
                    // Holds MAC addresses per node for GetNodeIdsByMacAddresFromTemp. The two
                    // indexes below serve lookups by node, such as the delete in
                    // AddTempMacAddresses, and lookups by address. The indexes are created only
                    // together with the table, so a table that already exists without them does
                    // not get them.
                    const string createTablesQuery = @"CREATE TABLE TMP_MAC_ADDRESSES (RecordId INTEGER       PRIMARY KEY AUTOINCREMENT, 
    NodeId INTEGER       REFERENCES NODES_TABLE(NodeId),   
    MAC_ADDRESS VARCHAR(255), 
    RunId INTEGER       NOT NULL   DEFAULT(0),  
    Unique(NodeId, MAC_ADDRESS) ON CONFLICT REPLACE)";

                    const string createNU_IndexesQuery =
                        @"CREATE INDEX IX_NU_TMP_MAC_ADDRESSES_NodeId ON TMP_MAC_ADDRESSES (
    NodeId ASC)	";

                    const string createNU_Indexes2Query =
                        @"CREATE INDEX IX_NU_TMP_MAC_ADDRESSES_MAC_ADDRESS ON TMP_MAC_ADDRESSES (
    MAC_ADDRESS ASC)		";

                    // One command object runs all three statements in turn by changing
                    // CommandText. They run outside a transaction, so a failure after the table is
                    // created leaves it without the indexes that follow.
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = createTablesQuery;
                        command.ExecuteNonQuery();

                        command.CommandText = createNU_IndexesQuery;
                        command.ExecuteNonQuery();

                        command.CommandText = createNU_Indexes2Query;
                        command.ExecuteNonQuery();
                    }
                }

                bFound = false;
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT name FROM sqlite_master WHERE type='table' AND name='REST_API_MERAKI_INFO'";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        bFound = reader.Read();
                    }
                }

                if (!bFound)
                {
                    // Keyed by KeyIndex and Url. Status and Reason record whether the request
                    // succeeded, and the Url readers below return only rows with Status = 1.
                    const string createTablesQuery = @"CREATE TABLE REST_API_MERAKI_INFO (RecordId INTEGER       PRIMARY KEY AUTOINCREMENT,
  KeyIndex INTEGER, 
  Url VARCHAR(255),   
    Result STRING, Status BOOL, Reason VARCHAR(255),  
    RunId INTEGER       NOT NULL   DEFAULT(0), 
    Unique(KeyIndex, Url) ON CONFLICT REPLACE)";
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = createTablesQuery;
                        command.ExecuteNonQuery();
                    }
                }

                bFound = false;
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT name FROM sqlite_master WHERE type='table' AND name='SHARED_STRINGS'";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        bFound = reader.Read();
                    }
                }

                if (!bFound)
                {
                    // STRING_VALUE is unique with ON CONFLICT REPLACE, so inserting a value that
                    // already exists would replace its row and change its RecordId.
                    // GetAndInsertIfNeedSharedStringId therefore looks the value up first and
                    // inserts only when it is absent.
                    const string createTablesQuery = @"CREATE TABLE SHARED_STRINGS (RecordId INTEGER       PRIMARY KEY AUTOINCREMENT,
  STRING_VALUE VARCHAR(255) , RunId INTEGER       NOT NULL   DEFAULT(0),  
    Unique(STRING_VALUE) ON CONFLICT REPLACE)";
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = createTablesQuery;
                        command.ExecuteNonQuery();
                    }
                }

                var columns = new HashSet<string>();
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA table_info('IP_ADDRESSES_TABLE')";
                    using (var result = new DataTable())
                    {
                        using (var it = new SQLiteDataAdapter(cmd))
                        {
                            it.Fill(result);
                        }
                        foreach (DataRow row in result.Rows)
                        {
                            string colName = row["name"] as string;
                            if (!columns.Contains(colName))
                            {
                                columns.Add(colName);
                            }
                        }
                    }
                }

                // When IsSNMP is first added, every existing address row is set to 1, so addresses
                // stored before the flag existed count as SNMP-sourced. IsCLI gets no such
                // back-fill and stays null on those rows.
                if (!columns.Contains(IS_SNMP_COL))
                {
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE IP_ADDRESSES_TABLE " +
                            " ADD COLUMN " + IS_SNMP_COL + " BOOL";
                        command.ExecuteNonQuery();
                        command.CommandText = "UPDATE IP_ADDRESSES_TABLE SET " + IS_SNMP_COL + "=1"; // set all as SNMP
                        command.ExecuteNonQuery();
                    }
                }
                if (!columns.Contains(IS_CLI_COL))
                {
                    using (var command = _dbConnection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE IP_ADDRESSES_TABLE " +
                            " ADD COLUMN " + IS_CLI_COL + " BOOL";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                _log.Error("Failed to create tables" + exc.ToString());
            }
        }

        /// <summary>
        /// Builds the connection string from a fixed format: SQLite version 3, a cache size of
        /// 50000, Synchronous=NORMAL and write-ahead-log journaling. For the path C:\data\run.db
        /// the result begins "Data Source=C:\data\run.db;Version=3;" and then the remaining options
        /// follow.
        /// </summary>
        private string BuildConnectorString(string dbPath)
        {
            const string defaultSQLiteConnectionStringFormat = "Data Source={0};Version=3;Cache Size=50000;Synchronous=NORMAL;Journal Mode=WAL";
            GlobalSettings.Instance.GetGlobalSetting<string>("SQLiteConnectionStringFormat", defaultSQLiteConnectionStringFormat);

            return string.Format(defaultSQLiteConnectionStringFormat, dbPath);
        }

        /// <summary>
        /// True only when a connection object exists and reports Open. CloseDb and Save rely on
        /// this to skip all work on a database that is not open.
        /// </summary>
        public bool IsDbOpen()
        {
            return _dbConnection != null && _dbConnection.State == ConnectionState.Open;
        }

        public string GetDbPath()
        {
            return _dbPath;
        }

        /// <summary>
        /// Returns the file the data was loaded from: the NDF archive when there was one, otherwise
        /// the database path itself.
        /// </summary>
        public string GetSrcFilePath()
        {
            if (string.IsNullOrEmpty(_zipSource))
            {
                return _dbPath;
            }

            return _zipSource;
        }

        public int SaveConfigurationSummary(string strConfiguration)
        {
            try
            {
                using (SQLiteCommand command = _dbConnection.CreateCommand())
                {
                    command.CommandText =
                        "INSERT INTO RUN_CONFIG (Configuration, LastModified, UserName) VALUES (@Configuration, @LastModified, @UserName)";
                    command.Parameters.AddWithValue("@Configuration", strConfiguration);
                    command.Parameters.AddWithValue("@LastModified", DateTime.Now);
                    command.Parameters.AddWithValue("@UserName", Environment.UserDomainName + @"\" + Environment.UserName);

                    if (command.ExecuteNonQuery() == 0)
                    {
                        _log.ErrorFormat("The command ended without affection any rows. <Command = {0}>", command.CommandText);
                    }

                    using (SQLiteCommand cmdId = _dbConnection.CreateCommand())
                    {
                        // get run id
                        cmdId.CommandText = "select MAX(ID) from RUN_CONFIG";
                        // ExecuteScalar returns SQLite integers as a boxed Int64. A boxed value
                        // can only be unboxed to its exact type, so it goes to Int64 first and is
                        // then narrowed to int; a direct (int) cast would throw.
                        return (int)((Int64)cmdId.ExecuteScalar());
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while saving configuration <Exception = {0}>", e);
                return -1;
            }
        }

        /// <summary>
        /// Returns the highest RUN_CONFIG Id. It returns -1 when the table is empty, in which case
        /// ExecuteScalar gives null, and also when the query fails. Convert.ToInt32 accepts the
        /// Int64 that SQLite returns.
        /// </summary>
        public int GetLatestRunNumber()
        {
            int lastRunNumber = -1;
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT Id FROM RUN_CONFIG Order By ID DESC LIMIT 1";
                    cmd.CommandText = SQL;
                    var result = cmd.ExecuteScalar();
                    if (result != null)
                    {
                        lastRunNumber = Convert.ToInt32(result);
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while loading latest run number <Exception = {0}>", e);
            }

            return lastRunNumber;
        }

        /// <summary>
        /// Exists only to satisfy the interface; for SQLite it just logs a warning and changes
        /// nothing.
        /// </summary>
        public void PrepareDb()
        {
            _log.WarnFormat("PrepareDb is not implemented in SQLite DB.");
        }

        /// <summary>
        /// Exists only to satisfy the interface; no summary is computed for SQLite, only a warning
        /// is logged.
        /// </summary>
        public void RunPhysicalConnectionsSummary()
        {
            _log.WarnFormat("RunPhysicalConnectionsSummary is not implemented in SQLite DB.");
        }

        /// <summary>
        /// Disposes the connection and, for an NDF source, either packs the working file back into
        /// the archive when bSave is true or deletes the working directory when it is false. The
        /// connection is disposed first so the file is no longer held open while it is packed or
        /// deleted. If the database was not open, neither packing nor deletion happens, but the
        /// field is still cleared. Exceptions, including those from NDFHelper, are logged and not
        /// rethrown; in that case _dbConnection keeps the disposed object.
        /// </summary>
        public void CloseDb(bool bSave)
        {
            try
            {
                if (IsDbOpen())
                {
                    _dbConnection.Dispose();

                    if (!string.IsNullOrEmpty(_zipSource))
                    {
                        if (bSave)
                        {
                            NDFHelper.Save(_dbPath, _zipSource, true);
                        }
                        else
                        {
                            NDFHelper.DeleteWorkingDir(_dbPath, true);
                        }
                    }
                }

                _dbConnection = null;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to close DB. <DbPath = {0}> <Exception = {1}>", _dbPath, e);
            }
        }
        /// <summary>
        /// Writes the current database into the NDF archive without ending the session. The
        /// connection is closed so that the database file is complete and released,
        /// NDFHelper.SaveOnly packs it, and the same connection is reopened. Nothing happens for a
        /// plain database file or a closed connection. Exceptions are not caught here, and one
        /// thrown by SaveOnly leaves the connection closed.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(_zipSource) && IsDbOpen())
            {
                _dbConnection.Close();

                if (!string.IsNullOrEmpty(_zipSource))
                {
                    NDFHelper.SaveOnly(_dbPath, _zipSource);
                }

                _dbConnection.Open();
            }
        }

        /// <summary>
        /// Runs the pivot query with the latest run number filled in, so ErrosWarnings comes only
        /// from the newest run while the other attributes come from any run. With no runs recorded
        /// the number is -1, and the ErrosWarnings column then matches only attributes saved with
        /// run -1. Returns null on failure.
        /// </summary>
        public DataTable GetAllDevicesNodes()
        {
            try
            {
                var runNumber = GetLatestRunNumber();

                using (var cmd = _dbConnection.CreateCommand())
                {
                    // The run number is an int, so String.Format writes it into the query as a
                    // plain numeric literal with no quoting.
                    cmd.CommandText = String.Format(SQL_GET_ALL_DEVICES_NODES, runNumber);
                    using (var rdr = cmd.ExecuteReader())
                    {
                        var table = new DataTable();
                        table.Load(rdr);
                        return table;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Reads the SchemaVersion value from METADATA as a string and parses it as an int. It
        /// returns -1 when the row is missing, because a null string makes Int32.Parse throw. It
        /// also returns -1 when the text is not numeric, or when the value is stored as another
        /// type and the string cast fails.
        /// </summary>
        public int GetSchemaVersion()
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "SELECT Value FROM METADATA WHERE Key='SchemaVersion' LIMIT 1";
                    cmd.CommandText = SQL;
                    string schemaVersionAsStr = (string)cmd.ExecuteScalar();
                    return Int32.Parse(schemaVersionAsStr);
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                return -1;
            }
        }

        /// <summary>
        /// Reports success for every input version without touching the database.
        /// </summary>
        public bool UpgradeSchemaToLatestVersion(int intCurrentSchemaVersion)
        {
            try
            {
                // no upgrade needed.
                return true;
            }
            catch (Exception e)
            {
                _log.Error("Unable to upgrade schema", e);
                return false;
            }
        }

        /// <summary>
        /// Creates a node row and returns its NodeId. The caller must pass 0; any other id is
        /// logged as misuse and returned unchanged, and the database is not touched. Returns -1 on
        /// failure.
        /// </summary>
        public int CreateDeviceInDb(int nodeId, string deviceIp, string deviceName, int runId)
        {
            try
            {
                if (nodeId != 0)
                {
                    _log.Error(string.Format("<IP={0}> <NodeId={1}> Incorrect usage of CreateDeviceInDb. nodeId must be 0", deviceIp, nodeId));
                    return nodeId;
                }

                using (var cmd = _dbConnection.CreateCommand())
                {
                    // create the node and get its id
                    cmd.CommandText = @"INSERT INTO NODES_TABLE (IpAddress, Name, RunId) VALUES (@IpAddress, @Name, @RunId);
                                                 select NodeId from NODES_TABLE where IpAddress=@IpAddress;";
                    cmd.Parameters.AddWithValue("@IpAddress", deviceIp);
                    cmd.Parameters.AddWithValue("@Name", deviceName);
                    cmd.Parameters.AddWithValue("@RunId", runId);
                    // Same Int64 unboxing as in SaveConfigurationSummary, because SQLite reports
                    // NodeId as a 64-bit integer.
                    return (int)((Int64)cmd.ExecuteScalar());
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while creating a node. <IP = {0}> <Exception = {1}>", deviceIp, e);
                return -1;
            }
        }

        /// <summary>
        /// Rewrites the IP, name and run of an existing node. A nodeId of 0, the value
        /// CreateDeviceInDb expects for a node not yet created, is refused with an error log. A
        /// NodeId that matches no row only produces a warning.
        /// </summary>
        public void UpdateDeviceInDb(int nodeId, string deviceIp, string deviceName, int runId)
        {
            try
            {
                if (nodeId == 0)
                {
                    _log.Error("<IP=" + deviceIp + ">. Incorrect usage of UpdateDeviceInDb. nodeId cannot be 0");
                    return;
                }

                using (var cmd = _dbConnection.CreateCommand())
                {
                    // update the existing node
                    cmd.CommandText = "UPDATE NODES_TABLE SET IpAddress=@IpAddress,Name=@Name, RunId=@RunId WHERE NodeId=@NodeId";
                    cmd.Parameters.AddWithValue("@IpAddress", deviceIp);
                    cmd.Parameters.AddWithValue("@Name", deviceName);
                    cmd.Parameters.AddWithValue("@RunId", runId);
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);

                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        _log.WarnFormat("The command ended without affection any rows. <Command = {0}>", cmd.CommandText);
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while updating a node. <IP = {0}> <Exception = {1}>", deviceIp, e);
            }
        }

        /// <summary>
        /// Stamps an existing node with a run number. A nodeId of 0 is treated as a device not yet
        /// in the database and only logged; ipAddr is used for nothing but that message.
        /// </summary>
        public void UpdateDeviceRunNumber(int nodeId, int runNumber, string ipAddr)
        {
            try
            {
                if (nodeId != 0)
                {
                    using (var cmd = _dbConnection.CreateCommand())
                    {
                        cmd.CommandText = "UPDATE NODES_TABLE SET RunId=@RunId WHERE NodeId=@NodeId";
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                        cmd.Parameters.AddWithValue("@NodeId", nodeId);

                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            _log.WarnFormat("The command ended without affection any rows. <Command = {0}>", cmd.CommandText);
                        }
                    }
                }
                else
                {
                    _log.WarnFormat("{0}: Device is not in DB (nodeId = 0), no update operation", ipAddr);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while updating a node. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }
        }

        /// <summary>
        /// Saves one attribute through SetAttrVal, outside any transaction and without the shared
        /// lock. A blank value is skipped there and not written.
        /// </summary>
        public void SaveDeviceAttributeToDb(int nodeId, string deviceIp, string attributeName, string attributeValue, int runId)
        {
            SetAttrVal(nodeId, attributeName, attributeValue, runId);
        }


        /// <summary>
        /// Saves several attributes of one node in one transaction through SaveAttributes; see
        /// there for how a failure of a single attribute is handled.
        /// </summary>
        public void SaveDeviceAttributesToDb(int nodeId, string deviceIp, Dictionary<string, string> attributesNamesAndValues, int runId)
        {
            SaveAttributes(attributesNamesAndValues, nodeId, deviceIp, runId);
        }

        /// <summary>
        /// Returns OID to result for one node. With a run number, only rows from that run are read.
        /// With -1, rows are ordered newest run first and the first value seen per OID is kept: OID
        /// X stored with run 3 as "a" and run 5 as "b" yields "b". The node id is bound as text,
        /// and SQLite's numeric affinity on an INTEGER column still lets it match. Returns null on
        /// failure.
        /// </summary>
        public Dictionary<string, string> GetLLDPData(int nodeId, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    // Only the run-filtered text uses @RunId, so that parameter is added under the
                    // same runNumber != -1 condition below.
                    var SQL = runNumber != -1 ?
                        "SELECT OID, Result FROM LLDP_INFO WHERE NodeId = @NodeId AND RunId = @RunId " :
                        "SELECT OID, Result FROM LLDP_INFO WHERE NodeId = @NodeId ORDER BY RunId desc";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@NodeId", "" + nodeId);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var dict = new Dictionary<string, string>();
                        while (reader.Read())
                        {
                            string oid = reader[0] == null ? null : reader[0].ToString();
                            string value = reader[1] == null ? null : reader[1].ToString();
                            // ContainsKey keeps the first value per OID, which under the
                            // descending RunId order is the value from the newest run.
                            if (!dict.ContainsKey(oid))
                            {
                                dict[oid] = value;
                            }
                        }

                        return dict;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Does what GetLLDPData does for every node at once: an outer dictionary by node id, each
        /// entry holding OID to result. Without a run number the rows are sorted by node and then
        /// newest run first, so each inner dictionary keeps the newest value per OID. Returns null
        /// on failure.
        /// </summary>
        public Dictionary<int, Dictionary<string, string>> GetAllLLDPData(int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var SQL = runNumber != -1 ?
                        "SELECT NodeId, OID, Result FROM LLDP_INFO WHERE RunId = @RunId" :
                        "SELECT NodeId, OID, Result FROM LLDP_INFO ORDER BY NodeId, RunId desc";
                    cmd.CommandText = SQL;
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var dict = new Dictionary<int, Dictionary<string, string>>();
                        while (reader.Read())
                        {
                            int nodeId = reader.GetInt32(0);
                            Dictionary<string, string> data = null;
                            // The inner dictionary is created on the first row of each node and
                            // reused for that node's later rows.
                            if (!dict.TryGetValue(nodeId, out data))
                            {
                                data = new Dictionary<string, string>();
                                dict[nodeId] = data;
                            }

                            string oid = reader[1] == null ? null : reader[1].ToString();
                            string value = reader[2] == null ? null : reader[2].ToString();
                            if (!data.ContainsKey(oid))
                            {
                                data[oid] = value;
                            }
                        }

                        return dict;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Writes every OID and result pair of one node in a single transaction under the shared
        /// lock. If an exception leaves the using block before Commit, disposing the transaction
        /// rolls it back, so either every pair is stored or none is. The error is then logged with
        /// the node id.
        /// </summary>
        public void SaveLLDPData(int nodeId, Dictionary<string, string> data, int runNumber)
        {
            lock (_lockObj)
            {
                try
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        // save the data in one transaction
                        foreach (KeyValuePair<string, string> attribute in data)
                        {
                            using (var cmd = _dbConnection.CreateCommand())
                            {
                                cmd.CommandText = @"INSERT OR REPLACE INTO LLDP_INFO (RecordId, NodeId, OID, RESULT, RunId)
                                  VALUES ((SELECT RecordId from ATTRIBUTES_TABLE WHERE NodeId=@NodeId AND OID=@Oid), 
                                  @NodeId, @Oid, @Result, @RunId)";
                                if (transaction != null)
                                {
                                    cmd.Transaction = transaction;
                                }
                                cmd.Parameters.AddWithValue("@NodeId", nodeId);
                                cmd.Parameters.AddWithValue("@Oid", attribute.Key);
                                cmd.Parameters.AddWithValue("@Result", attribute.Value);
                                cmd.Parameters.AddWithValue("@RunId", runNumber);
                                if (cmd.ExecuteNonQuery() == 0)
                                {
                                    _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                                }
                            }
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Exception while saving a node. <IP = {0}> <Exception = {1}>", nodeId, e);
                }
            }
        }

        /// <summary>
        /// Returns the stored value of one attribute of one node, optionally limited to one run. A
        /// missing row, a NULL value and a failure all give string.Empty, so callers cannot tell
        /// them apart. Passing Constants.NO_ID as node id reads the global attributes written by
        /// SaveGlobalAttribute.
        /// </summary>
        public string GetAttrVal(int nodeId, string attrName, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var SQL = runNumber != -1 ?
                        "SELECT AttrVal FROM ATTRIBUTES_TABLE WHERE NodeId = @NodeId AND AttrName = @AttrName AND RunId = @RunId LIMIT 1" :
                        "SELECT AttrVal FROM ATTRIBUTES_TABLE WHERE NodeId = @NodeId AND AttrName = @AttrName LIMIT 1";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    cmd.Parameters.AddWithValue("@AttrName", attrName);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    var result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return (string)result;
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat(
                    "Failed to retrieve attribute for device <nodeId = {0}> <AttrName = {1}> <Exception = {2}",
                    nodeId, attrName, e);
            }

            return string.Empty;
        }

        /// <summary>
        /// For an attribute whose value is a DataTable serialized as JSON, returns the deserialized
        /// table per node, using Json.NET. Unfiltered reads put the newest run first and keep the
        /// first row per node. A value that fails to parse aborts the whole read and returns null.
        /// A null attrName is bound as the empty string.
        /// </summary>
        public Dictionary<int, DataTable> GetAllAttrDataTables(string attrName, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var SQL = runNumber != -1 ?
                        "SELECT NodeId,  AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName = @AttrName AND RunId = @RunId " :
                        "SELECT NodeId,  AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName = @AttrName ORDER BY RunId desc";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@AttrName", attrName ?? "");
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var dict = new Dictionary<int, DataTable>();
                        while (reader.Read())
                        {
                            int nodeId = reader.GetInt32(0);
                            string attrVal = reader[1] == null ? null : reader[1].ToString();
                            if (!dict.ContainsKey(nodeId))
                            {
                                // Only the row kept for a node is deserialized; later rows for the
                                // same node are skipped without being parsed.
                                DataTable dataTable = JsonConvert.DeserializeObject<DataTable>(attrVal);
                                dict[nodeId] = dataTable;
                            }
                        }

                        return dict;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }
        }
        /// <summary>
        /// Returns node id to value for one attribute name, keeping the newest run per node when no
        /// run is given: node 4 with "A" at run 2 and "B" at run 6 maps to "B". A null attrName is
        /// bound as the empty string; returns null on failure.
        /// </summary>
        public Dictionary<int, string> GetAllAttrValues(string attrName, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var SQL = runNumber != -1 ?
                        "SELECT NodeId,  AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName = @AttrName AND RunId = @RunId " :
                        "SELECT NodeId,  AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName = @AttrName ORDER BY RunId desc";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@AttrName", attrName ?? "");
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var dict = new Dictionary<int, string>();
                        while (reader.Read())
                        {
                            int nodeId = reader.GetInt32(0);
                            string attrVal = reader[1] == null ? null : reader[1].ToString();
                            if (!dict.ContainsKey(nodeId))
                            {
                                dict[nodeId] = attrVal;
                            }
                        }

                        return dict;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns name to value for every attribute of one node whose name starts with prefix,
        /// matched with LIKE and a trailing %. SQLite's LIKE ignores ASCII case and treats % and _
        /// inside the prefix as wildcards, so prefix "If_" also matches "IfX1". A null prefix
        /// becomes "%" and matches every attribute of the node. The first row per name wins, which
        /// without a run number is the newest run. Returns null on failure.
        /// </summary>
        public Dictionary<string, string> GetAttrByPrefix(int nodeId, string prefix, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var SQL = runNumber != -1 ?
                        "SELECT AttrName, AttrVal FROM ATTRIBUTES_TABLE WHERE NodeId = @NodeId AND AttrName LIKE @AttrName AND RunId = @RunId " :
                        "SELECT AttrName, AttrVal FROM ATTRIBUTES_TABLE WHERE NodeId = @NodeId AND AttrName LIKE @AttrName ORDER BY RunId desc";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    cmd.Parameters.AddWithValue("@AttrName", prefix + "%");
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var dict = new Dictionary<string, string>();
                        while (reader.Read())
                        {
                            string attrName = reader[0] == null ? null : reader[0].ToString();
                            string attrVal = reader[1] == null ? null : reader[1].ToString();
                            if (!dict.ContainsKey(attrName))
                            {
                                dict[attrName] = attrVal;
                            }
                        }

                        return dict;
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat(
                    "Failed to retrieve attributes for device <nodeId = {0}> <Prefix = {1}> <Exception = {2}",
                    nodeId, prefix, e);
                return null;
            }
        }

        /// <summary>
        /// Applies the same prefix match across all nodes and groups the result as node id to name
        /// to value. The ordering is by RunId alone, so without a run number each name still keeps
        /// its newest value within its node. Returns null on failure.
        /// </summary>
        public Dictionary<int, Dictionary<string, string>> GetAllAttrsByPrefix(string prefix, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var SQL = runNumber != -1 ?
                        "SELECT NodeId, AttrName, AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName LIKE @AttrName AND RunId = @RunId " :
                        "SELECT NodeId, AttrName, AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName LIKE @AttrName ORDER BY RunId desc";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@AttrName", prefix + "%");
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var dict = new Dictionary<int, Dictionary<string, string>>();
                        while (reader.Read())
                        {
                            int nodeId = reader.GetInt32(0);
                            string attrName = reader[1] == null ? null : reader[1].ToString();
                            string attrVal = reader[2] == null ? null : reader[2].ToString();

                            Dictionary<string, string> dataDict = null;
                            // The inner dictionary is created on a node's first row; TryGetValue
                            // avoids a second lookup for later rows.
                            if (!dict.TryGetValue(nodeId, out dataDict))
                            {
                                dataDict = new Dictionary<string, string>();
                                dict[nodeId] = dataDict;
                            }

                            if (!dataDict.ContainsKey(attrName))
                            {
                                dataDict[attrName] = attrVal;
                            }
                        }

                        return dict;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Failed to retrieve all attributes for <Prefix = " + prefix + "> Exception = " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Lists the ids of nodes whose attribute equals the given value exactly, in SQLite's
        /// result order, which is newest run first when no run is given. A node appears once per
        /// matching row. Returns null on failure.
        /// </summary>
        public IEnumerable<int> GetNodesByAttrAndVal(string attrName, string attrVal, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {

                    var SQL = runNumber != -1 ?
                    "SELECT nodeId FROM ATTRIBUTES_TABLE WHERE AttrName = @AttrName AND AttrVal = @AttrValue AND RunId = @RunId" :
                    "SELECT nodeId FROM ATTRIBUTES_TABLE WHERE AttrName = @AttrName AND AttrVal = @AttrValue ORDER BY RunId desc";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@AttrName", attrName);
                    cmd.Parameters.AddWithValue("@AttrValue", attrVal);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var idsList = new List<int>();
                        while (reader.Read())
                        {
                            idsList.Add(reader.GetInt32(0));
                        }

                        return idsList;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Failed to retrieve nodes for attributes for device <attrName = " + attrName + ", attrVal = " + attrVal + "> <Exception = " + e.ToString());
                return null;
            }
        }


        /// <summary>
        /// Stores each address for the node in one transaction under the shared lock; a null or
        /// empty list returns before anything is opened. The sub-select finds the RecordId of an
        /// existing row for the same node and address so REPLACE overwrites that row, while a new
        /// pair gets NULL and SQLite assigns a fresh id. REPLACE writes a whole new row, so columns
        /// not listed here, such as Mask and the IsSNMP and IsCLI flags, take their defaults on a
        /// replaced row.
        /// </summary>
        public void SaveIpAddresses(int nodeId, List<string> ipList, int runId)
        {
            if (ipList == null || !ipList.Any())
            {
                return;
            }

            try
            {
                lock (_lockObj)
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        // save the data in one transaction
                        foreach (string ip in ipList)
                        {
                            const string sqlSave = @"INSERT OR REPLACE INTO IP_ADDRESSES_TABLE
(RecordId, NodeId, IpAddress, RunId)
VALUES ((SELECT RecordId from IP_ADDRESSES_TABLE WHERE NodeId=@NodeId AND IpAddress=@IpAddress),
        @NodeId,
        @IpAddress,
        @RunId)";
                            using (var cmd = _dbConnection.CreateCommand())
                            {
                                cmd.CommandText = sqlSave;
                                cmd.Transaction = transaction;
                                cmd.Parameters.AddWithValue("@NodeId", nodeId);
                                cmd.Parameters.AddWithValue("@IpAddress", ip);
                                cmd.Parameters.AddWithValue("@RunId", runId);
                                if (cmd.ExecuteNonQuery() == 0)
                                {
                                    _log.WarnFormat("The command ended without affection any rows. <Command = {0}>", cmd.CommandText);
                                }
                            }

                        }

                        transaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while saving a IP address of a node. <IP = {0}> <Exception = {1}>", ipList.FirstOrDefault(), e);
            }
        }

        /// <summary>
        /// Saves the CLI results of one node in one transaction under the shared lock, skipping any
        /// result that is null, empty or whitespace. The FeaturesPrefixes of each result are stored
        /// as JSON in DxAttributeList and form part of the row key with the node and command text,
        /// so the same command saved for two attribute lists yields two rows. An exception rolls
        /// back every row of the call, and a null list is caught the same way.
        /// </summary>
        public void SaveCliData(int nodeId, List<CliCommandResult> cliCommandsResults, int runId)
        {
            try
            {
                lock (_lockObj)
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        // save the data in one transaction
                        foreach (var cliCommandsResult in cliCommandsResults)
                        {
                            if (string.IsNullOrWhiteSpace(cliCommandsResult.Result))
                            {
                                continue;
                            }
                            using (var cmd = _dbConnection.CreateCommand())
                            {
                                cmd.Transaction = transaction;
                                // The JSON text is compared exactly in the sub-select, so the same
                                // list must serialize identically to find its existing row. A null
                                // list serializes to the text "null".
                                string dxList = JsonConvert.SerializeObject(cliCommandsResult.FeaturesPrefixes);
                                cmd.CommandText = @"INSERT OR REPLACE INTO CLI_COMMANDS_EX (Id, NodeId, CommandText, CommandResult, DxAttributeList, RunId)
VALUES ((SELECT Id from CLI_COMMANDS_EX WHERE NodeId=@NodeId AND CommandText=@CommandText AND DxAttributeList = @DxAttributeList), @NodeId, @CommandText, @CommandResult, @DxAttributeList, @RunId)";
                                _log.Info(string.Format("SaveCliData: {0}", nodeId));
                                cmd.Parameters.AddWithValue("@NodeId", nodeId);
                                cmd.Parameters.AddWithValue("@CommandText", cliCommandsResult.Command);
                                cmd.Parameters.AddWithValue("@CommandResult", cliCommandsResult.Result);
                                cmd.Parameters.AddWithValue("@DxAttributeList", dxList);
                                cmd.Parameters.AddWithValue("@RunId", runId);
                                if (cmd.ExecuteNonQuery() == 0)
                                {
                                    _log.WarnFormat("The command ended without affection any rows. <Command = {0}>", cmd.CommandText);
                                }
                            }
                        }

                        transaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while SaveCliData. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }
        }

        /// <summary>
        /// Returns command text to result for a node, for all runs or one run. Constants.NO_ID
        /// returns an empty dictionary without a query. When several rows share a command text
        /// because their DxAttributeList differs, the row read last replaces the earlier ones,
        /// unlike the attribute readers where the first row wins. No ORDER BY is given, so "last"
        /// follows SQLite's scan order. Failures are logged, and whatever was collected so far is
        /// returned.
        /// </summary>
        public Dictionary<string, string> GetCliData(int nodeId, int runNumber = -1)
        {
            var cliValues = new Dictionary<string, string>();

            try
            {
                if (nodeId == Constants.NO_ID)
                {
                    return cliValues;
                }

                using (var cmd = _dbConnection.CreateCommand())
                {
                    if (runNumber == -1)
                    {
                        cmd.CommandText =
                            @"SELECT CommandText, CommandResult from CLI_COMMANDS_EX WHERE NodeId=@NodeId";
                        cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    }
                    else
                    {
                        cmd.CommandText =
                            @"SELECT CommandText, CommandResult from CLI_COMMANDS_EX WHERE NodeId=@NodeId AND RunId=@RunId";
                        cmd.Parameters.AddWithValue("@NodeId", nodeId);
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var commandText = reader.GetString(0);
                            var commandResult = reader.GetString(1);

                            // Removing and then adding makes a later row overwrite an earlier one
                            // for the same command text, where Add alone would throw on the
                            // duplicate key.
                            if (cliValues.ContainsKey(commandText))
                            {
                                cliValues.Remove(commandText);
                            }

                            cliValues.Add(commandText, commandResult);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while getting CLI data. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }
            return cliValues;
        }

        /// <summary>
        /// Returns the result of the first row for that node and command text, across all runs and
        /// attribute lists. It returns null when there is no such row, when the node id is
        /// Constants.NO_ID, or on failure.
        /// </summary>
        public string GetCliDataEx(int nodeId, string commandText)
        {
            try
            {
                if (nodeId == Constants.NO_ID)
                {
                    return null;
                }

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText =
                        @"SELECT CommandText, CommandResult from CLI_COMMANDS_EX WHERE NodeId=@NodeId AND CommandText=@CommandText";
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    cmd.Parameters.AddWithValue("@CommandText", commandText);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var commandTextFromTable = reader.GetString(0);
                            return reader.GetString(1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while getting CLI data. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }

            return null;
        }


        /// <summary>
        /// Groups a node's CLI rows by command text and then by the deserialized attribute list.
        /// List&lt;T&gt; does not override equality, so each row's freshly deserialized list is a
        /// distinct key and no two rows ever merge. Finding an entry needs that same list instance,
        /// which in practice means iterating. Rows whose DxAttributeList deserializes to null, such
        /// as the stored text "null", are left out. Failures return what was gathered so far.
        /// </summary>
        public Dictionary<string, Dictionary<List<CliAttrNode>, string>> GetCliDataEx(int nodeId)
        {
            var cliValues = new Dictionary<string, Dictionary<List<CliAttrNode>, string>>();

            try
            {
                if (nodeId == Constants.NO_ID)
                {
                    return cliValues;
                }

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText =
                        @"SELECT CommandText, CommandResult, DxAttributeList from CLI_COMMANDS_EX WHERE NodeId=@NodeId";
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var commandText = reader.GetString(0);
                            var commandResult = reader.GetString(1);
                            var dxListJson = reader.GetString(2);
                            var dxList = JsonConvert.DeserializeObject<List<CliAttrNode>>(dxListJson);

                            if (dxList != null)
                            {
                                Dictionary<List<CliAttrNode>, string> d = null;
                                if (!cliValues.TryGetValue(commandText, out d))
                                {
                                    d = new Dictionary<List<CliAttrNode>, string>();
                                    cliValues[commandText] = d;
                                }

                                d[dxList] = commandResult;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while getting CLI data. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }
            return cliValues;
        }

        /// <summary>
        /// Rebuilds CliCommandResult objects from a node's CLI rows, for all runs or one run. Every
        /// row is kept, including those whose attribute list deserializes to null. Constants.NO_ID
        /// returns an empty list at once, and failures return the rows collected so far.
        /// </summary>
        public List<CliCommandResult> GetCliDataListEx(int nodeId, int runNumber = -1)
        {
            var result = new List<CliCommandResult>();
            try
            {
                if (nodeId == Constants.NO_ID)
                {
                    return result;
                }

                using (var cmd = _dbConnection.CreateCommand())
                {
                    if (runNumber == -1)
                    {
                        cmd.CommandText =
                            @"SELECT CommandText, CommandResult, DxAttributeList from CLI_COMMANDS_EX WHERE NodeId=@NodeId";
                        cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    }
                    else
                    {
                        cmd.CommandText =
                            @"SELECT CommandText, CommandResult, DxAttributeList from CLI_COMMANDS_EX WHERE NodeId=@NodeId AND RunId=@RunId";
                        cmd.Parameters.AddWithValue("@NodeId", nodeId);
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var commandText = reader.GetString(0);
                            var commandResult = reader.GetString(1);
                            var dxListJson = reader.GetString(2);
                            var dxList = JsonConvert.DeserializeObject<List<CliAttrNode>>(dxListJson);

                            result.Add(new CliCommandResult(commandText, commandResult, dxList));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while getting CLI data. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as the reader yields a single CLI row for the node; Constants.NO_ID
        /// and failures give false.
        /// </summary>
        public bool HasCLIExData(int nodeId)
        {
            try
            {
                if (nodeId == Constants.NO_ID)
                {
                    return false;
                }

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText =
                        @"SELECT CommandText, CommandResult, DxAttributeList from CLI_COMMANDS_EX WHERE NodeId=@NodeId";
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while getting CLI data. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }

            return false;
        }

        /// <summary>
        /// Finds a node that owns the address in IP_ADDRESSES_TABLE. LIMIT 1 makes the first match
        /// win when several nodes share the address. Returns Constants.NO_ID when none is found or
        /// on failure.
        /// </summary>
        public int GetNodeIdByIp(string ipAddress)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText =
                        "SELECT NodeId FROM IP_ADDRESSES_TABLE WHERE IpAddress=@IpAddress LIMIT 1";
                    cmd.Parameters.AddWithValue("@IpAddress", ipAddress);
                    var result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return (int)(Int64)result;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }

            return Constants.NO_ID;
        }




        public int GetNodeIdByIps(int nodeIdToIgnore, List<string> ipAddresses)
        {
            try
            {
                if (!ipAddresses.Any())
                {
                    return Constants.NO_ID;
                }

                var ipParams = ipAddresses.Select((ip, index) => "@IpAddress" + index).ToList();
                var sql = string.Format(@"SELECT NodeId
FROM IP_ADDRESSES_TABLE
WHERE NodeId <> @NodeIdToIgnore AND IpAddress in ({0}) LIMIT 1", string.Join(",", ipParams));

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@NodeIdToIgnore", nodeIdToIgnore);
                    for (int i = 0; i < ipParams.Count; i++)
                    {
                        cmd.Parameters.AddWithValue(ipParams[i], ipAddresses[i]);
                    }
                    var result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return (int)(Int64)result;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }

            return Constants.NO_ID;
        }

        /// <summary>
        /// Removes a node and all rows keyed by its id from eight other tables, in one
        /// multi-statement command inside a transaction under the shared lock. NODES_TABLE is
        /// deleted last, so no statement runs while child rows still point at a node that is
        /// already gone. If any statement fails, for instance because CLI_COMMANDS or
        /// EXPANSION_DATA_TABLE does not exist in this file, nothing is committed and nothing is
        /// deleted. Data keyed by SNMP key, URL or shared string is left alone.
        /// </summary>
        public void DeleteDeviceByNodeId(int nodeId)
        {
            lock (_lockObj)
            {
                try
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        const string deleteQuery = @" DELETE FROM ATTRIBUTES_TABLE WHERE NodeId = @NodeId;
                                     DELETE FROM IP_ADDRESSES_TABLE WHERE NodeId = @NodeId;
                                     DELETE FROM CLI_COMMANDS WHERE NodeId = @NodeId;
                                     DELETE FROM CLI_COMMANDS_EX WHERE NodeId = @NodeId;
                                     DELETE FROM EXPANSION_DATA_TABLE WHERE NodeId = @NodeId;
                                     DELETE FROM STATES_TABLE WHERE NodeId = @NodeId;
                                     DELETE FROM LLDP_INFO WHERE NodeId = @NodeId;
                                     DELETE FROM TMP_MAC_ADDRESSES WHERE NodeId = @NodeId;
                                     DELETE FROM NODES_TABLE WHERE NodeId = @NodeId;";

                        using (var cmd = _dbConnection.CreateCommand())
                        {

                            cmd.CommandText = deleteQuery;
                            cmd.Transaction = transaction;
                            cmd.Parameters.AddWithValue("@NodeId", nodeId);
                            cmd.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Exception while deleting a node. <NodeId = {0}> <Exception = {1}>", nodeId, e);
                }
            }
        }

        /// <summary>
        /// Adapts an SNMP address table: column "1" is read as the address and column "3" as the
        /// mask, the same names LoadIpAddresses produces, and the pairs are saved with the IsSNMP
        /// flag set. A table without those columns throws here, before the internal save begins,
        /// and this wrapper does not catch it.
        /// </summary>
        public bool TrySaveIpAddresses(int nodeId, DataTable ipsDataTable, ref int existId, int runId)
        {
            var toInsest = new List<Tuple<string, string>>();
            foreach (DataRow row in ipsDataTable.Rows)
            {
                // The as cast gives null for a value that is not a string, such as DBNull, so such
                // a row is saved with a null address or mask.
                toInsest.Add(new Tuple<string, string>(row["1"] as string, row["3"] as string));
            }

            return TrySaveIpAddressInternal(nodeId, toInsest, ref existId, runId, IS_SNMP_COL);
        }

        /// <summary>
        /// Saves address and mask pairs gathered from CLI output through the same path, setting
        /// IsCLI instead of IsSNMP.
        /// </summary>
        public bool TrySaveIpAddressesCLI(int nodeId, IEnumerable<Tuple<string, string>> toInsest, ref int existId, int runId)
        {
            return TrySaveIpAddressInternal(nodeId, toInsest, ref existId, runId, IS_CLI_COL);
        }

        /// <summary>
        /// Saves a node's addresses unless they show that the node duplicates another one. It first
        /// looks for any other node that owns one of the filtered addresses; if it finds one, it
        /// compares serial numbers and, when needed, names. A duplicate sets existId to the other
        /// node's id and returns false without writing anything. Otherwise every pair is written
        /// and true is returned. Failures return false with existId left at Constants.NO_ID, which
        /// lets callers tell the two false cases apart.
        /// </summary>
        public bool TrySaveIpAddressInternal(int nodeId, IEnumerable<Tuple<string, string>> toInsest, ref int existId, int runId, string colName)
        {
            // Reset first, so a true result and a false result caused by an exception both leave
            // existId at Constants.NO_ID; only the duplicate case changes it.
            existId = Constants.NO_ID;
            var allIps = toInsest.Select(row => row.Item1);
            try
            {
                lock (_lockObj)
                {
                    using (var cmd = _dbConnection.CreateCommand())
                    {

                        // Addresses equal to Constants.LOCALHOST, addresses containing "128.0.0"
                        // and addresses IpUtils reports as loopback are not used to look for
                        // another owner. They are still saved below, because the insert loop walks
                        // the unfiltered pairs.
                        var ipsToFind = allIps.Where(cur => cur != Constants.LOCALHOST && (cur == null || !cur.Contains("128.0.0")) && !IpUtils.IsLoopback(cur)).ToList();
                        if (ipsToFind.Any())
                        {
                            var ipParams = ipsToFind.Select((ip, index) => "@Ip" + index).ToList();
                            // The nodeId is an int and is written into the SQL text, while the
                            // addresses go through numbered parameters @Ip0, @Ip1 and so on. When
                            // every address was filtered out, the search is skipped and the save
                            // goes ahead.
                            var sql = string.Format(@"SELECT NodeId FROM IP_ADDRESSES_TABLE WHERE NodeId <> {0} AND IpAddress in ({1}) LIMIT 1", nodeId, string.Join(",", ipParams));
                            cmd.CommandText = sql;
                            for (int i = 0; i < ipParams.Count; i++)
                            {
                                cmd.Parameters.AddWithValue(ipParams[i], ipsToFind[i]);
                            }
                            var result = cmd.ExecuteScalar();
                            // Parameters are cleared because the same command object is reused for
                            // the serial-number and name queries that follow.
                            cmd.Parameters.Clear();
                            // When neither node has a serial number, names decide: both names
                            // empty, or the same name, means a duplicate. When at least one serial
                            // exists, only identical serials mean a duplicate, so "S1" against an
                            // empty serial counts as a different device. For node 7 sharing an
                            // address with node 3, both with serial "S1", existId becomes 3; with
                            // "S1" and "S2" the save proceeds.
                            if (result != null && result != DBNull.Value)
                            {
                                cmd.CommandText = string.Format(@"SELECT AttrVal FROM ATTRIBUTES_TABLE WHERE NodeId = {0} AND AttrName = 'SerialNumber'", nodeId);
                                var sn1 = cmd.ExecuteScalar();

                                cmd.CommandText = string.Format(@"SELECT AttrVal FROM ATTRIBUTES_TABLE WHERE NodeId = {0} AND AttrName = 'SerialNumber'", result);
                                var sn2 = cmd.ExecuteScalar();

                                if (string.IsNullOrEmpty(sn1 as string) && string.IsNullOrEmpty(sn2 as string))
                                {
                                    cmd.CommandText = string.Format(@"SELECT Name FROM NODES_TABLE WHERE NodeId = {0}", nodeId);
                                    var name1 = cmd.ExecuteScalar();

                                    cmd.CommandText = string.Format(@"SELECT Name FROM NODES_TABLE WHERE NodeId = {0}", result);
                                    var name2 = cmd.ExecuteScalar();

                                    if ((string.IsNullOrEmpty(name1 as string) && string.IsNullOrEmpty(name2 as string)) ||
                                        (name1 as string) == (name2 as string))
                                    {
                                        existId = Convert.ToInt32(result);
                                        return false;
                                    }
                                }
                                else if ((sn1 as string) == (sn2 as string))
                                {
                                    existId = Convert.ToInt32(result);
                                    return false;
                                }
                            }
                        }

                        // All pairs are written in one transaction on the reused command. COL_NAME
                        // is replaced by the flag column, so that flag is set to 1 on each row.
                        // The sub-select reuses the RecordId of an existing row for the same node
                        // and address.
                        using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                        {
                            const string sqlSave =
                                @"INSERT OR REPLACE INTO IP_ADDRESSES_TABLE (RecordId, NodeId, IpAddress, Mask, RunId," + "COL_NAME" + @" ) VALUES 
((SELECT RecordId from IP_ADDRESSES_TABLE WHERE NodeId=@NodeId AND IpAddress=@IpAddress), @NodeId, @IpAddress, @Mask, @RunId, 1)";
                            string currentSqlToUse = sqlSave.Replace("COL_NAME", colName);
                            cmd.CommandText = currentSqlToUse;
                            cmd.Transaction = transaction;
                            foreach (var ipAndMask in toInsest)
                            {
                                cmd.Parameters.AddWithValue("@NodeId", nodeId);
                                cmd.Parameters.AddWithValue("@IpAddress", ipAndMask.Item1);
                                cmd.Parameters.AddWithValue("@Mask", ipAndMask.Item2);
                                cmd.Parameters.AddWithValue("@RunId", runId);
                                if (cmd.ExecuteNonQuery() == 0)
                                {
                                    _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                                }
                            }

                            transaction.Commit();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while saving a IP address of a node. <nodeId = {0}> <Exception = {1}>", nodeId, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads a node's addresses as a DataTable whose columns are named "1" for the address and
        /// "3" for the mask, the layout TrySaveIpAddresses reads back. The node id is written into
        /// the SQL text. Returns an empty table on failure.
        /// </summary>
        public DataTable LoadIpAddresses(int nodeId)
        {
            try
            {
                using (SQLiteCommand cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = string.Format(@"Select IpAddress as '{0}', Mask as '{1}' FROM IP_ADDRESSES_TABLE WHERE NodeId={2}", "1", "3", nodeId);
                    var table = new DataTable();
                    using (var reader = new SQLiteDataAdapter(cmd))
                    {
                        reader.Fill(table);
                    }
                    return table;
                }
            } 
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to load IP addresses table <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }

            return new DataTable();
        }

        /// <summary>
        /// Returns the NodeId of the first row holding the address, optionally within one run. It
        /// returns -1 when there is no such row or when the query fails, so callers compare the
        /// result against -1.
        /// </summary>
        public int AddressExists(string address, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var SQL = runNumber != -1 ?
                         "SELECT NodeId FROM IP_ADDRESSES_TABLE WHERE IpAddress=@IpAddress AND runId=@RunId" :
                         "SELECT NodeId FROM IP_ADDRESSES_TABLE WHERE IpAddress=@IpAddress";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@IpAddress", address);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    var result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return (Int32)(Int64)result;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Maps "address/mask" strings to the ids of all nodes that have that pair: address a with
        /// mask m on nodes 3 and 7 gives "a/m" to [3, 7]. Each list is created as List&lt;int&gt;
        /// and exposed as IEnumerable&lt;int&gt;, which is why it is cast back to List&lt;int&gt;
        /// to append to it. On a failure the dictionary built so far is returned.
        /// </summary>
        public Dictionary<string, IEnumerable<int>> AddressMaskToNodesToNodes()
        {
            var dale = new Dictionary<string, IEnumerable<int>>();
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "Select NodeId, IpAddress, Mask FROM IP_ADDRESSES_TABLE ";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var nodeId = reader.GetInt32(0);
                            var ipAddress = reader.GetString(1);
                            var mask = reader.GetString(2);
                            var addr = ipAddress + "/" + mask;
                            IEnumerable<int> nodes = null;
                            if (!dale.TryGetValue(addr, out nodes))
                            {
                                nodes = new List<int>();
                                dale[addr] = nodes;
                            }

                            ((List<int>)nodes).Add(nodeId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
            }

            return dale;
        }

        /// <summary>
        /// Groups the other way round: node id to that node's (address, mask) pairs, built in the
        /// same way. On a failure the partial dictionary is returned.
        /// </summary>
        public Dictionary<int, IEnumerable<Tuple<string, string>>> GetAllAdresesForNodes()
        {
            var dale = new Dictionary<int, IEnumerable<Tuple<string, string>>>();
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "Select NodeId, IpAddress, Mask FROM IP_ADDRESSES_TABLE ";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var nodeId = reader.GetInt32(0);
                            var ipAddress = reader.GetString(1);
                            var mask = reader.GetString(2);

                            var addr = new Tuple<string, string>(ipAddress, mask);
                            IEnumerable<Tuple<string, string>> nodes = null;
                            if (!dale.TryGetValue(nodeId, out nodes))
                            {
                                nodes = new List<Tuple<string, string>>();
                                dale[nodeId] = nodes;
                            }

                            ((List<Tuple<string, string>>)nodes).Add(addr);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
            }

            return dale;
        }

        /// <summary>
        /// Maps each address to node ids, ignoring the mask, so one node holding the same address
        /// under two masks would be listed twice for it. On a failure the partial dictionary is
        /// returned.
        /// </summary>
        public Dictionary<string, IEnumerable<int>> AddressToNodes()
        {
            var dale = new Dictionary<string, IEnumerable<int>>();
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "Select NodeId, IpAddress, Mask FROM IP_ADDRESSES_TABLE ";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var nodeId = reader.GetInt32(0);
                            var ipAddress = reader.GetString(1);

                            IEnumerable<int> nodes = null;
                            if (!dale.TryGetValue(ipAddress, out nodes))
                            {
                                nodes = new List<int>();
                                dale[ipAddress] = nodes;
                            }

                            ((List<int>)nodes).Add(nodeId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
            }

            return dale;
        }

        /// <summary>
        /// Returns the distinct (address, mask) pairs across all nodes. Unlike the three groupings
        /// above, a failure returns null rather than partial data.
        /// </summary>
        public IEnumerable<Tuple<string, string>> GetAllAddresses()
        {
            var list = new List<Tuple<string, string>>();
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    const string SQL = "Select DISTINCT IpAddress, Mask FROM IP_ADDRESSES_TABLE ";
                    cmd.CommandText = SQL;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var ipAddress = reader.GetString(0);
                            var mask = reader.GetString(1);
                            list.Add(new Tuple<string, string>(ipAddress, mask));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }
            return list;
        }

        #region ExpansionPackData

        /// <summary>
        /// Stores a DataTable as JSON, one row per node and table name; saving the same name again
        /// replaces that node's row. A null table is skipped with a warning, and failures are only
        /// logged. It is a single statement and runs without the shared lock or a transaction.
        /// </summary>
        public void SaveExpansionTable(int nodeId, string tableName, DataTable tableData, int runId)
        {
            if (tableData == null)
            {
                _log.WarnFormat("Received empty data table. <DbTableName = {0}> <nodeId = {1}>. Skipping save...", tableName, nodeId);
                return;
            }

            try
            {
                string jsonStr = JsonConvert.SerializeObject(tableData);
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = @"INSERT OR REPLACE INTO EXPANSION_DATA_TABLE (RecordId, NodeId, Name, Value, RunId)
                                  VALUES ((SELECT RecordId from EXPANSION_DATA_TABLE WHERE NodeId=@NodeId AND Name=@Name), 
                                  @NodeId, @Name, @Value, @RunId)";
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    cmd.Parameters.AddWithValue("@Name", tableName);
                    cmd.Parameters.AddWithValue("@Value", jsonStr);
                    cmd.Parameters.AddWithValue("@RunId", runId);
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("fail to save table for node <TableName = {0}> <id = {1}>. <Exception = {2}>", tableName, nodeId, e);
            }
        }

        /// <summary>
        /// Reads back a table saved by SaveExpansionTable and deserializes its JSON. With no
        /// matching row, or on failure, it returns an empty DataTable rather than null.
        /// </summary>
        public DataTable LoadExpansionTable(int nodeId, string tableName)
        {
            var table = new DataTable();

            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT Value FROM EXPANSION_DATA_TABLE WHERE NodeId=@NodeId AND Name=@Name";
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    cmd.Parameters.AddWithValue("@Name", tableName);
                    var result = cmd.ExecuteScalar();
                    if (result != null)
                    {
                        table = JsonConvert.DeserializeObject<DataTable>(result.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while loading an expansion DataTable from DB. <NodeId = {0}> <TableName = {1}> <Exception = {2}>", nodeId, tableName, e);
            }

            return table;
        }

        /// <summary>
        /// Loads every expansion row of every node with its raw JSON Value, without deserializing
        /// anything. Failures give the empty table.
        /// </summary>
        public DataTable LoadExpansionTable()
        {
            DataTable table = new DataTable();
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT NodeId, Name, Value, RunId FROM EXPANSION_DATA_TABLE";
                    using (var adapter = cmd.ExecuteReader())
                    {
                        table.Load(adapter);
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
            }

            return table;
        }

        #endregion Expansion data

        #region States table

        /// <summary>
        /// Writes each state name with its status as the enum member's name, one row per node and
        /// name, all in one transaction under the shared lock. LoadStatesStatuses parses that text
        /// back with Enum.TryParse, so renaming an enum member makes previously stored rows
        /// unreadable.
        /// </summary>
        public void SaveStatesStatuses(int nodeId, Dictionary<string, AsyncResult.ResultValue> statesDict, int runNumber)
        {
            try
            {
                lock (_lockObj)
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = _dbConnection.CreateCommand())
                        {
                            cmd.CommandText = @"INSERT OR REPLACE INTO STATES_TABLE (RecordId, NodeId, Name, Status, RunId)
                                  VALUES ((SELECT RecordId from STATES_TABLE WHERE NodeId=@NodeId AND Name=@Name), @NodeId, @Name, @Status, @RunId)";
                            cmd.Transaction = transaction;
                            foreach (KeyValuePair<string, AsyncResult.ResultValue> state in statesDict)
                            {
                                cmd.Parameters.AddWithValue("@NodeId", nodeId);
                                cmd.Parameters.AddWithValue("@Name", state.Key);
                                cmd.Parameters.AddWithValue("@Status", state.Value.ToString());
                                cmd.Parameters.AddWithValue("@RunId", runNumber);
                                if (cmd.ExecuteNonQuery() == 0)
                                {
                                    _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                                }
                            }
                        }

                        transaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to save state status. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }
        }

        /// <summary>
        /// Returns name to (status, run id) for a node. Rows whose status text does not parse as a
        /// member of AsyncResult.ResultValue are logged and skipped. A second row with the same
        /// name makes Dictionary.Add throw, which ends the read and returns the entries gathered so
        /// far.
        /// </summary>
        public Dictionary<string, Tuple<AsyncResult.ResultValue, int>> LoadStatesStatuses(int nodeId)
        {
            var dict = new Dictionary<string, Tuple<AsyncResult.ResultValue, int>>();
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT Name, Status, RunId FROM STATES_TABLE WHERE NodeId=@NodeId";
                    cmd.Parameters.AddWithValue("@NodeId", nodeId);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var statusStr = reader.GetString(1);
                            AsyncResult.ResultValue status;
                            if (Enum.TryParse(statusStr, out status))
                            {
                                int runId = reader.GetInt32(2);
                                dict.Add(reader.GetString(0), new Tuple<AsyncResult.ResultValue, int>(status, runId));
                            }
                            else
                            {
                                _log.ErrorFormat("Failed to parse status to AsyncResult.ResultValue value. <NodeId = {0}> <StatusStr = {1}>", nodeId, statusStr);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to load node statuses. <NodeId = {0}> <Exception = {1}>", nodeId, e);
            }

            return dict;
        }

        #endregion States table

        #region Common

        /// <summary>
        /// Global attributes are ordinary attribute rows stored under Constants.NO_ID as the node
        /// id; blank values are skipped by SetAttrVal.
        /// </summary>
        public void SaveGlobalAttribute(string attributeName, string attributeValue, int runNumber)
        {
            SetAttrVal(Constants.NO_ID, attributeName, attributeValue, runNumber);
        }

        /// <summary>
        /// Reads a global attribute back from the Constants.NO_ID rows; a missing value gives
        /// string.Empty.
        /// </summary>
        public string GetGlobalAttribute(string attributeName, int runNumber = -1)
        {
            return GetAttrVal(Constants.NO_ID, attributeName, runNumber);
        }

        public List<string> GetExistingAttributes(int nodeId, List<string> attrList)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    var attrParams = attrList.Select((attr, index) => "@AttrName" + index).ToList();
                    cmd.CommandText = string.Format("select AttrName from ATTRIBUTES_TABLE where nodeId = {0} AND AttrName in ({1})", nodeId, string.Join(",", attrParams));
                    for (int i = 0; i < attrParams.Count; i++)
                    {
                        cmd.Parameters.AddWithValue(attrParams[i], attrList[i]);
                    }
                    using (var rdr = cmd.ExecuteReader())
                    {
                        var table = new DataTable();
                        table.Load(rdr);
                        return table.Rows.OfType<DataRow>().Select(dr => dr[0] as string).ToList();
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Stores configuration rows from a DataTable that has Name, Value and SchemaVersion
        /// columns, inside one transaction. Rows are matched by Name through the sub-select, so a
        /// repeated Name replaces the stored row. Null or empty input is skipped with a warning. It
        /// does not take the shared lock.
        /// </summary>
        public void SaveToParamsTable(DataTable paramsTable)
        {
            try
            {
                if (paramsTable == null || paramsTable.Rows.Count == 0)
                {
                    _log.WarnFormat("configuration params tables is null - skipping save.");
                    return;
                }

                using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                {
                    using (var cmd = _dbConnection.CreateCommand())
                    {
                        cmd.CommandText = @"INSERT OR REPLACE INTO CONFIG_TABLE (RecordId, Name, Value, SchemaVersion)
                                  VALUES ((SELECT RecordId from CONFIG_TABLE WHERE Name=@Name), @Name, @Value, @SchemaVersion)";
                        foreach (DataRow paramRow in paramsTable.Rows)
                        {
                            // Parameters are cleared for each row because one command object is
                            // reused for the whole table.
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@Name", paramRow["Name"]);
                            cmd.Parameters.AddWithValue("@Value", paramRow["Value"]);
                            cmd.Parameters.AddWithValue("@SchemaVersion", paramRow["SchemaVersion"]);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to save configuration params <Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Returns all of CONFIG_TABLE through LoadTable, or null on failure.
        /// </summary>
        public DataTable LoadParamsTable()
        {
            return LoadTable("CONFIG_TABLE");
        }

        #endregion Common

        #region Credentials

        /// <summary>
        /// Empties CREDENTIALS_TABLE with a single DELETE outside any transaction; failures are
        /// only logged.
        /// </summary>
        public void DeleteAllCredentials()
        {
            DeleteTableContent("CREDENTIALS_TABLE");
        }

        /// <summary>
        /// Inserts a credential with a RecordId chosen by the caller, so the stored id equals the
        /// given one. It is a plain INSERT, so an id that is already present fails with a
        /// constraint error that is only logged.
        /// </summary>
        public void SaveExistingCredential(int id, string credentialJson, string type, int order, int schemaVersion)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO CREDENTIALS_TABLE (RecordId, Data, Type, OrderCol, SchemaVersion) VALUES(@RecordId, @Data, @Type, @OrderCol, @SchemaVersion);";
                    cmd.Parameters.AddWithValue("@RecordId", id);
                    cmd.Parameters.AddWithValue("@Data", credentialJson);
                    cmd.Parameters.AddWithValue("@Type", type);
                    cmd.Parameters.AddWithValue("@OrderCol", order);
                    cmd.Parameters.AddWithValue("@SchemaVersion", schemaVersion);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to save credentials <Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Inserts a credential and returns MAX(RecordId), read in the same command, as its id.
        /// Returns 0 when anything fails.
        /// </summary>
        public int SaveNewCredential(string credentialJson, string type, int order, int schemaVersion)
        {
            int id = 0;
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = @"INSERT INTO CREDENTIALS_TABLE (Data, Type, OrderCol, SchemaVersion) VALUES(@Data, @Type, @OrderCol, @SchemaVersion);
                                              select MAX(RecordId) from CREDENTIALS_TABLE;";
                    cmd.Parameters.AddWithValue("@Data", credentialJson);
                    cmd.Parameters.AddWithValue("@Type", type);
                    cmd.Parameters.AddWithValue("@OrderCol", order);
                    cmd.Parameters.AddWithValue("@SchemaVersion", schemaVersion);
                    id = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to save credentials <Exception = {0}>", e);
            }

            return id;
        }

        /// <summary>
        /// Returns all credential rows sorted ascending by OrderCol, or null on failure.
        /// </summary>
        public DataTable LoadCredentialsTableByOrder()
        {
            return LoadTable("CREDENTIALS_TABLE", "OrderCol");
        }

        #endregion Credentials

        #region Aux

        /// <summary>
        /// Reads a whole table, optionally sorted by one column. The table and column names are
        /// concatenated into the SQL, so they must be plain identifiers; the callers in this class
        /// pass only literals. Returns null on failure.
        /// </summary>
        private DataTable LoadTable(string tableName, string orderByColumn = null, bool orderByAscending = true)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + tableName;
                    if (orderByColumn != null)
                    {
                        cmd.CommandText += string.Format(" ORDER BY {0} {1}", orderByColumn, orderByAscending ? "ASC" : "DESC");
                    }

                    using (var rdr = cmd.ExecuteReader())
                    {
                        var table = new DataTable();
                        table.Load(rdr);
                        return table;
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while loading table. <TableName = {0}> <Exception = {1}>", tableName, e);
            }

            return null;
        }

        /// <summary>
        /// Deletes all rows of the named table in one statement outside any transaction. The name
        /// is spliced into the SQL in the same way as in LoadTable.
        /// </summary>
        private void DeleteTableContent(string tableName)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = string.Format("DELETE FROM {0}", tableName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to delete table <TableName = {0}> <Exception = {1}>", tableName, e);
            }
        }

        /// <summary>
        /// Saves a set of attributes for one node in one transaction under the shared lock.
        /// SetAttrVal catches its own errors, so one failing attribute is logged and skipped while
        /// the others are still committed. Only an exception from BeginTransaction, from the loop
        /// itself such as a null dictionary, or from Commit reaches this catch. Blank values are
        /// skipped.
        /// </summary>
        private void SaveAttributes(Dictionary<string, string> attributesDict, int deviceId, string deviceIp, int runId)
        {
            lock (_lockObj)
            {
                try
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        // save the data in one transaction
                        foreach (KeyValuePair<string, string> attribute in attributesDict)
                        {
                            SetAttrVal(deviceId, attribute.Key, attribute.Value, runId, transaction);
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Exception while saving a node. <IP = {0}> <Exception = {1}>", deviceIp, e);
                }
            }
        }

        /// <summary>
        /// Writes one attribute row keyed by node and name. The sub-select returns the RecordId of
        /// an existing row for that pair, so INSERT OR REPLACE overwrites it in place; for a new
        /// pair it yields NULL and SQLite assigns a new id. Null, empty or whitespace values are
        /// not written but still count as success, so an attribute cannot be cleared this way. When
        /// a transaction is passed, the command joins it. Returns false only on an exception.
        /// </summary>
        private bool SetAttrVal(int deviceId, string attrName, string attrVal, int runNum, SQLiteTransaction transaction = null)
        {
            if (string.IsNullOrWhiteSpace(attrVal))
            {
                _log.WarnFormat("An empty value received for attribute <name = {0}> <nodeId = {1}>. Skipping save...", attrName, deviceId);
                return true;
            }

            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = @"INSERT OR REPLACE INTO ATTRIBUTES_TABLE (RecordId, NodeId, AttrName, AttrVal, RunId)
                                  VALUES ((SELECT RecordId from ATTRIBUTES_TABLE WHERE NodeId=@NodeId AND AttrName=@AttrName), 
                                  @NodeId, @AttrName, @AttrVal, @RunId)";
                    if (transaction != null)
                    {
                        cmd.Transaction = transaction;
                    }
                    cmd.Parameters.AddWithValue("@NodeId", deviceId);
                    cmd.Parameters.AddWithValue("@AttrName", attrName);
                    cmd.Parameters.AddWithValue("@AttrVal", attrVal);
                    cmd.Parameters.AddWithValue("@RunId", runNum);
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                    }
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("fail to set attribute <name = {0}, value = {1}> for node <id = {2}>. <Exception = {3}>", attrName, attrVal, deviceId, e);
                return false;
            }

            return true;
        }

        #endregion Aux

        #region MERAKI

        /// <summary>
        /// Deletes every row of TMP_MAC_ADDRESSES for all nodes, in its own transaction under the
        /// shared lock.
        /// </summary>
        public void ClearTempTables()
        {
            lock (_lockObj)
            {
                try
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        const string deleteQuery = @"DELETE FROM TMP_MAC_ADDRESSES";

                        using (var cmd = _dbConnection.CreateCommand())
                        {

                            cmd.CommandText = deleteQuery;
                            if (transaction != null)
                            {
                                cmd.Transaction = transaction;
                            }
                            cmd.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat(e.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one result for a key and OID in its own transaction under the shared lock. Saving
        /// the same key and OID again replaces the earlier result together with its run id.
        /// </summary>
        public void AddSNMPControllerInfo(string key, string oid, string data, int runNumber)
        {
            lock (_lockObj)
            {
                try
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        using (var cmd = _dbConnection.CreateCommand())
                        {
                            cmd.CommandText = @"INSERT OR REPLACE INTO SNMP_MERAKI_CONTROLLER_INFO (RecordId, SnmpKey, OID, Result, RunId)
                                  VALUES ((SELECT RecordId from SNMP_MERAKI_CONTROLLER_INFO WHERE SnmpKey=@SnmpKey AND OID=@OID), 
                                  @SnmpKey, @OID, @Result, @RunId)";
                            if (transaction != null)
                            {
                                cmd.Transaction = transaction;
                            }
                            cmd.Parameters.AddWithValue("@SnmpKey", key);
                            cmd.Parameters.AddWithValue("@OID", oid);
                            cmd.Parameters.AddWithValue("@Result", data);
                            cmd.Parameters.AddWithValue("@RunId", runNumber);
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                            }
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat(e.ToString());
                }
            }
        }

        /// <summary>
        /// Returns OID to result for one SNMP key, optionally from one run, keeping the first row
        /// per OID. Where the table carries the UNIQUE(SnmpKey, OID) constraint from SchemaCheck
        /// there is only one row per OID anyway, so a run filter simply drops OIDs last written by
        /// another run. Returns null on failure.
        /// </summary>
        public Dictionary<string, string> GetSnmpConrollerInfo(string snmpKey, int runNumber = -1)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                var SQL = runNumber == -1 ?
                    "SELECT OID, Result from SNMP_MERAKI_CONTROLLER_INFO WHERE SnmpKey = @SnmpKey" :
                    "SELECT OID, Result from SNMP_MERAKI_CONTROLLER_INFO WHERE SnmpKey = @SnmpKey AND RunId=@RunId";

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@SnmpKey", snmpKey);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var oid = reader.GetString(0);
                            if (!result.ContainsKey(oid))
                            {
                                result.Add(oid, reader.GetString(1));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }

            return result;
        }

        /// <summary>
        /// Returns the same data for every key, grouped as key to OID to result, keeping the first
        /// row per OID. Returns null on failure.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetAllSnmpConrollerInfo(int runNumber = -1)
        {
            Dictionary<string, Dictionary<string, string>> allResults = new Dictionary<string, Dictionary<string, string>>();
            try
            {
                var SQL = runNumber == -1 ?
                    "SELECT SnmpKey, OID, Result from SNMP_MERAKI_CONTROLLER_INFO" :
                    "SELECT SnmpKey, OID, Result from SNMP_MERAKI_CONTROLLER_INFO WHERE RunId=@RunId";

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Dictionary<string, string> result = null;

                            var snmpKey = reader.GetString(0);
                            if (!allResults.TryGetValue(snmpKey, out result))
                            {
                                result = new Dictionary<string, string>();
                                allResults[snmpKey] = result;
                            }

                            var oid = reader.GetString(1);
                            if (!result.ContainsKey(oid))
                            {
                                result.Add(oid, reader.GetString(2));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }

            return allResults;
        }

        /// <summary>
        /// Lists the result stored for one OID under every SNMP key, one entry per row in SQLite's
        /// order. Returns null on failure.
        /// </summary>
        public IEnumerable<string> GetAllSNMPControllerInfoForOID(string oid, int runNumber = -1)
        {
            List<string> result = new List<string>();
            try
            {
                var SQL = runNumber == -1 ?
                    "SELECT Result from SNMP_MERAKI_CONTROLLER_INFO WHERE OID = @OID" :
                    "SELECT Result from SNMP_MERAKI_CONTROLLER_INFO WHERE OID = @OID AND RunId=@RunId";

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@OID", oid);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }

            return result;
        }

        /// <summary>
        /// Replaces a node's whole set of temporary MAC addresses. Its existing rows are deleted
        /// and the new ones inserted in the same transaction under the shared lock, so a failure
        /// keeps the old set. A node holding {m1, m2} and called with {m2, m3} ends with {m2, m3}.
        /// A null sequence throws at the loop and also leaves the old set in place.
        /// </summary>
        public void AddTempMacAddresses(int nodeId, IEnumerable<string> macAddresses, int runNumber)
        {
            lock (_lockObj)
            {
                try
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        using (var cmd = _dbConnection.CreateCommand())
                        {
                            cmd.CommandText = "DELETE FROM TMP_MAC_ADDRESSES WHERE nodeId=@nodeId";
                            if (transaction != null)
                            {
                                cmd.Transaction = transaction;
                            }
                            cmd.Parameters.AddWithValue("@nodeId", nodeId);
                            cmd.ExecuteNonQuery();
                        }

                        foreach (var mac in macAddresses)
                        {
                            using (var cmd = _dbConnection.CreateCommand())
                            {
                                cmd.CommandText = @"INSERT OR REPLACE INTO TMP_MAC_ADDRESSES (RecordId, nodeId, MAC_ADDRESS, RunId)
                                  VALUES ((SELECT RecordId from TMP_MAC_ADDRESSES WHERE nodeId=@nodeId AND MAC_ADDRESS=@MAC_ADDRESS), 
                                  @nodeId, @MAC_ADDRESS, @RunId)";
                                if (transaction != null)
                                {
                                    cmd.Transaction = transaction;
                                }
                                cmd.Parameters.AddWithValue("@nodeId", nodeId);
                                cmd.Parameters.AddWithValue("@MAC_ADDRESS", mac);
                                cmd.Parameters.AddWithValue("@RunId", runNumber);
                                if (cmd.ExecuteNonQuery() == 0)
                                {
                                    _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                                }
                            }
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat(e.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the distinct ids of nodes that hold the MAC address, optionally in one run; a
        /// null address is bound as the empty string. Returns null on failure.
        /// </summary>
        public IEnumerable<int> GetNodeIdsByMacAddresFromTemp(string macAddress, int runNumber = -1)
        {
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {

                    var SQL = runNumber != -1 ?
                    "SELECT NodeId FROM TMP_MAC_ADDRESSES WHERE MAC_ADDRESS = @MAC_ADDRESS AND RunId = @RunId " :
                    "SELECT NodeId FROM TMP_MAC_ADDRESSES WHERE MAC_ADDRESS = @MAC_ADDRESS ORDER BY RunId desc";
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@MAC_ADDRESS", macAddress ?? "");
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        var ids = new List<int>();
                        while (reader.Read())
                        {
                            ids.Add(reader.GetInt32(0));
                        }

                        return ids.Distinct().ToList();
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Writes one REST API response keyed by key index and URL, with its success flag and
        /// reason, in its own transaction under the shared lock. A later save for the same key
        /// index and URL replaces the row.
        /// </summary>
        public void AddMerakiRestAPIInfo(int keyIndex, string url, string data, bool status, string reason, int runNumber)
        {
            lock (_lockObj)
            {
                try
                {
                    using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                    {
                        using (var cmd = _dbConnection.CreateCommand())
                        {
                            cmd.CommandText = @"INSERT OR REPLACE INTO REST_API_MERAKI_INFO (RecordId, KeyIndex, Url, Result, Status, Reason, RunId)
                                  VALUES ((SELECT RecordId from REST_API_MERAKI_INFO WHERE Url=@Url AND KeyIndex=@KeyIndex), 
                                 @KeyIndex, @Url, @Result, @Status, @Reason, @RunId)";
                            if (transaction != null)
                            {
                                cmd.Transaction = transaction;
                            }
                            cmd.Parameters.AddWithValue("@KeyIndex", keyIndex);
                            cmd.Parameters.AddWithValue("@Url", url);
                            cmd.Parameters.AddWithValue("@Result", data);
                            cmd.Parameters.AddWithValue("@Status", status);
                            cmd.Parameters.AddWithValue("@Reason", reason);
                            cmd.Parameters.AddWithValue("@RunId", runNumber);
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                _log.WarnFormat("The command ended without any changed rows. <Command = {0}>", cmd.CommandText);
                            }
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat(e.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the results of successful calls (Status = 1) whose URL ends with urlPostfix. The
        /// parameter is "%" followed by the postfix, so postfix "x" matches any URL ending in "x",
        /// ignoring ASCII case. As with the prefix readers, % or _ inside the postfix act as
        /// wildcards. Returns null on failure.
        /// </summary>
        public IEnumerable<string> GetMerakiRestAPIForUrlPostfix(string urlPostfix, int runNumber = -1)
        {
            List<string> result = new List<string>();
            try
            {
                var SQL = runNumber == -1 ?
                    "SELECT Result from REST_API_MERAKI_INFO WHERE Url like @Url AND Status = 1" :
                    "SELECT Result from REST_API_MERAKI_INFO WHERE Url like @Url AND RunId=@RunId AND Status = 1";

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@Url", "%" + urlPostfix);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }

            return result;
        }

        /// <summary>
        /// Uses the same match as GetMerakiRestAPIForUrlPostfix, but keyed by full URL, keeping the
        /// first result per URL. Returns null on failure.
        /// </summary>
        public Dictionary<string, string> GetMerakiRestAPIForUrlPostfixMap(string urlPostfix, int runNumber = -1)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                var SQL = runNumber == -1 ?
                    "SELECT Url, Result from REST_API_MERAKI_INFO WHERE Url like @Url AND Status = 1" :
                    "SELECT Url, Result from REST_API_MERAKI_INFO WHERE Url like @Url AND RunId=@RunId AND Status = 1";

                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    cmd.Parameters.AddWithValue("@Url", "%" + urlPostfix);
                    if (runNumber != -1)
                    {
                        cmd.Parameters.AddWithValue("@RunId", runNumber);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (!result.ContainsKey(reader.GetString(0)))
                            {
                                result.Add(reader.GetString(0), reader.GetString(1));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return null;
            }

            return result;
        }

        /// <summary>
        /// Loads every REST API row, with all columns except RecordId, into a DataTable across all
        /// runs. Returns null on failure.
        /// </summary>
        public DataTable GetMerakiRestAPIDT()
        {
            try
            {
                GetLatestRunNumber();
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT KeyIndex, Url, Result, Status, Reason, RunId FROM  REST_API_MERAKI_INFO";
                    using (var rdr = cmd.ExecuteReader())
                    {
                        var table = new DataTable();
                        table.Load(rdr);
                        return table;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the RecordId of a shared string, inserting the string first when it is absent.
        /// The lookup, the insert and the second lookup all happen under the shared lock, so two
        /// callers in this process cannot both insert the same value. The first call with "abc"
        /// inserts it and returns its new id; later calls return that id without inserting. Returns
        /// 0 on failure.
        /// </summary>
        public int GetAndInsertIfNeedSharedStringId(string key, int runNumber)
        {
            lock (_lockObj)
            {
                try
                {
                    int recordId = GetSharedStringId(key);
                    // GetSharedStringId returns 0 for "not found", and AUTOINCREMENT ids start at
                    // 1, so 0 can never be a real id.
                    if (recordId == 0)
                    {
                        using (SQLiteTransaction transaction = _dbConnection.BeginTransaction())
                        {
                            using (var cmd = _dbConnection.CreateCommand())
                            {
                                cmd.CommandText = "INSERT INTO SHARED_STRINGS (STRING_VALUE, RunId) VALUES (@STRING_VALUE, @RunId)";
                                if (transaction != null)
                                {
                                    cmd.Transaction = transaction;
                                }
                                cmd.Parameters.AddWithValue("@STRING_VALUE", key);
                                cmd.Parameters.AddWithValue("@RunId", runNumber);
                                cmd.ExecuteNonQuery();
                                transaction.Commit();
                            }
                        }

                        // The insert does not report the new id, so it is read back by value once
                        // the transaction has committed.
                        recordId = GetSharedStringId(key);
                    }
                    return recordId;
                }
                catch (Exception e)
                {
                    _log.Error(e.ToString());
                    return 0;
                }
            }
        }

        /// <summary>
        /// Reads the id for an exact string match, or 0 when there is none. Exceptions are not
        /// caught here; the only caller catches them.
        /// </summary>
        private int GetSharedStringId(string key)
        {
            const string sql = "SELECT recordId FROM SHARED_STRINGS WHERE STRING_VALUE=@KEY";
            using (var cmd = _dbConnection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@KEY", key);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                    return 0;
                }
            }
        }

        /// <summary>
        /// Counts the rows of the SNMP controller table or the REST API table, across all runs.
        /// Other entity types return 0 without a query, and failures also return 0.
        /// </summary>
        public int GetDiscoveryEntityCount(DiscoveryEntityDataType discoveryEntityDataType)
        {
            string SQL = null;
            switch (discoveryEntityDataType)
            {
                case DiscoveryEntityDataType.SNMP_MERAKI_CONTROLLER_DATA:
                    {
                        SQL = "SELECT COUNT(*) FROM  SNMP_MERAKI_CONTROLLER_INFO";
                        break;
                    }
                case DiscoveryEntityDataType.MERAKI_REST_API_DATA:
                    {
                        SQL = "SELECT COUNT(*) FROM REST_API_MERAKI_INFO";
                        break;
                    }
                default:
                    {
                        return 0;
                    }
            }
            
            try
            {
                using (var cmd = _dbConnection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    // COUNT(*) comes back as Int64, so it is unboxed as Int64 before narrowing to
                    // int.
                    return (int)(Int64)cmd.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                return 0;
            }
        }

        #endregion MERAKI

        private static string _password = "YOUR_PASSWORD_HERE";
        /// <summary>
        /// Static, so every SQLiteDbDal in the process shares it. Writers that take it are
        /// serialized across instances even when they work on different database files. Readers do
        /// not take it.
        /// </summary>
        static private object _lockObj = new object();

    }
}
