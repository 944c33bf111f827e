/*
 * Builds, runs and post-processes product library queries, returning the results as DataTables.
 * FindInLibrary generates SQL with LibraryQuery and runs it through InvokeSQL. It renames the
 * fixed columns, optionally appends service rows, then hands the table to PostFindProcess.
 * PostFindProcess normalises string, numeric, date and boolean attribute columns through an SQL or
 * an Access branch, applies the post-filter expression, swaps the temporary "tmpTag" columns back
 * into place and can narrow rows by protocol. AddPrices fills "Price(Catalog)" from separate price
 * tables. ArgumentException failures are collected in Errors, and _DataBaseType, assigned by
 * PostFindProcess, steers later calls.
 */
using JalreTix;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Xml.Linq;

namespace MitaVel
{
    public partial class ElmeTecQueryBuilder
    {
        /// <summary>
        /// Chooses the post-processing branch and is passed to SQL generation and the protocol
        /// query. It is assigned only in PostFindProcess, so the GenerateSQL call in FindInLibrary
        /// sees the value left by an earlier call, or the enum default on the first call.
        /// </summary>
        protected DataBaseType _DataBaseType;
        /// <summary>
        /// Holds distinct exception texts gathered during post-processing. The protected setter can
        /// assign null, and AddErrorToHashSet then silently records nothing.
        /// </summary>
        private HashSet<string> m_Errors = new HashSet<string>();

        public HashSet<string> Errors
        {
            get { return m_Errors; }
            protected set { m_Errors = value; }
        }

        public ElmeTecQueryBuilder()
        {

        }

        /// <summary>
        /// Creates datatable containing all Attribute names.
        /// Calls InvokeSql in the derived class to query the library
        /// </summary>
        /// <param name="bAddProjectAttributes">
        ///     also add project specific attributes with Group Name "Project Specific"
        /// </param>
        /// <returns></returns>
        public virtual DataTable GetDeviceAttributesDt(bool bAddProjectAttributes)
        {
            // The rows are built in a fixed order: library attributes, then protocol names, then
            // the five product attributes, then project attributes when requested. If InvokeSQL
            // returns null, the protocol and product steps return without adding anything.
            string attrQuery = new LibraryQuery().GetLibraryAttributeSQL();
            var ret = InvokeSQL(attrQuery);
            AddProtocols(ret);
            AddProductAttributes(ret);
            if (bAddProjectAttributes)
            {
                AddProjectAttributes(ret);
            }

            return ret;
        }

