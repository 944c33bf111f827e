using Solbetia.DX.DAL.Utils;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SQLite;
using System.Linq;

namespace Solbetia.DX.DAL.Utils
{

    /// <summary>
    /// Library database access
    /// </summary>
    public class LibraryDbAccess : IDisposable
    {
        // Singleton instance 
        private static LibraryDbAccess _instance = null;
        private static readonly object SyncObject = new object();

        // Private members
        private bool _isDisposed;

        // Library db connection
        private DbConnection
            _libraryDb = null;

        /// <summary>
        /// Get the instance of the class
        /// </summary>
        /// <returns> the class instance or null in case of error</returns>
        public static LibraryDbAccess GetLibrary(string libraryConnectionString)
        {
            // verify the singleton object is still not opened, 
            // use double lock to synchronize threads access without causing any threads blew up in case the seconed thread want to use the singleton but it still not open
            if (_instance == null)
            {
                // The second null check inside the lock stops two threads that both passed the
                // outer check from each constructing an instance.
                lock (SyncObject)
                {
                    if (_instance == null)
                        _instance = new LibraryDbAccess(libraryConnectionString);
                }
            }

            // The instance can exist with a null connection when the constructor's open failed or
            // the object was disposed, so the connection is reopened here rather than only on
            // first creation.
            if (_instance.GetDbConnection() == null)
            {
                // This reopen is not under the lock, so two threads arriving together can each
                // open a connection and the later assignment wins.
                DbConnection conn = OpenDB(libraryConnectionString);
                if (conn == null){
                    // Returning null here leaves the singleton in place, so a later call with a
                    // working connection string can still recover it.
                    return null;
                }
                _instance._libraryDb = conn;
            }

            // Once an open connection exists, a different connection string on later calls is
            // ignored and the existing instance is returned.
            return _instance;
        }


        /// <summary>
        /// Constructor
        /// </summary>
        private LibraryDbAccess(string libraryConnectionString)
        {
            _isDisposed = false;        

            // Open library database
            _libraryDb = OpenDB(libraryConnectionString);
        }


        /// <summary>
        /// Destructor
        /// </summary>
        ~LibraryDbAccess()
        {
            Dispose(false);
        }


        /// <summary>
        /// Open the vxp database
        /// </summary>
        /// <param name="connectionString"> vxp database connection string </param>
        /// <returns> vxp database connection or null </returns>
        private static DbConnection OpenDB(string connectionString)
        {
            try
            {
                // Check parameter
                if (string.IsNullOrEmpty(connectionString))
                    return null;

                DbConnection connection;
                // Any connection string containing "sqlite", in any letter case, selects the
                // SQLite provider; every other string goes to ODBC.
                if(!connectionString.ToLower().Contains("sqlite"))
                    connection = new OdbcConnection(connectionString);
                else
                    connection = new SQLiteConnection(connectionString);
                try
                {
                    // A connection that fails to open is disposed and reported as null, so callers
                    // see one failure value for empty strings, bad strings and unreachable
                    // databases.
                    connection.Open();
                }
                catch
                {
                    connection.Dispose();

                    return null;
                }

                return connection;
            }
            catch
            {
                
            }

            return null;
        }


        /// <summary>
        /// Dispose database connection
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            // The finalizer has nothing left to do once the connection is closed, so it is
            // skipped.
            GC.SuppressFinalize( this );
        }


        /// <summary>
        /// Dispose database connection
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose( bool disposing )
        {
            // Repeated Dispose calls and the finalizer after an explicit Dispose do nothing.
            if ( _isDisposed ) return;

            // The connection is a managed object and is only closed on an explicit Dispose; from
            // the finalizer it may already have been finalized.
            if ( disposing )
            {
                CloseDB();
            }

            _isDisposed = true;
        }


        /// <summary>
        /// Close the vxp database
        /// </summary>
        private void CloseDB()
        {
            try
            {
                if ( _libraryDb != null )
                {
                    _libraryDb.Dispose();
                    // Clearing the field lets GetLibrary see a null connection and reopen it on
                    // the shared instance.
                    _libraryDb = null;
                }
            }
            catch (Exception)
            {
                // something strange happened upon cleanup
                _libraryDb = null;
            }
        }


