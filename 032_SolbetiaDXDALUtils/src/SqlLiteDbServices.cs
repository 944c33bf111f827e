/*
 * Provides static SQLite lookups for service and pricing data, keeping one cached
 * SqlLiteDbServices per database path in _instanceMap. Each public query method calls
 * Create(filePath) for an instance with an open connection, builds a Query_* object over that
 * connection and runs it. Failures become sentinel results such as null, -1, -2, false or
 * DateTime.MinValue, and exceptions are logged first. CloseServicesConnection closes a cached
 * connection but keeps its map entry, so the next Create for that path reopens it. ReplaceDb
 * copies files from a staging folder into a target folder and then deletes the staging folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using Solbetia.DX.DAL.Utils;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Solbetia.DX.DAL.Utils
{
    public class SqlLiteDbServices : IDisposable
    {
        /// <summary>
        /// Guards creation and lookup of map entries in Create; CloseServicesConnection reads the
        /// map without taking it.
        /// </summary>
        private static readonly object SyncObject = new object();
        private static volatile SqlLiteDbServices _instance;
        /// <summary>
        /// Maps each database file path to its cached instance; entries are added or overwritten in
        /// Create, and no code in this class removes them.
        /// </summary>
        private static volatile Dictionary<string,SqlLiteDbServices> _instanceMap;

        private DbConnection Connection { get; set; }
        /// <summary>
        /// Starts true and is set false by the constructor; Create's early-return check and
        /// CloseServicesConnection both need it to be false.
        /// </summary>
        private volatile bool _isDisposed = true;

        /// <summary>
        /// Leaves Connection null when the path is empty, the file doesn't exist or opening fails;
        /// Create then calls TryOpenConnection once more before giving up.
        /// </summary>
        private SqlLiteDbServices(string filePath)
        {
            _isDisposed = false;

            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return;

            if (!TryOpenConnection(filePath))
            {
                return;
            }
        }

        /// <summary>
        /// Runs Dispose, which returns at once if the object is already marked disposed.
        /// </summary>
        ~SqlLiteDbServices()
        {
            Dispose();
        }

        private bool IsDbOpen
        {
            get { return (Connection != null && Connection.State == ConnectionState.Open) ? true : false; }
        }

        /// <summary>
        /// Opens a new connection to the file through SQLiteFactory with a plain "Data Source="
        /// connection string; on success Connection holds the open connection and the method
        /// returns true.
        /// </summary>
        private bool TryOpenConnection(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;


            string connString;
            string provider;

            GetConnectionInfo(filePath, out connString, out provider);

            var factory = new SQLiteFactory();
            Connection = factory.CreateConnection();
            try
            {
                Connection.ConnectionString = connString;
                Connection.Open();
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.ServicesSqlLite.OpenConnection() - ", e);

                // The failed connection is disposed and cleared, so Create's null check retries
                // it, and IsDbOpen stays false.
                Connection.Dispose();
                Connection = null;
                return false;
            }
            return true;
        }

        private void GetConnectionInfo(string filePath, out string connString, out string provider)
        {
            connString = string.Format("Data Source={0}", filePath);
            provider = "System.Data.SQLite";

        }

        /// <summary>
        /// Closes, disposes and clears the connection, so IsDbOpen becomes false and the next
        /// Create reopens it; errors are logged and swallowed.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                if (Connection != null)
                {
                    Connection.Close();
                    Connection.Dispose();
                    Connection = null;
                    GC.SuppressFinalize(this);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                }
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.ServicesSqlLite.CloseConnection() - ", e);
            }
        }

        /// <summary>
        /// Marks the object disposed before closing, so a second call, including one from the
        /// finalizer, returns immediately.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;

            if (Instance != null)
                Instance.CloseConnection();
            
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the static _instance only while it isn't marked disposed, otherwise null.
        /// </summary>
        private static SqlLiteDbServices Instance
        {
            get
            {
                if (_instance != null && !_instance._isDisposed)
                    return _instance;
                return null;
            }
            set { _instance = value; }
        }

        /// <summary>
        /// Returns the cached instance for filePath, or null when the file doesn't exist or no
        /// connection can be opened. The whole body runs under SyncObject, and the inner lock on
        /// the same object is re-entrant, so it doesn't block.
        /// </summary>
        private static SqlLiteDbServices Create(string filePath)
        {

            lock (SyncObject)
            {
            // The map is created and read under the lock.
            if(_instanceMap == null)
                _instanceMap = new Dictionary<string, SqlLiteDbServices>();

            SqlLiteDbServices instance = null;
            if (_instanceMap.ContainsKey(filePath))
                instance = _instanceMap[filePath];

            // The fast path needs the entry to be undisposed and open, with its connection's
            // DataSource equal to filePath. If any check fails, the code falls through and,
            // provided the file still exists, returns the same instance when its connection is
            // non-null.
            if (instance != null && !instance._isDisposed && instance.IsDbOpen && instance?.Connection?.DataSource == filePath)
                return instance;

            // A missing file returns null even when a cached instance exists for the path.
            if (!File.Exists(filePath))
                return null;
            
            lock (SyncObject)
            {
                if (instance == null)
                {

                    instance = new SqlLiteDbServices(filePath);
                }

                // An instance whose connection was closed, for example by CloseServicesConnection,
                // or never opened gets one reopen attempt; failure returns null and leaves the map
                // unchanged.
                if (instance.Connection == null)
                {
                    if (!instance.TryOpenConnection(filePath))
                        return null;
                }

                // Storing the entry makes a newly built instance reusable by later calls for the
                // same path.
                _instanceMap[filePath] = instance;

                return _instanceMap[filePath];
            }
            }
        }

        /// <summary>
        /// Gets all like names for Services Levels - in case of wrong typing
        /// </summary>
        /// <param name="catalogNum"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DataTable GetServicesLevels(string catalogNum,string filePath)
        {
            // Every lookup starts this way: Create supplies the cached instance, and null means
            // the file is missing or couldn't be opened.
            var instance = Create(filePath);
            if (instance == null)
                return null;


            try
            {
                var qry = new Query_GetServiceLevels(instance.Connection) {CatalogNum = catalogNum};
                // Query errors are logged and reported as null, the same value returned for a
                // missing database.
                var ret = qry.Load_p1();

                return ret;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.ServicesSqlLite.GetServicesLevels() - ", e);
                return null;
            }
        }

        /// <summary>
        /// Returns -1 when the database is unavailable or the query throws. Convert.ToInt64 turns a
        /// null scalar, as from an empty result, into 0, while DBNull or a non-numeric value throws
        /// and ends as -1.
        /// </summary>
        public static long GetServicesVersion(string filePath)
        {
            var instance = Create(filePath);
            if (instance == null)
                return -1;

            try
            {
                var qry = new Query_GetServiceVersion(instance.Connection);
                var version = qry.ExecuteScalar_p1();

                return Convert.ToInt64(version);
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.ServicesSqlLite.GetServicesLevels() - ", e);
                return -1;
            }
        }



        /// <summary>
        /// Works like GetServicesVersion but reads the prices version: 0 for a null scalar, and -1
        /// for an unavailable database or any error.
        /// </summary>
        public static long GetPricesVersion(string filePath)
        {
            var instance = Create(filePath);
            if (instance == null)
                return -1;

            try
            {
                var qry = new Query_GetPricesVersion(instance.Connection);
                var version = qry.ExecuteScalar_p1();

                return Convert.ToInt64(version);
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.ServicesSqlLite.GetServicesLevels() - ", e);
                return -1;
            }
        }

        /// <summary>
        /// Gets all possible service options
        /// </summary>
        /// <param name="catalogNum"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DataTable GetServiceOptions(string catalogNum, string filePath)
        {
            var instance = Create(filePath);
            if (instance == null)
                return null;


            try
            {
                var qry = new Query_GetServiceOptions(instance.Connection) {CatalogNum = catalogNum};
                var ret = qry.Load_p1();

                return ret;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.ServicesSqlLite.GetServiceOptions() - ", e);
                return null;
            }
        }

        /// <summary>
        /// Gets servie description
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetServiceDescription(string serviceName, string filePath)
        {
            var instance = Create(filePath);
            if (instance == null)
                return null;


            try
            {
                var qry = new Query_GetServiceDescription(instance.Connection) { ServiceName = serviceName };
                var ret = qry.ExecuteScalar_p1();

                // The 'as string' cast gives null for DBNull or a non-string value, as well as
                // when there is no row.
                return ret as string;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.ServicesSqlLite.GetServiceDescription() - ", e);
                return null;
            }
        }

        public static DateTime GetPricingDate(string filePath)
        {
            var instance = Create(filePath);
            if (instance == null)
                return DateTime.MinValue;


            try
            {
                var qry = new Query_GetPricingDate(instance.Connection);
                var ret = qry.ExecuteScalar_p1();

                // DBNull's ToString is an empty string, which fails to parse and ends at
                // DateTime.MinValue, the same value used for a missing database or an error.
                if (ret != null)
                {
                    // Parsing uses en-US rules, so a numeric date string is read month first
                    // whatever the machine's culture.
                    DateTime dateValue;

                    // parsing 'en-US' specifically - for future reuse
                    if (DateTime.TryParse(ret.ToString(), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None,
                        out dateValue))
                        return dateValue;
                }
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetPricingDate() - ", e);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Returns -2 when the database is unavailable and -1 when the value is null, DBNull, not
        /// an integer (such as "12.5") or the query throws, so callers can tell the two failures
        /// apart.
        /// </summary>
        public static int GetCurrentPricelist(string filePath)
        {
            var instance = Create(filePath);
            if (instance == null)
                return -2;


            try
            {
                var qry = new Query_GetCurrentPricelist(instance.Connection);
                var ret = qry.ExecuteScalar_p1();

                if (ret != null && ret != DBNull.Value)
                {
                    int intValue;

                    if (int.TryParse(ret.ToString(), out intValue))
                        return intValue;
                }
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetCurrentPricelist() - ", e);
            }

            return -1;
        }

        /// <summary>
        /// Uses the same sentinel scheme as GetCurrentPricelist: -2 for no database and -1 for no
        /// usable price; the scalar is parsed with double.TryParse under the current culture.
        /// </summary>
        public static double GetServicePrice(string filePath,int productId,int priceListId)
        {
            var instance = Create(filePath);
            if (instance == null)
                return -2;


            try
            {
                var qry = new Query_GetServicePrice(instance.Connection)
                    {PorductID = productId, PriceListID = priceListId};
                var ret = qry.ExecuteScalar_p1();

                if (ret != null && ret != DBNull.Value)
                {
                    double priceValue;

                    if (double.TryParse(ret.ToString(), out priceValue))
                        return priceValue;
                }
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetServicePrice() - ", e);
            }

            return -1;
        }

        /// <summary>
        /// Joins the ids into a comma list, e.g. [3, 7] becomes "3,7"; a null list makes
        /// string.Join throw, which is logged and returns null.
        /// </summary>
        public static DataTable GetPriceForList(string filePath, List<int> productId, int priceListId)
        {
            var instance = Create(filePath);
            if (instance == null)
                return null;


            try
            {
                var qry = new Query_GetPriceForList(instance.Connection)
                { PorductIDs = string.Join(",",productId), PriceListID = priceListId };
                var ret = qry.Load_p1();

       
                return ret;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetServicePrice() - ", e);
            }

            return null;
        }
        /// <summary>
        /// Each catalog number is wrapped in single quotes, with inner quotes doubled and null
        /// treated as empty, e.g. ["A'1", null] becomes 'A''1','' for the IN list of
        /// Query_GetPriceForListByCatalog.
        /// </summary>
        public static DataTable GetPriceForList(string filePath, List<string> productNames, int priceListId)
        {
            var instance = Create(filePath);
            if (instance == null)
                return null;


            try
            {
                var qry = new Query_GetPriceForListByCatalog(instance.Connection)
                { CatalogNums = string.Join(",",productNames.Select(name => $"'{(name ?? string.Empty).Replace("'", "''")}'")), PriceListID = priceListId };
                var ret = qry.Load_p1();


                return ret;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetServicePrice() - ", e);
            }

            return null;
        }

        /// <summary>
        /// Returns -2 for no database and -1 for no row, DBNull, an unparseable price or an error;
        /// Query_GetServicePriceByCatalog quotes the catalog number itself.
        /// </summary>
        public static double GetServicePriceByCatalog(string filePath, string catalogNum, int priceListId)
        {
            var instance = Create(filePath);
            if (instance == null)
                return -2;


            try
            {
                var qry = new Query_GetServicePriceByCatalog(instance.Connection)
                { CatalogNum = catalogNum, PriceListID = priceListId };
                var ret = qry.ExecuteScalar_p1();

                if (ret != null && ret != DBNull.Value)
                {
                    double priceValue;

                    if (double.TryParse(ret.ToString(), out priceValue))
                        return priceValue;
                }
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetServicePriceByCatalog() - ", e);
            }

            return -1;
        }

        public static DataTable GetServiceByCatalog(string filePath, string catalogNumber, int limit = 1000, int offset = 0)
        {
            var instance = Create(filePath);
            if (instance == null)
                return null;

            try
            {
                // The catalog number is surrounded with % signs, e.g. "12" becomes "%12%" and null
                // becomes "%%"; Limit and Offset are passed through unchanged.
                var qry = new Query_GetServiceByCatalog(instance.Connection) { CatalogNum = string.Format("%{0}%", catalogNumber ?? string.Empty), Limit = limit, Offset =  offset };
                var ret = qry.Load_p1();

                return ret;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetServiceByCatalog() - ", e);
            }
            return null;
        }

        public static DataTable GetExactServiceByCatalog(string filePath, string catalogNumber)
        {
            var instance = Create(filePath);
            if (instance == null)
                return null;

            try
            {
                // Unlike GetServiceByCatalog, this passes the catalog number without % signs or a
                // substitute for null.
                var qry = new Query_GetExactServiceByCatalog(instance.Connection) {CatalogNum = catalogNumber};
                var ret = qry.Load_p1();

                return ret;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.GetExactServiceByCatalog() - ", e);
            }
            return null;
        }

        public static bool IsAnyServiceExistsByCatalog(string filePath, string catalogNumber)
        {
            var instance = Create(filePath);
            if (instance == null)
                return false;

            try
            {
                var qry = new Query_IsAnyServiceExistsByCatalog(instance.Connection) { CatalogNum = string.Format("%{0}%", catalogNumber ?? string.Empty) };
                var ret = qry.ExecuteScalar_p1();

                // The unboxing cast succeeds only for a boxed long, so the result is true only
                // when the scalar is exactly 1L. A count of 2 gives false, and DBNull or another
                // numeric type makes the cast throw, which ends as false.
                var numrows = (ret != null && (long) ret == 1);

                return numrows;

            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.IsAnyServiceExistsByCatalog() - catalogNumber = '"+ catalogNumber +"' Exception - ", e);
            }
            return false;

        }

        /// <summary>
        /// Returns false when srcFolder has no files or no *.db file; a missing srcFolder makes
        /// Directory.GetFiles throw before the try, so that exception reaches the caller. Every
        /// file in srcFolder, not only .db files, is copied into filepath with overwrite, then
        /// deleted, and the folder itself removed.
        /// </summary>
        public static bool ReplaceDb(string filepath, string srcFolder)
        {
            if (Directory.GetFiles(srcFolder).Length == 0) return false;
            var newServicesDbPath = Directory.GetFiles(srcFolder, "*.db").FirstOrDefault();
            if (string.IsNullOrEmpty(newServicesDbPath)) return false;
            try
            {
                if (!Directory.Exists(filepath)) Directory.CreateDirectory(filepath);
                Directory.GetFiles(srcFolder).ToList()
                    .ForEach(f => File.Copy(f, filepath + "\\" + f.Substring(f.LastIndexOf('\\')), true));
                Directory.GetFiles(srcFolder).ToList().ForEach(File.Delete);
                // Directory.Delete without recursion throws if srcFolder still has subfolders; the
                // catch then returns false even though the files were already copied and deleted.
                System.IO.Directory.Delete(srcFolder);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the cached connection for filePath but keeps the map entry, so the next Create
        /// for that path reopens it; unknown paths and closed or disposed entries are ignored.
        /// </summary>
        public static void CloseServicesConnection(string filePath)
        {
            if(_instanceMap == null || !_instanceMap.ContainsKey(filePath))
                return;

            if (_instanceMap[filePath] != null && !_instanceMap[filePath]._isDisposed && _instanceMap[filePath].IsDbOpen)
                _instanceMap[filePath].CloseConnection();
        }

        public static DataTable GetProductsCurrrentPriceByProductIds(string filePath, IEnumerable<Int32> product_ids, int priceListID)
        {
            var instance = Create(filePath);
            if (instance == null)
                return null;

            try
            {
                // Ids are joined into a comma list, e.g. [3, 7] becomes "3,7"; an empty sequence
                // yields an empty IN list, which SQLite accepts and which matches nothing.
                var qry = new Query_GetProductsCurrrentPriceByProductIds(instance.Connection) { ProductIds = string.Join(",", product_ids), PriceListID = priceListID };
                return qry.Load_p1();
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.Query_GetProductsCurrrentPriceByProductIds() - ", ex);
            }
            return null;
        }
    }
}