        /// <summary>
        /// Add the protocols to a datable
        /// </summary>
        /// <param name="dt">the datatable to add the protocols to </param>
        private void AddProtocols(DataTable dt)
        {
            var tbl = GetProtocolsDt();
            if (tbl == null || dt == null) return;

            // ImportRow matches values to columns by name, so renaming PROTOCOL_NAME makes each
            // protocol name land in dt's ATTRIBUTE_NAME column. Columns that dt lacks are dropped.
            tbl.Columns["PROTOCOL_NAME"].ColumnName = "ATTRIBUTE_NAME";

            foreach (var row in tbl.AsEnumerable())
            {
                dt.ImportRow(row);
            }

            // Marks the imported rows as Unchanged, so they are not reported as pending additions.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Add the Product Attributes (Category, Description, Name, Part Number, Vendor) to a datatable
        /// </summary>
        /// <param name="dt">the datatable to add the attributes to </param>
        private void AddProductAttributes(DataTable dt)
        {
            if (dt == null) return;

            // Requires dt to have GROUP_NAME and ATTRIBUTE_NAME columns. Each of the five names
            // becomes one row in group "Product", and every other column keeps its default value.
            var names = new[] { "Category", "Description", "Name", "Part Number", "Vendor" };

            foreach (var name in names)
            {
                DataRow newrow = dt.NewRow();
                newrow["GROUP_NAME"] = "Product";
                newrow["ATTRIBUTE_NAME"] = name;
                dt.Rows.Add(newrow);
            }

            dt.AcceptChanges();
        }

        /// <summary>
        /// Creates datatable containing all Protocol names.
        /// Calls InvokeSql in the derived class to query the library
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetProtocolsDt()
        {
            var lq = new LibraryQuery();
            var sql = lq.GetProtocolsSQL();
            return InvokeSQL(sql);
        }

        /// <summary>
        /// Executes a library query returns a DataTable of products
        /// </summary>
        /// <param name="libQuery">the library query </param>
        /// <param name="tblServices">a datatable of services</param>
        /// <returns>a datatable of products</returns>
        public virtual DataTable FindInLibrary(LibQueryObject libQuery, DataTable tblServices = null)
        {
            var lq = new LibraryQuery();
            // UpdatePricelists may rewrite the options string before it reaches SQL generation. In
            // this class it changes nothing.
            var systemOptionsStr = GetSystemOptins();

            UpdatePricelists(libQuery, ref systemOptionsStr);

            string sql = lq.GenerateSQL(libQuery, systemOptionsStr, _DataBaseType);
            // When no SQL can be generated, the method returns null without querying.
            if (string.IsNullOrEmpty(sql)) return null;

            DataTable dt = null;

            // Runs the query up to three times until it yields a table. FixColumnNames passes null
            // straight through, so three null results leave dt null, and PostFindProcess then
            // returns null.
            int nRetryCount = 0;
            while (dt == null && nRetryCount < 3)
            {
                dt = FixColumnNames(InvokeSQL(sql));
                nRetryCount++;
            }

            if (tblServices != null)
            {
                // dt is passed by ref as the output, so when both tables are non-null dt is
                // replaced by the new "Union" table. Otherwise it is left unchanged.
                UnionDataWithServices(dt, tblServices, ref dt);
            }
            return PostFindProcess(libQuery.AdvancedOptions, dt, true, true, _DataBaseType, systemOptionsStr);
        }

        /// <summary>
        /// Changes default names of fixed columns and changes '.' to '_' of attribute columns
        /// </summary>
        /// <param name="dt">a datatable </param>
        /// <returns>a datatable with updated column names</returns>
        public virtual DataTable FixColumnNames(DataTable dt)
        {
            if (dt == null) return dt;

            // These positional renames assume the generated SQL returns at least seven columns in
            // a fixed order. Columns 0, 3 and 5 keep their names, and indexes 1, 2, 4 and 6 are
            // the same positions UnionDataWithServices fills for service rows.
            dt.Columns[1].ColumnName = "Part Number";
            dt.Columns[2].ColumnName = "Name";
            dt.Columns[4].ColumnName = "Description";
            dt.Columns[6].ColumnName = "Folder";

            if (dt.Columns["Price"] != null)
            {
                // AddPrices later writes into this renamed column, so the new name must stay in
                // step with it.
                dt.Columns["Price"].ColumnName = "Price(Catalog)";
            }

            // Only the attribute columns from index 7 onward are changed; for example "Max.Speed"
            // becomes "Max_Speed".
            for (int x = 7; x <= dt.Columns.Count - 1; x++)
            {
                DataColumn column = dt.Columns[x];
                if (column != null)
                {
                    column.ColumnName = column.ColumnName.Replace('.', '_');
                }
            }

            dt.AcceptChanges();
            return dt;
        }

        private DataTable GetDataServicesQuery()
        {
            return null;
        }

        /// <summary>
        /// Unions the library and services datatables
        /// </summary>
        /// <param name="tbl">The libray datautable</param>
        /// <param name="tblServices">The services datatable </param>
        /// <param name="tblRet"> the combined data table</param>
        /// <returns>true if the tables can be combined</returns>
        private static bool UnionDataWithServices(DataTable tbl, DataTable tblServices, ref DataTable tblRet)
        {
            // Returns false and leaves tblRet untouched when either input is missing.
            if (tbl == null || tblServices == null)
            {
                return false;
            }

            // Columns are keyed by Caption, so a repeated caption produces a single column of the
            // first column's type.
            tblRet = new DataTable("Union");
            var dtl = new Dictionary<string, Type>();

            //create columns
            for (var i = 0; i < tbl.Columns.Count; i++)
            {
                DataColumn column = tbl.Columns[i];
                if (!dtl.Keys.Contains(column.Caption))
                {
                    dtl.Add(column.Caption, column.DataType);
                }
            }

            //add the catalog number for the services to Part Number column
            for (var i = 0; i < tblServices.Columns.Count; i++)
            {
                DataColumn column = tblServices.Columns[i];
                // The services table's catalognumber column, matched after lowercasing and
                // trimming, adds a "Part Number" column only when the library table has none.
                // After FixColumnNames the library table normally has one already.
                if ((column.Caption.ToLower().Trim().Equals("catalognumber")) && (!dtl.Keys.Contains("Part Number")))
                {
                    dtl.Add("Part Number", column.DataType);
                }

            }
            //add the new columns
            var cols = new DataColumn[dtl.Count];
            var index = 0;
            foreach (var k in dtl.Keys)
            {
                cols[index++] = new DataColumn(k, dtl[k]);
            }
            tblRet.Columns.AddRange(cols);

            // BeginLoadData suspends notifications, index maintenance and constraints until
            // EndLoadData, which speeds up the bulk loading below.
            tblRet.BeginLoadData();

            //add all the product data
            foreach (DataRow dr in tbl.Rows)
            {
                // LoadDataRow fills values by position, and its second argument accepts each row
                // at once. The union columns come from tbl in order, so each ItemArray lines up.
                tblRet.LoadDataRow(dr.ItemArray, true);
            }

            //add services data a dummy ID and -1 category
            var headerIndex = -2;

            foreach (DataRow dr in tblServices.Rows)
            {
                // Requires at least seven union columns and at least three service columns.
                // Service column 0 fills part number and name, service column 2 fills description,
                // and all remaining positions stay null.
                var dataRow = new object[dtl.Count];
                dataRow[0] = headerIndex--;
                dataRow[1] = dr.ItemArray[0];
                dataRow[2] = dr.ItemArray[0];
                dataRow[3] = @"Services1";
                dataRow[4] = dr.ItemArray[2];
                // This fixed vendor string is the value AddPrices later selects on for
                // catalog-number price matching.
                dataRow[5] = @"Cisco";
                dataRow[6] = @"Services";

                tblRet.LoadDataRow(dataRow, true);
            }

            tblRet.EndLoadData();

            return true;
        }

        /// <summary>
        /// Post processing on library search before return the datatable to the caller
        /// </summary>
        /// <param name="AdvancedOptions">the advanced query options</param>
        /// <param name="dt">the datatable of products</param>
        /// <param name="filterProtocols">flag to add protocol filtering</param>
        /// <param name="fixNames">fix the attribute column name</param>
        /// <param name="DBType">a flag representing the database type</param>
        /// <returns>a filtered data table</returns>
        public virtual DataTable PostFindProcess(List<QueryTreeItem> AdvancedOptions, DataTable dt, bool filterProtocols, bool fixNames, DataBaseType DBType, string systemOptionsStr)
        {
            // The database type is stored before the null check, so ProtocolFilter and
            // HasEncryptedPrices see it even when no table is processed.
            _DataBaseType = DBType;
            if (dt == null) return null;
            // With no advanced options there is nothing to convert or filter, so only the wrapper
            // hook runs.
            if (AdvancedOptions == null || AdvancedOptions.Count == 0)
            {
                AddWrapper(systemOptionsStr, ref dt);
                return dt;
            }

            var dtAfterSelect = dt.Clone();

            foreach (var row in (dt.AsEnumerable()))
            {
                dtAfterSelect.ImportRow(row);
            }

            var lq = new LibraryQuery();
            //classify attributes by their types
            var attrStrNames = new Dictionary<string, string>();
            var attrNumNames = new Dictionary<string, string>();
            var attrNumDates = new Dictionary<string, string>();
            var attrNumBooleans = new Dictionary<string, string>();
            // Fills the four dictionaries keyed by column name. The value stored for each numeric
            // attribute is later appended to that column's name.
            lq.CollectAttrNamesByType(attrStrNames, attrNumNames, attrNumDates,
                                   attrNumBooleans, AdvancedOptions);

            ConcurrentDictionary<string, string> concurentAttrStrNames = new ConcurrentDictionary<string, string>(attrStrNames.AsEnumerable());
            ConcurrentDictionary<string, string> concurrAttrNumNames = new ConcurrentDictionary<string, string>(attrNumNames.AsEnumerable());
            ConcurrentDictionary<string, string> concurrAttrNumDates = new ConcurrentDictionary<string, string>(attrNumDates.AsEnumerable());
            ConcurrentDictionary<string, string> concurrentAttrNumBooleans = new ConcurrentDictionary<string, string>(attrNumBooleans.AsEnumerable());

            // Each date and boolean attribute gets a text companion column named attribute +
            // "tmpTag". It is added before dt is cloned, so dtPostFind inherits it. The helpers
            // write readable values into the companion while the original column keeps its raw
            // value.
            foreach (string attrName in attrNumDates.Keys)
            {
                dt.Columns.Add(attrName + "tmpTag", Type.GetType("System.String"));
            }
            foreach (string attrName in attrNumBooleans.Keys)
            {
                dt.Columns.Add(attrName + "tmpTag", Type.GetType("System.String"));

            }
            dt.AcceptChanges();

            var dtPostFind = dt.Clone();

            try
            {
                // Every database type other than Access takes the SQL branch.
                if (_DataBaseType != DataBaseType.Access)
                {
                    PostFindProcessSQL(dt, concurentAttrStrNames, concurrAttrNumNames, concurrAttrNumDates, concurrentAttrNumBooleans, dtPostFind);
                }
                else
                {
                    PostFindProcessAccess(dt, concurentAttrStrNames, concurrAttrNumNames, concurrAttrNumDates, concurrentAttrNumBooleans, dtPostFind);
                }
            }
            catch (AggregateException aggException)
            {
                // ArgumentException failures are logged and recorded, and processing continues.
                // Any other inner exception is rethrown from inside the catch block, so it leaves
                // PostFindProcess entirely.
                foreach (Exception innerException in aggException.InnerExceptions)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning(this, innerException);
                    if (innerException is ArgumentException)
                    {
                        WriteError(innerException);
                        AddErrorToHashSet(innerException);
                    }
                    else
                    {
                        throw innerException;
                    }
                }
            }
            catch (Exception ex)
            {
                // Other failures are only logged. Both helpers copy rows into dtPostFind only
                // after converting every row, so a failure partway through leaves dtPostFind empty
                // and the result has no rows.
                ElterixLogger.Instance.DefaultLogger.WriteWarning(this, ex);
            }

            var dtAfterPostFindSelect = dtPostFind.Clone();

            try
            {
                var selectStr = string.Empty;
                // The false flag builds the general post filter, while ProtocolFilter asks for the
                // protocol variant. An empty expression makes Select return every row.
                lq.CreatePostQuery(AdvancedOptions, false, ref selectStr);
                foreach (var row in dtPostFind.Select(selectStr))
                {
                    dtAfterPostFindSelect.ImportRow(row);
                }

                // Each raw date column is removed, and its text companion is moved to the same
                // ordinal under the original name. For example, a date at ordinal 9 is replaced by
                // its formatted text at ordinal 9. If the named column is missing, Ordinal throws,
                // and the catch below handles it.
                foreach (string attrName in attrNumDates.Keys)
                {
                    var index = dtAfterPostFindSelect.Columns[attrName].Ordinal;
                    dtAfterPostFindSelect.Columns.RemoveAt(index);
                    if (dtAfterPostFindSelect.Columns[attrName + "tmpTag"] != null)
                    {
                        dtAfterPostFindSelect.Columns[attrName + "tmpTag"].SetOrdinal(index);
                        dtAfterPostFindSelect.Columns[attrName + "tmpTag"].ColumnName = attrName;
                    }
                }

                // Booleans get the same swap as dates: the companion column takes the original
                // column's ordinal and name.
                foreach (string attrName in attrNumBooleans.Keys)
                {
                    var index = dtAfterPostFindSelect.Columns[attrName].Ordinal;
                    dtAfterPostFindSelect.Columns.RemoveAt(index);
                    if (dtAfterPostFindSelect.Columns[attrName + "tmpTag"] != null)
                    {
                        dtAfterPostFindSelect.Columns[attrName + "tmpTag"].SetOrdinal(index);
                        dtAfterPostFindSelect.Columns[attrName + "tmpTag"].ColumnName = attrName;
                    }
                }

                if (fixNames)
                {
                    foreach (string attrName in attrNumNames.Keys)
                    {
                        // DataColumn.ToString returns the column name when the column has no
                        // expression. So a numeric column "Length" whose dictionary value is "x"
                        // becomes "Length (x)".
                        dtAfterPostFindSelect.Columns[attrName].ColumnName = dtAfterPostFindSelect.Columns[attrName] +
                            " (" + attrNumNames[attrName] + ")";
                    }
                }

                dtAfterPostFindSelect.AcceptChanges();

                if (filterProtocols)
                {
                    // ProtocolFilter may replace the table reference with a newly built table.
                    ProtocolFilter(ref dtAfterPostFindSelect, AdvancedOptions);
                }

                AddWrapper(systemOptionsStr, ref dtAfterPostFindSelect);
                return dtAfterPostFindSelect;
            }
            catch (Exception ex)
            {
                // On any failure the partly built table is still wrapped and returned. It may hold
                // only some rows, or columns that were not yet renamed.
                ElterixLogger.Instance.DefaultLogger.WriteWarning(this, ex);
                WriteError(ex);
                AddErrorToHashSet(ex);
                AddWrapper(systemOptionsStr, ref dtAfterPostFindSelect);
                dtAfterPostFindSelect.AcceptChanges();
                return dtAfterPostFindSelect;
            }
        }

