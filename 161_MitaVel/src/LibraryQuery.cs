/*
 * Builds SQL text for a product library search from a LibQueryObject, system options held as XML
 * attributes and a database type. GenerateSQL parses the options, and GenerateQuery sends Access
 * and Oracle to GenerateQueryAccess and SQL Server and SQLite to GenerateQuerySql; a Services
 * search always takes the SQLite path. Both builders run the same sequence. They read the options,
 * derive a product-type filter from the Devices, Components, Spares and Services flags, and turn
 * the search text into a match clause. They then add vendor, folder and status fragments, and
 * finally pivot the attributes that CollectAttrNames collects from the AdvancedOptions tree.
 * CreatePostQuery turns the same tree into a condition string over those pivoted columns, and the
 * protocol helpers build per-product port totals. ConvertToJulian and ConvertFromJulian map dates
 * to integer day numbers and back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace MitaVel
{
    /// <summary>
    /// Overrides the ExpressionManager query members and declares no instance fields of its own, so
    /// the private builders depend only on their arguments.
    /// </summary>
    public class LibraryQuery : ExpressionManager
    {
        /// <summary>
        /// Select-list item used once per protocol in the SQL Server/SQLite port queries. {0} is
        /// both the value compared with PROTOCOL_NAME and the column alias, so the protocol P gives
        /// SUM(CASE WHEN X.PROTOCOL_NAME='P' THEN Max_Ports END) AS 'P'. The SUM totals Max_Ports
        /// over all rows of a product with that protocol.
        /// </summary>
        private const string protQuery = "SUM(CASE WHEN X.PROTOCOL_NAME='{0}' THEN Max_Ports END) AS '{0}'";

        /// <summary>
        /// Returns stored SQL text from Resource unchanged; nothing is built here.
        /// </summary>
        public override string GetLibraryAttributeSQL()
        {
            return Resource.IDS_LIBRARY_ATTRIBUTES_SQL;
        }

        /// <summary>
        /// Returns stored SQL text from Resource unchanged, in the same way as
        /// GetLibraryAttributeSQL.
        /// </summary>
        public override string GetProtocolsSQL()
        {
            return Resource.IDS_SELECT_PROTOCOLS_SQL;
        }

        /// <summary>
        /// Returns null for a null query object. Otherwise it parses the options, when given, into
        /// an element whose attributes the builders read. A non-empty string that is not
        /// well-formed XML makes XElement.Parse throw here, outside the try block in GenerateQuery,
        /// so the exception reaches the caller.
        /// </summary>
        public override string GenerateSQL(LibQueryObject libQuery, string systemOptions, DataBaseType DBType)
        {
            if (libQuery == null)
            {
                return null;
            }
            XElement systemOpt = null;
            if (!string.IsNullOrEmpty(systemOptions))
            {
                systemOpt = XElement.Parse(systemOptions);
            }
           
            return this.GenerateQuery(libQuery, systemOpt, DBType);
        }

        /// <summary>
        /// Builds a query that lists the given products with one column per attribute named in the
        /// tree. Null or empty inputs give an empty string, and so does any database type other
        /// than the four handled. The IDs are deduplicated before joining, so [5,3,5] becomes
        /// "5,3".
        /// </summary>
        public static string CreateAttributesQuerybyProduct(List<long> products, List<QueryTreeItem> attributesQuery, DataBaseType DBType = DataBaseType.Access)
        {
            if (attributesQuery == null || attributesQuery.Count == 0 || products == null || products.Count == 0)
            {
                return string.Empty;
            }

            var productsSQL = string.Join(",", products.Distinct());

            string myCase = string.Empty;
            string attrCase = string.Empty;

            // Access/Oracle: the quoted name list from the one-argument CreateAttributesQuery
            // becomes the PIVOT ATTRIBUTE_NAME IN(...) clause after the resource SQL. With no
            // qualifying attributes, a query without a pivot is used instead.
            if (DBType == DataBaseType.Access || DBType == DataBaseType.Oracle)
            {
                attrCase = CreateAttributesQuery(attributesQuery);
                if (!string.IsNullOrEmpty(attrCase))
                {
                    return string.Format(Resource.IDS_SEARCH_ATTRIBUES_BY_PRODUCTS_SQL, productsSQL) + string.Format("GROUP BY R.PRODUCT_ID PIVOT ATTRIBUTE_NAME IN({0})", attrCase);
                }
                else
                {
                    return string.Format(Resource.IDS_SELECT_PRODUCT_NO_PIVOT, productsSQL);
                }
            }
            else if (DBType == DataBaseType.SQLServer || DBType == DataBaseType.SQLite)
            {
                // SQL Server/SQLite: the return value is the bracketed column list and myCase
                // receives the MAX(CASE ...) select list. Swapping brackets for quotes turns
                // [A],[B] into 'A','B' for use as a value list.
                attrCase = CreateAttributesQuery(attributesQuery, ref myCase);
                var stringAttrs = attrCase.Replace("[", "'").Replace("]", "'");

                // With no attributes, the column list is replaced by resource text while myCase
                // and stringAttrs stay empty. The four values fill format slots 0 to 3 in the
                // order columns, case list, name list, product IDs.
                if (string.IsNullOrEmpty(attrCase))
                {
                    attrCase = Resource.IDS_SEARCH_SELECT_PRODUCTS_TSQL;
                }
                return string.Format(Resource.IDS_SEARCH_ATTRIBUES_BY_PRODUCTS_TSQL, attrCase, myCase, stringAttrs, productsSQL);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Walks the criteria tree depth first and stores each qualifying AttrName as a dictionary
        /// key, so a name that appears twice is kept once. With protocol false, it keeps non-custom
        /// items whose Unit is not "Ports"; with protocol true, it keeps non-custom items whose
        /// Unit is "Ports".
        /// </summary>
        public static void CollectAttrNames(Dictionary<string, string> attributes, List<QueryTreeItem> attributesQuery, bool protocol)
        {
            foreach (var attr in attributesQuery)
            {

                // When AttrGroup is set, Product-group items and those named Category,
                // Description, Part Number or Vendor are skipped. Because continue also bypasses
                // the recursion below, their whole subtree is skipped too.
                if (attr.AttrGroup != null && (attr.AttrGroup.Equals("Product") || attr.AttrName == "Category"
                    || attr.AttrName == "Description" || attr.AttrName == "Part Number" || attr.AttrName == "Vendor"))
                {
                    continue;
                }
                // Example: a non-custom item with a null Unit passes only when protocol is false,
                // and one with Unit "Ports" passes only when protocol is true. A custom item never
                // passes, but its children are still visited below.
                if (attr.CustomAttr == false && ((protocol == false && (attr.Unit == null || !attr.Unit.Equals("Ports")))
                    || (attr.Unit != null && (attr.Unit.Equals("Ports") && protocol))))
                {
                    attributes[attr.AttrName] = attr.AttrName;
                }
                // Children are visited whether or not the parent itself was recorded.
                if (attr.Items != null && attr.Items.Count > 0)
                {
                    CollectAttrNames(attributes, attr.Items, protocol);
                }
            }
        }

        /// <summary>
        /// Appends every non-custom item with Unit "Ports" at any depth, parents before their
        /// children. Unlike CollectAttrNames, it neither skips Product-group items nor removes
        /// duplicates. A null or empty tree adds nothing; otherwise protocols must be non-null when
        /// an item matches.
        /// </summary>
        public static void CollectProtocols(List<QueryTreeItem> attributesQuery, ref List<QueryTreeItem> protocols)
        {
            if (attributesQuery != null && attributesQuery.Count > 0)
            {
                foreach (var attr in attributesQuery)
                {
                    if (attr.CustomAttr == false && (attr.Unit != null && (attr.Unit.Equals("Ports") == true)))
                    {
                        protocols.Add(attr);
                    }
                    if (attr.Items != null && attr.Items.Count > 0)
                    {
                        LibraryQuery.CollectProtocols(attr.Items, ref protocols);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the port-count query for the protocol attributes in the tree. Returns empty when
        /// there is no tree, no protocol attribute, or no row in dt.
        /// </summary>
        public static string CreateProtocolsQuery(List<QueryTreeItem> attributesQuery, DataTable dt, DataBaseType DBType)
        {
            if (attributesQuery == null || attributesQuery.Count == 0)
            {
                return string.Empty;
            }
            var list = new Dictionary<string, string>();
            CollectAttrNames(list, attributesQuery, true);
            if (list.Count == 0 || dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;

            }
            var prtNames = string.Empty;
            var myCase = string.Empty;
            // Names are quoted for Access/Oracle and bracketed for SQL Server/SQLite, each
            // followed by a comma that is trimmed after the loop; keys A and B give 'A','B' or
            // [A],[B].
            foreach (var attr in list)
            {

                if (DBType == DataBaseType.Access || DBType == DataBaseType.Oracle)
                {
                    prtNames = prtNames + "'" + attr.Key + "',";
                }
                else if (DBType == DataBaseType.SQLServer || DBType == DataBaseType.SQLite)
                {
                    prtNames = prtNames + "[" + attr.Key + "],";
                }
            }
            prtNames = prtNames.Substring(0, prtNames.Length - 1);
            // Below 500 rows, the product IDs from the rows are written into the query. At 500 or
            // more, the query adds no product filter.
            if (dt.Rows.Count < 500)
            {
                // Joins the first column of every row, each followed by a comma, and the next line
                // drops the last comma, so rows 7 and 9 give "7,9".
                var prodIds = dt.AsEnumerable().Aggregate(string.Empty, (current, row) => current + (row[0].ToString() + ","));
                prodIds = prodIds.Substring(0, prodIds.Length - 1);
                if (DBType == DataBaseType.Access || DBType == DataBaseType.Oracle)
                {
                    myCase = string.Format(Resource.IDS_SELECT_PORTS_BY_PRODUCTS, prodIds, prtNames);
                }
                else
                {
                    // SQL Server and SQLite use generated SUM(CASE ...) columns rather than
                    // resource text.
                    myCase = CreateFullPtorocolsQueryforSql(prodIds, list.Keys.ToList());
                }
            }
            else
            {
                if (DBType == DataBaseType.Access || DBType == DataBaseType.Oracle)
                {
                    myCase = string.Format(Resource.IDS_SELECT_MAXPORTS_SQL, prtNames);
                }
                else
                {
                    myCase = CreateProtocolsSqLforSql(list.Keys.ToList());
                }
            }

            return myCase;
        }

        /// <summary>
        /// The inner select joins function instances through functions, function protocols and
        /// sub-protocols to protocol names and keeps rows with MAX_PORTS above zero. One protQuery
        /// column per protocol is then grouped by PRODUCT_ID, and the outer WHERE keeps only the
        /// listed products.
        /// </summary>
        private static string CreateFullPtorocolsQueryforSql(string prodIds, List<string> protocols)
        {
            string protSql = string.Empty;
            // Appends each formatted column with a comma, and the Substring in the Format call
            // drops the last one. CreateProtocolsQuery only calls this with at least one key, so
            // the length is never negative there.
            protocols.ForEach(prot => protSql = protSql + string.Format(protQuery, prot) + ",");
            return string.Format(@"SELECT * FROM (SELECT PRODUCT_ID  , {0} FROM (SELECT FI.PRODUCT_ID, FI.MAX_PORTS, PT.PROTOCOL_NAME FROM TBL_FUNCTION_INSTANCE FI INNER JOIN TBL_FUNCTIONS F ON FI.FUNCTION_ID = F.FUNCTION_ID INNER JOIN TBL_FUNCTION_PROTOCOLS FP ON F.FUNCTION_ID = FP.FUNCTION_ID INNER JOIN TBL_SUB_PROTOCOLS SP ON FP.SUB_PROTOCOL_ID = SP.SUB_PROT_ID INNER JOIN TBL_PROTOCOLS PT ON SP.PROTOCOL_ID = PT.PROTOCOL_ID WHERE FI.MAX_PORTS > 0) AS X GROUP BY PRODUCT_ID) XX       WHERE XX.PRODUCT_ID IN ({1})", protSql.Substring(0, protSql.Length - 1), prodIds);
        }

        /// <summary>
        /// Same grouped port totals as CreateFullPtorocolsQueryforSql, but with no outer product
        /// filter; CreateProtocolsQuery uses it when dt has 500 or more rows.
        /// </summary>
        private static string CreateProtocolsSqLforSql(List<string> protocols)
        {
            string protSql = string.Empty;
            protocols.ForEach(prot => protSql = protSql + string.Format(protQuery, prot) + ",");
            return string.Format("SELECT * FROM (SELECT PRODUCT_ID, {0}FROM (SELECT FI.PRODUCT_ID, FI.MAX_PORTS, PT.PROTOCOL_NAME FROM TBL_FUNCTION_INSTANCE FI INNER JOIN TBL_FUNCTIONS F ON FI.FUNCTION_ID = F.FUNCTION_ID INNER JOIN TBL_FUNCTION_PROTOCOLS FP ON F.FUNCTION_ID = FP.FUNCTION_ID INNER JOIN TBL_SUB_PROTOCOLS SP ON FP.SUB_PROTOCOL_ID = SP.SUB_PROT_ID INNER JOIN TBL_PROTOCOLS PT ON SP.PROTOCOL_ID = PT.PROTOCOL_ID WHERE FI.MAX_PORTS > 0) AS X GROUP BY PRODUCT_ID ) XX", protSql.Substring(0, protSql.Length - 1));
        }

        /// <summary>
        /// Forces SQLite for a Services search whatever type was passed in, then dispatches. If a
        /// builder throws, the exception is caught and myQuery keeps string.Empty, because the
        /// assignment never completed. An unknown type logs an error and also returns empty.
        /// </summary>
        private string GenerateQuery(LibQueryObject libQuery, XElement systemOpt, DataBaseType DBType)
        {

            if (libQuery.Services)
            {
                DBType = DataBaseType.SQLite;
            }
            string myQuery = string.Empty;
            try
            {
                switch (DBType)
                {
                    case DataBaseType.Access:
                    case DataBaseType.Oracle:
                        myQuery = this.GenerateQueryAccess(libQuery, systemOpt);
                        break;
                    case DataBaseType.SQLServer:
                    case DataBaseType.SQLite:
                        myQuery = this.GenerateQuerySql(libQuery, systemOpt, DBType);
                        break;
                    default:
                        myQuery = string.Empty;
                        JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("LibraryQuery.GenerateQuery() - Query is empty");
                        break;
                }
            }
            catch (Exception)
            {

            }
            return myQuery;
        }

        /// <summary>
        /// Builds the SQL Server/SQLite search. The type filter uses NOT ... IS NOT NULL where the
        /// Access builder uses IS NULL. Attributes are pivoted with MAX(CASE ...) columns over a
        /// sub-select instead of TRANSFORM.
        /// </summary>
        private string GenerateQuerySql(LibQueryObject libQuery, XElement systemOpt, DataBaseType dbType)
        {
            if (libQuery == null)
            {
                return null;
            }

            string singleVendor = string.Empty;
            string filteredFolders = null;
            string priceLists = string.Empty;
            bool eol = false;
            bool includeFolderIds = false;
            var folderQuery = string.Empty;
            var statusQuery = string.Empty;
            var query = " ";
            bool encprice = false;

            if (systemOpt != null)
            {
                XElement options = systemOpt;

                if (options.Attribute("singleVendor") != null)
                {
                    singleVendor = options.Attribute("singleVendor").Value;
                }

                if (options.Attribute("filteredFolders") != null)
                {
                    filteredFolders = options.Attribute("filteredFolders").Value;
                }

                // eol is read from libQuery.EOL only inside this block. Without options it stays
                // false, so the status filter is always STATUS_ID=1 and outOfDate is never true.
                eol = libQuery.EOL;

                includeFolderIds = options.Attribute("includeFolderIds") != null &&
                                   options.Attribute("includeFolderIds").Value == "true";

                if (options.Attribute("priceLists") != null)
                {
                    priceLists = options.Attribute("priceLists").Value;
                }

                // A value that fails to parse leaves encprice false. When it is true, the price
                // column reads ENCRYPTED_PRICE instead of MIN(PRICE).
                if (options.Attribute("encryptedPrices") != null)
                    Boolean.TryParse(options.Attribute("encryptedPrices").Value, out encprice);
                
            }

            // Both flags are true only when no type flag is set and EOL or Refurbished is. Either
            // one turns Devices on so the search still has a type to filter by. outOfDate later
            // selects STATUS_ID=2.
            var outOfDate = !libQuery.Devices && !libQuery.Components && !libQuery.Spares && !libQuery.Services && eol;
            var legacyDevice = !libQuery.Devices && !libQuery.Components && !libQuery.Spares && !libQuery.Services && libQuery.Refurbished;

            if (outOfDate | legacyDevice)
            {
                libQuery.Devices = true;
            }

            var prodType = " ";
            // With all four type flags on, prodType stays a single space and no type restriction
            // is added.
            if (!libQuery.Devices || !libQuery.Components || !libQuery.Spares || !libQuery.Services)
            {
                if (libQuery.Devices && libQuery.Components && libQuery.Spares)
                {
                    // Devices, Components and Spares on with Services off: only the Services
                    // category is excluded. Rows without a category are kept, since NOT X IS NOT
                    // NULL equals X IS NULL.
                    prodType = " ((NOT C.CATEGORY_ID IS NOT NULL) OR CATEGORY_VALUE<>'Services')";
                }
                else if (!libQuery.Devices && !libQuery.Components && !libQuery.Spares)
                {
                    // Devices, Components and Spares all off: only the Services category is kept,
                    // whether or not Services is set.
                    prodType = " CATEGORY_VALUE='Services'";
                }
                else
                {
                    // Mixed case, built left to right with wrapping between steps. Example with
                    // Devices and Components on and the others off: IS_DEVICE = 1 OR not an ATO
                    // MODEL item type, wrapped in parentheses, then AND NOT IS_SPARE = 1, then AND
                    // not the Services category.
                    if (libQuery.Devices == false)
                    {
                        prodType += " IS_DEVICE = 0 ";
                    }
                    else
                    {
                        prodType += " IS_DEVICE = 1";
                    }

                    // The item-type test is added only when exactly one of Components and Spares
                    // is set. Spares picks ATO MODEL items; otherwise it picks items that are not
                    // ATO MODEL or have no item type. The test joins with OR when Devices is on
                    // and AND when it is off.
                    if (libQuery.Components != libQuery.Spares)
                    {
                        prodType += " ";
                        if (libQuery.Devices)
                        {
                            prodType += " OR";

                        }
                        else
                        {
                            prodType += " AND";
                        }
                        if (libQuery.Spares)
                        {
                            prodType += " ITEM_TYPE_VALUE='ATO MODEL'";
                        }
                        else
                        {
                            prodType += " ((NOT R.ITEM_TYPE_ID IS NOT NULL) OR ITEM_TYPE_VALUE<>'ATO MODEL')";
                        }
                    }
                    if (libQuery.Spares == false && libQuery.Services == false)
                    {
                        prodType = "(" + prodType + ")";
                    }
                    else
                    {
                        prodType += " ";
                    }
                    // Spares widens the result with OR IS_SPARE = 1; otherwise spares are removed
                    // with AND. The wrapping below makes Services, when on, an OR over the whole
                    // expression built so far. When Services is off, the non-Services category
                    // test is ANDed.
                    if (libQuery.Spares)
                    {
                        prodType += " OR IS_SPARE = 1";
                    }
                    else
                    {
                        prodType += " AND NOT IS_SPARE = 1";
                    }
                    if (libQuery.Spares && !libQuery.Services)
                    {
                        prodType = "(" + prodType + ")";
                    }
                    else
                    {
                        prodType += " ";
                    }
                    if (libQuery.Services)
                    {
                        prodType = "(" + prodType + " OR CATEGORY_VALUE='Services')";
                    }
                    else
                    {
                        prodType += " AND ((NOT C.CATEGORY_ID IS NOT NULL) OR CATEGORY_VALUE<>'Services')";
                    }
                }
                // The leading AND lets the type filter follow the search clause directly in the
                // WHERE clause.
                prodType = " AND " + prodType;
            }
            // Added even when no type filter was built. Under SQL rules, a NULL category makes <>
            // unknown, so rows without a category fail this test.
            if (!libQuery.Refurbished)
            {
                prodType += " AND CATEGORY_VALUE <> 'Refurbished' ";
            }
            // Asterisks typed by the user become SQL % wildcards. bWildCardsFound is -1 when the
            // text has none, and any wildcard turns an exact-match request into LIKE below.
            var searchItem = libQuery.FindWhat ?? string.Empty;
            if (!string.IsNullOrEmpty(searchItem))
            {
                searchItem = searchItem.Replace('*', '%');
            }

            var bWildCardsFound = searchItem.IndexOf('%');

            // Text containing a single quote or an opening bracket is replaced by the word Error,
            // and the clause below then searches for that word.
            if (searchItem.IndexOf("'") != -1 || searchItem.IndexOf("[") != -1)
            {
                searchItem = "Error";
            }

            // generate where conditions using:
            // Product Name, CAT Number, Description
            var itemNo = (libQuery.Name ? 1 : 0) + (libQuery.PartNumber ? 2 : 0) + (libQuery.Description ? 4 : 0);

            // itemNo is a bit mask: Name is 1, PartNumber 2 and Description 4, so Name plus
            // Description gives 5 and searches PRODUCT_NAME and DESCRIPTION. Exact matching
            // without a wildcard uses = or IN; otherwise each column gets LIKE with doubled % on
            // both sides, which matches like a single %. A mask of 0 keeps every non-null product
            // name.
            var clausesFound = string.Empty;
            switch (itemNo)
            {
                case 1:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "'{0}' = PRODUCT_NAME " : "(PRODUCT_NAME LIKE '%%{0}%%')", searchItem);
                    break;
                case 2:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "'{0}' = CATALOG_NUM " : "(CATALOG_NUM LIKE '%%{0}%%')", searchItem);
                    break;
                case 4:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "'{0}' = DESCRIPTION " : "(DESCRIPTION LIKE '%%{0}%%')", searchItem);
                    break;
                case 3:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "'{0}' IN (PRODUCT_NAME, CATALOG_NUM) " : "(PRODUCT_NAME LIKE '%%{0}%%' or CATALOG_NUM LIKE '%%{0}%%')", searchItem, searchItem);
                    break;
                case 5:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "'{0}' IN (PRODUCT_NAME, DESCRIPTION) " : "(PRODUCT_NAME LIKE '%%{0}%%' or DESCRIPTION LIKE '%%{0}%%')", searchItem, searchItem);
                    break;
                case 6:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "'{0}' IN (CATALOG_NUM, DESCRIPTION) " : "(CATALOG_NUM LIKE '%%{0}%%' or DESCRIPTION LIKE '%%{0}%%')", searchItem, searchItem);
                    break;
                case 7:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "'{0}' IN (PRODUCT_NAME, CATALOG_NUM, DESCRIPTION) " : "(PRODUCT_NAME LIKE '%%{0}%%' or CATALOG_NUM LIKE '%%{0}%%' or DESCRIPTION LIKE '%%{0}%%')", searchItem, searchItem, searchItem);
                    break;
                default:
                    clausesFound = " PRODUCT_NAME LIKE '%'";
                    break;
            }

            // Vendor IDs are appended to the singleVendor option text, so both end up as
            // consecutive fragments in the WHERE clause.
            if (libQuery.Vendors != null && libQuery.Vendors.Count > 0)
            {
                singleVendor = singleVendor + " AND R.VENDOR_ID IN(" + string.Join(",", libQuery.Vendors) + ")";
            }
            // filteredFolders is written inside IN(...) as given. includeFolderIds "true" keeps
            // those folders; any other value excludes them with NOT IN.
            if (filteredFolders != null)
            {
                folderQuery = string.Format(" AND FC.FOLDER_ID {0}IN({1})", includeFolderIds ? "" : "NOT ", filteredFolders);
            }
            // Without EOL, only STATUS_ID=1 rows are kept. With EOL and a type flag set, no status
            // filter is added. With EOL and no type flag (outOfDate), only STATUS_ID=2 rows are
            // kept.
            if (!eol)
            {
                statusQuery = " AND STATUS_ID=1";
            }
            else if (outOfDate)
            {
                statusQuery = " AND STATUS_ID=2";
            }

            var caseQuery = string.Empty;
            // attrCase receives the bracketed column list and caseQuery the MAX(CASE ...) columns.
            // A non-empty list selects the pivot query below. priceApplied falls back to -1 so the
            // price IN list is never empty.
            var attrCase = CreateAttributesQuery(libQuery.AdvancedOptions, ref caseQuery);
            var priceApplied = string.IsNullOrEmpty(priceLists) ? "-1" : priceLists;
            if (!attrCase.Equals(string.Empty))
            {

                // Platform and item-type tables are joined only when the type filter refers to
                // their columns, because the pivot query joins neither otherwise.
                var productJoin = prodType.Contains("IS_DEVICE") ? " inner join TBL_LO_PLATFORM L ON R.PLATFORM_ID=L.PLATFORM_ID " : "";
                var itemTypeJoin = prodType.Contains("ITEM_TYPE_VALUE") ? " LEFT JOIN TBL_LO_ITEM_TYPE T ON R.ITEM_TYPE_ID=T.ITEM_TYPE_ID " : "";
                // The quoted list limits the sub-select to the needed attribute names. The folder
                // filter becomes a correlated EXISTS because this query does not join folder
                // contents itself.
                var myAttributes = attrCase.Replace("[", "'").Replace("]", "'");
                var folderExists = string.IsNullOrEmpty(folderQuery) ? folderQuery : " AND EXISTS (SELECT 1 FROM TBL_FOLDER_CONTENTS FC WHERE FC.PRODUCT_ID = R.PRODUCT_ID" + folderQuery + ")";

                string templ = encprice ? "pprice.ENCRYPTED_PRICE" : "MIN(pprice.PRICE)";
          
                // The opening parenthesis here is closed in the template after the scaling terms.
                // SQL Server gets str(psv.ABSOLUTE_VALUE * u.MULTIPLE + u.ADDITION ,10,3), and
                // SQLite gets (psv.ABSOLUTE_VALUE * u.MULTIPLE + u.ADDITION ) without string
                // formatting.
                string absVal = dbType == DataBaseType.SQLite ? "(psv.ABSOLUTE_VALUE" : "str(psv.ABSOLUTE_VALUE";
                string strUnitLength = dbType == DataBaseType.SQLite ? "" : ",10,3";

                // Slots: {0} pivot columns (also in GROUP BY), {1} attribute names, {2} and {3}
                // optional joins, {4} price lists, {5} search clause, {6} type filter, {7}
                // vendors, {8} folder EXISTS, {9} status, {10} MAX(CASE) columns, {11}–{12} value
                // expression and {13} price. Per attribute, a number with a measured unit is
                // scaled when the unit is not logarithmic and null when it is. Without a number,
                // the text value is used, and any other number is used as stored.
                query = string.Format(@"
					SELECT * FROM (
					SELECT DISTINCT(R.PRODUCT_ID), 
					R.CATALOG_NUM, 
					R.PRODUCT_NAME, 
					C.CATEGORY_VALUE Category, 
					R.DESCRIPTION, 
					v.vendor_name Vendor,
					(select min(folder_name) from (select folder_name from TBL_FOLDER_CONTENTS plbl inner JOIN TBL_FOLDERS lbl ON lbl.FOLDER_ID = plbl.FOLDER_ID where plbl.PRODUCT_ID = R.PRODUCT_ID) as folder_name) as FOLDER_NAME,
                    {13} As Price,   
					{0}                   	
					FROM tbl_products R left join TBL_PRICES pprice ON pprice.PRODUCT_ID = R.PRODUCT_ID AND PL_ID IN({4})
                               left join (SELECT product_id, 
							   {10} 
								from (select psv.product_id, 
                               (case when psv.ABSOLUTE_VALUE is not null and u.MEASUREMENT_ID > 0 
					           then (case when u.IS_LOGARITHMIC = 0 
					           then {11} * u.MULTIPLE + u.ADDITION {12}) else null end) when psv.ABSOLUTE_VALUE is null 
					           then (psv.ATTRIBUTE_VALUE) else {11}) end) as value,  
                                                                                            st.ATTRIBUTE_NAME 

										from [TBL_ITEM_ATTRIBUTES] psv 
										inner join TBL_ATTRIBUTES st on psv.ATTRIBUTE_ID = st.ATTRIBUTE_ID 
										left join TBL_UNITS u on psv.UNIT_ID = u.UNIT_ID 
										WHERE st.ATTRIBUTE_NAME IN ({1})
									) as X 
								group by product_id ) XX on R.PRODUCT_ID = XX.PRODUCT_ID 
								left join TBL_VENDORS v on R.VENDOR_ID = v.VENDOR_ID 
								left join TBL_LO_CATEGORIES C on R.CATEGORY_ID = C.CATEGORY_ID								
								{2} 
								{3}

					WHERE {5} {6} {7} {8} {9} 
					GROUP BY R.product_id , catalog_num , product_name , C.CATEGORY_VALUE , description , v.vendor_name, {0})
                    tbl where ( FOLDER_NAME LIKE '%' )", attrCase, myAttributes, productJoin, itemTypeJoin, priceApplied, clausesFound, prodType, singleVendor, folderExists, statusQuery, caseQuery, absVal, strUnitLength, templ );

            }
            else
            {
                // Services searches inner-join categories, so products without a category are
                // dropped; other searches left-join. The item-type table is joined exactly when
                // the type filter can refer to ITEM_TYPE_VALUE.
                var catalogJoinType = libQuery.Services ? "INNER" : "LEFT";
                var catalogJoin = string.Format(@"
				(((((TBL_PRODUCTS R 
				INNER JOIN TBL_LO_PLATFORM L ON R.PLATFORM_ID=L.PLATFORM_ID) 
				INNER JOIN TBL_VENDORS V ON R.VENDOR_ID=V.VENDOR_ID)
				INNER JOIN TBL_FOLDER_CONTENTS FC ON R.PRODUCT_ID=FC.PRODUCT_ID)
				INNER JOIN TBL_FOLDERS F ON FC.FOLDER_ID=F.FOLDER_ID))
				{0} JOIN TBL_LO_CATEGORIES C ON R.CATEGORY_ID=C.CATEGORY_ID", catalogJoinType);
                if (libQuery.Components != libQuery.Spares)
                {
                    catalogJoin = "(" + catalogJoin + " ) LEFT JOIN TBL_LO_ITEM_TYPE T ON R.ITEM_TYPE_ID=T.ITEM_TYPE_ID";
                }
                // DISTINCT applies to the whole select list, so a product listed in two folders
                // yields two rows. The price comes from a correlated subquery over the chosen
                // price lists.
                query = string.Format(@"
				SELECT DISTINCT(R.PRODUCT_ID), 
				CATALOG_NUM,
				PRODUCT_NAME, 
				CATEGORY_VALUE AS Category,
				DESCRIPTION,
				VENDOR_NAME AS Vendor,
				FOLDER_NAME,(SELECT " + (encprice ? "ENCRYPTED_PRICE" : "MIN(PRICE)") +@" FROM TBL_PRICES I WHERE I.PRODUCT_ID = R.PRODUCT_ID AND PL_ID IN({0})) AS Price 
				
				FROM {1} 
				WHERE {2} {3} {4} {5} {6}", priceApplied, catalogJoin, clausesFound, prodType, singleVendor, folderQuery, statusQuery);
            }
            if (bWildCardsFound != -1)
            {
                query.Replace('*', '%');
            }
            // Only SQLite Services searches reach this cap of 300000 rows, since GenerateQuery
            // forces SQLite for Services.
            if(dbType == DataBaseType.SQLite && libQuery.Services)
            {
                query = query + " LIMIT 300000 ";
            }
            return query;
        }

        /// <summary>
        /// Builds a hidden, non-custom criterion in the General group that tests the Refurbished
        /// attribute against Y, joined with AND and with no brackets. bExclude true gives "=" and
        /// false gives "&lt;&gt;".
        /// </summary>
        private QueryTreeItem RefurbishedQueryTreeItem(bool bExclude)
        {
            return new QueryTreeItem()
            {
                AttrAutoReplace = false,
                AttrDisplayName = "Refurbished",
                AttrGroup = "General",
                AttrName = "Refurbished",
                AttrShow = false,
                AttrVal = "Y",
                BracketsClose = "",
                BracketsOpen = "",
                CustomAttr = false,
                DisplayVal = null,
                LogicOperator = "AND",
                Operator = bExclude ? "=" : "<>",
                Unit = ""
            };
        }

        /// <summary>
        /// Access/Oracle counterpart of GenerateQuerySql with the same option handling except
        /// encryptedPrices. It uses the same type filter, vendor, folder and status fragments,
        /// matches exactly with StrComp, and pivots attributes with a TRANSFORM ... PIVOT crosstab.
        /// </summary>
        private string GenerateQueryAccess(LibQueryObject libQuery, XElement systemOpt)
        {
            if (libQuery == null)
            {
                return null;
            }
            string singleVendor = string.Empty;
            string filteredFolders = null;
            string priceLists = string.Empty;
            bool eol = false;
            bool includeFolderIds = false;
            var folderQuery = string.Empty;
            var statusQuery = string.Empty;
            var query = " ";

            if (systemOpt != null)
            {
                var options = systemOpt;
                if (options != null)
                {
                    if (options.Attribute("singleVendor") != null)
                    {
                        singleVendor = options.Attribute("singleVendor").Value;
                    }

                    if (options.Attribute("filteredFolders") != null)
                    {
                        filteredFolders = options.Attribute("filteredFolders").Value;
                    }

                    eol = libQuery.EOL;

                    includeFolderIds = options.Attribute("includeFolderIds") != null &&
                                       options.Attribute("includeFolderIds").Value == "true";

                    if (options.Attribute("priceLists") != null)
                    {
                        priceLists = options.Attribute("priceLists").Value;
                    }
                }
            }

            var outOfDate = !libQuery.Devices && !libQuery.Components && !libQuery.Spares && !libQuery.Services && eol;
            var legacyDevice = !libQuery.Devices && !libQuery.Components && !libQuery.Spares && !libQuery.Services && libQuery.Refurbished;
            if (outOfDate | legacyDevice)
            {
                libQuery.Devices = true;
            }
            
            var prodType = " ";
            if (!libQuery.Devices || !libQuery.Components || !libQuery.Spares || !libQuery.Services)
            {
                if (libQuery.Devices && libQuery.Components && libQuery.Spares)
                {
                    // Same meaning as the SQL Server branch, written with IS NULL.
                    prodType = " (C.CATEGORY_ID IS NULL OR CATEGORY_VALUE<>'Services')";
                }
                else if (!libQuery.Devices && !libQuery.Components && !libQuery.Spares)
                {
                    prodType = " CATEGORY_VALUE='Services'";
                }
                else
                {

                    if (libQuery.Devices == false)
                    {
                        prodType += " IS_DEVICE = 0 ";
                    }
                    else
                    {
                        prodType += " IS_DEVICE = 1";
                    }

                    if (libQuery.Components != libQuery.Spares)
                    {
                        prodType += " ";
                        if (libQuery.Devices)
                        {
                            prodType += " OR";

                        }
                        else
                        {
                            prodType += " AND";
                        }
                        if (libQuery.Spares)
                        {
                            prodType += " ITEM_TYPE_VALUE='ATO MODEL'";
                        }
                        else
                        {
                            prodType += " (R.ITEM_TYPE_ID IS NULL OR ITEM_TYPE_VALUE<>'ATO MODEL')";
                        }
                    }
                    if (libQuery.Spares == false && libQuery.Services == false)
                    {
                        prodType = "(" + prodType + ")";
                    }
                    else
                    {
                        prodType += " ";
                    }
                    if (libQuery.Spares)
                    {
                        prodType += " OR IS_SPARE = 1";
                    }
                    else
                    {
                        prodType += " AND NOT IS_SPARE = 1";
                    }
                    if (libQuery.Spares && libQuery.Services == false)
                    {
                        prodType = "(" + prodType + ")";
                    }
                    else
                    {
                        prodType += " ";
                    }
                    if (libQuery.Services)
                    {
                        prodType = "(" + prodType + " OR CATEGORY_VALUE='Services')";
                    }
                    else
                    {
                        prodType += " AND (C.CATEGORY_ID IS NULL OR CATEGORY_VALUE<>'Services')";
                    }
                }
                prodType = " AND " + prodType;
            }

            if (!libQuery.Refurbished)
            {
                prodType += " AND CATEGORY_VALUE <> 'Refurbished' ";
            }

            var searchItem = libQuery.FindWhat ?? string.Empty;
            if (!string.IsNullOrEmpty(searchItem))
            {
                searchItem = searchItem.Replace('*', '%');
            }

            var bWildCardsFound = searchItem.IndexOf('%');

            // Same guard as in GenerateQuerySql: a quote or bracket makes the search text the word
            // Error.
            if (searchItem.IndexOf("'") != -1 || searchItem.IndexOf("[") != -1)
            {
                searchItem = "Error";
            }


            // generate where conditions using:
            // Product Name, CAT Number, Description
            var itemNo = (libQuery.Name ? 1 : 0) + (libQuery.PartNumber ? 2 : 0) + (libQuery.Description ? 4 : 0);

            // StrComp with compare mode 0 is a binary comparison, so exact matching here is
            // case-sensitive. LIKE forms match the SQL Server branch.
            var clausesFound = string.Empty;
            switch (itemNo)
            {
                case 1:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "(StrComp([PRODUCT_NAME],'{0}',0)=0)" : "(PRODUCT_NAME LIKE '%%{0}%%')", searchItem);
                    break;
                case 2:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "(StrComp([CATALOG_NUM],'{0}',0)=0)" : "(CATALOG_NUM LIKE '%%{0}%%')", searchItem);
                    break;
                case 4:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "(StrComp([DESCRIPTION],'{0}',0)=0)" : "(DESCRIPTION LIKE '%%{0}%%')", searchItem);
                    break;
                case 3:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "(StrComp([PRODUCT_NAME],'{0}',0)=0 or StrComp([CATALOG_NUM],'{0}',0)=0)" : "(PRODUCT_NAME LIKE'%%{0}%%' or CATALOG_NUM LIKE '%%{0}%%')", searchItem, searchItem);
                    break;
                case 5:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "(StrComp([PRODUCT_NAME],'{0}',0)=0 or StrComp([DESCRIPTION],'{0}',0)=0)" : "(PRODUCT_NAME LIKE '%%{0}%%' or DESCRIPTION LIKE '%%{0}%%')", searchItem, searchItem);
                    break;
                case 6:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "(StrComp([CATALOG_NUM],'{0}',0)=0 or StrComp([DESCRIPTION],'{0}',0)=0)" : "(CATALOG_NUM LIKE '%%{0}%%' or DESCRIPTION LIKE '%%{0}%%')", searchItem, searchItem);
                    break;
                case 7:
                    clausesFound = string.Format(libQuery.MatchExactString && bWildCardsFound == -1 ? "(StrComp([PRODUCT_NAME],'{0}',0)=0 or StrComp([CATALOG_NUM],'{0}',0)=0 or StrComp([DESCRIPTION],'{0}',0)=0)" : "(PRODUCT_NAME LIKE '%%{0}%%' or CATALOG_NUM LIKE '%%{0}%%' or DESCRIPTION LIKE '%%{0}%%')", searchItem, searchItem, searchItem);
                    break;
                default:
                    clausesFound = " PRODUCT_NAME LIKE '%'";
                    break;
            }
            if (libQuery.Vendors != null && libQuery.Vendors.Count > 0)
            {
                singleVendor = singleVendor + " AND R.VENDOR_ID IN(" + string.Join(",", libQuery.Vendors) + ")";
            }
            if (filteredFolders != null)
            {
                folderQuery = string.Format(" AND FC.FOLDER_ID {0}IN({1})", includeFolderIds ? "" : "NOT ", filteredFolders);
            }
            if (!eol)
            {
                statusQuery = " AND STATUS_ID=1";
            }
            else if (outOfDate)
            {
                statusQuery = " AND STATUS_ID=2";
            }

            // Quoted names for the PIVOT ... IN list; an empty result selects the plain query.
            var attrQuery = CreateAttributesQuery(libQuery.AdvancedOptions);
            var priceApplied = string.IsNullOrEmpty(priceLists) ? "-1" : priceLists;
            var catalogJoinType = libQuery.Services ? "INNER" : "LEFT";
            // Platform, vendor, folder contents and folders are inner-joined, so a product missing
            // any of them is not returned. The category join type follows Services, as in the SQL
            // path.
            var catalogJoin = string.Format(@"
			((((TBL_PRODUCTS R 
			INNER JOIN TBL_LO_PLATFORM L ON R.PLATFORM_ID=L.PLATFORM_ID) 
			INNER JOIN TBL_VENDORS V ON R.VENDOR_ID=V.VENDOR_ID)
			INNER JOIN TBL_FOLDER_CONTENTS FC ON R.PRODUCT_ID=FC.PRODUCT_ID)
			INNER JOIN TBL_FOLDERS F ON FC.FOLDER_ID=F.FOLDER_ID)
			{0} JOIN TBL_LO_CATEGORIES C ON R.CATEGORY_ID=C.CATEGORY_ID", catalogJoinType);
            if (libQuery.Components != libQuery.Spares)
            {

                catalogJoin = @"(" + catalogJoin + @" ) 
						LEFT JOIN TBL_LO_ITEM_TYPE T ON R.ITEM_TYPE_ID=T.ITEM_TYPE_ID";
            }
            if (!attrQuery.Equals(string.Empty))
            {


                // Each pivot cell is MIN of the scaled number joined by a space to the text value;
                // ABSOLUTE_VALUE 2, MULTIPLE 1000 and ATTRIBUTE_VALUE x give "2000 x". Other
                // columns use MIN because the crosstab groups by R.PRODUCT_ID. Products with no
                // price row pass through I.PL_ID IS NULL.
                query = string.Format(@"
				TRANSFORM MIN(ABSOLUTE_VALUE*MULTIPLE & ' ' & ATTRIBUTE_VALUE) 
				SELECT R.PRODUCT_ID,
				MIN(CATALOG_NUM),
				MIN(PRODUCT_NAME),
				MIN(CATEGORY_VALUE) AS Category,
				MIN(DESCRIPTION),
				MIN(VENDOR_NAME) AS Vendor,
				MIN(FOLDER_NAME), 
                MIN(PRICE) as Price1
                			
				FROM ((((({1}) 
						LEFT JOIN TBL_ITEM_ATTRIBUTES IATTR ON IATTR.PRODUCT_ID = R.PRODUCT_ID) 
						LEFT JOIN TBL_ATTRIBUTES ATTR ON ATTR.ATTRIBUTE_ID = IATTR.ATTRIBUTE_ID) 
						LEFT JOIN TBL_UNITS U ON IATTR.UNIT_ID = U.UNIT_ID)
                        LEFT JOIN TBL_PRICES I ON R.PRODUCT_ID = I.PRODUCT_ID) 
                WHERE (I.PL_ID IS NULL OR I.PL_ID IN ({0}) )AND {2} {3} {4} {5} {6}
				GROUP BY R.PRODUCT_ID PIVOT ATTRIBUTE_NAME IN({7})", priceApplied, catalogJoin, clausesFound, prodType, singleVendor, folderQuery, statusQuery, attrQuery);
            }
            else
            {
                // Without attributes the rows are not grouped, so a product in two folders appears
                // twice. The price comes from a correlated subquery.
                query = string.Format(@"
				SELECT R.PRODUCT_ID,
				CATALOG_NUM,
				PRODUCT_NAME, 
				CATEGORY_VALUE AS Category,
				DESCRIPTION,
				VENDOR_NAME AS Vendor,
				FOLDER_NAME, 
               	(SELECT MIN(PRICE)FROM TBL_PRICES I WHERE I.PRODUCT_ID=R.PRODUCT_ID AND PL_ID IN ({0}))AS Price 

				FROM {1} 
				WHERE {2} {3} {4} {5} {6}", priceApplied, catalogJoin, clausesFound, prodType, singleVendor, folderQuery, statusQuery);
            }
            if (bWildCardsFound != -1)
            {
                query.Replace('*', '%');
            }
            return query;
        }

        /// <summary>
        /// Returns the names as a bracketed list: Weight and Color give [Weight],[Color]. attrCase
        /// is set to the matching MAX(case WHEN X.ATTRIBUTE_NAME ='Weight' THEN value END) AS
        /// [Weight],... list. Empty input or no qualifying name returns empty and leaves attrCase
        /// as passed.
        /// </summary>
        private static string CreateAttributesQuery(List<QueryTreeItem> attributesQuery, ref string attrCase)
        {
            if (attributesQuery == null || attributesQuery.Count == 0)
            {
                return string.Empty;
            }
            var myCase = string.Empty;
            var list = new Dictionary<string, string>();
            CollectAttrNames(list, attributesQuery, false);
            if (!list.Keys.Any())
            {
                return string.Empty;
            }
            var attrNames = "[" + string.Join("],[", list.Keys) + "]";
            // string.Join with an empty myCase puts a comma in front of the first item, and
            // Substring(1) removes it.
            list.Keys.ToList().ForEach(key => myCase = string.Join(",", myCase,string.Format("max(case WHEN X.ATTRIBUTE_NAME ='{0}' THEN value END) AS [{0}]", key)));
            attrCase = myCase.Substring(1);
            return attrNames;
        }

        /// <summary>
        /// Access variant: names in single quotes, such as 'Weight','Color', for a PIVOT IN list.
        /// </summary>
        private static string CreateAttributesQuery(List<QueryTreeItem> attributesQuery)
        {
            if (attributesQuery == null || attributesQuery.Count == 0)
            {
                return string.Empty;
            }
            var list = new Dictionary<string, string>();
            CollectAttrNames(list, attributesQuery, false);
            if (!list.Keys.Any())
            {
                return string.Empty;
            }
            return "'" + string.Join("','", list.Keys) + "'";
        }

        /// <summary>
        /// Extends the caller's string in place with either attribute or protocol conditions, then
        /// removes everything up to the first space. Starting from empty, "AND ([Weight] &gt; 5) "
        /// becomes "([Weight] &gt; 5) ", dropping the first logic operator. The trimmed text is
        /// stored back in query and returned.
        /// </summary>
        internal string CreatePostQuery(List<QueryTreeItem> attributesQuery, bool protocols, ref string query)
        {
            if (!protocols)
            {
                CreatePostQueryInternal(attributesQuery, ref query);
            }
            else
            {
                CreateProtocolsPostQueryInternal(attributesQuery, ref query);
            }
            var indOf1 = query.IndexOf(" ");
            if (indOf1 >= 0)
                query = query.Substring(indOf1 + 1);
            return query;
        }

        /// <summary>
        /// Appends one parenthesised condition per non-custom item that has an operator, prefixed
        /// by its LogicOperator. Protocol and show-only items are skipped, but their children are
        /// still visited. Dots in names become underscores, and this rewrite is also stored on the
        /// item itself.
        /// </summary>
        internal string CreatePostQueryInternal(List<QueryTreeItem> attributesQuery, ref string query)
        {
            foreach (var attr in attributesQuery)
            {
                if (attr.CustomAttr == false)
                {
                    if (string.IsNullOrEmpty(attr.Operator) || attr.ProtocolOperator || attr.Operator == Resource.IDS_FIND_OPERATOR_SHOW_ONLY)
                    {
                        continue;
                    }

                    query = query + attr.LogicOperator + " (";
                    //replace '.' with '_' - for protocol names
                    attr.AttrName = attr.AttrName.Replace(".", "_");
                    query = query + @"["+ attr.AttrName + "] ";
                    // Contains and begins-with use * wildcards inside LIKE, and EscapeQuotes
                    // doubles quotes. Contains with a'b on Color gives "AND ([Color] LIKE
                    // '*a''b*') ".
                    if (attr.Operator == Resource.IDS_FIND_OPERATOR_CONTAINS)
                    {
                        query = query + "LIKE";
                        query = query + " '*" + EscapeQuotes(attr.AttrVal) + "*'";
                    }
                    else if (attr.Operator == Resource.IDS_FIND_OPERATOR_BLANK)
                    {
                        // Blank tests compare text attributes, which have no Unit, with an empty
                        // string and unit attributes with 0.
                        query = query + (string.IsNullOrEmpty(attr.Unit) ? " =''" : " = 0 ");
                    }
                    else if (attr.Operator == Resource.IDS_FIND_OPERATOR_NOT_BLANK)
                    {
                        query = query + (string.IsNullOrEmpty(attr.Unit) ? " <>''" : " <> 0 ");
                    }
                    else if (attr.Operator == Resource.IDS_FIND_OPERATOR_BEGINS_WITH)
                    {
                        query = query + "LIKE '" + EscapeQuotes(attr.AttrVal) + "*'";
                    }
                    else if (attr.Operator == Resource.IDS_FIND_OPERATOR_NOT_BEGINS_WITH)
                    {
                        // Negative pattern tests also accept NULL, giving ([Color] IS NULL OR
                        // [Color] NOT LIKE 'x*'), so products lacking the attribute count as
                        // matching.
                        query = query + "IS NULL OR [" + attr.AttrName + "] NOT LIKE";
                        query = query + " '" + EscapeQuotes(attr.AttrVal) + "*'";
                    }
                    else if (attr.Operator == Resource.IDS_FIND_OPERATOR_NOT_CONTAINS)
                    {
                        query = query + "IS NULL OR [" + attr.AttrName + "] NOT LIKE";
                        query = query + " '*" + EscapeQuotes(attr.AttrVal) + "*'";
                    }
                    else if (attr.Operator == Resource.IDS_FIND_OPERATOR_IN)
                    {
                        // A text IN quotes each comma-separated value, so a,b becomes ('a','b'). A
                        // numeric IN goes through NumericValue, which throws FormatException on
                        // any non-number.
                        query = query + (attr.StringOperator ? attr.Operator + "('" + EscapeQuotes(attr.AttrVal).Replace(",", "','") + "')" : attr.Operator + "(" + NumericValue(attr.AttrVal) + ")");
                    }
                    else
                    {
                        // Other operators are written as the operator text followed by a value.
                        // Text values are quoted, and NOT EQUAL also matches NULL. Booleans become
                        // '1' when the value contains y in either case, else '0'. Dates become
                        // ConvertToJulian day numbers and also require the column not to be 0;
                        // DateTime.Parse throws on unparsable text. Anything else is a validated
                        // number.
                        query = query + attr.Operator + " ";
                        if (attr.StringOperator)
                        {
                            query = query + "'" + EscapeQuotes(attr.AttrVal) + "'";
                            if(attr.Operator == Resource.IDS_FIND_OPERATOR_NOT_EQUAL)
                            {
                                query = query + " OR [" + attr.AttrName + "] IS NULL ";
                            }
                        }
                        else if (attr.BooleanOperator)
                        {
                            query = query + (attr.AttrVal.ToLower().Contains("y") ? "'1'" : "'0'");
                        }
                        else
                        {
                            query = query + (attr.DateOperator ? LibraryQuery.ConvertToJulian(DateTime.Parse(attr.AttrVal)).ToString() + " AND [" + attr.AttrName + "]" + Resource.IDS_FIND_OPERATOR_NOT_EQUAL + "0 " : NumericValue(attr.AttrVal));
                        }
                    }
                    query = query + ") ";
                    }
                // Children are built in a separate string. If it has a space at index 2 or later,
                // "(" goes after that space and ")" at the end, so "AND (A) OR (B) " is appended
                // as "AND ((A) OR (B) )". An empty child string appends nothing.
                if (attr.Items != null && attr.Items.Count > 0)
                {
                    string nextPart = string.Empty;
                    this.CreatePostQueryInternal(attr.Items, ref nextPart);
                    int indOf = nextPart.Length < 2 ? -1 : nextPart.IndexOf(" ", 2);
                    if (indOf != -1)
                    {
                        nextPart = nextPart.Insert(indOf + 1, "(");
                        query = query + nextPart + ")";
                    }
                }
            }
            return query;
        }

        /// <summary>
        /// Same traversal for port criteria: only non-custom, non-string items marked
        /// ProtocolOperator contribute. Each is written without parentheses, so an item named P.1
        /// with &gt;= and 4 gives "AND [P_1] &gt;= 4 ". Nested groups are wrapped as in
        /// CreatePostQueryInternal.
        /// </summary>
        internal string CreateProtocolsPostQueryInternal(List<QueryTreeItem> attributesQuery, ref string query)
        {
            foreach (var attr in attributesQuery)
            {
                if (!attr.CustomAttr && !attr.StringOperator)
                {
                    if (string.IsNullOrEmpty(attr.Operator) || !attr.ProtocolOperator)
                    {
                        continue;
                    }

                    query = query + attr.LogicOperator + " ";
                    //replace '.' with '_' - for protocol names
                    attr.AttrName = attr.AttrName.Replace(".", "_");
                    query = query + "[" + attr.AttrName + "] ";
                    if (attr.Operator == Resource.IDS_FIND_OPERATOR_IN)
                    {
                        query = query + attr.Operator + "(" + NumericValue(attr.AttrVal) + ")";
                    }
                    else
                    {
                        query = query + attr.Operator + " ";
                        query = query + NumericValue(attr.AttrVal);
                    }
                    query = query + " ";
                }
                if (attr.Items != null && attr.Items.Count > 0)
                {
                    string nextPart = string.Empty;
                    this.CreateProtocolsPostQueryInternal(attr.Items, ref nextPart);

                    int indOf = nextPart.Length < 2 ? -1 : nextPart.IndexOf(" ", 2);
                    if (indOf != -1)
                    {
                        nextPart = nextPart.Insert(indOf + 1, "(");
                        query = query + nextPart + ")";
                    }
                }
            }
            return query;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside one SQL string literal: a'b becomes
        /// a''b. A null value stays null.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on commas, trims each part and checks it as an invariant-culture decimal, so "
        /// 1.5, 2e3" returns "1.5,2e3". The trimmed text is returned, not the parsed numbers. Null
        /// or empty input gives one empty part, which fails the check and throws FormatException.
        /// </summary>
        private static string NumericValue(string value)
        {
            var parts = (value ?? string.Empty).Split(',').Select(p => p.Trim()).ToArray();
            foreach (var part in parts)
            {
                decimal number;
                if (!decimal.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    throw new FormatException("Numeric value expected.");
                }
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// Integer day number with truncating division; the time of day is ignored. January and
        /// February count as months 13 and 14 of the previous year, which puts February at the end
        /// of the counting year. The month term is (153*13-457)/5 = 306 for January and
        /// (153*3-457)/5 = 0 for March. The year terms add 365 per year plus every 4th, minus every
        /// 100th, plus every 400th year.
        /// </summary>
        public static long ConvertToJulian(DateTime dt)
        {
            int month = dt.Month;
            int day = dt.Day;
            int year = dt.Year;

            if (month < 3)
            {
                month = month + 12;
                year = year - 1;
            }

            return day + (((153 * month) - 457) / 5) + (365 * year) + (year / 4) - (year / 100) + (year / 400) + 1721119;
        }

        public static DateTime ConvertFromJulian(int JulianDate)
        {
            // This algorithm was copied from Wikipedia
            // See:  http://en.wikipedia.org/wiki/Julian_day
            long j = JulianDate + 68569;
            // Each step truncates toward zero and works in long, so products such as 4000 * (j +
            // 1) stay in range.
            long num = 4 * j / 146097;
            j = j - (((146097 * num) + 3) / 4);

            long i = (4000 * (j + 1)) / 1461001;
            j = (j - ((1461 * i) / 4)) + 31;
            long k = (80 * j) / 2447;
            var day = (int)(j - ((2447 * k) / 80));

            // k of 11 or 12 folds to January or February of the next year: k 11 gives j = 1, month
            // 11 + 2 - 12 = 1, and adds 1 to the year, while k 2 gives month 4.
            j = k / 11;
            var month = (int)((k + 2) - (12 * j));

            var year = (int)((100 * (num - 49)) + i + j);

            // A triple outside the range DateTime supports makes this constructor throw
            // ArgumentOutOfRangeException.
            return new DateTime(year, month, day);

        }
    }
}
