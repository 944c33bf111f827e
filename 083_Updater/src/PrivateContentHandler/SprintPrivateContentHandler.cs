/*
 * Rewrites the product ids of a private SQLite database to the ids a shared product library uses
 * for the same vendor and catalog number, then prunes leftover rows and folders. Both public entry
 * points build TBL_MAPPING, a table of private-to-library id pairs, and hand it to FixProductIds
 * (the first only when it found pairs). FixProductIds rewrites referencing tables, deletes mapped
 * and out-of-range rows and drops the working tables, and DeleteEmptyFolders runs last. One entry
 * point first copies library products over an OLE DB connection into TBL_ALL_PRODUCTS; the other
 * attaches a catalog file and joins against it directly. Errors are logged and caught, not thrown
 * to callers.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using log4net;
using Microsoft.Office.Interop.Access.Dao;
using File = System.IO.File;
using Path = System.IO.Path;

namespace Updater.PrivateContentHandler
{
    public class SprintPrivateContentHandler
    {
        public const string PRIVATE_CONTENT_LIB_FILENAME = "lib.sqlite";
        public const string TEMP_PRODUCTS_TABLENAME = "TBL_ALL_PRODUCTS";
        /// <summary>
        /// Both mapping-table constants name the same table, TBL_MAPPING.
        /// </summary>
        public const string TEMP_MAPPING_TABLENAME = "TBL_MAPPING";
        public const string LIB_PRODUCTS_TABLENAME = "TBL_PRODUCTS";
        public const string LIB_MAPPING_TABLENAME = "TBL_MAPPING";
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Accepts only a privateDb that is an open SQLiteDatabase; anything else returns false.
        /// Cancellation is polled between steps and returns false without undoing steps already
        /// done, such as rows already copied into TBL_ALL_PRODUCTS.
        /// </summary>
        public static bool PreApplyPrivateContentFromSqliteToMSAccess(IDatabase privateDb, CancellationToken cancellationToken, IDbConnection libNlrConnection)
        {
            try
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                var privateAccessDb = privateDb as SQLiteDatabase;
                if (privateAccessDb == null)
                {
                    return false;
                }

                if (!privateAccessDb.IsDbOpen() || cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                // TBL_ALL_PRODUCTS must exist before the insert below, because that INSERT is
                // generated from a SELECT * on this table.
                if (!privateAccessDb.IsTableExists(TEMP_PRODUCTS_TABLENAME))
                {
                    CreateTempTableLibProducts(privateAccessDb);
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                // The loaded rows are in Added state and their table is named TBL_ALL_PRODUCTS,
                // which is what InsertTableIntoOutputDb needs to insert them there; null and zero
                // rows both count as failure.
                DataTable dtLibProductIds = GetAllProductsFromLib(libNlrConnection);
                if (dtLibProductIds == null || dtLibProductIds.Rows == null || dtLibProductIds.Rows.Count == 0)
                {
                    _log.Error("No results from TBL_PRODUCTS table in lib.nlr");
                    return false;
                }
                _log.Debug("Got " + dtLibProductIds.Rows.Count + " rows from products table in next lib.nlr");


                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                if (!InsertTableIntoOutputDb(privateAccessDb, dtLibProductIds))
                {
                    _log.Error("Failed to insert products to Solbetia db");
                    return false;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                // Turns the copied products into TBL_MAPPING and rewrites ids; with no matching
                // products this still returns true.
                if (!UpdateAllTablesIdWithTempTable(privateAccessDb))
                {
                    return false;
                }

                // Folder pruning logs its own errors and returns nothing, so it cannot turn the
                // result into false.
                DeleteEmptyFolders(privateAccessDb);

                return true;
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Same outcome as the other entry point, but the id pairs come from joining against the
        /// catalog file at fullSqliteCatalogPath in SQL, with no library connection or
        /// TBL_ALL_PRODUCTS involved. FixProductIds runs even when the join found no pairs; it then
        /// changes no ids but still applies its range deletes.
        /// </summary>
        public static bool PreApplyPrivateContentFromSqliteToSqlite(IDatabase privateDb, string fullSqliteCatalogPath, CancellationToken cancellationToken)
        {
            try
            {
                var privateSqliteDb = privateDb as SQLiteDatabase;
                if (privateSqliteDb == null)
                {
                    return false;
                }

                if (!CreateAndInsertTmpMappingTable(privateSqliteDb, fullSqliteCatalogPath))
                    return false;

                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                if (!FixProductIds(privateSqliteDb))
                    return false;

                DeleteEmptyFolders(privateSqliteDb);
            }
            catch (Exception e)
            {
                _log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The create statement has no IF NOT EXISTS, so a TBL_MAPPING still present from an
        /// earlier run makes this return false; FixProductIds drops the table when its cleanup
        /// succeeds.
        /// </summary>
        private static bool CreateAndInsertTmpMappingTable(SQLiteDatabase privateSqliteDb, string fullCatalogPath)
        {
            if (!privateSqliteDb.IsDbOpen())
            {
                return false;
            }

            // Attaching under the schema name FULL_CATALOG lets the query below read
            // FULL_CATALOG.tbl_products on the same connection.
            if (!privateSqliteDb.AttachDb(fullCatalogPath, "FULL_CATALOG"))
            {
                _log.ErrorFormat("Fail to attach to DB: {0}", fullCatalogPath);
                return false;
            }

            try
            {
                using (var cmd = privateSqliteDb.CreateDbCommand())
                {
                    string solbetiaVendorId = "48";
                    string sprintVendorId = "19";
                    cmd.CommandText = "create table TBL_MAPPING (PrivateProductID INTEGER, LibProductID INTEGER)";
                    cmd.ExecuteNonQuery();

                    // Each private product is paired with every catalog product that has the same
                    // catalog number and either the same vendor id or private vendor 19 against
                    // catalog vendor 48. Example: private (product 7, catalog A1, vendor 19) and
                    // catalog (product 900, A1, vendor 48) give the pair (7, 900); a private
                    // product with no match gets no pair and keeps its id.
                    string queryString = string.Format(@"with TEMP_CAT_TBL_PRODUCTS as
(
    select product_id, catalog_num, vendor_id
    from FULL_CATALOG.tbl_products
)

INSERT INTO TBL_MAPPING (PrivateProductID, LibProductID)
select priv.product_id, cat.product_id
from
    TEMP_CAT_TBL_PRODUCTS cat,
    TBL_PRODUCTS priv
where 
    (priv.catalog_num = cat.catalog_num) and 
    (priv.vendor_id = cat.vendor_id OR (priv.vendor_id = {0} and cat.vendor_id = {1} ))",sprintVendorId,solbetiaVendorId);
                    cmd.CommandText = queryString;
                    cmd.ExecuteNonQuery();

                    // This index serves the many correlated lookups on PrivateProductID in
                    // FixProductIds.
                    cmd.CommandText = "CREATE INDEX PrivateProductID_x ON TBL_MAPPING (PrivateProductID)";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                return false;
            }

            // The pairs now live in the private database, so the catalog is no longer needed.
            privateSqliteDb.DetachDb("FULL_CATALOG");
            return true;
        }

        /// <summary>
        /// Deletes TBL_FOLDERS rows left unmarked after marks spread from folders with
        /// TBL_FOLDER_CONTENTS rows up to their ancestors. Marks start in SQL on a temporary copy,
        /// spread upward in memory, and only the final DELETE touches the real table. All steps
        /// share one transaction; if any throws, it is disposed without commit, so no folder is
        /// deleted and the error is only logged.
        /// </summary>
        private static void DeleteEmptyFolders(IDatabase sqlitePrivate)
        {
            try
            {
                if (!sqlitePrivate.IsDbOpen())
                {
                    return ;
                }
                //copy folders into a temporary table with a HAS_PRODUCT column and mark folders holding products
                string sql = string.Format(@"DROP TABLE IF EXISTS {0};

create TEMPORARY table {0} AS
SELECT * FROM {1};

-- add column to mark if folder has data
alter table {0} add column {3} INT;

-- mark folders if has products - on lowest level of the tree
update {0}
set HAS_PRODUCT = 1
WHERE FOLDER_ID in (select distinct(f.FOLDER_ID)
from {1} f
INNER JOIN {2} fc on fc.FOLDER_ID = f.FOLDER_ID);", "TMP_FOLDERS_TO_DELETE", "TBL_FOLDERS", "TBL_FOLDER_CONTENTS", "HAS_PRODUCT");

                using (DbTransaction dbTransaction = sqlitePrivate.GetDbConnection().BeginTransaction())
                {
                    using (var cmd = sqlitePrivate.CreateDbCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.Transaction = dbTransaction;
                        cmd.ExecuteNonQuery();
                    }


                    var dataTable = new DataTable();
                    dataTable.TableName = "TMP_FOLDERS_TO_DELETE";

                    using (var cmd = (SQLiteCommand)sqlitePrivate.CreateDbCommand())
                    {
                        cmd.CommandText = "SELECT * FROM TMP_FOLDERS_TO_DELETE";
                        cmd.Transaction = dbTransaction as SQLiteTransaction;
                        var dataAdapter = new SQLiteDataAdapter(cmd) {AcceptChangesDuringFill = false};
                        dataAdapter.Fill(dataTable);
                    }

                    // Walks up from each marked folder, marking unmarked ancestors in the
                    // DataTable only. The walk stops at an ancestor already marked, whose own
                    // ancestors are marked when that row is visited, at a missing parent row, or
                    // once the parent id reached is 1. Example: folder 5 has contents, its parent
                    // is 4, whose parent is 1; folder 4 is marked, the walk moves to folder 1 and
                    // stops without marking it.
                    foreach (DataRow row in dataTable.Rows)
                    {
                        if (row["HAS_PRODUCT"] == null || row["HAS_PRODUCT"] == DBNull.Value)
                        {
                            continue;
                        }
                        var folderId = row["FOLDER_ID"].ToString();
                        var parentReferenceFolderId = row["PARENT_FOLDER_ID"].ToString();
                        DataRow[] selectedRows = dataTable.Select("FOLDER_ID = " + parentReferenceFolderId);
                        DataRow firstRow = selectedRows.FirstOrDefault();
                        while (parentReferenceFolderId != "1" && firstRow != null && (firstRow["HAS_PRODUCT"] == null || firstRow["HAS_PRODUCT"] == DBNull.Value))
                        {
                            firstRow["HAS_PRODUCT"] = 1;
                            // Moves up to the parent of the folder just marked.
                            folderId = firstRow["PARENT_FOLDER_ID"].ToString();
                            selectedRows = dataTable.Select("FOLDER_ID = " + folderId);
                            firstRow = selectedRows.FirstOrDefault();
                            if (firstRow != null)
                            {
                                parentReferenceFolderId = folderId;
                            }
                        }
                    }

                    // Every folder still unmarked is deleted; their ids form a comma list such as
                    // 7,9,12 for the IN clause, and with none left no DELETE is sent.
                    DataRow[] rows = dataTable.Select("HAS_PRODUCT IS NULL OR HAS_PRODUCT <> " + 1);
                    string strIds = string.Join(",", rows.Select(dr => dr["FOLDER_ID"].ToString()));

                    if (!string.IsNullOrEmpty(strIds))
                    {
                        using (var cmd = sqlitePrivate.CreateDbCommand())
                        {
                            cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1} IN ({2})", "TBL_FOLDERS", "FOLDER_ID", strIds);
                            cmd.Transaction = dbTransaction;
                            cmd.ExecuteNonQuery();
                        }
                    }

                    //drop temporary table
                    DropTableIfExists(sqlitePrivate, dbTransaction, "TMP_FOLDERS_TO_DELETE");
                    dbTransaction.Commit();
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
            }
        }

        /// <summary>
        /// Runs on the caller's transaction and lets exceptions reach the caller's catch.
        /// </summary>
        private static void DropTableIfExists(IDatabase sqlitePrivate, IDbTransaction dbTransaction, string strTableName)
        {
            using (var cmd = sqlitePrivate.CreateDbCommand())
            {
                cmd.CommandText = string.Format("DROP TABLE IF EXISTS {0}", strTableName);
                cmd.Transaction = dbTransaction;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// updates products ids on all tables; false when the ids could not be fixed
        /// </summary>
        private static bool UpdateAllTablesIdWithTempTable(IDatabase sqlitePrivate)
        {
            try
            {
                var dtProductIds = GetMappingTableOldPidWithNewPid(sqlitePrivate);
                if (dtProductIds != null && dtProductIds.Rows != null && dtProductIds.Rows.Count > 0)
                {
                    // InsertTableIntoOutputDb uses this name both for its SELECT * and as the
                    // INSERT target.
                    dtProductIds.TableName = "TBL_MAPPING";
                    if (!sqlitePrivate.IsTableExists("TBL_MAPPING"))
                    {
                        CreateTempTableMapping(sqlitePrivate);
                    }

                    InsertTableIntoOutputDb(sqlitePrivate, dtProductIds);
                    CreateIndexOnMappingTable(sqlitePrivate);
                    return FixProductIds(sqlitePrivate);
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs an open database. One transaction replaces every mapped private id in the
        /// referencing tables with its library id, then deletes the mapped private products, their
        /// folder contents and product layouts; a failure rolls all of that back and returns false.
        /// </summary>
        private static bool FixProductIds(IDatabase sqlitePrivate)
        {
            try
            {
                if (!sqlitePrivate.IsDbOpen())
                {
                    return false;
                }

                using (var dbTransaction = sqlitePrivate.GetDbConnection().BeginTransaction())
                {
                    try
                    {
                        using (var cmd = sqlitePrivate.CreateDbCommand())
                        {
                            // Each UPDATE keeps a WHERE EXISTS guard because the scalar subquery
                            // yields NULL for an unmapped id, which would otherwise blank every
                            // unmapped PRODUCT_ID. If one private id has several pairs, the
                            // subquery takes the first row SQLite returns. Example: pair (7, 900)
                            // turns a TBL_PRICES row with PRODUCT_ID 7 into 900 and leaves
                            // PRODUCT_ID 8 as it is.
                            string strSqlTbl = @"
UPDATE TBL_ITEM_ATTRIBUTES SET PRODUCT_ID = (select libProductID from tbl_mapping where PrivateProductID = product_id)
WHERE EXISTS (select 1 from tbl_mapping where PrivateProductID = product_id);

UPDATE TBL_NRE_ITEM_PROPERTY SET PRODUCT_ID = (select libProductID from tbl_mapping where PrivateProductID = product_id)
WHERE EXISTS (select 1 from tbl_mapping where PrivateProductID = product_id);

UPDATE TBL_DEVICE_CONFIG SET PRODUCT_ID = (select libProductID from tbl_mapping where PrivateProductID = product_id)
WHERE EXISTS (select 1 from tbl_mapping where PrivateProductID = product_id);

UPDATE TBL_DEVICE_CONFIG SET BASE_PRODUCT_ID = (select libProductID from tbl_mapping where PrivateProductID = base_product_id)
WHERE EXISTS (select 1 from tbl_mapping where PrivateProductID = base_product_id);

UPDATE TBL_PRODUCT_UPDATE SET PRODUCT_ID = (select libProductID from tbl_mapping where PrivateProductID = product_id)
WHERE EXISTS (select 1 from tbl_mapping where PrivateProductID = product_id);


UPDATE TBL_PRICES SET PRODUCT_ID = (select libProductID from tbl_mapping where PrivateProductID = product_id)
WHERE EXISTS (select 1 from tbl_mapping where PrivateProductID = product_id);

-- delete public products from private db
DELETE FROM TBL_PRODUCTS
WHERE
	EXISTS (select 1 from tbl_mapping where PrivateProductID =  product_id);

DELETE FROM TBL_FOLDER_CONTENTS
WHERE
	EXISTS (select 1 from tbl_mapping where PrivateProductID =  product_id);

DELETE FROM TBL_PRODUCT_LAYOUT
WHERE
	EXISTS (select 1 from tbl_mapping where PrivateProductID =  product_id);";

                            // The whole batch is one CommandText; the SQLite provider runs its
                            // statements in order inside the transaction.
                            cmd.CommandText = strSqlTbl;
                            cmd.Transaction = dbTransaction;
                            cmd.ExecuteNonQuery();
                        }
                        dbTransaction.Commit();
                    }
                    catch (Exception exception)
                    {
                        _log.Error(exception);
                        dbTransaction.Rollback();
                        return false;
                    }
                }

                // This cleanup runs only if the transaction above committed. It is not in a
                // transaction, so a failure partway leaves the earlier statements applied.
                try
                {
                    // The layout deletes remove TBL_LAYOUT_DETAILS and TBL_LAYOUT_VIEW rows whose
                    // layout_id has no TBL_PRODUCT_LAYOUT row. Each range delete removes a row
                    // only when every id it checks is outside its range; TBL_PRODUCTS rows also go
                    // when still mapped. Example: a TBL_PRICES row with PRODUCT_ID 5 survives with
                    // PL_ID 29000 but is deleted with PL_ID 100. The final drops remove the
                    // working tables so a later run can create them again.
                    string strSql =
                        string.Format(
                            @"
DELETE FROM  TBL_LAYOUT_DETAILS
WHERE LAYOUT_ID
	IN (SELECT  TBL_LAYOUT_DETAILS.layout_id
		FROM    TBL_LAYOUT_DETAILS
                LEFT JOIN tbl_product_layout ON TBL_LAYOUT_DETAILS.layout_id = tbl_product_layout.layout_id
		WHERE tbl_product_layout.layout_id IS NULL);

DELETE FROM  TBL_LAYOUT_VIEW
WHERE LAYOUT_ID
	IN (SELECT TBL_LAYOUT_VIEW.layout_id
		FROM    TBL_LAYOUT_VIEW
                LEFT JOIN tbl_product_layout ON tbl_LAYOUT_VIEW.layout_id = tbl_product_layout.layout_id
		WHERE tbl_product_layout.layout_id IS NULL);

	
    DELETE 	FROM    TBL_DEVICE_CONFIG 
	WHERE 	        BASE_PRODUCT_ID NOT BETWEEN 120000000 AND 130000000 AND 
			        PRODUCT_ID NOT BETWEEN 120000000 AND 130000000;

	DELETE FROM 	TBL_ITEM_ATTRIBUTES 	
	WHERE 			PRODUCT_ID NOT BETWEEN 120000000 AND 130000000 AND
					ATTRIBUTE_ID NOT BETWEEN 28000 AND 30000;


	DELETE FROM 	TBL_NRE_ITEM_PROPERTY
	WHERE 			PRODUCT_ID NOT BETWEEN 120000000 AND 130000000 AND
					PROPERTY_ID NOT BETWEEN 120000000 AND 130000000;
					
	DELETE FROM 	TBL_PRICES 
	WHERE 			PRODUCT_ID NOT BETWEEN 120000000 AND 130000000 AND 
					PL_ID NOT BETWEEN 28000 AND 30000;
					

	DELETE FROM 	TBL_PRODUCTS
	WHERE			EXISTS (select 1 from tbl_mapping where PrivateProductID =  product_id) OR
					PRODUCT_ID NOT BETWEEN 120000000 AND 130000000;

	DELETE FROM		TBL_PRODUCT_LAYOUT
	WHERE 			PRODUCT_ID NOT BETWEEN 120000000 AND 130000000;
	

	DELETE FROM		TBL_PRODUCT_UPDATE
	WHERE 			PRODUCT_ID NOT BETWEEN 120000000 AND 130000000;

DROP TABLE IF EXISTS {0};
DROP TABLE IF EXISTS {1};
",
                            "TBL_MAPPING", TEMP_PRODUCTS_TABLENAME);
                    using (var cmd = sqlitePrivate.CreateDbCommand())
                    {
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception exception)
                {
                    // A cleanup failure is only logged; the id rewrite has already committed, so
                    // true is still returned.
                    _log.Error(exception);
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                return false;
            }   
            return true;
        }

        /// <summary>
        /// A closed database, or an index of this name that already exists, only produces a log
        /// entry.
        /// </summary>
        private static void CreateIndexOnMappingTable(IDatabase sqlitePrivate)
        {
            try
            {
                if (!sqlitePrivate.IsDbOpen())
                {
                    return ;
                }

                using (var cmd = sqlitePrivate.CreateDbCommand())
                {
                    cmd.CommandText = "CREATE INDEX PrivateProductID_x ON TBL_MAPPING (PrivateProductID)";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
            }
        }

        /// <summary>
        /// Columns match the PrivateProductID and LibProductID aliases of
        /// GetMappingTableOldPidWithNewPid, so the generated INSERT maps them by name.
        /// </summary>
        private static void CreateTempTableMapping(IDatabase sqlitePrivate)
        {
            try
            {
                if (!sqlitePrivate.IsDbOpen())
                {
                    return ;
                }

                string sqlCreateMapTable = "create table TBL_MAPPING (PrivateProductID INTEGER, LibProductID INTEGER)";
                using (var cmd = sqlitePrivate.CreateDbCommand())
                {
                    cmd.CommandText = sqlCreateMapTable;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
            }
        }


        /// <summary>
        /// Joins the private database's own TBL_PRODUCTS, named by LIB_PRODUCTS_TABLENAME, with the
        /// copied library rows in TBL_ALL_PRODUCTS on vendor id and catalog number; DISTINCT drops
        /// repeated pairs. Example: private product 7 and library product 900 sharing vendor 19 and
        /// catalog A1 give (7, 900). Returns an empty table when nothing matches and null on error.
        /// </summary>
        private static DataTable GetMappingTableOldPidWithNewPid(IDatabase sqlitePrivate)
        {
            string productSql = string.Format(@"
SELECT DISTINCT {0}.PRODUCT_ID AS PrivateProductID,
                {1}.PRODUCT_ID AS LibProductID
FROM        {0}
INNER JOIN  {1} ON {0}.Vendor_id = {1}.Vendor_id
AND         {0}.Catalog_num = {1}.Catalog_num
", LIB_PRODUCTS_TABLENAME, TEMP_PRODUCTS_TABLENAME);

            try
            {
                var dataTable = new DataTable();
                dataTable.TableName = "TBL_MAPPING";
                using (var cmd = (SQLiteCommand)sqlitePrivate.CreateDbCommand())
                {
                    cmd.CommandText = productSql;
                    // With AcceptChangesDuringFill off every row stays Added, so the later adapter
                    // Update inserts all of them into TBL_MAPPING.
                    var dataAdapter = new SQLiteDataAdapter(cmd) {AcceptChangesDuringFill = false};
                    dataAdapter.Fill(dataTable);
                    return dataTable;
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
            return null;
        }


        /// <summary>
        /// Insert values from data table
        /// </summary>
        private static bool InsertTableIntoOutputDb(IDatabase sqliteOutput, DataTable dtTableSource)
        {
            try
            {
                using (var cmd = (SQLiteCommand)sqliteOutput.CreateDbCommand())
                {
                    string selAll = string.Format("SELECT * FROM {0}", dtTableSource.TableName);
                    cmd.CommandText = selAll;
                    cmd.CommandTimeout = 120;

                    using (var dataAdapter = new SQLiteDataAdapter(cmd))
                    {
                        using (new SQLiteCommandBuilder(dataAdapter))
                        {
                            using (var dbTransaction = sqliteOutput.GetDbConnection().BeginTransaction())
                            {
                                try
                                {
                                    dataAdapter.Update(dtTableSource);
                                    dbTransaction.Commit();
                                    return true;
                                }
                                catch (Exception exception)
                                {
                                    _log.Error(exception);
                                    dbTransaction.Rollback();
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Reads product id, catalog number and vendor id from the library over OLE DB into a table
        /// named TBL_ALL_PRODUCTS, ready for InsertTableIntoOutputDb. A connection that is not an
        /// OleDbConnection leaves the command without a connection, so Fill throws and null is
        /// returned; an empty result is also null.
        /// </summary>
        private static DataTable GetAllProductsFromLib(IDbConnection libNlrConnection)
        {
            try
            {
                var dataTable = new DataTable();

                using (var cmd = new OleDbCommand("SELECT PRODUCT_ID, CATALOG_NUM, VENDOR_ID FROM TBL_PRODUCTS"))
                {
                    cmd.Connection = libNlrConnection as OleDbConnection;

                    using (var da = new OleDbDataAdapter(cmd))
                    {
                        da.AcceptChangesDuringFill = false;

                        dataTable.TableName = TEMP_PRODUCTS_TABLENAME;
                        da.Fill(dataTable);
                    }
                }

                if (dataTable.Rows == null || dataTable.Rows.Count == 0)
                {
                    return null;
                }

                return dataTable;
            }
            catch (Exception exception)
            {
                _log.Error("Failed: " + exception);
            }

            return null;
        }

        /// <summary>
        /// Column names match the SELECT in GetAllProductsFromLib so the generated INSERT maps them
        /// by name; errors such as an already existing table are only logged.
        /// </summary>
        private static void CreateTempTableLibProducts(IDatabase sqlitePrivate)
        {
            try
            {
                if (!sqlitePrivate.IsDbOpen())
                {
                    return ;
                }

                using (var cmd = sqlitePrivate.CreateDbCommand())
                {
                    cmd.CommandText = "create table TBL_ALL_PRODUCTS (PRODUCT_ID INTEGER, CATALOG_NUM TEXT, VENDOR_ID INTEGER)";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception);
            }
        }

    }
}
namespace Microsoft.Office.Interop.Access.Dao
{
    /// <summary>
    /// Local COM declarations: [TypeIdentifier] with the Guid lets the runtime treat each interface
    /// as equivalent to the type-library interface of that GUID, and each exposes just the members
    /// declared here.
    /// </summary>
    [ComImport()]
    [DefaultMemberAttribute("TableDefs")]
    [Guid("00000071-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Database : _DAO
    {
        /// <summary>
        /// TableDefs has DispId 0, matching the DefaultMemberAttribute on the interface.
        /// </summary>
        [DispId(0)]
        TableDefs TableDefs
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close();
    }

    [ComImport()]
    [Guid("0000004B-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier()]
    public interface TableDefs : _DynaCollection
    {
        /// <summary>
        /// The key is passed as a VARIANT, since the object parameter is marshalled as Struct.
        /// </summary>
        [DispId(0)]
        TableDef this[[In, MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
        
    [ComImport()]
    [Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    [DefaultMemberAttribute("Workspaces")]
    [TypeIdentifier]
    public interface _DBEngine : _DAO
    {
        [DispId(0)]
        Microsoft.Office.Interop.Access.Dao.Workspaces Workspaces
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Options, ReadOnly and Connect are marked Optional, so callers may pass Type.Missing for
        /// them.
        /// </summary>
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Access.Dao.Database OpenDatabase([In, MarshalAs(UnmanagedType.BStr)] string Name, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Options, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Connect);
    }
}