        public void AddPrices(string systemOptionsStr, bool bAddNonCisco, ref DataTable dtRs)
        {
            try
            {
                var sw = new Stopwatch();
                sw.Start();

                XElement systemOptions = null;
                if (!string.IsNullOrEmpty(systemOptionsStr))
                {
                    // Without an options string, prices are left unchanged.
                    systemOptions = XElement.Parse(systemOptionsStr);
                }
                else
                {
                    return;
                }

                // The price list defaults to 19 when the attribute is absent. An attribute that is
                // present but not an integer yields 0, because TryParse writes 0 on failure.
                int ciscoPl = 19;

                // Parsing for pricelist
                var ciscoPlAttr = systemOptions.Attribute("ciscoPl")?.Value;
                if (!string.IsNullOrEmpty(ciscoPlAttr))
                {
                    int.TryParse(systemOptions.Attribute("ciscoPl").Value, out ciscoPl);
                }

                //Extract IDs
                var cscRow = dtRs.Select("[Vendor] = 'Cisco'").ToList();
                var prodIds = cscRow.Select(dt => new Tuple<int, string>(dt.Field<int>("PRODUCT_ID"), dt.Field<string>("Part Number"))).ToList();

                var clearAll = sw.ElapsedMilliseconds;

                //Will be two different DataTables for Cisco, Products & Services
                int dataLength = 0;
                DataTable ciscoPrd = null;
                DataTable ciscoSrv = null;

                // The lookup fills separate product and service price tables by ref, and prices
                // are applied only when it returns true.
                if (GetCiscoPricesDt(prodIds, ciscoPl, ref ciscoPrd, ref ciscoSrv))
                {
                    if (ciscoPrd != null)
                    {
                        var ciscoPrdStart = sw.ElapsedMilliseconds;
                        if (ciscoPrd != null)
                        {
                            dataLength = ciscoPrd.Rows.Count;
                            // Each product price row updates every result row with the same
                            // PRODUCT_ID. The id is read as decimal here, and its text form goes
                            // into the filter expression.
                            foreach (DataRow row in ciscoPrd.Rows)
                            {
                                var prodId = row.Field<decimal>("PRODUCT_ID");
                                dtRs.Select($"[PRODUCT_ID] = {prodId}").ToList().ForEach(r => { r["Price(Catalog)"] = row.Field<decimal>("Price"); });
                            }
                        }
                        sw.Stop();
                        ElterixLogger.Instance.DefaultLogger.WriteDebug($"AddPrices add ciscoprice product for {dataLength} rows took {clearAll} {ciscoPrdStart} total: {sw.ElapsedMilliseconds}");
                    }

                    if (ciscoSrv != null)
                    {
                        var ciscoSrvStart = sw.ElapsedMilliseconds; 
                        if (ciscoSrv != null)
                        {
                            dataLength = ciscoSrv.Rows.Count;
                            foreach (DataRow row in ciscoSrv.Rows)
                            {
                                // Service prices are matched on Part Number. Single quotes are
                                // doubled for the filter syntax, so A'B is searched as 'A''B'. A
                                // null catalog number searches for an empty string.
                                string catalogNum = row.Field<string>("CATALOG_NUM");
                                dtRs.Select("[Part Number] = '" + catalogNum?.Replace("'", "''") + "'").ToList().ForEach(r => { r["Price(Catalog)"] = row.Field<decimal>("Price"); });
                            }
                        }
                        sw.Stop();
                        ElterixLogger.Instance.DefaultLogger.WriteDebug($"AddPrices add ciscoprice SERVICE for {dataLength} rows took {clearAll} {ciscoSrvStart} total: {sw.ElapsedMilliseconds}");
                    }
                }

                // The other-vendor handling runs only when the caller sets the flag.
                if (!bAddNonCisco) return;

                // Pole for encrypted non-cisco prices      

                var bHeaderEncrypted = false;

                // A missing or unparsable flag leaves bHeaderEncrypted false, and the method
                // returns without decrypting.
                if (systemOptions.Attribute("encryptedPrices") != null)
                {
                    bool.TryParse(
                        systemOptions.Attribute("encryptedPrices").Value,
                        out bHeaderEncrypted);
                }

                if (!bHeaderEncrypted) return;

                string priceLists;
                // Decryption also requires a priceLists attribute to be present.
                if (systemOptions.Attribute("priceLists") != null)
                {
                    priceLists = systemOptions.Attribute("priceLists").Value;
                }
                else
                {
                    return;
                }

                // If we're here pricing is encrypted and we need to decrypt it
                foreach (DataRow r in dtRs.Select("[Vendor] <> 'Cisco'").ToList())
                {
                    // Every row of any other vendor has its price replaced by DecryptPrice's
                    // result, which is an empty string in this class. Field<string> throws if the
                    // column is not a string.
                    r["Price(Catalog)"] = DecryptPrice(r.Field<string>("Price(Catalog)"));
                }

            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown, so rows updated before the failure keep their
                // new prices.
                ElterixLogger.Instance.DefaultLogger.WriteError(this, ex);
            }
        }

