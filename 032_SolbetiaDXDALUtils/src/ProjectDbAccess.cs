using Solbetia.DX.DAL.Utils;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;

namespace Solbetia.DX.DAL.Utils
{

    /// <summary>
    /// Project database access
    /// </summary>
    public class ProjectDbAccess : IDisposable
    {
        // Members
        private DbConnection _projectDb;
        private bool _isDisposed = false;
        private string _connectionString = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectDbAccess(string projectConnectionString)
        {
            _isDisposed = false;
            // The connection string is kept because the query classes take it along with the
            // connection.
            _connectionString = projectConnectionString;

            // Open project database
            _projectDb = OpenDB(projectConnectionString);            
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ProjectDbAccess()
        {
            Dispose( false );
        }


        /// <summary>
        /// Dispose database connection
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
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

            // The connection is only closed on an explicit Dispose, not from the finalizer.
            if ( disposing )
            {
                CloseDB();
            }

            _isDisposed = true;
        }


        /// <summary>
        /// Open the vxp database
        /// </summary>
        /// <param name="connectionString"> vxp database connection string </param>
        /// <returns> vxp database connection or null </returns>
        private DbConnection OpenDB(string connectionString)
        {
            try
            {
                // Check parameter
                if (string.IsNullOrEmpty(connectionString))
                    return null;

                // Building the parser throws on a malformed connection string, which the outer
                // catch turns into null before any connection is created.
                OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder(connectionString);

                // Unlike the library database, the project database always uses ODBC.
                var connection = new OdbcConnection(connectionString);
                try
                {
                    connection.Open();                   
                }
                catch ( Exception )
                {
                    // A failed open is disposed and reported as null; the query methods below do
                    // not check for that.
                    connection.Dispose();

                    return null;
                }

                return connection;
            }
            catch
            {
                return null;
            }            
        }


        /// <summary>
        /// Close the vxp database
        /// </summary>
        private void CloseDB()
        {
            try
            {
                if (_projectDb != null)
                {
                    _projectDb.Dispose();
                    _projectDb = null;
                }
            }
            catch ( Exception )
            {
                // something strange happened upon cleanup
                _projectDb = null;
            }
        }

