/*
 * Converts Access databases into copies of a template file, either as an SQLite database or as a
 * reduced Access database. Convert and Convert1 copy an SQLite template and then, inside one
 * SQLite transaction, create each Access table. They also add its indexes and pour its rows in
 * through MergeAccessTable. ProceedPrivate copies an Access template and fills it from a library
 * database through the OleDb UpdateTable overload, filtered to chosen vendor ids. The cleanup
 * methods empty tables in place. Every path reads its own rows into a DataSet and inserts them
 * through a command builder, and it commits or rolls back at the end depending on a shared success
 * flag.
 */
using JalreTix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Solbetia.MDBToSQLiteProjConverter
{
    /// <summary>
    /// Static entry points plus private helpers. No instance state is kept, so each call opens and
    /// closes its own connections.
    /// </summary>
    public class Logic
    {
        /// <summary>
        /// Returns true only when every table is created, indexed and merged and no exception
        /// escapes. It returns false when column SQL cannot be generated, when a merge fails, or
        /// when the file copy or connection throws.
        /// </summary>
        public static bool Convert(string mdbPath, string templatePath, string destPath)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            bool success = true;
            try
            {
                // Any earlier output is deleted first, so File.Copy never meets an existing
                // destination, which it would reject.
                if (File.Exists(destPath))
                {
                    File.Delete(destPath);
                }
                File.Copy(templatePath, destPath);
                FileInfo fin = new FileInfo(destPath);
                // Clears the read-only flag in case the template carries that attribute into the
                // copy, which would stop SQLite from writing to it.
                fin.IsReadOnly = false;
                // Uses the Jet 4.0 provider. Convert1 differs here by using ACE 12.0.
                using (OleDbConnection accessConn = new OleDbConnection(string.Format("Provider = Microsoft.Jet.OLEDB.4.0; Data Source = {0} ", mdbPath)))
                {
                    accessConn.Open();
                    // OLE DB restrictions are catalog, schema, table name and table type. Asking
                    // only for "TABLE" leaves out views and system tables.
                    var tableSchemas1 = new object[] { null, null, null, "TABLE" };
                    var accessTables = accessConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, tableSchemas1);
                    var tableList = new List<string>();
                    foreach (DataRow row in accessTables.Rows)
                    {
                        // Column 2 of the tables schema rowset is the table name. Rows without a
                        // name are skipped.
                        if (!string.IsNullOrEmpty(row[2] as string))
                        {
                            tableList.Add(row[2] as string);
                        }
                    }

                    // Cache Size raises the SQLite page cache for this connection, which helps the
                    // bulk inserts below.
                    using (SQLiteConnection cnnSQLite = new SQLiteConnection(string.Format("Data Source={0};Version=3;Cache Size=50000;", destPath)))
                    {
                        cnnSQLite.Open();
                        // The same set goes to CreateIndexInfo.GenerateSQL for every table of this
                        // run, so whatever that method records in it carries over from one table
                        // to the next.
                        HashSet<string> createdTables = new HashSet<string>();
                        // One transaction covers all tables, so on failure the rollback removes
                        // the data of every table together.
                        using (var transaction = cnnSQLite.BeginTransaction())
                        {
                            try
                            {
                                foreach (string tableName in tableList)
                                {
                                    var tableSchemas = new object[] { null, null, tableName, null };
                                    var columnSchemaTable = accessConn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, tableSchemas);
                                    // A null result stops the loop and marks the run failed, which
                                    // leads to a rollback of everything done so far.
                                    var sql = CreateTableInfo.GenerateSQL(tableName, columnSchemaTable);
                                    if (sql == null)
                                    {
                                        success = false;
                                        break;
                                    }

                                    // The table has to exist before its indexes and rows, so this
                                    // statement runs first for each table.
                                    using (SQLiteCommand cmd2 = new SQLiteCommand(sql, cnnSQLite))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                    // Index restrictions have five slots: catalog, schema, index
                                    // name, type and table name. Only the last is set, so every
                                    // index of this table is returned.
                                    var indexSchema = accessConn.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, null, null, tableName });

                                    List<string> indexSQLs = CreateIndexInfo.GenerateSQL(tableName, indexSchema, createdTables);
                                    foreach (string indexSql in indexSQLs)
                                    {
                                        using (SQLiteCommand cmd2 = new SQLiteCommand(indexSql, cnnSQLite))
                                        {
                                            cmd2.ExecuteNonQuery();
                                        }
                                    }
                                    // MergeAccessTable swallows its own exceptions and returns
                                    // false. A failed merge therefore arrives here as a value, not
                                    // an exception, and stops the loop.
                                    success = MergeAccessTable(accessConn, cnnSQLite, tableName, transaction);
                                    if (!success)
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception from schema reads, DDL or index SQL ends the loop
                                // and forces the rollback branch below.
                                success = false;
                                l.WriteError(ex);
                            }

                            // Errors from Commit or Rollback are only logged. They are not
                            // rethrown and do not change success.
                            try
                            {
                                if (success)
                                {
                                    transaction.Commit();
                                }
                                else
                                {
                                    l.WriteError("Merge failed, performing rollback...");
                                    transaction.Rollback();
                                }
                            }
                            catch (Exception ex)
                            {
                                l.WriteError(ex);
                            }
                        }
                    }
                   
                }
            }
            catch (Exception exc)
            {
                // Covers failures outside the transaction, such as a missing template, a locked
                // file or a provider that cannot open the file.
                l.WriteError(exc);
                return false;
            }
            return success;
        }

        /// <summary>
        /// Converts two fixed customer databases that sit under the executable's folder. It ignores
        /// both Convert1 results and always returns false.
        /// </summary>
        public static bool ProceedDBConvert()
        {
            // Paths are resolved against the folder of the running assembly, not the current
            // working directory.
            string curentExecPath = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
            string projTemplate = Path.Combine(curentExecPath, "libTempl.sqlite");
            string srcMDB1 = Path.Combine(curentExecPath, "db\\files\\CUSTOMER_A\\customer_a1.mdb");
            string destMDB1 =Path.Combine(curentExecPath, "db\\files\\CUSTOMER_A\\customer_a1.sqlite");
            // Each conversion is independent, so a failure here does not prevent the second one
            // from running.
            Convert1(srcMDB1, projTemplate, destMDB1);

            string srcMDB = Path.Combine(curentExecPath, "db\\files\\Customer_B\\Customer_B1.mdb");
            string destMDB = Path.Combine(curentExecPath, "db\\files\\Customer_B\\Customer_B1.sqlite");
            Convert1(srcMDB, projTemplate, destMDB);
            
            return false;
        }

        /// <summary>
        /// Same flow as Convert with two differences: it keeps only tables whose names start with
        /// "TBL_", and it logs each failing index statement before rethrowing it.
        /// </summary>
        public static bool Convert1(string mdbPath, string templatePath, string destPath)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            bool success = true;
            try
            {
                if (File.Exists(destPath))
                {
                    File.Delete(destPath);
                }
                File.Copy(templatePath, destPath);
                FileInfo fin = new FileInfo(destPath);
                fin.IsReadOnly = false;
                // ACE 12.0 is the provider for both .mdb and .accdb files.
                using (OleDbConnection accessConn = new OleDbConnection(string.Format("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = {0} ", mdbPath)))
                {
                    accessConn.Open();
                    var tableSchemas1 = new object[] { null, null, null, "TABLE" };
                    var accessTables = accessConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, tableSchemas1);
                    var tableList = new List<string>();
                    foreach (DataRow row in accessTables.Rows)
                    {
                        var tableName = row[2] as string;
                        // IndexOf must return 0, so the prefix has to start the name and the
                        // comparison is case-sensitive. "TBL_PRODUCTS" is kept, while "tbl_x" and
                        // "MY_TBL_X" (IndexOf returns 3) are skipped.
                        if (!string.IsNullOrEmpty(tableName) && tableName.IndexOf("TBL_") == 0)
                        {
                            tableList.Add(row[2] as string);
                        }
                    }

                    using (SQLiteConnection cnnSQLite = new SQLiteConnection(string.Format("Data Source={0};Version=3;Cache Size=50000;", destPath)))
                    {
                        cnnSQLite.Open();
                        HashSet<string> createdTables = new HashSet<string>();
                        using (var transaction = cnnSQLite.BeginTransaction())
                        {
                            try
                            {
                                foreach (string tableName in tableList)
                                {
                                    var tableSchemas = new object[] { null, null, tableName, null };
                                    var columnSchemaTable = accessConn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, tableSchemas);
                                    var sql = CreateTableInfo.GenerateSQL(tableName, columnSchemaTable);
                                    if (sql == null)
                                    {
                                        success = false;
                                        break;
                                    }
                                    
                                    using (SQLiteCommand cmd2 = new SQLiteCommand(sql, cnnSQLite))
                                    {
                                        cmd2.ExecuteNonQuery();
                                    }
                                    var indexSchema = accessConn.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, null, null, tableName });

                                    List<string> indexSQLs = CreateIndexInfo.GenerateSQL(tableName, indexSchema, createdTables);
                                    foreach (string indexSql in indexSQLs)
                                    {
                                        // The rethrow sends the error to the outer catch of the
                                        // loop, which sets success to false and leads to a
                                        // rollback. Logging here records the index error text as
                                        // well.
                                        try
                                        {
                                            using (SQLiteCommand cmd2 = new SQLiteCommand(indexSql, cnnSQLite))
                                            {
                                                cmd2.ExecuteNonQuery();
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            l.WriteError(exp.ToString());
                                            throw;
                                        }
                                    }
                                    // Only the last merge result is held in success. The loop
                                    // breaks on the first false, so a true result here means every
                                    // earlier table merged.
                                    success = MergeAccessTable(accessConn, cnnSQLite, tableName, transaction);
                                    if (!success)
                                        break;
                                }
                                
                            }
                            catch (Exception ex)
                            {
                                success = false;
                                l.WriteError(ex);
                            }

                            try
                            {
                                if (success)
                                {
                                    transaction.Commit();
                                }
                                else
                                {
                                    l.WriteError("Merge failed, performing rollback...");
                                    transaction.Rollback();
                                }
                            }
                            catch (Exception ex)
                            {
                                l.WriteError(ex);
                            }
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                l.WriteError(exc);
                return false;
            }
            return success;
        }


        /// <summary>
        /// Builds the two reduced customer databases from fixed vendor id lists. It ignores both
        /// results and always returns false.
        /// </summary>
        public static bool ProceedPrivate()
        {
            ProceedPrivate("db\\files\\customer_b\\customer_b1.mdb", "36");

            ProceedPrivate("db\\files\\CUSTOMER_A\\customer_a1.mdb", "34,56");

            return false;
        }

        /// <summary>
        /// Rebuilds relPath from db\template.mdb and fills it from db\lib.mdb. Shared reference
        /// tables are copied whole, and product-related tables are limited to the vendors in
        /// filter. All inserts share one destination transaction, so either all of them commit or
        /// none do.
        /// </summary>
        public static bool ProceedPrivate(string relPath, string filter)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            bool success = true;
            try
            {
                // filter is pasted into every IN (...) clause below through string.Format, so it
                // is reduced to integer ids first.
                filter = SanitizeIdList(filter);
                string curentExecPath = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
                string template = Path.Combine(curentExecPath, "db\\template.mdb");
                string path = Path.Combine(curentExecPath, relPath);

                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                // The destination is always a fresh copy of the template, so rows left from an
                // earlier run do not stay around.
                File.Copy(template, path);
                FileInfo fin = new FileInfo(path);
                fin.IsReadOnly = false;

                // The library database is only read. It is opened without a transaction, and only
                // the destination takes part in the commit or rollback.
                string sqlLibPath = Path.Combine(curentExecPath, "db\\lib.mdb");
                using (OleDbConnection cnAccessLib = new OleDbConnection(string.Format("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = {0} ", sqlLibPath)))
                {
                    cnAccessLib.Open();
                    using (OleDbConnection cnnAccessDest = new OleDbConnection(string.Format("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = {0} ", path)))
                    {
                        cnnAccessDest.Open();
                        using (var transaction = cnnAccessDest.BeginTransaction())
                        {
                            try
                            {
                                // These four tables carry no vendor filter, so every row is
                                // copied. With no WHERE, UpdateTable uses the whole select to
                                // build its insert.
                                UpdateTable(cnAccessLib, cnnAccessDest, "SELECT VENDOR_ID, VENDOR_NAME, ADDRESS, CITY, REGION, POSTAL_CODE, COUNTRY, PHONE_NUM, PHONE_NUM_TOLL_FREE, FAX_NUM, EMAIL, WWW_URL, COMMENTS, LAST_UPDATE FROM TBL_VENDORS", "TBL_VENDORS", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, "SELECT ATTRIBUTE_ID, ATTRIBUTE_TYPE, ATTRIBUTE_NAME, LOCAL_NAME, ATTR_GROUP_ID, ORDER_IN_GROUP, LAST_UPDATE, MEASURE_ID, MEASUREMENT_ID, ENUM_ID FROM TBL_ATTRIBUTES", "TBL_ATTRIBUTES", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, "SELECT ATTR_GROUP_ID, PARENT_GROUP_ID, GROUP_NAME, LOCAL_NAME, ORDER_IN_GROUP, LAST_UPDATE FROM TBL_ATTR_GROUPS", "TBL_ATTR_GROUPS", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, "SELECT PROPERTY_ID, PROPERTY_NAME, PROPERTY_TYPE, DESCRIPTION FROM TBL_NRE_PROPERTIES", "TBL_NRE_PROPERTIES", transaction);

                                // The parent filter for what follows. Each later table is narrowed
                                // through a subquery on TBL_PRODUCTS with the same vendor list.
                                // For filter "34,56" this gives VENDOR_ID IN (34,56).
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT product_id, product_name, catalog_num, description, icon_id, vendor_id, platform_id, category_id, status_id, is_bundle, is_spare, item_type_id FROM TBL_PRODUCTS WHERE VENDOR_ID IN ({0})", filter), "TBL_PRODUCTS", transaction);
                                // The subquery on TBL_PRODUCTS keeps only attach rules whose logical
                                // parent belongs to the selected vendors.
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT PARENT_ID, CHILD_ID, LOGIC_PARENT_ID, CHILD_ORDER, ATTACH_RULE_ID FROM TBL_ATTACH_RULES WHERE LOGIC_PARENT_ID IN (SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))", filter), "TBL_ATTACH_RULES", transaction);

                                // The trailing semicolon lies after WHERE, so UpdateTable's cut at
                                // WHERE removes it from the destination select.
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT ITEM_ID,   BASE_PRODUCT_ID, PRODUCT_ID, PARENT_ITEM_ID, SLOT_INDEX, FIXED, LOGIC_PARENT_ID, QUANTITY, PRICE_INCLUDED FROM TBL_DEVICE_CONFIG WHERE BASE_PRODUCT_ID IN (SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN ({0}));", filter), "TBL_DEVICE_CONFIG", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT ATTRIBUTE_ID, PRODUCT_ID, ATTRIBUTE_VALUE, ABSOLUTE_VALUE, UNIT_ID FROM TBL_ITEM_ATTRIBUTES WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))", filter), "TBL_ITEM_ATTRIBUTES", transaction);
                                // TBL_PRODUCT_LAYOUT is only used as a link in these layout
                                // subqueries. This method does not copy its rows.
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT LAYOUT_ID, LAYOUT_NAME, NUMBER_OF_SLOTS FROM TBL_LAYOUT_DETAILS WHERE LAYOUT_ID IN(SELECT LAYOUT_ID FROM TBL_PRODUCT_LAYOUT WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0})))", filter), "TBL_LAYOUT_DETAILS", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT  LAYOUT_ID, SLOT_NUM_IN_DEVICE, SLOT_NAME FROM TBL_LAYOUT_SLOT_NAME WHERE LAYOUT_ID IN (SELECT LAYOUT_ID FROM TBL_PRODUCT_LAYOUT WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0})))", filter), "TBL_LAYOUT_SLOT_NAME", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT LAYOUT_ID, VIEW_TYPE_ID, LAYOUT_VIEW_ID, SYMBOL_ID FROM TBL_LAYOUT_VIEW WHERE LAYOUT_ID IN(SELECT LAYOUT_ID FROM TBL_PRODUCT_LAYOUT WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0})));", filter), "TBL_LAYOUT_VIEW", transaction);
                                // Filtered through four levels: products, their layouts, the
                                // layout views and then the slots of those views.
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT LAYOUT_VIEW_ID, SLOT_NUM_IN_DEVICE, TOPX, TOPY, BOTTOMX, BOTTOMY, LAST_UPDATE FROM TBL_LAYOUT_VIEW_SLOTS WHERE LAYOUT_VIEW_ID IN (SELECT LAYOUT_VIEW_ID FROM TBL_LAYOUT_VIEW WHERE LAYOUT_ID IN(SELECT LAYOUT_ID FROM TBL_PRODUCT_LAYOUT WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))))", filter), "TBL_LAYOUT_VIEW_SLOTS", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT PRODUCT_ID, PROPERTY_ID, PROPERTY_SEQ, PROPERTY_VALUE FROM TBL_NRE_ITEM_PROPERTY_ARRAY WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))", filter), "TBL_NRE_ITEM_PROPERTY_ARRAY", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT PRODUCT_ID, PROPERTY_ID, PROPERTY_VALUE, IMPORTED FROM TBL_NRE_ITEM_PROPERTY WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))", filter), "TBL_NRE_ITEM_PROPERTY", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT MODEL_RULE_ID, RULE_ID, TBL_NRE_MODEL_RULES.PRODUCT_ID, PRICE, RULE_ORDER, IMPORTED, OPERATIONAL_STATUS_ID FROM TBL_NRE_MODEL_RULES WHERE PRODUCT_ID IN (SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}));", filter), "TBL_NRE_MODEL_RULES", transaction);
                                // Rule details and rules follow the model rules of the selected
                                // products. DISTINCT only collapses repeated RULE_IDs inside the
                                // subquery.
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT RULE_ID, SEQUENCE_NUM, RULE_TEXT, RULE_BIN FROM TBL_NRE_RULE_DETAILS WHERE RULE_ID IN(SELECT DISTINCT RULE_ID FROM TBL_NRE_MODEL_RULES WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0})));", filter), "TBL_NRE_RULE_DETAILS", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT RULE_ID, RULE_NAME, FAILURE_ACTION_CODE, FAILURE_MESSAGE, FIRST_LIST, RULE_ORDER FROM TBL_NRE_RULES WHERE RULE_ID IN(SELECT DISTINCT RULE_ID FROM TBL_NRE_MODEL_RULES WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0})))", filter), "TBL_NRE_RULES", transaction);

                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT PRODUCT_ID, OCCUPIES_SLOTS FROM TBL_PRODUCT_INFO WHERE PRODUCT_ID IN (SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))", filter), "TBL_PRODUCT_INFO", transaction);
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format("SELECT PRODUCT_ID, WIDTH, HEIGHT, DEPTH, UNIT_ID  FROM TBL_PRODUCTS_SIZE WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))", filter), "TBL_PRODUCTS_SIZE", transaction);
                                // The leading space does not change the query. Symbols are chosen
                                // through the layout views of the selected products.
                                UpdateTable(cnAccessLib, cnnAccessDest, string.Format(" SELECT SYMBOL_ID, SYMBOL_NAME, SYMBOL_FILE, LAST_UPDATE, FILE_UPDATE_DATE FROM TBL_SYMBOLS WHERE SYMBOL_ID IN (SELECT DISTINCT SYMBOL_ID FROM TBL_LAYOUT_VIEW WHERE LAYOUT_ID IN(SELECT LAYOUT_ID FROM TBL_PRODUCT_LAYOUT WHERE PRODUCT_ID IN(SELECT PRODUCT_ID FROM TBL_PRODUCTS WHERE VENDOR_ID IN({0}))))", filter), "TBL_SYMBOLS", transaction);
                            }
                            catch (Exception ex)
                            {
                                // UpdateTable rethrows, so the first failing table skips all the
                                // tables after it and leads to a rollback.
                                success = false;
                                l.WriteError(ex);
                            }

                            // Commit and rollback errors are logged and not propagated, the same
                            // as in the SQLite converters.
                            try
                            {
                                if (success)
                                {
                                    transaction.Commit();
                                }
                                else
                                {
                                    l.WriteError("Merge failed, performing rollback...");
                                    transaction.Rollback();
                                }
                            }
                            catch (Exception ex)
                            {
                                l.WriteError(ex);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                l.WriteError(exc);
                return false;
            }
            return success;
        }

        /// <summary>
        /// Keeps only the parts of a comma list that parse as 64-bit integers and writes them back
        /// in invariant form. Null or empty input is returned unchanged.
        /// </summary>
        private static string SanitizeIdList(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return filter;
            }
            var ids = new List<string>();
            foreach (string part in filter.Split(','))
            {
                long id;
                // Only a leading sign is allowed, so surrounding spaces are trimmed first. " 34 ,
                // x, -7" gives "34,-7". "+5" becomes "5", and "1e3" and values beyond the range of
                // long are dropped.
                if (long.TryParse(part.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
                }
            }
            // When no part parses, the result is an empty string. "1,000" splits into "1" and
            // "000" and comes out as "1,0".
            return string.Join(",", ids);
        }

        /// <summary>
        /// Reads srcSQL from the source into a DataTable and inserts every row into the table of
        /// the same name in the destination, inside the given transaction. It returns true,
        /// including when there are no rows, and rethrows any error after logging it.
        /// </summary>
        private static bool UpdateTable(OleDbConnection srcConnect, OleDbConnection destConnect, string srcSQL, string destTable, OleDbTransaction transaction)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            bool success = false;
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            try
            {
                using (DataSet maindataSet = new DataSet("PA"))
                {
                    using (OleDbDataAdapter sqlDataAdapter = new OleDbDataAdapter(srcSQL, srcConnect))
                    {
                        // With AcceptChangesDuringFill off, every filled row stays in the Added
                        // state, so Update treats each one as a row to insert.
                        sqlDataAdapter.AcceptChangesDuringFill = false;
                        sqlDataAdapter.Fill(maindataSet, destTable);
                    }

                    var srcTable = maindataSet.Tables[0];
                    // With no rows to insert, it returns early and logs nothing.
                    if (srcTable.Rows.Count == 0)
                    {
                        return true;
                    }

                    using (var cmd = destConnect.CreateCommand())
                    {
                        // OleDb needs each command tied to the open transaction of the connection,
                        // otherwise it fails to execute once a transaction is pending.
                        cmd.Transaction = transaction;
                        // The command builder derives its INSERT from this select. Cutting at the
                        // first "WHERE" leaves "SELECT cols FROM TBL_X" so the filter does not
                        // apply to the destination. The search is case-sensitive and finds only
                        // the first match, so every query passed in uses an upper-case WHERE. For
                        // the query on TBL_ATTACH_RULES, the cut leaves a select over that one
                        // table.
                        int cutIndex = srcSQL.IndexOf("WHERE");
                        cmd.CommandText = cutIndex > 0? srcSQL.Substring(0, cutIndex) : srcSQL;
                        using (OleDbDataAdapter sqlderApter = new OleDbDataAdapter(cmd))
                        {
                            // The builder reads the schema of the destination select and generates
                            // the INSERT command that the adapter uses. The adapter and builder
                            // are only needed for this one Update.
                            using (OleDbCommandBuilder sqlBulider = new OleDbCommandBuilder(sqlderApter))
                            {
                                // Returns the number of rows inserted. For a filled table of 120
                                // rows, ExecutedRows is logged as 120.
                                var result = sqlderApter.Update(srcTable);
                                success = true;
                                sw.Stop();
                                l.WriteInfo(string.Format("Finished merging table - <TableName = {0}> <ExecutedRows = {1}> <ElapsedTime = {2}>", destTable, result, sw.Elapsed));
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                l.WriteError(string.Format("Exception while trying to merge table. <Table = {0}> <Exception = {1}>", destTable, exc.ToString()));
                // The rethrow lets ProceedPrivate stop at the first failing table and roll back.
                throw;
            }
            return success;
        }

        /// <summary>
        /// SQLite version of the same copy. The select runs on srcConnect, and the destination
        /// command text is destTable itself, not a select.
        /// </summary>
        private static bool UpdateTable(SQLiteConnection srcConnect, SQLiteConnection destConnect, string srcSQL, string destTable, SQLiteTransaction transaction)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            bool success = false;
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            try
            {
                using (DataSet maindataSet = new DataSet("PA"))
                {
                    using (SQLiteDataAdapter sqlDataAdapter = new SQLiteDataAdapter(srcSQL, srcConnect))
                    {
                        sqlDataAdapter.AcceptChangesDuringFill = false;
                        sqlDataAdapter.Fill(maindataSet, destTable);
                    }

                    var srcTable = maindataSet.Tables[0];
                    if (srcTable.Rows.Count == 0)
                    {
                        return true;
                    }

                    using (var cmd = destConnect.CreateCommand())
                    {
                        cmd.Transaction = transaction;
                        // The builder derives the insert from this command's text and schema, so
                        // destTable has to name the target table as it exists in destConnect.
                        cmd.CommandText = destTable;
                        using (SQLiteDataAdapter sqlderApter = new SQLiteDataAdapter(cmd))
                        {
                            using (SQLiteCommandBuilder sqlBulider = new SQLiteCommandBuilder(sqlderApter))
                            {
                                var result = sqlderApter.Update(srcTable);
                                success = true;
                                sw.Stop();
                                l.WriteInfo(string.Format("Finished merging table - <TableName = {0}> <ExecutedRows = {1}> <ElapsedTime = {2}>", destTable, result, sw.Elapsed));
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                l.WriteError(string.Format("Exception while trying to merge table. <Table = {0}> <Exception = {1}>", destTable, exc.ToString()));
                throw;
            }
            return success;
        }
        
        /// <summary>
        /// Empties db\template.mdb through the Access cleanup, not the SQLite overload, and always
        /// returns false.
        /// </summary>
        public static bool CleanupAllData()
        {
            string curentExecPath = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
            string dbPath = Path.Combine(curentExecPath, "db\\template.mdb");
            CleanupAllDataAccess(dbPath);
            return false;
        }

        /// <summary>
        /// Deletes the rows, but not the definitions, of every SQLite table whose name matches
        /// TBL%, except tables starting with "TBL_LO". It then vacuums the file. It returns false
        /// only when a delete failed and was rolled back.
        /// </summary>
        public static bool CleanupAllData(string dbPath)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            string connectionString = string.Format("Data Source={0};Version=3;Cache Size=50000;", dbPath);
            bool success = true;
            using (SQLiteConnection cnnSQLite = new SQLiteConnection(connectionString))
            {
                cnnSQLite.Open();
                var contentTable = new DataTable();
                // SQLite's LIKE ignores ASCII case, so "tbl_x" also matches here.
                using (SQLiteDataAdapter sqlderApter = new SQLiteDataAdapter("SELECT * FROM sqlite_master where type = 'table' and[name] LIKE 'TBL%'", cnnSQLite))
                {
                    sqlderApter.AcceptChangesDuringFill = false;
                    sqlderApter.Fill(contentTable);
                }
                using (var transaction = cnnSQLite.BeginTransaction())
                {
                    try
                    {
                        foreach (var row in contentTable.Rows)
                        {
                            // Column 1 of sqlite_master is the object name. The order is type,
                            // name, tbl_name, rootpage, sql.
                            var tableName = ((DataRow)row)[1].ToString();
                            string delStr = string.Format("DELETE FROM {0}", tableName);
                            // A case-sensitive prefix test on the exact name. "TBL_LAYOUT_VIEW"
                            // does not match because its sixth character is A, so it is emptied.
                            if(tableName.IndexOf("TBL_LO") != 0)
                            using (SQLiteCommand cmd2 = new SQLiteCommand(delStr, cnnSQLite, transaction))
                            {
                                cmd2.ExecuteNonQuery();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        success = false;
                        l.WriteError(ex);
                    }
                    try
                    {
                        // A failed delete rolls back every earlier delete in this loop, so tables
                        // are emptied together or not at all.
                        if (success)
                            transaction.Commit();
                        else
                        {
                            l.WriteError("Merge failed, performing rollback...");
                            transaction.Rollback();
                        }
                    }
                    catch (Exception ex)
                    {
                        l.WriteError(ex);
                    }
                }
                // VACUUM rebuilds the file to free the space of the deleted rows. SQLite refuses
                // it inside a transaction, so it runs after the transaction ends, and it runs even
                // after a rollback.
                using (SQLiteCommand cmd2 = new SQLiteCommand("VACUUM", cnnSQLite))
                {
                    cmd2.ExecuteNonQuery();
                }
            }

            return success;
        }

        /// <summary>
        /// Access version of the cleanup. It lists user tables from MSysObjects and deletes their
        /// rows inside one transaction, again skipping names that start with "TBL_LO".
        /// </summary>
        public static bool CleanupAllDataAccess(string dbPath)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            string connectionString = string.Format("Provider = Microsoft.Jet.OLEDB.4.0; Data Source = {0} ", dbPath);
            bool success = true;
            using (OleDbConnection cnnAccess = new OleDbConnection(connectionString))
            {
                cnnAccess.Open();
                var contentTable = new DataTable();
                // Names starting with '~' or 'MSys' are left out of the list, and the type filter
                // limits which kinds of objects are listed. The results are sorted by name.
                using (OleDbDataAdapter oledbderApter = new OleDbDataAdapter("SELECT MSysObjects.Name AS table_name FROM MSysObjects WHERE(((Left([Name], 1))<> '~') AND((Left([Name], 4))<> 'MSys')   AND((MSysObjects.Type)In(1, 4, 6))) order by MSysObjects.Name", cnnAccess))
                {
                    oledbderApter.AcceptChangesDuringFill = false;
                    oledbderApter.Fill(contentTable);
                }
                using (var transaction = cnnAccess.BeginTransaction())
                {
                    try
                    {
                        foreach (var row in contentTable.Rows)
                        {
                            // The query returns a single aliased column, so index 0 is table_name.
                            var tableName = ((DataRow)row)[0].ToString();
                            string delStr = string.Format("DELETE FROM {0}", tableName);
                            // The same prefix rule as the SQLite cleanup. Each DELETE uses the
                            // bare name in its text.
                            if(tableName.IndexOf("TBL_LO") != 0)
                            using (OleDbCommand cmd2 = new OleDbCommand(delStr, cnnAccess, transaction))
                            {
                                cmd2.ExecuteNonQuery();    
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        success = false;
                        l.WriteError(ex);
                    }
                    try
                    {
                        if (success)
                            transaction.Commit();
                        else
                        {
                            l.WriteError("Merge failed, performing rollback...");
                            transaction.Rollback();
                        }
                    }
                    catch (Exception ex)
                    {
                        l.WriteError(ex);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Copies every row of one Access table into the same-named SQLite table inside the
        /// caller's transaction. It returns true on success or when there are no rows. Errors are
        /// logged and turned into false, not rethrown.
        /// </summary>
        private static bool MergeAccessTable(OleDbConnection src, SQLiteConnection dest, string tableName, SQLiteTransaction transaction)
        {
            var l = ElterixLogger.Instance.DefaultLogger;
            bool success = false;
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            try
            {
                using (DataSet maindataSet = new DataSet("PA"))
                {
                    // Square brackets quote the name for Access, and SQLite also accepts them as
                    // identifier quotes, so the same text works on both connections.
                    string sql = "select * from [" + tableName + "]";
                    using (OleDbDataAdapter sqlDataAdapter = new OleDbDataAdapter(sql, src))
                    {
                        // Rows stay in the Added state, so Update later inserts all of them.
                        sqlDataAdapter.AcceptChangesDuringFill = false;
                        sqlDataAdapter.Fill(maindataSet, tableName);
                    }

                    var srcTable = maindataSet.Tables[0];
                    // An empty table still counts as success, so the caller goes on to the next
                    // table.
                    if (srcTable.Rows.Count == 0)
                    {
                        return true;
                    }

                    using (var cmd = dest.CreateCommand())
                    {
                        cmd.Transaction = transaction;
                        // The builder reads the SQLite table through this select and matches
                        // DataTable columns to it by name when it builds the INSERT.
                        cmd.CommandText = sql;
                        using (SQLiteDataAdapter sqlderApter = new SQLiteDataAdapter(cmd))
                        {
                            using (SQLiteCommandBuilder sqlBulider = new SQLiteCommandBuilder(sqlderApter))
                            {
                                // Update issues one INSERT for each Added row. The returned count
                                // is logged with the time measured since the method began.
                                var result = sqlderApter.Update(srcTable);
                                success = true;
                                sw.Stop();
                                l.WriteInfo(string.Format("Finished merging table - <TableName = {0}> <ExecutedRows = {1}> <ElapsedTime = {2}>", tableName, result, sw.Elapsed));
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is not rethrown, so the caller sees only a false result and
                // decides on the rollback.
                l.WriteError(string.Format("Exception while trying to merge table. <Table = {0}> <Exception = {1}>", tableName, exc.ToString()));
            }
            return success;
        }
    }
}
