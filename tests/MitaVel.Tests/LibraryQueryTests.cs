/*
 * Runs the query builder's advanced find against a SQLite library in which items 1001 to 1003 sit
 * in folder 1 and item 4501 sits in folder 2. Each item has a form factor, a PoE value and an
 * Ethernet port count. A subclass sends the generated SQL to the test file and can add a folder
 * filter to the system options the builder reads, so a test sets Folders before it calls
 * FindInLibrary. The Group helper nests conditions under a parent item, which lets the tests check
 * how grouped conditions combine with top-level ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace MitaVel.Tests
{
    /// <summary>
    /// Advanced find on a library whose items sit in two folders and have Ethernet ports: folder
    /// options, a query without search text, and conditions nested in groups.
    /// </summary>
    public class LibraryQueryTests : IDisposable
    {
        /// <summary>
        /// Sends generated SQL to the test library and, when Folders is set, adds a folder filter
        /// to the options the builder reads.
        /// </summary>
        class SqliteLibraryBuilder : ElmeTecQueryBuilder
        {
            readonly string connection;
            /// <summary>
            /// Null by default, so only a test that sets it gets a folder filter.
            /// </summary>
            public string Folders;
            public SqliteLibraryBuilder(string file) { connection = "Data Source=" + file; _DataBaseType = DataBaseType.SQLite; }

            public override string GetSystemOptins()
            {
                // The base options must be a single XML element, or Parse throws. The element is
                // written back as text whether or not attributes were added.
                var options = XElement.Parse(base.GetSystemOptins());
                if (Folders != null)
                {
                    // SetAttributeValue replaces an existing attribute of the same name, so any
                    // base value of filteredFolders is overwritten.
                    options.SetAttributeValue("filteredFolders", Folders);
                    options.SetAttributeValue("includeFolderIds", "true");
                }
                return options.ToString();
            }

            public override DataTable InvokeSQL(string sql)
            {
                try
                {
                    var dt = new DataTable();
                    using (var adapter = new SQLiteDataAdapter(sql, connection)) adapter.Fill(dt);
                    return dt;
                }
                catch (Exception e)
                {
                    // A failing statement is recorded and the call returns null, so tests assert
                    // that Errors is empty to tell broken SQL from no matches.
                    AddErrorToHashSet(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// xUnit builds one instance per test, so each test gets a fresh folder and library file.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        readonly SqliteLibraryBuilder builder;

        public LibraryQueryTests()
        {
            string file = Path.Combine(dir, "library.sqlite");
            using (var con = new SQLiteConnection("Data Source=" + file))
            {
                con.Open();
                new SQLiteCommand(LibrarySql, con).ExecuteNonQuery();
            }
            builder = new SqliteLibraryBuilder(file);
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            // Pooled connections can hold the file open and make the recursive delete fail.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Port counts reach the products through TBL_FUNCTION_INSTANCE, which holds MAX_PORTS per
        /// product and function. Function 1 links through TBL_FUNCTION_PROTOCOLS and
        /// TBL_SUB_PROTOCOLS to the protocol Ethernet. Items 1001 and 1003 have 24 ports, and 1002
        /// and 4501 have 48.
        /// </summary>
        const string LibrarySql = @"
CREATE TABLE TBL_VENDORS (VENDOR_ID INTEGER, VENDOR_NAME TEXT);
CREATE TABLE TBL_LO_PLATFORM (PLATFORM_ID INTEGER);
CREATE TABLE TBL_LO_CATEGORIES (CATEGORY_ID INTEGER, CATEGORY_VALUE TEXT);
CREATE TABLE TBL_FOLDERS (FOLDER_ID INTEGER, FOLDER_NAME TEXT);
CREATE TABLE TBL_FOLDER_CONTENTS (FOLDER_ID INTEGER, PRODUCT_ID INTEGER);
CREATE TABLE TBL_PRICES (PRODUCT_ID INTEGER, PL_ID INTEGER, PRICE REAL, ENCRYPTED_PRICE TEXT);
CREATE TABLE tbl_db_prop (PROPERTY TEXT, PROPERTY_VALUE TEXT);
CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INT, CATALOG_NUM TEXT, PRODUCT_NAME TEXT, DESCRIPTION TEXT, VENDOR_ID INTEGER,
  PLATFORM_ID INTEGER, CATEGORY_ID INTEGER, ITEM_TYPE_ID INTEGER, IS_DEVICE INTEGER, IS_SPARE INTEGER, STATUS_ID INTEGER);
CREATE TABLE TBL_UNITS (UNIT_ID INTEGER, UNIT_NAME TEXT, MEASUREMENT_ID INTEGER, IS_LOGARITHMIC INTEGER, MULTIPLE REAL, ADDITION REAL);
CREATE TABLE TBL_ATTRIBUTES (ATTRIBUTE_ID INTEGER, ATTRIBUTE_NAME TEXT, GROUP_NAME TEXT, UNIT_ID INTEGER);
CREATE TABLE TBL_ITEM_ATTRIBUTES (PRODUCT_ID INTEGER, ATTRIBUTE_ID INTEGER, ATTRIBUTE_VALUE TEXT, ABSOLUTE_VALUE REAL, UNIT_ID INTEGER);
CREATE TABLE TBL_PROTOCOLS (PROTOCOL_ID INTEGER, PROTOCOL_NAME TEXT);
CREATE TABLE TBL_SUB_PROTOCOLS (SUB_PROT_ID INTEGER, PROTOCOL_ID INTEGER);
CREATE TABLE TBL_FUNCTIONS (FUNCTION_ID INTEGER);
CREATE TABLE TBL_FUNCTION_PROTOCOLS (FUNCTION_ID INTEGER, SUB_PROTOCOL_ID INTEGER);
CREATE TABLE TBL_FUNCTION_INSTANCE (PRODUCT_ID INT, FUNCTION_ID INTEGER, MAX_PORTS INTEGER);
INSERT INTO TBL_VENDORS VALUES (88, 'Cisco'), (45, 'Juniper');
INSERT INTO TBL_LO_PLATFORM VALUES (1);
INSERT INTO TBL_LO_CATEGORIES VALUES (1, 'Switches');
INSERT INTO TBL_FOLDERS VALUES (1, 'Switching'), (2, 'Juniper');
INSERT INTO TBL_PRODUCTS VALUES
  (1001, 'C9300-24T', 'Catalyst 9300 24-port switch', '24 ports', 88, 1, 1, NULL, 1, 0, 1),
  (1002, 'C9300-48P', 'Catalyst 9300 48-port PoE switch', '48 ports PoE', 88, 1, 1, NULL, 1, 0, 1),
  (1003, 'C9500-24Y4C', 'Catalyst 9500 24-port switch', '24 ports', 88, 1, 1, NULL, 1, 0, 1),
  (4501, 'EX4300-48P', 'EX4300 48-port PoE switch', '48 ports PoE', 45, 1, 1, NULL, 1, 0, 1);
INSERT INTO TBL_FOLDER_CONTENTS VALUES (1, 1001), (1, 1002), (1, 1003), (2, 4501);
INSERT INTO TBL_ATTRIBUTES VALUES (1, 'Form Factor', 'Physical', NULL), (2, 'PoE', 'Power', NULL);
INSERT INTO TBL_ITEM_ATTRIBUTES VALUES
  (1001, 1, '1U', NULL, NULL), (1001, 2, 'No', NULL, NULL),
  (1002, 1, '1U', NULL, NULL), (1002, 2, 'Yes', NULL, NULL),
  (1003, 1, '2U', NULL, NULL), (1003, 2, 'No', NULL, NULL),
  (4501, 1, '1U', NULL, NULL), (4501, 2, 'Yes', NULL, NULL);
INSERT INTO TBL_PROTOCOLS VALUES (1, 'Ethernet');
INSERT INTO TBL_SUB_PROTOCOLS VALUES (1, 1);
INSERT INTO TBL_FUNCTIONS VALUES (1);
INSERT INTO TBL_FUNCTION_PROTOCOLS VALUES (1, 1);
INSERT INTO TBL_FUNCTION_INSTANCE VALUES (1001, 1, 24), (1002, 1, 48), (1003, 1, 24), (4501, 1, 48);";

        /// <summary>
        /// Sorted so that the assertions do not depend on the row order.
        /// </summary>
        static string[] PartNumbers(DataTable dt) => dt.AsEnumerable().Select(r => r.Field<string>("Part Number")).OrderBy(p => p).ToArray();

        /// <summary>
        /// Wraps the given conditions in a parent item flagged CustomAttr with logic AND. Items
        /// must already be a list on a new QueryTreeItem, or AddRange throws.
        /// </summary>
        static QueryTreeItem Group(params QueryTreeItem[] items)
        {
            var group = new QueryTreeItem { CustomAttr = true, LogicOperator = "AND" };
            group.Items.AddRange(items);
            return group;
        }

        [Fact]
        public void AnAttributeQueryInTheChosenFolders_FindsTheItemsThere()
        {
            // With folder 1 chosen, the 1U items 1001, 1002 and 4501 shrink to 1001 and 1002,
            // because 4501 sits in folder 2.
            builder.Folders = "1";
            var query = new LibQueryObject("");
            query.AdvancedOptions = new List<QueryTreeItem>
            {
                new QueryTreeItem(QueryLogicalOperator.AND, "Physical", "Form Factor", "", QueryFindOperator.EQUAL, "1U"),
            };

            Assert.Equal(new[] { "C9300-24T", "C9300-48P" }, PartNumbers(builder.FindInLibrary(query)));
            Assert.Empty(builder.Errors);
        }

        [Fact]
        public void AQueryWithNoSearchText_StillFindsByItsConditions()
        {
            // A null search text must not drop the conditions: PoE Yes still gives 1002 and 4501.
            var query = new LibQueryObject(null);
            query.AdvancedOptions = new List<QueryTreeItem>
            {
                new QueryTreeItem(QueryLogicalOperator.AND, "Power", "PoE", "", QueryFindOperator.EQUAL, "Yes"),
            };

            Assert.Equal(new[] { "C9300-48P", "EX4300-48P" }, PartNumbers(builder.FindInLibrary(query)));
        }

        [Fact]
        public void AGroupOfShowOnlyColumns_LeavesTheOtherConditionsInForce()
        {
            var query = new LibQueryObject("");
            query.AdvancedOptions = new List<QueryTreeItem>
            {
                new QueryTreeItem(QueryLogicalOperator.AND, "Physical", "Form Factor", "", QueryFindOperator.EQUAL, "2U"),
                Group(new QueryTreeItem(QueryLogicalOperator.AND, "Power", "PoE", "", QueryFindOperator.SHOW_ATTRIBUTE_ONLY, "")),
            };

            // 2U alone matches only 1003. The grouped SHOW_ATTRIBUTE_ONLY item carries no value,
            // and the expected single row shows that it adds no filter while the 2U condition
            // still applies.
            Assert.Equal(new[] { "C9500-24Y4C" }, PartNumbers(builder.FindInLibrary(query)));
            Assert.Empty(builder.Errors);
        }

        [Fact]
        public void PortConditionsInAGroup_FilterTheItems()
        {
            var query = new LibQueryObject("");
            query.AdvancedOptions = new List<QueryTreeItem>
            {
                new QueryTreeItem(QueryLogicalOperator.AND, "Physical", "Form Factor", "", QueryFindOperator.EQUAL, "1U"),
                Group(new QueryTreeItem(QueryLogicalOperator.AND, "Protocols", "Ethernet", "Ports", QueryFindOperator.BIGGER_EQUAL, "48")),
            };

            // 1U gives 1001, 1002 and 4501. Ethernet ports of at least 48 then drops 1001, which
            // has 24, and leaves 1002 and 4501.
            Assert.Equal(new[] { "C9300-48P", "EX4300-48P" }, PartNumbers(builder.FindInLibrary(query)));
            Assert.Empty(builder.Errors);
        }
    }
}