        public static string GetBytesToString(byte[] value)
        {
            // SoapHexBinary renders each byte as two hex digits; for example, bytes 0x0A and 0xFF
            // give "0AFF".
            return new SoapHexBinary(value).ToString();
        }

        public virtual string DecryptPrice(string encrypted)
        {
            // Returns an empty string in this class.
            return string.Empty;
        }


        /// <summary>
        /// Converts each row in place, then copies all rows to dtAfterSelect. Because the copy
        /// happens after the loop, an exception partway leaves dtAfterSelect empty.
        /// </summary>
        private void PostFindProcessSQL(DataTable dt, ConcurrentDictionary<string, string> attrStrNames,
            ConcurrentDictionary<string, string> attrNumNames, ConcurrentDictionary<string, string> attrNumDates,
            ConcurrentDictionary<string, string> attrNumBooleans, DataTable dtAfterSelect)
        {
            foreach (var row in (dt.AsEnumerable()))
            {
                foreach (var attrStrName in attrStrNames.Keys)
                {
                    var tmp = row[attrStrName].ToString();
                    CheckString(tmp);
                    // Only a value starting with a space is changed: " abc " becomes "abc", while
                    // "abc " stays as it is.
                    if (tmp.IndexOf(" ") == 0)
                    {
                        row[attrStrName] = tmp.Substring(1).Trim();
                    }
                }

                foreach (var attrNumDate in attrNumDates.Keys)
                {
                    var tmp = row[attrNumDate].ToString();
                    CheckString(tmp);
                    var dig = 0;
                    // Only a nonzero integer is converted: the day number becomes a short date
                    // string (culture-dependent) in the companion column. Zero or non-numeric text
                    // leaves the companion empty.
                    if ((int.TryParse(tmp, out dig)) && (dig != 0))
                    {
                        row[attrNumDate + "tmpTag"] = LibraryQuery.ConvertFromJulian(dig).ToShortDateString();
                    }
                }

                foreach (var attrNumBoolean in attrNumBooleans.Keys)
                {
                    var tmp = row[attrNumBoolean].ToString();
                    CheckString(tmp);
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        // "1" maps to true, and any other non-empty text maps to false. Empty
                        // values leave the companion column unset.
                        if (tmp == "1")
                        {
                            row[attrNumBoolean + "tmpTag"] = true;
                        }
                        else
                        {
                            row[attrNumBoolean + "tmpTag"] = false;
                        }
                    }
                }

                foreach (var attrNumName in attrNumNames.Keys)
                {
                    // Columns already typed Double or Object are skipped.
                    if ((dt.Columns[attrNumName].DataType != Type.GetType("System.Double"))
                        && (dt.Columns[attrNumName].DataType != Type.GetType("System.Object")))
                    {
                        //we want to sort as numbers, remove the text units
                        var numKey = attrNumName;
                        var tmp = row[numKey].ToString();
                        CheckString(tmp);
                        var spaceInd = tmp.IndexOf(" ");
                        if (spaceInd > 0)
                        {
                            // "12 mm" becomes 12.0. Text with no space, or a leading space, goes
                            // through TryParse instead, and a failure there stores 0. Non-numeric
                            // text before a space, such as "abc def", makes double.Parse throw.
                            row[numKey] = double.Parse(tmp.Substring(0, spaceInd));
                        }
                        else
                        {
                            var dig = 0.0d;
                            double.TryParse(tmp, out dig);
                            row[numKey] = dig;
                        }
                    }
                }

            }

