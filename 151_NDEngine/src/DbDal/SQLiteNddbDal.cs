/*
 * Reads vendor names from a SQLite database file through a single connection held by the instance,
 * and caches each non-empty name in memory. OpenDb must succeed before GetVendorName can reach the
 * database. Before that, or after CloseDb, a lookup that misses the cache logs an exception and
 * returns null. Errors are logged rather than thrown, so the public methods report failure as a
 * false or null result. Dispose goes through CloseDb, which clears the connection field so a later
 * OpenDb builds a fresh connection.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SQLite;

using log4net;

namespace NDEngine.DbDal
{
    public class SQLiteNddbDal : INddbDal, IDisposable
    {
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _dbPath;
        private SQLiteConnection _dbConnection;
        /// <summary>
        /// Cache keyed by vendor number. It holds only names that were non-empty when read, so a
        /// vendor missing from the table is queried again on every call.
        /// </summary>
        private readonly ConcurrentDictionary<long, string> _vendorsDictionary = new ConcurrentDictionary<long, string>();

        private static string _password = "<db-password>";

        public SQLiteNddbDal(string dbPath)
        {
            _dbPath = dbPath;
        }

        /// <summary>
        /// Returns false without creating a connection when the path is null or empty. Otherwise it
        /// assigns a new connection to the field and returns true only if Open succeeds. When Open
        /// fails, the new connection is disposed before returning false. The outer catch covers
        /// failures while building the connection string or constructing the connection.
        /// </summary>
        public bool OpenDb()
        {
            try
            {
                if (String.IsNullOrEmpty(_dbPath))
                {
                    return false;
                }

                string connectorString = BuildConnectorString(_dbPath);
                _dbConnection = new SQLiteConnection(connectorString);

                try
                {
                    _dbConnection.Open();
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Failed to open DB. <DbPath = {0}> <Excpetion = {1}", _dbPath, ex);
                    _dbConnection.Dispose();
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while opening DB <DbPath = {0}> <Exception = {1}", _dbPath, ex);
            }

            return false;
        }

        private string BuildConnectorString(string dbPath)
        {
            // Version=3 selects the SQLite 3 format, and Cache Size is passed through to the
            // provider as its cache setting.
            string connectorString = String.Format(@"Data Source={0};Version=3;Cache Size=50000",
                                                   dbPath);
            return connectorString;
        }

        public bool IsDbOpen()
        {
            // True only while a connection exists and reports Open. A null field after CloseDb
            // gives false.
            return _dbConnection != null && _dbConnection.State == ConnectionState.Open;
        }

        public string GetDbPath()
        {
            return _dbPath;
        }
        
        public string GetVendorName(long vendorNumber)
        {
            string vendorName = null;
            try
            {
                // TryGetValue leaves vendorName null on a miss, so the check below falls through
                // to the database.
                _vendorsDictionary.TryGetValue(vendorNumber, out vendorName);

                if (!String.IsNullOrEmpty(vendorName))
                {
                    return vendorName;
                }

                vendorName = GetVendorNameFromDb(vendorNumber);

                if (!String.IsNullOrEmpty(vendorName))
                {
                    // Indexer assignment overwrites rather than throws if another thread stored
                    // the same number first.
                    _vendorsDictionary[vendorNumber] = vendorName;
                }
            }
            catch (Exception ex)
            {
                // Don't throw, just log. Vendors DB maintenance is not min business and might fail
                _log.ErrorFormat("Exception while trying to get vendor name. <VendorNumber = {0}> <Exception = {1}>",
                                vendorNumber, ex);
            }

            // Null when no row exists or a lookup failed. It can also be an empty string when the
            // stored value converts to empty.
            return vendorName;
        }

        private string GetVendorNameFromDb(long vendorNumber)
        {
            try
            {
                using (SQLiteCommand command = _dbConnection.CreateCommand())
                {
                    command.CommandText = @"SELECT VendorName FROM VENDORS_DATA_TABLE WHERE VendorNumber=@VendorNumber;";
                    // The number is bound as a parameter instead of being formatted into the SQL
                    // text.
                    command.Parameters.Add(new SQLiteParameter("@VendorNumber", vendorNumber));

                    var result = command.ExecuteScalar();
                    // ExecuteScalar gives null when no row matches. A database NULL comes back as
                    // DBNull, whose ToString is an empty string, and GetVendorName does not cache
                    // that result.
                    if (result == null)
                    {
                        return null;
                    }

                    return result.ToString();
                }
            }
            catch (Exception ex)
            {
                // Don't throw, just log. Vendors DB maintenance is not min business and might fail
                _log.ErrorFormat("Exception while trying to get vendor name from DB. <VendorNumber = {0}> <Exception = {1}>",
                                vendorNumber, ex);

                return null;
            }
        }

        public void CloseDb()
        {
            try
            {
                // The connection is disposed only while open. The field is cleared either way, so
                // IsDbOpen returns false afterwards and OpenDb starts over.
                if (IsDbOpen())
                {
                    _dbConnection.Dispose();
                }
                _dbConnection = null;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to close DB. <DbPath = {0}> <Exception = {1}>", _dbPath, ex);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposing is false only for a finalizer call. This class declares no finalizer, so
        /// CloseDb runs through the public Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseDb();
            }
        }
    }
}