        /// <summary>
        /// Get the vxp database connection object
        /// </summary>
        /// <returns> the vxp database connection </returns>
        public DbConnection GetDbConnection()
        {
            return _projectDb;
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a quoted literal
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable GetCiscoDevicesOnDrawing(IEnumerable<long> drawing_ids)
        {
            // This and the following query methods have no try/catch, so database errors and a
            // null argument reach the caller.
            var query = new Query_GetCiscoDevicesForSpecificDrawings(_projectDb, _connectionString){
                DrawingIds = string.Join(",", drawing_ids)
            };

            var result = query.Load_p1();
            return result;
        }

        /// <summary>
        /// Get product_id, product_name and drawingID of devices on given drawing ids
        /// </summary>
        /// <param name="drawingIds">Drawing ids list</param>
        /// <returns>
        /// Devices on a specific list of drawing ids
        /// </returns>
        public DataTable GetDevicesOnDrawingWithoutEol(IEnumerable<long> drawingIds)
        {
            var query = new QueryGetDevicesWithoutEol(_projectDb, _connectionString){
                DrawingIds = string.Join(",", drawingIds)
            };

            var result = query.Load_p1();
            return result;
        }

        /// <summary>
        /// Get history devices on drawings
        /// </summary>
        /// <param name="drawing_ids">Drawing IDs list</param>
        /// <param name="devAttrNameFilter">Attribute name filter</param>
        /// <returns>
        /// CATALOG_NUM, DESCRIPTION, PRODUCT_NAME, GOBJ_ID, DISPLAY_NAME, PARTLIST, UNIT_PRICE, GROSS_WEIGHT, THUMBNAIL, REVISION, VALUE, HWPRODUCTFAMILYCODE, MANDATORY_FLAG
        /// </returns>
        public DataTable GetHistoryDevicesOnDrawing(IEnumerable<long> drawing_ids, IEnumerable<string> devAttrNameFilter)
        {
            var query = new Query_GetHistoryDevices(_projectDb, _connectionString);
            query.DrawingIds = string.Join(",", drawing_ids);
            // Here the outer quotes are added in this method, e.g. ["A","B"] gives 'A','B'; an
            // empty filter gives '' which matches only empty names.
            query.AttrFilterNames = "'" + string.Join("','", devAttrNameFilter.Select(EscapeQuotes)) + "'";

            var result = query.Load_p2();
            return result;
        }

        /// <summary>
        /// Get the product IDs of the given catalog numbers
        /// </summary>
        /// <param name="catalogNums"></param>
        /// <returns>
        /// CATALOG_NUM | PRODUCT_ID        
        /// </returns>
        public DataTable GetDevicesProductID(IEnumerable<string> catalogNums)
        {
            var query = new Query_GetProductID(_projectDb, _connectionString)
            {
                CatalogNum = "'" + string.Join("','", catalogNums.Select(EscapeQuotes)) + "'"
            };

            var result = query.Load_p2();
            return result;
        }

        /// <summary>
        /// Get the graphics IDs of the given product instances
        /// </summary>
        /// <param name="productInstanceIDs"></param>
        /// <returns></returns>
        public DataTable GetProductGraphicsID(IEnumerable<long> productInstanceIDs)
        {
            var query = new Query_GetGraphicsID(_projectDb, _connectionString){
                PorductInstanceID = string.Join(",", productInstanceIDs)              
            };

            var result = query.Load_p2();
            return result;
        }

        /// <summary>
        /// Get the configset devices
        /// </summary>
        /// <param name="devAttrNameFilter">Device attribute name filter</param>
        /// <returns>
        /// CATALOG_NUM, DESCRIPTION, PRODUCT_NAME, GOBJ_ID, DISPLAY_NAME, PARTLIST, UNIT_PRICE, GROSS_WEIGHT, THUMBNAIL, REVISION, VALUE, HWPRODUCTFAMILYCODE, MANDATORY_FLAG
        /// </returns>
        public DataTable GetConfigsetDevices(IEnumerable<string> devAttrNameFilter)
        {
            var query = new Query_GetConfigsetDevices(_projectDb, _connectionString)
            {
                AttrFilterNames = "'" + string.Join("','", devAttrNameFilter.Select(EscapeQuotes)) + "'"
            };

            var result = query.Load_p2();
            return result;
        }

        /// <summary>
        /// Get the configset devices extended
        /// Does not return the content of attribute value anymore, just an indication whether it's empty or not!
        /// The criteria are derived from the ATTR_CONTENT table in the projects!
        /// </summary>
        /// <param name="devAttrNameFilter">Device attribute name filter</param>
        /// <returns>
        /// CATALOG_NUM, DESCRIPTION, PRODUCT_NAME, GOBJ_ID, DISPLAY_NAME, PARTLIST, UNIT_PRICE, GROSS_WEIGHT, THUMBNAIL, REVISION, VALUE, HWPRODUCTFAMILYCODE, MANDATORY_FLAG
        /// </returns>
        public DataTable GetConfigsetDevicesEx(IEnumerable<string> devAttrNameFilter)
        {
            var query = new Query_GetConfigsetDevicesEx(_projectDb, _connectionString)
            {
                AttrFilterNames = "'" + string.Join("','", devAttrNameFilter.Select(EscapeQuotes)) + "'"
            };

            var result = query.Load_p2();
            return result;
        }

        /// <summary>
        /// Get all the drawings in the project
        /// </summary>
        /// <returns></returns>
        public DataTable GetDrawingNames()
        {
            var query = new Query_GetDrawingNames(_projectDb, _connectionString);            

            var result = query.Load_p2();
            return result;
        }


        /// <summary>
        /// Get the number of devices of a specific vendor in the project
        /// </summary>
        /// <param name="vendorIDs">Vendor IDs</param>
        /// <returns></returns>
        public int GetNumOfDevices(IEnumerable<string> vendorIDs)
        {
            var query = new Query_GetNumOfDevices(_projectDb, _connectionString)
            {
                VendorID = "'" + string.Join("','", vendorIDs.Select(EscapeQuotes)) + "'"
            };

            var result = query.Load_p2();
            if (result == null)
                return 0;

            // No row is counted as zero devices, the same as a failed query.
            if (result.Rows.Count == 0)
                return 0;

            // COUNTER is read as object and converted, so any numeric type the driver returns
            // fits; a DBNull value throws.
            return Convert.ToInt32(result.Rows[0].Field<object>("COUNTER"));            
        }

        public int GetNumOfAllDevices()
        {
            var query = new Query_GetNumOfAllDevices(_projectDb, _connectionString);

            var result = query.Load_p2();
            if (result == null)
                return 0;

            if (result.Rows.Count == 0)
                return 0;

            return Convert.ToInt32(result.Rows[0].Field<object>("COUNTER"));
        }

        /// <summary>
        /// Indicates whether the database is open
        /// </summary>
        /// <returns> true database is open otherwise false</returns>
        public bool IsDbOpen
        {
            get
            {
                return _projectDb != null &&
                       _projectDb.State == ConnectionState.Open;
            }
        }
        public DataTable GetComponents(List<int> devInsts)
        { 
            var query = new Query_GetComponents(_projectDb, _connectionString)
            {
                DevInsts = string.Join(",", devInsts)
            };

            var result = query.Load_p1();
            return result;
        }

        public DataTable GetAllComponents(List<int> devInsts)
        {
            var query = new Query_GetAllComponents(_projectDb, _connectionString)
            {
                DevInsts = string.Join(",", devInsts)
            };

            var result = query.Load_p1();
            return result;
        }
        
        public DataTable GetProjectAttributeValueByName(IEnumerable<string> attributNames)
        {
            try
            {
                Query_GetAttrValueByName query = new Query_GetAttrValueByName(_projectDb);                
                // Names joined with "','" without outer quotes, which the query supplies.
                query.AttributeNames = string.Join("','", attributNames.Select(EscapeQuotes));

                return query.Load_p1();
            }
            catch (Exception)
            {

            }

            return null;
        }

        #region New Methods

        /// <summary>
        /// Returns all catalogNums of cisco devices in the instantiated project.
        /// </summary>
        /// <returns></returns>
        public List<String> Query_GetCiscoDevices()
        {
            var ciscoDevicesQuery = new Query_GetCiscoDevices(_projectDb, _connectionString);
            var queryResult = ciscoDevicesQuery.Load_p1();
            // A failed query gives null while a query with no rows gives an empty list, so callers
            // can tell the two apart.
            if (queryResult == null)
                return null;

            var ciscoCatalogNumList = new List<String>();

            queryResult.AsEnumerable().ToList().ForEach(row =>
            {
                // CATALOG_NUM values are added as read, so duplicates and nulls are kept.
                ciscoCatalogNumList.Add(row.Field<String>("CATALOG_NUM"));
            });

            return ciscoCatalogNumList;
        }

        /// <summary>
        /// Returns all components of all devices in the instantiated project recursivly.
        /// Nested recursion won't be displayed (only direct list).
        /// </summary>
        /// <returns></returns>
        public DataTable QueryGetDevicesWithComponentsRecursive()
        {
            var valAttrQry = new QueryGetDevicesWithComponentsRecursive(_projectDb, _connectionString);
            DataTable result = valAttrQry.Load_p1();
            return result;
        }

        /// <summary>
        /// Loads Device-Validation-Attributes for the provided productInstanceIds (GObjID).
        /// </summary>
        /// <param name="productInstanceIds">IEnumerable listing productInstanceIds (GObjID)</param>
        /// <returns>PRODUCT_INSTANCE_ID, ATTR_NAME, VALUE</returns>
        public DataTable QueryGetDeviceValidationAttributesByProductInstanceId(IEnumerable<long> productInstanceIds, string validationVerAttrName, string validationLastUpdateAttrName)
        {
            var valAttrQry = new QueryGetDeviceValidationAttributesByProductInstanceId(_projectDb, _connectionString)
            {
                ProductInstanceIds = string.Join(",", productInstanceIds),
                ValidationVerAttrName = validationVerAttrName,
                ValidateLastUpdateAttrName = validationLastUpdateAttrName
            };

            DataTable result = valAttrQry.Load_p1();
            return result;
        }

        /// <summary>
        /// Loads all devices' attributes for the provided productInstanceIds (GObjID).
        /// </summary>
        /// <param name="productInstanceIds">IEnumerable listing productInstanceIds (GObjID)</param>
        /// <returns>PRODUCT_INSTANCE_ID, ATTR_NAME, VALUE</returns>
        public DataTable QueryGetDeviceAttributeByInstanceIds(IEnumerable<long> productInstanceIds, string validationPriceIdAttrName)
        {
            var qryGetProdInst = new QueryGetDeviceAttributeByInstanceIds(_projectDb, _connectionString)
            {
                ProductInstanceIds = string.Join(",", productInstanceIds),
                ValidationPriceIdAttrName = validationPriceIdAttrName
            };

            DataTable result = qryGetProdInst.Load_p1();
            return result;
        }

        /// <summary>
        /// Returns all devices on all sheets with there versions.
        /// </summary>
        /// <returns></returns>
        public DataTable QueryGetDevicesWithBomNo()
        {
            var getDevBom = new QueryGetDevicesWithBomNo(_projectDb, _connectionString);
            DataTable result = getDevBom.Load_p1();

            return result;
        }

        /// <summary>
        /// Returns all devices on the provided drawingIds and additionally all it components recursively.
        /// </summary>
        /// <param name="drawingIds">List of drawingIds.</param>
        /// <returns></returns>
        public DataTable QueryGetDevicesConsolidate(IEnumerable<long> drawingIds)
        {
            var getDevices = new QueryGetDevicesConsolidate(_projectDb, _connectionString)
            {
                DrawingIds = string.Join(",", drawingIds)
            };
            DataTable result = getDevices.Load_p1();

            return result;
        }

        /// <summary>
        /// Returns all devices and its corresponding validation attributes.
        /// </summary>
        /// <returns></returns>
        public DataTable QueryGetDevicesVaidationAttribute()
        {
            var valAttrQry = new QueryGetDevicesVaidationAttribute(_projectDb, _connectionString);
            DataTable result = valAttrQry.Load_p1();

            return result;
        }

        public DataTable QueryGetDevInstanceByVendorId(IEnumerable<long> productIds, IEnumerable<long> vendorIds)
        {
            var valAttrQry = new QueryGetDevInstanceByVendorId(_projectDb, _connectionString)
            {
                ProductsIds = string.Join(",", productIds),
                VendorIds = string.Join(",", vendorIds)
            };
            DataTable result = valAttrQry.Load_p1();

            return result;
        }

        /// <summary>
        /// Returns all devices CATALOG_NUM, PRODUCT_ID, GOBJ_ID of a project
        /// </summary>
        /// <returns></returns>
        public DataTable Query_GetAllProjectDevices()
        {
            var query = new Query_GetAllProjectDevices(_projectDb);
            var result = query.Load_p1();
            return result;
        }


        /// <summary>
        /// Returns all devices sku attribute of a project
        /// </summary>
        /// <returns></returns>
        public Dictionary<long, bool> Query_GetAllProjectNonGenericDevices()
        {
            // The map goes from GOBJ_ID to true when the instance's product has alternates and
            // false otherwise; on any error the entries gathered so far are returned.
            var res = new Dictionary<long, bool>();
            DataTable result = null;
            try
            {
                var query = new Query_GetAllProjectNonGenericDevices(_projectDb);
                result = query.Load_p1();

                if (result == null)
                    return res;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.Query_GetAllProjectNonGenericDevices - ", ex);
                return res;
            }
            // Product names are made distinct so the alternates lookup receives each name once.
            var uniqueSkuNames = result.AsEnumerable().Select(row => row.Field<string>("PRODUCT_NAME")).Distinct().ToList();
            if (!uniqueSkuNames.Any())
                return res;
            try
            {    
                // Alternates come from a separate catalogue access instance, so this method
                // depends on it being available.
                var originalSkusWithAlternates = VxPDbAccess.Instance.HasAlternates(uniqueSkuNames);

                if (originalSkusWithAlternates != null && originalSkusWithAlternates.Rows.Count > 0)
                {
                    foreach (DataRow originalSkuRow in originalSkusWithAlternates.Rows)
                    {
                        var originalSku = originalSkuRow.Field<string>("OriginalSku");
                        // The original name is quote-doubled because it is placed inside a quoted
                        // DataTable.Select filter expression.
                        var prodInstancesWithOrigSku = result.Select("PRODUCT_NAME = '" + EscapeQuotes(originalSku) + "'").AsEnumerable()
                            .Select(prod => prod.Field<int>("GOBJ_ID")).ToList();
                        prodInstancesWithOrigSku.ForEach(selectedgobj => res[selectedgobj] = true);
                    }
                }
                // Every instance not marked true is filled in as false, so each instance in the
                // result has an entry unless an error interrupted the loop.
                foreach (DataRow prodInst in result.Rows)
                {
                    var gobj = prodInst.Field<int>("GOBJ_ID");
                    if (!res.ContainsKey(gobj))
                        res[gobj] = false;
                }
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.Query_GetAllProjectNonGenericDevices - VxPDbAccess.Instance.HasAlternates", ex);
                return res;
            }
            return res;
            }

        /// <summary>
        /// Returns all drawings of a project
        /// </summary>
        /// <returns></returns>
        public DataTable Query_GetAllProjectDrawings()
        {
            var query = new Query_GetAllProjectDrawings(_projectDb);
            var reader = query.Load_p1();
            return reader;
        }

        #endregion
    }
}