            dt.AcceptChanges();

            foreach (var row in (dt.AsEnumerable()))
            {
                dtAfterSelect.ImportRow(row);
            }

            dtAfterSelect.AcceptChanges();
        }

        /// <summary>
        /// Unlike the SQL branch, every numeric, date and boolean value is expected as a number
        /// followed by a space and text.
        /// </summary>
        private void PostFindProcessAccess(DataTable dt, ConcurrentDictionary<string, string> attrStrNames,
            ConcurrentDictionary<string, string> attrNumNames, ConcurrentDictionary<string, string> attrNumDates,
            ConcurrentDictionary<string, string> attrNumBooleans, DataTable dtAfterSelect)
        {
            foreach (var row in (dt.AsEnumerable()))
            {
                foreach (var attrStrName in attrStrNames.Keys)
                {
                    var tmp = row[attrStrName].ToString();
                    CheckString(tmp);
                    if (tmp.IndexOf(" ") == 0)
                    {
                        row[attrStrName] = tmp.Substring(1).Trim();
                    }
                }

                foreach (var attrNumName in attrNumNames.Keys)
                {
                    var tmp = row[attrNumName].ToString();
                    CheckString(tmp);
                    var spaceInd = tmp.IndexOf(" ");
                    if (spaceInd > 0)
                    {
                        // "12 mm" becomes 12.0, but plain "12" with no space becomes 0.0.
                        row[attrNumName] = double.Parse(tmp.Substring(0, spaceInd));
                    }
                    else
                    {
                        row[attrNumName] = 0.0;
                    }
                }

                foreach (var attrNumDate in attrNumDates.Keys)
                {
                    var tmp = row[attrNumDate].ToString();
                    CheckString(tmp);
                    var spaceInd = tmp.IndexOf(" ");
                    if (spaceInd > 0)
                    {
                        // The leading number is stored back, then read again as an int for the
                        // date conversion, so a fractional value such as "3.5 x" makes int.Parse
                        // throw.
                        row[attrNumDate] = double.Parse(tmp.Substring(0, spaceInd));
                        row[attrNumDate + "tmpTag"] = LibraryQuery.
                            ConvertFromJulian(int.Parse(row[attrNumDate].ToString())).ToShortDateString();
                    }
                    else
                    {
                        row[attrNumDate] = 0.0;
                    }
                }

                foreach (var attrNumBoolean in attrNumBooleans.Keys)
                {
                    var tmp = row[attrNumBoolean].ToString();
                    CheckString(tmp);
                    var spaceInd = tmp.IndexOf(" ");
                    if (spaceInd > 0)
                    {
                        // "1 Yes" stores 1 in the original column and "Yes" in the companion
                        // column.
                        row[attrNumBoolean] = double.Parse(tmp.Substring(0, spaceInd));
                        row[attrNumBoolean + "tmpTag"] = tmp.
                            Substring(spaceInd + 1, tmp.Length - spaceInd - 1);
                    }
                    else
                    {
                        row[attrNumBoolean] = null;
                    }
                }
            } // end of data loop

            dt.AcceptChanges();


            foreach (var attrNumName in attrNumNames.Keys)
            {
                // A column's DataType can change only while its table holds no rows. The target is
                // an empty clone here, so the numeric columns are made Double before rows are
                // imported.
                dtAfterSelect.Columns[attrNumName].DataType = Type.GetType("System.Double");
            }

            foreach (var row in (dt.AsEnumerable()))
            {
                dtAfterSelect.ImportRow(row);
            }

            dtAfterSelect.AcceptChanges();
        }