        /// <summary>
        /// Get the vxp database connection object
        /// </summary>
        /// <returns> the vxp database connection </returns>
        public DbConnection GetDbConnection()
        {
            return _libraryDb;
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a quoted literal
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            // Only quote doubling is done; the result is meant for values placed between single
            // quotes in SQL text.
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable GetProductsPriceByProductId(IEnumerable<int> product_ids, int priceListID)
        {
            try
            {
                Query_GetProductsPriceByProductIds query = new Query_GetProductsPriceByProductIds(_libraryDb);
                // Ids are joined as "1,2,3" for an IN list; an empty sequence gives an empty
                // string, and any failure, including a null argument, yields null.
                query.ProductIds = string.Join(",", product_ids);
                query.PriceListID = priceListID;

                return query.Load_p1();
            }
            catch (Exception)
            {

            }

            return null;
        }

        public DataTable GetProductsDetailsByProductName(IEnumerable<string> product_name)
        {
            try
            {
                Query_GetProductsDetailsByProductNames query = new Query_GetProductsDetailsByProductNames(_libraryDb);
                // Names are joined with "','" so the query supplies the outer quotes; for
                // ["a","b"] this gives a','b.
                query.ProductNames = string.Join("','", product_name.Select(EscapeQuotes));

                return query.Load_p1();
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.GetProductsDetailsByProductName - ", ex);
            }

            return null;
        }

        public DataTable GetAllProtocol()
        {
            try
            {
                Query_GetallProtocol query = new Query_GetallProtocol(_libraryDb);

                return query.Load_p0();
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.GetAllProtocol - ", ex);
            }


            return null;
        }

        public DataTable GetProductsIcons(IEnumerable<string> catalogNumList)
        {
            try
            {
                Query_GetProductsIconsByCatalogNum query = new Query_GetProductsIconsByCatalogNum(_libraryDb);
                query.CatalogNums = string.Join("','", catalogNumList.Select(EscapeQuotes));

                return query.Load_p0();
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Get products status which are EOL or Not?
        /// </summary>
        /// <param name="product_ids"></param>
        /// <returns></returns>
        public DataTable GetProductsStatus(IEnumerable<int> product_ids)
        {
            try
            {
                Query_GetProductsStatusByProductID query = new Query_GetProductsStatusByProductID(_libraryDb);
                query.ProductIds = string.Join(",", product_ids);

                return query.Load_p1();
            }
            catch (Exception)
            {
            }

            return null;
        }

        public DataTable GetProductsAttributeValueByName(IEnumerable<long> product_ids, IEnumerable<string> attributNames)
        {
            try
            {
                Query_GetProductsAttrValueByName query = new Query_GetProductsAttrValueByName(_libraryDb);
                query.ProductIds = string.Join(",", product_ids);
                // Names joined with "','" without outer quotes, e.g. ["V","W"] gives V','W.
                query.AttributeName = string.Join("','", attributNames.Select(EscapeQuotes));

                return query.Load_p1();
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Testing voltage and BTU
        /// </summary>
        /// <param name="productIds">List of product IDs</param>
        /// <returns>
        /// Attribute name | Multiple value | Single value | product_id 
        /// </returns>
        public DataTable Query_GetDeviceProperties(IEnumerable<long> productIds)
        {
            try
            {
                var query = new Query_GetDeviceProperties(_libraryDb)
                {
                    ProductIds = string.Join(",", productIds)
                };

                return query.Load_p1();
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Get the rules of the catalog numbers
        /// </summary>
        public DataTable Query_GetDeviceRules(IEnumerable<long> productIds)
        {
            try
            {
                var query = new Query_GetDeviceRules(_libraryDb)
                {
                    ProductIds = string.Join(",", productIds)
                };

                var result = query.Load_p1();
                // The first column becomes the primary key, so rows must be unique on it or
                // setting the key throws and the method returns null.
                if (result != null)
                    result.PrimaryKey = new DataColumn[] { result.Columns[0] };

                return result;
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Get the catalog numbers with the cisco validation attributes
        /// </summary>
        public DataTable Query_GetCiscoDevicExternalValidation(IEnumerable<long> productIds)
        {
            try
            {
                var query = new Query_GetCiscoDevicExternalValidation(_libraryDb)
                {
                    ProductIds = string.Join(",", productIds)
                };

                return query.Load_p1();
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Get id by product name
        /// </summary>
        /// <param name="productsNames">List of product name</param>
        /// <returns>ID</returns>
        public DataTable Query_GetProductId(IEnumerable<string> productsNames)
        {
            try
            {
                var query = new Query_GetProductId(_libraryDb)
                {
                    ProductsNames = "'" + string.Join("','", productsNames.Select(EscapeQuotes)) + "'"
                };

                return query.Load_p1();
            }
            catch (Exception)
            {

            }

            return null;
        }

        public List<long> Query_GetNonEmptyFolders(string folderType, bool withEOL)
        {
            try
            {
                var query = new Query_GetNonEmptyFolders(_libraryDb, folderType, withEOL);
                var reader = query.Load_p1();

                if (reader != null)
                {
                    long val;
                    // The dictionary is used as a set so each folder id appears once even when
                    // several paths share ancestors.
                    Dictionary<long, long> folders = new Dictionary<long, long>(reader.Rows.Count);
                    foreach (DataRow row in reader.Rows)
                    {
                        // Each row holds a slash-separated path of folder ids; every id on the
                        // path is collected, e.g. "/3/17/42" yields 3, 17 and 42, and non-numeric
                        // or empty segments are skipped.
                        var pathIdsStr = row[0].ToString().Split('/');
                        foreach (string pathId in pathIdsStr)
                        {
                            if (long.TryParse(pathId, out val))
                                folders[val] = val;
                        }
                    }

                    return folders.Keys.ToList();
                }
                    
            }
            catch (Exception)
            {
            }

            // Errors and a null result both give an empty list, never null.
            return new List<long>();
        }

        /// <summary>
        /// Indicates whether the database is open
        /// </summary>
        /// <returns>true database is open otherwise false</returns>
        public bool IsDbOpen
        {
            get
            {
                // A connection object can exist but be closed or broken, so the state is checked
                // as well as the reference.
                return _libraryDb != null &&
                       _libraryDb.State == ConnectionState.Open;
            }
        }
    }
}
