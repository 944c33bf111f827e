/*
 * Builds and caches lookup tables of vendors, currencies and price lists by merging rows from the
 * library database (run through DBLibManager) with rows from a user Access file reached through an
 * ODBC connection string. The constructor calls RefreshLibData, which clears every cache and then
 * runs CreateDictionary. CreateDictionary walks the vendor table, the currencies for each vendor
 * and the price lists for each currency, and builds the nested vendor → currency → description →
 * id dictionaries that the public lookups read. Lazy properties and DataCache instances fill on
 * first use. Writes to the user file go through one static connection that each method opens and
 * then closes, committing or rolling back. Vendor ids at or below -5000 stand for vendors from the
 * user file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Common;
using JalreTix;
using NreAPI;

namespace PriceListSelectionDataAccess
{
    public partial class DataAccessManager : IDataManager
    {
        #region DB Connection
        /// <summary>
        /// Static, so it is shared by every instance that CreateDataAccess produces; OpenConnection
        /// reuses it and reopens it when it has been closed.
        /// </summary>
        static private ElterixDbConnection _dbConnection = null;
        #endregion

        #region singleton
        /// <summary>
        /// Holds the instance built most recently; CreateDataAccess replaces it on every call.
        /// </summary>
        private static DataAccessManager _instance = null;
        private static readonly Object SyncObject = new Object();
        #endregion

        #region Members
        /// <summary>
        /// Nested vendor/currency/price list data built by CreateDictionary; it is null when that
        /// build failed, and then the dictionary lookups return 0 or null.
        /// </summary>
        private LibraryData _libnlrData;
        private string _reportMdbFilePath;
        /// <summary>
        /// Vendor table built with the single-vendor restriction applied;
        /// _fullVendorDataTableIgnoreSingle holds the unrestricted one, and the two are cached
        /// independently.
        /// </summary>
        private DataTable _fullVendorDataTable;
        private DataTable _fullVendorDataTableIgnoreSingle;
        private DataTable _fullCurrencyDataTable;
        /// <summary>
        /// Short currency names in CurrencyFullDataTable order, built once by CurrenciesList.
        /// </summary>
        private List<string> _fullCurrencyNames;
        private DataTable _fullPricelistDataTable;
        /// <summary>
        /// Vendors from the library only; GetVendorsFromLib returns copies of it so that rows added
        /// from the user file never reach this cache.
        /// </summary>
        private DataTable _vendorsOnlyFromLib;
        private string _mdbConnectionString;
        /// <summary>
        /// Same dictionary reference as _libnlrData.VendorAndCurrency once VendorsFullCurrencyData
        /// has been read.
        /// </summary>
        private Dictionary<string, CurrencyData> _vendorsList;
        private CiscoPricelistHelper _ciscoHelper;
        private DynamicPricelistHelper _dynamicOnlineVendorHelper;
        /// <summary>
        /// When non-empty, the non-ignoring vendor table lists only these ids, with names taken
        /// from the unrestricted table.
        /// </summary>
        private List<int> _singleVendors;
        /// <summary>
        /// Library price list id → PL_CURRENCY_ID rows.
        /// </summary>
        private DataCache<int> _mapPIDToCurrency;
        /// <summary>
        /// Library vendor id → currency rows (short name, id, full name).
        /// </summary>
        private DataCache<int> _mapLibVendorToCurrency;
        /// <summary>
        /// (vendor, currency) pair → library price list rows (description, id, vendor).
        /// </summary>
        private DataCache<VendorCurrencyPair> _mapLibPLData;
        /// <summary>
        /// User-file currency text → user price list rows (name, code); ResetUserPricelistData
        /// drops it.
        /// </summary>
        private DataCache<string> _mapUserPLData;
        #endregion

        #region Constructors
        /// <summary>
        /// Under the lock it closes the shared connection without committing if an instance already
        /// exists, then always builds a new instance, which reloads all library data. Older
        /// references stay usable but still share the static connection.
        /// </summary>
        public static DataAccessManager CreateDataAccess(string reportMdbPath, List<int> singleVendors = null)
        {
            lock (SyncObject)
            {
                // The connection is closed but not discarded, so the next OpenConnection reopens
                // this same object with whatever string it is given.
                if (_instance != null) { _dbConnection?.CloseConnection(false); }
                _instance = new DataAccessManager(reportMdbPath, singleVendors);
            }
            return _instance;
        }

        /// <summary>
        /// Fields are set before RefreshLibData because CreateDictionary reads _singleVendors, the
        /// file path (through MdbConnectionString) and both helpers.
        /// </summary>
        private DataAccessManager(string reportMdbPath, List<int> singleVendors)
        {
            _singleVendors = singleVendors;
            _reportMdbFilePath = reportMdbPath;
            _ciscoHelper = new CiscoPricelistHelper();
            _dynamicOnlineVendorHelper = new DynamicPricelistHelper();
            RefreshLibData();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The path is set only in the constructor, so caching the concatenated string cannot go
        /// stale within one instance.
        /// </summary>
        public string MdbConnectionString
        {
            get
            {
                if (_mdbConnectionString == null)
                    _mdbConnectionString = DbResource.MDB_ODBC_CONNECTION_STRING + _reportMdbFilePath;

                return _mdbConnectionString;
            }
        }

        /// <summary>
        /// Column positions matter: GetCurrencyName and the others read index 0 as short name, 1 as
        /// id and 2 as full name.
        /// </summary>
        public DataTable CurrencyFullDataTable
        {
            get
            {
                if (_fullCurrencyDataTable == null)
                {
                    string sql = "SELECT CURRENCY_SHORT_NAME, CURRENCY_ID, CURRENCY_NAME FROM TBL_LO_CURRENCY ORDER BY CURRENCY_SHORT_NAME";
                    _fullCurrencyDataTable = RunQueryOnLibnlr(sql);
                }

                return _fullCurrencyDataTable;
            }
        }

        /// <summary>
        /// With the restriction in force this method calls GetVendorName(id, true), which builds
        /// the unrestricted vendor table first; that table never comes back here with the
        /// restriction, so the recursion stops.
        /// </summary>
        private DataTable GetVendorsFromLib(bool ignoreSingleVendors) 
        {
            // A copy is returned because VendorFullDataTable appends rows from the user file to
            // the result; null when the library query gave null.
            if (ignoreSingleVendors || _singleVendors == null || _singleVendors.Count == 0)
                return VendorsOnlyFromLib?.Copy();

            // Same column order as VendorsOnlyFromLib (name at 0, id at 1) so that the rest of the
            // code can read rows by position.
            DataTable singleVendors = new DataTable();
            singleVendors.Columns.Add("VENDOR_NAME", typeof (string));
            singleVendors.Columns.Add("VENDOR_ID", typeof(int));

            foreach (int vendorId in _singleVendors)
            {
                DataRow row = singleVendors.NewRow();
                // If the id is not in the unrestricted table, the name comes back null. Example:
                // _singleVendors = [7] gives a single row whose id is 7.
                row[0] = GetVendorName(vendorId, true);
                row[1] = vendorId;
                singleVendors.Rows.Add(row);
            }

            return singleVendors;
        }

        public DataTable VendorsOnlyFromLib
        {
            get
            {
                // The inner join keeps only vendors that own at least one library price list, and
                // DISTINCT removes the repeats that come from having several lists.
                if (_vendorsOnlyFromLib == null)
                    _vendorsOnlyFromLib = RunQueryOnLibnlr("SELECT DISTINCT TBL_VENDORS.VENDOR_NAME, TBL_VENDORS.VENDOR_ID FROM TBL_PRICE_LISTS INNER JOIN TBL_VENDORS ON TBL_PRICE_LISTS.VENDOR_ID = TBL_VENDORS.VENDOR_ID");

                return _vendorsOnlyFromLib;
            }
        }
        
        /// <summary>
        /// The result is cached separately for each flag value until RefreshLibData clears it.
        /// </summary>
        public DataTable VendorFullDataTable(bool ignoreSingleVendors)
        {
            // Picks the cache slot that matches the flag; each slot is filled only by a successful
            // build.
            DataTable cached = ignoreSingleVendors ? _fullVendorDataTableIgnoreSingle : _fullVendorDataTable;
            if (cached == null)
            {
                try
                {
                    DataTable dt = GetVendorsFromLib(ignoreSingleVendors);
                    // Only user price lists with a code other than '0' contribute vendors.
                    // GetDataFromMdb returns null when the connection fails and rethrows query
                    // errors, which the catch below handles.
                    DataTable mdbvendorsdt = GetDataFromMdb(MdbConnectionString, "SELECT Ven_Name, Ven_Code FROM UserPlDetails WHERE PL_Code <> '0' ORDER BY Ven_Name", false);
                    if (mdbvendorsdt != null && mdbvendorsdt.Rows != null && mdbvendorsdt.Rows.Count > 0)
                    {
                        foreach (DataRow r in mdbvendorsdt.Rows)
                        {
                            // Matching is by name, so a user vendor whose name is already in the
                            // library list is not added a second time. Example: O'Hara becomes
                            // 'O''Hara' inside the filter.
                            string filterquery = string.Format("VENDOR_NAME = '{0}'", EscapeQuotes(r[0].ToString()));
                            DataRow[] rows = dt.Select(filterquery).AsParallel().ToArray();
                            if (rows == null || !rows.Any())
                            {
                                // New rows take the user name and a mapped id; rows whose Ven_Code
                                // is not an integer are skipped. Example: code 3 becomes -5003.
                                DataRow tmp = dt.NewRow();
                                tmp[0] = r[0];
                                int cnvertRet = 0;
                                if (int.TryParse(r[1].ToString(), out cnvertRet))
                                {
                                    tmp[1] = GetUserVendorId(cnvertRet);
                                    dt.Rows.Add(tmp);
                                }
                            }
                        }
                    }
                    // Only a successful build is cached; a failure returns null without caching,
                    // so the next call tries again.
                    if (ignoreSingleVendors)
                        _fullVendorDataTableIgnoreSingle = dt;
                    else
                        _fullVendorDataTable = dt;
                    cached = dt;
                }
                catch (Exception e)
                {
                    // Also reached when the library gave no table and user rows exist, because
                    // dt.Select would run on null.
                    ElterixLogger.Instance.DefaultLogger.WriteError(e);
                    return null;
                }
            }

            return cached;
        }

        /// <summary>
        /// Library price lists (description, PL_ID_VENDOR, VENDOR_ID) merged with user price lists
        /// for DefaultImportVendor; the merged user rows fill only the first two columns.
        /// GetPricelistDescription reads it.
        /// </summary>
        private DataTable PricelistFullDataTable
        {
            get
            {
                if (_fullPricelistDataTable == null)
                {
                    try
                    {
                        // get price lists from library
                        string sql = "SELECT PL_DESCRIPTION, PL_ID_VENDOR, VENDOR_ID FROM TBL_PRICE_LISTS ORDER BY PL_DESCRIPTION";

                        // get price lists from user mdb
                        string sqlUserViews = "SELECT PL_Name, PL_Code FROM UserPlDetails WHERE PL_Code <> '0' ORDER BY PL_Name";

                        // MergePricelistTables catches its own errors and returns null, so a
                        // failure leaves the cache empty and a later read tries again.
                        _fullPricelistDataTable = MergePricelistTables(sql, sqlUserViews);
                    }
                    catch (Exception e)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(e);
                        return null;
                    }
                }

                return _fullPricelistDataTable;
            }
        }


        public Dictionary<string, CurrencyData> VendorsFullCurrencyData
        {
            get
            {
                // This copies a reference to the dictionary once; RefreshLibData clears it so the
                // rebuilt dictionary is returned afterwards.
                if (_vendorsList == null && _libnlrData != null && _libnlrData.VendorAndCurrency != null)
                    _vendorsList = _libnlrData.VendorAndCurrency;

                // Null when CreateDictionary failed; callers that change the returned dictionary
                // also change what the lookups in this class see.
                return _vendorsList;
            }
        }

        /// <summary>
        /// These defaults are parsed from resource strings on every read; int.Parse throws
        /// FormatException if a resource is not numeric.
        /// </summary>
        public string DefaultPricelistValue
        {
            get { return DbResource.EMPTY_PRICELIST_VALUE; }
        }

        public int DefaultPricelistId
        {
            get { return int.Parse(DbResource.EMPTY_PRICELIST_ID); }
        }

        public int DefaultCurrencyId
        {
            get { return int.Parse(DbResource.DEFAULT_CURRENCY_ID); }
        }

        public string DefaultCurrencyName
        {
            // Null when the default id has no row in the currency table.
            get { return GetCurrencyName(DefaultCurrencyId); }
        }
        #endregion

        #region User DB Functions
        // open connection, throws exception
        private ElterixDbConnection OpenConnection(string connectionString)
        {
            // An existing connection is returned as it is; connectionString is used only to reopen
            // it after it has been closed.
            if (_dbConnection != null)
            {
                // reuse connection
                if (!_dbConnection.IsConnectionOpen())
                {
                    // old connection was closed
                    _dbConnection.OpenConnection(connectionString);
                }
                return _dbConnection;
            }
            // need to create a new connection
            try
            {
                // The constructor is expected to open the connection; if it throws, the error is
                // logged together with the string and null is returned, which callers treat as
                // "not open".
                _dbConnection = new ElterixDbConnection(connectionString);
                return _dbConnection;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(connectionString, e);
                _dbConnection?.CloseConnection(false);
                return null;
            }
        }
        // close connection gracefully
        private void CloseConnection(bool bCommit, ElterixDbConnection connection)
        {
            // Null-tolerant so that callers can pass the result of a failed OpenConnection.
            if (connection == null) return;
            connection.CloseConnection(bCommit);
        }

        private Boolean IsDbConnectionOpen(ElterixDbConnection connection)
        {
            if (connection == null) return false;
            return connection.IsConnectionOpen();
        }

        private ElterixDbCommand CreateNewCommand(ElterixDbConnection connection)
        {
            if (connection == null) return null;
            return connection.NewCommand();
        }

        // double single quotes so a value can be placed inside a quoted literal
        private static string EscapeQuotes(string value)
        {
            // Example: it's becomes it''s; null stays null. This escapes only quotes for string
            // literals in SQL and DataTable filters.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Parameters are positional, so the order of the calls must match the order of the ?
        /// placeholders. A null value is sent as DBNull.
        /// </summary>
        private static void AddParameter(DbCommand command, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// Reads Sheet1 of an Excel workbook through the open connection's external-source syntax
        /// and trims its text columns. It then deletes the UserPl rows that have the same catalog
        /// numbers and inserts each sheet row as a parameterized command. Everything shares the
        /// connection's transaction, and CloseConnection commits only when no step failed. Every
        /// row gets the same Vendor text, Discountable Yes and PL_ID -5001, the id that
        /// GetCurrencyData and GetPricelistDescription route to UserPlDetails.
        /// </summary>
        public bool SetPlToMdb(string connectionString, string excelPath)
        {
            bool bretval = true;

            ElterixDbConnection dbConnection = OpenConnection(connectionString);
            // A failed open returns false before any command is created.
            if (!IsDbConnectionOpen(dbConnection)) return false;
            ElterixDbCommand command = dbConnection.NewCommand();
            try
            {
                // This command is not an ElterixDbCommand because it needs the raw reader; the
                // transaction is assigned by hand so that the read runs in the same transaction
                // that is later committed or rolled back.
                DbCommand excelCommand = dbConnection.Connection.CreateCommand();
                excelCommand.CommandText = String.Format("SELECT DISTINCT CatalogNumber, UserCataLogNumber, UserDescription, UserPrice, 'Avaya (formerly Nortel products)' AS Vendor, Yes AS Discountable, -5001 AS PL_ID FROM [Excel 8.0;DATABASE={0};HDR=YES;IMEX=1].[Sheet1$] WHERE CatalogNumber IS NOT NULL", excelPath);
                excelCommand.Transaction = dbConnection.Transaction;

                using (DbDataReader rdr = excelCommand.ExecuteReader())
                {
                    DataTable dataTable = new DataTable("TableToUpdateMDB");
                    dataTable.Load(rdr);
                    // DISTINCT works on whole rows, so one catalog number with two different
                    // prices produces duplicates; setting the key then throws, and the catch makes
                    // the import return false.
                    dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["CatalogNumber"] };
                    // Only text columns are trimmed; numeric and boolean columns keep their loaded
                    // values.
                    List<DataColumn> stringColumns = new List<DataColumn>();
                    foreach (DataColumn c in dataTable.Columns)
                    {
                        if (c.DataType == typeof(string))
                        {
                            stringColumns.Add(c);
                        }
                    }
                    List<string> idsToRemove = new List<string>();
                    //try to trim all strings
                    foreach (DataRow row in dataTable.Rows)
                    {
                        foreach (DataColumn col in stringColumns)
                        {
                            try
                            {
                                // An empty cell is DBNull, and DBNull.ToString() is the empty
                                // string, so empty text cells are stored as empty strings.
                                row[col] = row[col].ToString().Trim();
                            }
                            catch (Exception e)
                            {
                                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                            }
                        }
                        // Each id is escaped because the ids are joined straight into the IN list
                        // below.
                        idsToRemove.Add(EscapeQuotes(row["CatalogNumber"].ToString()));
                    }

                    // Example: ids A1 and B'2 give IN('A1','B''2'). An empty sheet gives IN(''),
                    // which matches only empty catalog numbers.
                    string deleteQuery = "delete from UserPl WHERE CatalogNumber IN('" + String.Join("','", idsToRemove) + "')";
                    int retCount;
                    // A failed delete clears the result flag but does not stop the inserts; the
                    // transaction is still rolled back at close.
                    if (!command.ExecuteNonQuery(deleteQuery, out retCount))
                    {
                        bretval = false;
                    }
                    string insertQuery = "Insert into UserPl (CatalogNumber, UserCataLogNumber, UserDescription, UserPrice, Vendor, Discountable, PL_ID) VALUES (?, ?, ?, ?, ?, ?, ?)";
                    foreach (DataRow row in dataTable.Rows)
                    {
                        using (DbCommand insertCommand = dbConnection.Connection.CreateCommand())
                        {
                            insertCommand.CommandText = insertQuery;
                            insertCommand.Transaction = dbConnection.Transaction;
                            // Text columns are converted with ToString, so the trimmed strings are
                            // sent as text; price, flag and id keep their original types.
                            AddParameter(insertCommand, row["CatalogNumber"]?.ToString());
                            AddParameter(insertCommand, row["UserCataLogNumber"]?.ToString());
                            AddParameter(insertCommand, row["UserDescription"]?.ToString());
                            AddParameter(insertCommand, row["UserPrice"]);
                            AddParameter(insertCommand, row["Vendor"]?.ToString());
                            AddParameter(insertCommand, row["Discountable"]);
                            AddParameter(insertCommand, row["PL_ID"]);
                            // retCount is reused here to hold the rows inserted by this single
                            // statement.
                            retCount = insertCommand.ExecuteNonQuery();
                        }
                        // The first insert that affects no row ends the loop and leads to a
                        // rollback.
                        if (retCount < 1)
                        {
                            bretval = false;
                            break;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception, including a duplicate catalog key or a bad workbook path, ends in
                // rollback because the finally block passes the false flag to CloseConnection.
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                bretval = false;
            }
            finally
            {
                // close connection
                CloseConnection(bretval, dbConnection);
            }

            return bretval;
        }

        /// <summary>
        /// Runs the queries in order in one transaction and stops at the first failure. The commit
        /// depends only on whether every query succeeded; the isRollbackOnError argument has no effect.
        /// </summary>
        public bool SetDataToMdb(string connectionString, List<string> queryList, bool isRollbackOnError = true)
        {
            // variables to return
            bool bretval = true;

            // The queries share one command and one transaction. An empty list executes nothing
            // and commits, returning true.
            ElterixDbConnection dbConnection = OpenConnection(connectionString);
            if (!IsDbConnectionOpen(dbConnection)) return false;
            ElterixDbCommand command = dbConnection.NewCommand();
            try
            {
                foreach (string query in queryList)
                {
                    int retRowsNum;
                    // The first query that reports failure stops the loop, so later queries never
                    // run and the whole batch is rolled back.
                    if (!command.ExecuteNonQuery(query, out retRowsNum))
                    {
                        bretval = false;
                        break;
                    }
                }

            }
            catch (Exception e)
            {
                // Exceptions are logged and also lead to rollback through the finally block.
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                bretval = false;
            }
            finally
            {
                // close connection
                CloseConnection(bretval, dbConnection);
            }

            return bretval;
        }

        /// <summary>
        /// Unlike the list overload, commit or rollback follows the caller's bCommit and not the
        /// result. There is no try block, so an exception from the command reaches the caller
        /// before CloseConnection runs; ImportedCurrencyName wraps its call in try/catch.
        /// </summary>
        public bool SetDataToMdb(string connectionString, string query, bool bCommit)
        {
            // variables to return
            ElterixDbConnection dbConnection = OpenConnection(connectionString);
            if (!IsDbConnectionOpen(dbConnection)) return false;
            ElterixDbCommand dbCommand = dbConnection.NewCommand(query);

            bool bretval = true;
            // The affected-row count must be zero or more to count as success; an UPDATE that
            // matches no rows still returns true.
            if (dbCommand.ExecuteNonQuery(query) < 0)
                bretval = false;
            dbCommand.Dispose();
            // close connection
            CloseConnection(bCommit, dbConnection);

            return bretval;
        }

        /// <summary>
        /// BuildDataSet commits and then logs and rethrows query errors, so callers see exceptions,
        /// not null, when the query itself fails; null comes only from a failed open.
        /// </summary>
        private DataTable GetDataFromMdb(string connectionString, string query, bool bCommit)
        {
            ElterixDbConnection dbConnection = OpenConnection(connectionString);
            if (!IsDbConnectionOpen(dbConnection)) return null;

            DataSet dataSet = BuildDataSet(dbConnection, query);

            // close connection
            CloseConnection(bCommit, dbConnection);

            if (dataSet == null)
                return null;
            // The first result table is returned; the queries used here each produce one SELECT
            // result.
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Opens and then closes without committing, to test whether the string can open a
        /// connection.
        /// </summary>
        private Boolean ValidConnectionString(string connectionString)
        {
            ElterixDbConnection dbConnection = OpenConnection(connectionString);
            if (!IsDbConnectionOpen(dbConnection)) return false;
            // close connection
            CloseConnection(false, dbConnection);

            return true;
        }

        private DataSet BuildDataSet(ElterixDbConnection dbConnection, string query)
        {
            try
            {
                DataSet dataSet = new DataSet();
                // Fill runs the command's SELECT through its adapter; the transaction is committed
                // right afterwards so that the read leaves nothing pending.
                ElterixDbCommand dbCommand = dbConnection.NewCommand(query);
                dbCommand.Adapter.Fill(dataSet);
                dbConnection.CommitTransaction();
                dbCommand.Dispose();

                return dataSet;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                // Rethrown after logging so that callers such as VendorFullDataTable and
                // CreateDictionary choose their own fallback.
                throw e;
            }
        }
        #endregion

        #region Database Functions

        /// <summary>
        /// Reads from the user file without committing.
        /// </summary>
        internal DataTable RunQueryOnMdb(string query)
        {
            return GetDataFromMdb(MdbConnectionString, query, false);
        }

        /// <summary>
        /// Library queries bypass the shared connection entirely.
        /// </summary>
        internal DataTable RunQueryOnLibnlr(string query)
        {
            return DBLibManager.InvokeSelectSQL(query);
        }
        #endregion

        #region vendors
        /// <summary>
        /// Looks the id up in the vendor table, which includes the mapped user vendors. Example:
        /// -5003 finds the user vendor whose Ven_Code is 3. Null when the table or the id is
        /// missing.
        /// </summary>
        public string GetVendorName(int vendorId, Boolean ignoreSingleVendor = false)
        {
            DataTable dt = VendorFullDataTable(ignoreSingleVendor);
            if (dt == null)
                return null;

            string filterquery = string.Format("VENDOR_ID = {0}", vendorId);
            DataRow[] rows = dt.Select(filterquery).AsParallel().ToArray();
            if (rows == null || rows.Length == 0)
                return null;

            // With duplicate ids the first row wins.
            return rows[0][0].ToString();
        }

        public int GetUserVendorId(int vendorId)
        {
            // Example: code 3 gives -5003 and code 0 gives -5000, so every non-negative code lands
            // in the range that IsUserVendorId accepts.
            return -5000 - vendorId;
        }

        public bool IsUserVendorId(int vendorId)
        {
            // Any id at or below -5000 counts, including -5001, the fixed PL_ID used when
            // importing Excel rows.
            if (vendorId <= -5000)
                return true;
            return false;
        }

        public string UserVendorName
        {
            get
            {
                return DbResource.DEFAULT_VENDOR_NAME;
            }
        }

        /// <summary>
        /// Compares with DefaultImportVendor, not with UserCustomVendorId.
        /// </summary>
        public bool IsUserCustomVendorId(int vendorId)
        {
            return vendorId == DefaultImportVendor;
        }

        public int DefaultImportVendor
        {
            get
            {
                return int.Parse(DbResource.DEFAULT_VALUE_PL_VENDOR_ID);
            }
        }
        #endregion
        #region currency
        /// <summary>
        /// Maps an id to its short name and falls back to the full name (column 2) when the short
        /// name is empty; null when the table or the id is missing.
        /// </summary>
        public string GetCurrencyName(int currencyId)
        {
            DataTable dt = CurrencyFullDataTable;
            if (dt == null)
                return null;

            string filterquery = string.Format("CURRENCY_ID = {0}", currencyId);
            DataRow[] rows = dt.Select(filterquery).AsParallel().ToArray();
            if (rows == null || rows.Length == 0)
                return null;

            string currencyShortName = rows[0][0].ToString();
            if (string.IsNullOrEmpty(currencyShortName))
            {
                // try to get full name
                currencyShortName = rows[0][2].ToString();
            }

            return currencyShortName;
        }

        public string GetCurrencyShortName(string currencyFullName)
        {
            if (string.IsNullOrEmpty(currencyFullName))
                return null;

            DataTable dt = CurrencyFullDataTable;
            if (dt == null)
                return null;

            // Matches only on the full-name column; null for empty input or no match.
            string filterquery = string.Format("CURRENCY_NAME = '{0}'", EscapeQuotes(currencyFullName));
            DataRow[] rows = dt.Select(filterquery).AsParallel().ToArray();
            if (rows == null || rows.Length == 0)
                return null;

            string currencyShortName = rows[0][0].ToString();
            // When a currency has no short name, the full name that was passed in is returned, so
            // the result is never empty after a match.
            if (string.IsNullOrEmpty(currencyShortName))
                currencyShortName = currencyFullName; // if we have only one string, return it

            return currencyShortName;
        }

        /// <summary>
        /// Tries the short name first and then the full name; 0 means not found. Example: "EUR"
        /// matches on the short column, while a full name misses the first filter and matches on
        /// the second.
        /// </summary>
        public int GetCurrencyId(string currencyName)
        {
            if (string.IsNullOrEmpty(currencyName))
                return 0;

            DataTable dt = CurrencyFullDataTable;
            if (dt == null)
                return 0;

            string filterquery = string.Format("CURRENCY_SHORT_NAME = '{0}'", EscapeQuotes(currencyName));
            DataRow[] rows = dt.Select(filterquery).AsParallel().ToArray();
            if (rows == null || rows.Length == 0)
            {
                filterquery = string.Format("CURRENCY_NAME = '{0}'", EscapeQuotes(currencyName));
                rows = dt.Select(filterquery).AsParallel().ToArray();
                if (rows == null || rows.Length == 0)
                    return 0;
                return ObjectToInt(rows[0][1]);
            }

            return ObjectToInt(rows[0][1]);
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for null, rounds doubles to even (2.5 becomes 2, 3.6 becomes
        /// 4) and throws on DBNull or non-numeric text; a throw is logged and 0 is returned.
        /// </summary>
        public static int ObjectToInt(object objectValue)
        {
            int retInt = 0;
            try
            {
                retInt = Convert.ToInt32(objectValue);
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
            }
            return retInt;
        }

        /// <summary>
        /// Reads only the dictionary built by CreateDictionary. A null vendorName or currencyName
        /// makes ContainsKey throw ArgumentNullException instead of returning 0.
        /// </summary>
        public int GetCurrencyId(string vendorName, string currencyName)
        {
            if (_libnlrData != null && _libnlrData.VendorAndCurrency != null && 
                _libnlrData.VendorAndCurrency.ContainsKey(vendorName) &&
                _libnlrData.VendorAndCurrency[vendorName].CurrnecyAndPricelist != null &&
                _libnlrData.VendorAndCurrency[vendorName].CurrnecyAndPricelist.ContainsKey(currencyName))
            {
                return _libnlrData.VendorAndCurrency[vendorName].CurrnecyAndPricelist[currencyName].CurrencyId;
            }
            
            return 0;
        }
        
        /// <summary>
        /// Price list ids equal to -5001 or at least 800000001 are looked up first in UserPlDetails
        /// by their text code. Other ids, and user ids that have no row there, use the library map.
        /// currencyId is ref so that the default price list can keep the value the caller passed
        /// in.
        /// </summary>
        public Boolean GetCurrencyData(int pricelistId, ref int currencyId, out string currencyName)
        {
            if (pricelistId == -5001 || pricelistId >= 800000001)
            {
                string sqlUserViews = string.Format("SELECT [Currency] FROM UserPlDetails WHERE PL_Code = '{0}'", pricelistId);
                DataTable dtUserViews = GetDataFromMdb(MdbConnectionString, sqlUserViews, false);
                if (dtUserViews != null && dtUserViews.Rows != null && dtUserViews.Rows.Count > 0)
                {
                    // Only the first matching row is used; an unknown currency text still returns
                    // true, with a currency id of 0.
                    currencyName = dtUserViews.Rows[0][0].ToString();
                    currencyId = GetCurrencyId(currencyName);
                    return true;
                }
            }
            DataTable dt = GetCurrencyPerPricelist(pricelistId);

            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                try
                {
                    // DataCache stores every column as a string, so this parses the text; empty
                    // text throws FormatException and the method returns false.
                    currencyId = Convert.ToInt32(dt.Rows[0][0]);
                    currencyName = GetCurrencyName(currencyId);
                    return true;
                }
                catch (Exception e)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(e);
                    currencyName = null;
                    return false;
                }
            }
            else
            {
                // The default price list has no library row; the caller's currencyId is kept and
                // only its name is resolved.
                if (pricelistId == DefaultPricelistId)
                {
                    currencyName = GetCurrencyName(currencyId);
                    return true;
                }
                
                // Both outputs are reset so that a false result never carries a stale id.
                currencyId = 0;
                currencyName = null;
                
                return false;
            }
        }

        public List <string> CurrenciesList
        {
            get
            {
                if (_fullCurrencyNames == null)
                {
                    _fullCurrencyNames = new List<string>();
                    // Rows whose short name is empty add an empty string here; this list does not
                    // fall back to the full name the way GetCurrencyName does.
                    foreach (DataRow row in CurrencyFullDataTable.Rows)
                    {
                        _fullCurrencyNames.Add(row[0].ToString());
                    }
                }
                return _fullCurrencyNames;
            }
        }

        private void InitMapPIDToCurrency()
        {
            if (_mapPIDToCurrency != null)
                return;
            // Library price lists are indexed by PL_ID_VENDOR and cached until RefreshLibData
            // clears this cache.
            _mapPIDToCurrency = new DataCache<int>( this, 
                                                    true,
                                                    "SELECT PL_CURRENCY_ID, PL_ID_VENDOR FROM TBL_PRICE_LISTS",
                                                    (row) => ObjectToInt(row["PL_ID_VENDOR"]), 
                                                    new string[] { "PL_CURRENCY_ID" });
        }
        /// <summary>
        /// Returns a copy of the rows for that id, or an empty table with the PL_CURRENCY_ID column
        /// when the id is unknown. With several rows, GetCurrencyData uses the first.
        /// </summary>
        private DataTable GetCurrencyPerPricelist(int pricelistId)
        {
            InitMapPIDToCurrency();
            return _mapPIDToCurrency.Get(pricelistId);
        }

        private void InitMapLibVendorToCurrency()
        {
            if (_mapLibVendorToCurrency != null)
                return;
            // The column order (short name, id, full name) matches CurrencyFullDataTable, so the
            // rows are read by position in the same way.
            _mapLibVendorToCurrency = new DataCache<int>( this,
                                                          true,
                                                          "SELECT DISTINCT CURRENCY_SHORT_NAME, CURRENCY_ID, CURRENCY_NAME, VENDOR_ID FROM TBL_PRICE_LISTS L INNER JOIN TBL_LO_CURRENCY C ON L.PL_CURRENCY_ID=C.CURRENCY_ID ORDER BY CURRENCY_SHORT_NAME", 
                                                          (row) => ObjectToInt(row["VENDOR_ID"]),
                                                          new string[] { "CURRENCY_SHORT_NAME", "CURRENCY_ID", "CURRENCY_NAME" });
        }
        private DataTable GetLibCurrencyForVendorID(int vendorId)
        {
            InitMapLibVendorToCurrency();
            return _mapLibVendorToCurrency.Get(vendorId);
        }

        /// <summary>
        /// For library vendors it returns only their library currencies. For user vendors and the
        /// default import vendor it also appends one row for each distinct non-empty Currency in
        /// UserPlDetails; that list is not filtered by vendor.
        /// </summary>
        private DataTable GetCurrencyUnitedDataTable(int vendorId)
        {
            try
            {
                // get currencies from library
                DataTable libCurrenciesDt = GetLibCurrencyForVendorID(vendorId);

                // make sure the data is relevant to User/Custom vendor
                if (!IsUserVendorId(vendorId) && !IsUserCustomVendorId(vendorId))
                    return libCurrenciesDt;

                // Get data from Mdb

                string mdbQuery = "SELECT DISTINCT Currency FROM UserPlDetails WHERE PL_Code <> '0' ORDER BY Currency";
                // The cache returns a copy, so the rows appended below never reach
                // _mapLibVendorToCurrency.
                DataTable mdbCurrenciesDt = GetDataFromMdb(MdbConnectionString, mdbQuery, false);
                if (mdbCurrenciesDt != null && mdbCurrenciesDt.Rows != null && mdbCurrenciesDt.Rows.Count > 0)
                {
                    foreach (DataRow r in mdbCurrenciesDt.Rows)
                    {
                        if (!string.IsNullOrEmpty(r[0].ToString()))
                        {
                            // Only short name and id are set; the full-name column stays empty,
                            // which CreateDictionary tolerates because it reads column 0 first.
                            DataRow tmp = libCurrenciesDt.NewRow();
                            // This may rewrite UserPlDetails as a side effect; see
                            // ImportedCurrencyName.
                            string tmpstr = ImportedCurrencyName(r[0].ToString());
                            tmp[0] = tmpstr;
                            // An unknown currency text gets id 0, stored as text like the rest of
                            // the cache columns.
                            tmp[1] = GetCurrencyId(tmpstr);
                            libCurrenciesDt.Rows.Add(tmp);
                        }
                    }
                }
                return libCurrenciesDt;
            }
            catch(Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return null;
            }
        }

        /// <summary>
        /// Treats the stored text as a full name. When a match exists, every UserPlDetails row that
        /// holds that text is rewritten to the short name, which is committed, and the short name
        /// is returned. Otherwise the text is returned unchanged. Example: stored text equal to a
        /// full name is replaced by its short name.
        /// </summary>
        private string ImportedCurrencyName(string mdbCurrencyName)
        {
            // Despite the variable's name it holds GetCurrencyShortName's result, which equals the
            // input when the currency has no short name, so the update below then writes the same
            // value back.
            string fullName = GetCurrencyShortName(mdbCurrencyName);
            if (string.IsNullOrEmpty(fullName))
            {
                return mdbCurrencyName;
            }
            try
            {
                string sql = string.Format("UPDATE UserPlDetails SET [Currency]='{0}' WHERE [Currency]='{1}'", EscapeQuotes(fullName), EscapeQuotes(mdbCurrencyName));
                // Once the rows hold the short name, the user price list cache keyed by Currency
                // lines up with the short names that CreateDictionary uses.
                SetDataToMdb(MdbConnectionString, sql, bCommit: true);
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
            }
            // Failure to update is logged only; the short name is still returned so that this pass
            // matches in memory.
            return fullName;
        }
        #endregion

        #region pricelists
        /// <summary>
        /// Walks the dictionary from vendor to currency to description; every miss returns 0. A
        /// null vendor, currency or description throws from ContainsKey.
        /// </summary>
        public int GetPricelistId(string vendorName, string currencyName, string pricelistDescription)
        {
            if (_libnlrData?.VendorAndCurrency == null)
                return 0;

            if (!_libnlrData.VendorAndCurrency.ContainsKey(vendorName))
                return 0;

            Dictionary<string,PricelistData> pricelists = _libnlrData.VendorAndCurrency[vendorName].CurrnecyAndPricelist;
            if (pricelists == null || !pricelists.ContainsKey(currencyName))
                return 0;

            if (pricelists[currencyName].Pricelist != null &&
                pricelists[currencyName].Pricelist.ContainsKey(pricelistDescription))
                return pricelists[currencyName].Pricelist[pricelistDescription];
            
            return 0;
        }

        public string GetPricelistDescription(int pricelistIdVendor, int vendorId)
        {
            // User price list ids read their name from UserPlDetails; if no row is found, the
            // library and default checks below still run.
            if (pricelistIdVendor == -5001 || pricelistIdVendor >= 800000001)
            {
                string sqlUserViews = string.Format("SELECT PL_Name FROM UserPlDetails WHERE PL_Code = '{0}'", pricelistIdVendor);
                DataTable dtUserViews = GetDataFromMdb(MdbConnectionString, sqlUserViews, false);
                if (dtUserViews != null && dtUserViews.Rows != null && dtUserViews.Rows.Count > 0)
                {
                    return dtUserViews.Rows[0][0].ToString();
                }
            }

            // The default id has no row in either source, so its fixed display value is returned.
            if (pricelistIdVendor == DefaultPricelistId)
                return DefaultPricelistValue;

            DataTable dt = PricelistFullDataTable;
            if (dt == null)
                return null;

            // Merged user rows leave VENDOR_ID empty, so this filter matches library rows only.
            string filterquery = string.Format("PL_ID_VENDOR = {0} AND VENDOR_ID= {1}", pricelistIdVendor, vendorId);
            DataRow[] rows = dt.Select(filterquery).AsParallel().ToArray();
            if (rows == null || rows.Length == 0)
                return null;

            return rows[0][0].ToString();
        }

        public List<string> GetPricelistList(string vendorName, string currencyName)
        {
            // noarl vendor
            if (_libnlrData != null && _libnlrData.VendorAndCurrency != null && _libnlrData.VendorAndCurrency.ContainsKey(vendorName))
            {
                Dictionary<string,PricelistData> currencyDictionary = _libnlrData.VendorAndCurrency[vendorName].CurrnecyAndPricelist;
                if (currencyDictionary.ContainsKey(currencyName))
                {                  
                    // Returns a new list of the descriptions, including the empty price list entry
                    // that CreateDictionary adds. Null when the vendor or currency is unknown; the
                    // vendor name must not be null.
                    return currencyDictionary[currencyName].Pricelist.Keys.ToList();
                }
            }
            return null;
        }

        /* make sure object can be added to Dictionary = Implement Equals and GetHashCode */
        private class VendorCurrencyPair : IEquatable<VendorCurrencyPair>
        {
            /// <summary>
            /// Key for _mapLibPLData. Both ids are settable, but a pair must not change after it
            /// has been used as a key, or its hash bucket no longer matches.
            /// </summary>
            public int vendorID { get; set; }
            public int currencyID { get; set; }

            public VendorCurrencyPair(int inVendorID, int inCurrency)
            {
                this.vendorID = inVendorID;
                this.currencyID = inCurrency;
            }
            /// <summary>
            /// Adding the ids makes (3,5), (5,3) and (4,4) share a hash; Equals still tells them
            /// apart, so only lookup speed suffers.
            /// </summary>
            public override int GetHashCode()
            {
                return (vendorID + currencyID).GetHashCode();
            }
            public bool Equals(VendorCurrencyPair other)
            {
                if (other == null)
                {
                    return false;
                }
                return (this.vendorID == other.vendorID && this.currencyID == other.currencyID);
            }
        }

        /// <summary>
        /// Forwards to the pair's own Equals and GetHashCode; a null x would throw.
        /// </summary>
        private class VendorCurrencyPairComparator : IEqualityComparer<VendorCurrencyPair>
        {
            public bool Equals(VendorCurrencyPair x, VendorCurrencyPair y)
            {
                return x.Equals(y);
            }

            // Return a hashcode for this instance.
            public int GetHashCode(VendorCurrencyPair obj)
            {
                return obj.GetHashCode();
            }
        }

        private static VendorCurrencyPair GenerateVendorCurrencyPair(DataRow row)
        {
            // Missing or non-numeric ids become 0 through ObjectToInt, so such rows are grouped
            // under vendor 0 or currency 0.
            int vendorID = DataAccessManager.ObjectToInt(row["VENDOR_ID"]);
            int currnecyID = DataAccessManager.ObjectToInt(row["PL_CURRENCY_ID"]);

            return new VendorCurrencyPair(vendorID, currnecyID);
        }

        private void InitLibPLData()
        {
            if (_mapLibPLData != null)
                return;
            // Because of ORDER BY, rows inside each (vendor, currency) group keep description
            // order; the group keeps description, id and vendor columns, in that order.
            _mapLibPLData = new DataCache<VendorCurrencyPair>( 
                                            this,
                                            true, 
                                            "SELECT PL_DESCRIPTION, PL_ID_VENDOR,  VENDOR_ID, PL_CURRENCY_ID  FROM TBL_PRICE_LISTS  ORDER BY PL_DESCRIPTION",
                                            GenerateVendorCurrencyPair,
                                            new string[] { "PL_DESCRIPTION", "PL_ID_VENDOR", "VENDOR_ID" },
                                            new VendorCurrencyPairComparator());
        }

        /// <summary>
        /// DBNull becomes the empty string, so user price lists without a currency are grouped
        /// under "".
        /// </summary>
        private static string ObjToString(Object obj)
        {
            return obj.ToString();
        }

        public void ResetUserPricelistData()
        {
            // Only the next GetPricelistUnitedDataTable call rereads the user file; the
            // dictionaries already built keep their data until RefreshLibData runs.
            _mapUserPLData = null;
        }

        private void InitUserPlData()
        {
            if (_mapUserPLData != null)
                return;
            // false runs the query against the user file. Grouping by the Currency text is
            // case-sensitive, so it matches currencyName only when the texts are identical.
            _mapUserPLData = new DataCache<string>( this, 
                                                    false,
                                                    "SELECT PL_Name, PL_Code, Currency FROM UserPlDetails WHERE PL_Code <> '0'  ORDER BY PL_Name",
                                                    (row) => ObjToString(row["Currency"]), 
                                                    new string[] { "PL_Name", "PL_Code" });
        }

        private DataTable GetPricelistUnitedDataTable(int vendorId, int currnecyrId, string currencyName)
        {
            if (_mapLibPLData == null)
                InitLibPLData();
            if (_mapUserPLData == null)
                InitUserPlData();

            // Unknown pairs give an empty table with the three cached columns, so callers never
            // get null here.
            VendorCurrencyPair key = new VendorCurrencyPair(vendorId, currnecyrId);
            DataTable libPLDt = _mapLibPLData.Get(key);
            libPLDt = libPLDt.Copy();

            // make sure the data is relevant to User/Custom vendor
            if (!IsUserVendorId(vendorId) && !IsUserCustomVendorId(vendorId)) { return libPLDt; }

            // get user Mdb data 
            DataTable userPLDt = _mapUserPLData.Get(currencyName);

            // Only user price lists whose Currency text equals currencyName are merged, and only
            // for user vendors or the default import vendor.
            MergeLibAndUserData(vendorId, libPLDt, userPLDt.Copy());

            return libPLDt;
        }

        /// <summary>
        /// The same value that GetCurrencyData and GetPricelistDescription use as the lower bound
        /// of user price list ids.
        /// </summary>
        public int UserCustomVendorId
        {
            get { return 800000001; }
        }

        
        /// <summary>
        /// Int32.MinValue means "no vendor given" and is replaced by DefaultImportVendor, which
        /// makes the user-file merge below run.
        /// </summary>
        private DataTable MergePricelistTables(string plQuery, string userPlQuery, int vendorId = Int32.MinValue)
        {
            try
            {
                if (vendorId == Int32.MinValue)
                    vendorId = DefaultImportVendor;
                // get price lists from library
                DataTable libPLDt = RunQueryOnLibnlr(plQuery);

                // make sure the data is relevant to User/Custom vendor
                if (!IsUserVendorId(vendorId) && !IsUserCustomVendorId(vendorId)) { return libPLDt; }

                // get user Mdb data 
                DataTable userPLDt = GetDataFromMdb(MdbConnectionString, userPlQuery, false);
                // A user code that is not numeric makes Int32.Parse throw inside the merge; the
                // catch below turns that into a null table.
                MergeLibAndUserData(vendorId, libPLDt, userPLDt);
                return libPLDt;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return null;
            }
        }

        /// <summary>
        /// Appends user price list rows (name at 0, code at 1) to pricelistDt for the given vendor
        /// and skips rows that already have a library row for the same vendor.
        /// </summary>
        private void MergeLibAndUserData(int vendorId, DataTable pricelistDt, DataTable userpricelistDt)
        {
            // add user price list
            if (userpricelistDt != null && userpricelistDt.Rows != null && userpricelistDt.Rows.Count > 0)
            {
                foreach (DataRow r in userpricelistDt.Rows)
                {
                    // get user vendor id (NORTEL VENDOR)
                    string rowVendorId = r[1].ToString();
                    string newVId = null;
                    // For the default import vendor, codes above -5000 are checked under the
                    // shared id 800000001. Otherwise the row's code must equal vendorId as text.
                    // Example: vendor -5003 takes code "-5003" and skips "-5004".
                    if (IsUserCustomVendorId(vendorId) && !IsUserVendorId(Int32.Parse(rowVendorId)))
                        newVId = UserCustomVendorId.ToString();
                    else if (vendorId.ToString() == rowVendorId)
                        newVId = rowVendorId;
                    else
                        continue;
                    // The check looks only for a row with VENDOR_ID equal to vendorId, and the
                    // rows appended here leave that column empty, so it never matches them.
                    string filterquery = string.Format("PL_ID_VENDOR = {0} AND VENDOR_ID= {1}", newVId, vendorId);
                    DataRow[] rows = pricelistDt.Select(filterquery).AsParallel().ToArray();
                    if (rows == null || rows.Length == 0)
                    {
                        DataRow tmp = pricelistDt.NewRow();
                        tmp[0] = r[0];  // PL names
                        tmp[1] = r[1]; // PL codes
                        // Only name and code are copied; the VENDOR_ID and currency columns of the
                        // new row stay empty.
                        pricelistDt.Rows.Add(tmp);
                    }
                }
            }
        }

        public int GetPricelistDefaultId(int vendorId, int currencyId, out Boolean isRelevant)
        {
            // Passed straight through to the Cisco helper, which also reports through isRelevant
            // whether its result applies.
            return _ciscoHelper.GetDefaultPricelistId(vendorId, currencyId, out isRelevant);
        }
        #endregion

        /// <summary>
        /// Clearing has to come first because CreateDictionary reads the lazy tables and caches;
        /// without this, stale tables from the previous load would be reused. A failed rebuild
        /// leaves _libnlrData null.
        /// </summary>
        public void RefreshLibData()
        {
            _fullVendorDataTable = null;
            _fullVendorDataTableIgnoreSingle = null;
            _vendorsOnlyFromLib = null;
            _fullCurrencyDataTable = null;
            _fullCurrencyNames = null;
            _fullPricelistDataTable = null;
            _vendorsList = null;
            _mapPIDToCurrency = null;
            _mapLibVendorToCurrency = null;
            _mapLibPLData = null;
            _mapUserPLData = null;
            // The vendor, currency, price list and DataCache caches are all cleared before
            // rebuilding.
            _libnlrData = CreateDictionary();
        }

        /// <summary>
        /// Builds vendor name → CurrencyData → currency name → PricelistData → description → id.
        /// Duplicate vendor, currency or description keys keep the first entry. Any exception makes
        /// the whole result null.
        /// </summary>
        private LibraryData CreateDictionary()
        {
            // get all data from linkage DB. This way we don't need to run all these queries every time the menu is being refreshed.
            try
            {
                DataTable distinctVendorDt = VendorFullDataTable(false);
                // Without a vendor table there is nothing to build, and every dictionary lookup
                // then returns its empty result.
                if (distinctVendorDt == null)
                    return null;
                LibraryData libData = new LibraryData();
                foreach (DataRow row0 in distinctVendorDt.Rows)
                {
                    string vendorName = row0[0].ToString();
                    // Vendor ids include the mapped user ids, so the user-file merges further down
                    // run for those vendors.
                    int vendorId = DataAccessManager.ObjectToInt(row0[1]);

                    CurrencyData currencyData = new CurrencyData();

                    // get all currency
                    DataTable currencyUnitedDt = GetCurrencyUnitedDataTable(vendorId);
                    // A vendor whose currency query failed is left out of the dictionary entirely.
                    if (currencyUnitedDt != null)
                    {
                        string cSVResult;
                        // The dynamic vendor's file is loaded before the currencies are walked so
                        // that HeadersValidation below can use it; the path is the application
                        // data folder concatenated with the text from DynamicVendorsList.
                        if (_dynamicOnlineVendorHelper.isRelevantVendor(vendorId))
                        {
                            if (_dynamicOnlineVendorHelper.DynamicVendorsList.TryGetValue(vendorId.ToString(), out cSVResult))
                            {
                                _dynamicOnlineVendorHelper.LoadFile(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + cSVResult);
                            }
                        }

                        // Currency rows are read by position: short name, id, full name.
                        foreach (DataRow row1 in currencyUnitedDt.Rows)
                        {
                            string currencyName = row1[0].ToString();
                            if (string.IsNullOrEmpty(currencyName))
                            {
                                // try to get full name
                                currencyName = row1[2].ToString();
                            }
                            int currencyId = DataAccessManager.ObjectToInt(row1[1]);
                            PricelistData pricelistData = new PricelistData();

                            // get pricelist per currency
                            DataTable pl = GetPricelistUnitedDataTable(vendorId, currencyId, currencyName);
                            // When OnlineServiceValidation fails for a vendor, none of its price
                            // lists are added and each currency gets only the empty price list
                            // entry.
                            if (pl != null)
                            {
                                if (_ciscoHelper.OnlineServiceValidation(vendorId))
                                {
                                    foreach (DataRow row2 in pl.Rows)
                                    {
                                        string plDescription = row2[0].ToString();
                                        // Cached ids are text, and ObjectToInt parses them;
                                        // invalid text becomes 0.
                                        int pricelistId = DataAccessManager.ObjectToInt(row2[1]);

                                        if (_ciscoHelper.isRelevantVendor(vendorId))   //user can view ONLY shipments
                                        {
                                            // Cisco vendors keep only price lists that pass header
                                            // validation, plus the helper's default price list.
                                            if (!_ciscoHelper.HeadersValidation(vendorId, pricelistId) && pricelistId != _ciscoHelper.DefaultPricelist)
                                            {
                                                continue;
                                            }
                                        }

                                        // Dynamic vendors keep only price lists that pass header
                                        // validation against the file loaded above.
                                        if (_dynamicOnlineVendorHelper.isRelevantVendor(vendorId))   //user can view ONLY Dynamic Vendors
                                        {
                                            if (!_dynamicOnlineVendorHelper.HeadersValidation(vendorId, pricelistId))
                                            {
                                                continue;
                                            }
                                        }

                                        pricelistData.CurrencyId = currencyId;
                                        // Duplicate descriptions keep the id of the first one in
                                        // description order.
                                        if (!pricelistData.Pricelist.ContainsKey(plDescription))
                                        {
                                            pricelistData.Pricelist.Add(plDescription, pricelistId);
                                        }
                                    }
                                    if (_ciscoHelper.isRelevantVendor(vendorId) && pricelistData == null)
                                    {
                                        Boolean ret;
                                        int id = GetPricelistDefaultId(vendorId, currencyId, out ret);
                                        string desc = GetPricelistDescription(id, vendorId);
                                        pricelistData.Pricelist.Add(desc, id);
                                        pricelistData.CurrencyId = DefaultCurrencyId;
                                    }
                                }
                                // add the empty pricelist value 
                                if (pricelistData != null)
                                {
                                    // Added after the filtered lists; if a real description equals
                                    // the empty value, Add throws and the whole build returns
                                    // null.
                                    pricelistData.Pricelist.Add(DbResource.EMPTY_PRICELIST_VALUE, int.Parse(DbResource.EMPTY_PRICELIST_ID));

                                    // finally, add pricelist per currency dictionary to currency per vendor dictionary
                                    currencyData.VendorId = vendorId;
                                    // Two rows that resolve to the same currency name keep only
                                    // the first PricelistData.
                                    if (!currencyData.CurrnecyAndPricelist.ContainsKey(currencyName))
                                    {
                                        currencyData.CurrnecyAndPricelist.Add(currencyName, pricelistData);
                                    }
                                }
                            }
                        }

                        if (currencyData != null)
                        {
                            // A vendor is added even when it has no currencies, so lookups then
                            // find the vendor with an empty currency dictionary.
                            if (!libData.VendorAndCurrency.ContainsKey(vendorName))
                            {
                                libData.VendorAndCurrency.Add(vendorName, currencyData);

                            }
                            // The header list is cleared after each vendor so that one dynamic
                            // vendor's headers are not used to check the next vendor.
                            if (_dynamicOnlineVendorHelper.XmlHeaderPriceList.Count > 0)
                            {
                                _dynamicOnlineVendorHelper.XmlHeaderPriceList.Clear();
                            }
                        }
                    }
                }
                return libData;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the folder that holds the user file, or null when no path was given. Example:
        /// C:\data\r.mdb gives C:\data, and a bare file name gives an empty string.
        /// </summary>
        public string GetDatabaseFolder()
        {
            if (string.IsNullOrEmpty(_reportMdbFilePath))
                return null;

            return System.IO.Path.GetDirectoryName(_reportMdbFilePath);
        }
    }
}