        private void ProtocolFilter(ref DataTable dtRs, List<QueryTreeItem> AdvancedOptions)
        {
            // create the protocol query and invoke
            var selectStr = LibraryQuery.CreateProtocolsQuery(AdvancedOptions, dtRs, _DataBaseType);
            // No protocol criteria means no query, and dtRs is left unchanged.
            if (string.IsNullOrEmpty(selectStr)) return;
            var protocolDt = InvokeSQL(selectStr);
            if (protocolDt == null) return;

            try
            {
                foreach (DataRow row in protocolDt.AsEnumerable())
                {
                    for (int i = 1; i < protocolDt.Columns.Count; i++)
                    {
                        // Empty cells from column 1 onward are set to 0, so the filter expression
                        // compares them as zero rather than as empty values.
                        if (row[i].ToString() == string.Empty)
                        {
                            row[i] = 0;
                        }
                    }
                }
            }
            catch (AggregateException aggException)
            {
                foreach (Exception innerException in aggException.InnerExceptions)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning(this, innerException);

                    if (innerException is ArgumentException)
                    {
                        WriteError(innerException);
                        AddErrorToHashSet(innerException);
                    }
                    else
                    {
                        throw innerException;
                    }
                }
            }

            protocolDt.AcceptChanges();

            var lq = new LibraryQuery();
            var sortStr = string.Empty;
            // The true flag builds the protocol variant of the post filter, which is applied to
            // the protocol rows.
            lq.CreatePostQuery(AdvancedOptions, true, ref sortStr);
            var selectRows = protocolDt.Select(sortStr);

