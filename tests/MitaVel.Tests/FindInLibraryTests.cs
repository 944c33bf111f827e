/*
 * Checks the plain part-number search of the query builder against a five-item SQLite library
 * created for each test. It covers which items a search text finds, how a vendor list narrows the
 * search, and that a quote in the text gives no rows and no recorded error. A subclass sends every
 * generated SQL string to the test file and records failures instead of throwing, so each test can
 * also assert that builder.Errors stays empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;

namespace MitaVel.Tests
{
    public class FindInLibraryTests : IDisposable
    {
        /// <summary>The builder as the host's query manager derives it: library queries run on a SQLite library file.</summary>
        class SqliteLibraryBuilder : ElmeTecQueryBuilder
        {
            readonly string connection;
            public SqliteLibraryBuilder(string file) { connection = "Data Source=" + file; _DataBaseType = DataBaseType.SQLite; }

            /// <summary>
            /// A failed statement is added to the builder's error set and the call returns null, so
            /// an SQL error shows up in Errors rather than as an exception.
            /// </summary>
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
                    AddErrorToHashSet(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// xUnit creates one instance per test, so every test gets its own folder and library file.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        readonly SqliteLibraryBuilder builder;

        public FindInLibraryTests()
        {
            string file = Path.Combine(dir, "library.sqlite");
            using (var con = new SQLiteConnection("Data Source=" + file))
            {
                con.Open();
                new SQLiteCommand(@"
CREATE TABLE TBL_VENDORS (VENDOR_ID INTEGER, VENDOR_NAME TEXT);
CREATE TABLE TBL_LO_PLATFORM (PLATFORM_ID INTEGER);
CREATE TABLE TBL_LO_CATEGORIES (CATEGORY_ID INTEGER, CATEGORY_VALUE TEXT);
CREATE TABLE TBL_FOLDERS (FOLDER_ID INTEGER, FOLDER_NAME TEXT);
CREATE TABLE TBL_FOLDER_CONTENTS (FOLDER_ID INTEGER, PRODUCT_ID INTEGER);
CREATE TABLE TBL_PRICES (PRODUCT_ID INTEGER, PL_ID INTEGER, PRICE REAL, ENCRYPTED_PRICE TEXT);
CREATE TABLE tbl_db_prop (PROPERTY TEXT, PROPERTY_VALUE TEXT);
CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER, CATALOG_NUM TEXT, PRODUCT_NAME TEXT, DESCRIPTION TEXT, VENDOR_ID INTEGER,
  PLATFORM_ID INTEGER, CATEGORY_ID INTEGER, ITEM_TYPE_ID INTEGER, IS_DEVICE INTEGER, IS_SPARE INTEGER, STATUS_ID INTEGER);
INSERT INTO TBL_VENDORS VALUES (1, 'Cisco'), (2, 'Juniper');
INSERT INTO TBL_LO_PLATFORM VALUES (1);
INSERT INTO TBL_LO_CATEGORIES VALUES (1, 'Switches'), (2, 'Services');
INSERT INTO TBL_FOLDERS VALUES (1, 'Switching');
INSERT INTO TBL_PRODUCTS VALUES
  (10, 'WS-C2960-24', 'Catalyst 2960 24 port', '24 ports', 1, 1, 1, NULL, 1, 0, 1),
  (11, 'WS-C2960-48', 'Catalyst 2960 48 port', '48 ports, end of life', 1, 1, 1, NULL, 1, 0, 2),
  (12, 'PWR-2960-SPARE', 'Spare power supply', 'spare', 1, 1, 1, NULL, 0, 1, 1),
  (13, 'EX-2960-12', 'EX 12 port', '12 ports', 2, 1, 1, NULL, 1, 0, 1),
  (14, 'ISR4331', 'ISR 4331', 'router', 1, 1, 1, NULL, 1, 0, 1);
INSERT INTO TBL_FOLDER_CONTENTS SELECT 1, PRODUCT_ID FROM TBL_PRODUCTS;", con).ExecuteNonQuery();
            }
            // The schema connection is already closed here; the builder opens its own connections
            // per query.
            builder = new SqliteLibraryBuilder(file);
        }

        public void Dispose()
        {
            // Pooled connections can keep the library file open, which would make the recursive
            // delete fail.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(dir, true);
        }

        static string[] PartNumbers(DataTable dt) => dt.AsEnumerable().Select(r => r.Field<string>("Part Number")).OrderBy(p => p).ToArray();

        [Fact]
        public void FindsTheCurrentDevicesWhosePartNumberMatches()
        {
            // Four part numbers contain 2960, but the expected result leaves out 11, whose
            // STATUS_ID is 2, and 12, which has IS_DEVICE 0 and IS_SPARE 1. Item 14 does not match
            // the text, so only 10 and 13 remain.
            DataTable dt = builder.FindInLibrary(new LibQueryObject("2960"));

            Assert.Equal(new[] { "EX-2960-12", "WS-C2960-24" }, PartNumbers(dt));
            // Only the named display columns at positions 1, 2 and 4 to 7 are checked. Positions 0
            // and 3 are not.
            Assert.Equal(new[] { "Part Number", "Name", "Description", "Vendor", "Folder", "Price(Catalog)" },
                new[] { 1, 2, 4, 5, 6, 7 }.Select(i => dt.Columns[i].ColumnName));
            Assert.Empty(builder.Errors);
        }

        [Fact]
        public void OnlyTheChosenVendorsAreSearched()
        {
            // Vendors holds vendor IDs as strings. Choosing "1" drops item 13, which belongs to
            // vendor 2, and leaves 10.
            var query = new LibQueryObject("2960") { Vendors = new List<string> { "1" } };

            Assert.Equal(new[] { "WS-C2960-24" }, PartNumbers(builder.FindInLibrary(query)));
        }

        [Fact]
        public void AQuoteInTheSearchTextFindsNothing()
        {
            // The quote must neither break the generated SQL, which would show up in Errors, nor
            // match any part number.
            DataTable dt = builder.FindInLibrary(new LibQueryObject("29'60"));

            Assert.Empty(dt.Rows);
            Assert.Empty(builder.Errors);
        }
    }
}