            // This is an inner join on PRODUCT_ID, so products with no matching protocol row are
            // dropped. A product matched by several protocol rows appears once per match.
            var join = from product in dtRs.AsEnumerable()
                       join protocol in selectRows.AsEnumerable()
                       on product.Field<int>("PRODUCT_ID") equals protocol.Field<int>("PRODUCT_ID")
                       select product;

            if (join != null && join.Any())
            {
                // CopyToDataTable builds a new table. When nothing matches, Clear empties the
                // existing table but keeps its columns.
                dtRs = join.CopyToDataTable();
            }
            else
            {
                dtRs.Clear();
            }

            dtRs.AcceptChanges();
        }
        /// <summary>
        /// AddWrapper, CheckString and UpdatePricelists are extension hooks that do nothing in this
        /// class.
        /// </summary>
        public virtual void AddWrapper(string systemOptions, ref DataTable dt) { }
        public virtual void CheckString(string str) { }
        public virtual void UpdatePricelists(LibQueryObject libQuery, ref string systemOptionsStr) { }

        public bool HasEncryptedPrices()
        {
            // Only a SQLite database can report encrypted prices. The answer is true when at least
            // one matching property row exists.
            if (_DataBaseType != DataBaseType.SQLite) return false;

            DataTable dt = InvokeSQL("SELECT * FROM tbl_db_prop where property = 'PRICES' AND PROPERTY_VALUE = 'ENCRYPTED'");

            if (dt == null) return false;
            if (dt.Rows.Count == 0) return false;

            return true;
        }

        protected void AddErrorToHashSet(Exception errorMsg)
        {
            if (m_Errors == null) return;
            if (errorMsg == null) return;
            try
            {
                // The full exception text, including type and stack, is the key, so the same
                // failure text is stored only once.
                var hashEntry = errorMsg.ToString();
                if (string.IsNullOrEmpty(hashEntry))
                {
                    return;
                }
                if (!m_Errors.Contains(hashEntry))
                {
                    m_Errors.Add(hashEntry);
                }
            }
            catch (Exception ex)
            {
                // A failure while recording is only logged, so error collection never throws to
                // its caller.
                ElterixLogger.Instance.DefaultLogger.WriteWarning(this, ex);
            }
        }
    }
}
