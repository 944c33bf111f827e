/*
 * Tests the data-access classes against SQLite databases built from the SQL scripts copied beside
 * the tests. These cover project queries over ODBC, library queries over the SQLite provider,
 * services lookups and the VxP alternates database. Each test class instance gets its own temp
 * folder, and Dispose releases pooled connections before deleting it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Solbetia.DX.DAL.Utils;
using Xunit;

namespace Solbetia.DX.DAL.Utils.Tests
{
    /// <summary>The data-access queries over SQLite project, library, services and VxP databases made from the scripts beside these tests.</summary>
    public class DalTests : IDisposable
    {
        /// <summary>
        /// Unique per test class instance, since xUnit creates one for each test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dal-" + Guid.NewGuid().ToString("N"));

        public DalTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Clearing pools and running finalizers closes lingering SQLite handles, so the files
            // can be deleted.
            SQLiteConnection.ClearAllPools();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // A file still held open leaves the folder behind rather than failing the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Opening the path creates the database. The whole script then runs as one command, and
        /// the path is returned.
        /// </summary>
        private string MakeDb(string script, string name)
        {
            string path = Path.Combine(folder, name);
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + path + ";Version=3"))
            {
                c.Open();
                using (SQLiteCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script));
                    cmd.ExecuteNonQuery();
                }
            }
            return path;
        }

        private static string OdbcString(string file)
        {
            // ProjectDbAccess takes an ODBC connection string over the SQLite3 ODBC driver.
            return "Driver={SQLite3 ODBC Driver};Database=" + file;
        }

        [Fact]
        public void ProjectQueriesReadTheDrawingsAndDevicesOfASQLiteProject()
        {
            string project = MakeDb("Project.sql", "Campus.dxp");
            using (ProjectDbAccess db = new ProjectDbAccess(OdbcString(project)))
            {
                DataTable drawings = db.GetDrawingNames();
                Assert.Equal(new[] { "Building A", "Data Center" }, drawings.AsEnumerable().Select(r => r.Field<string>("NAME")).OrderBy(n => n));
                // Drawing 100 is "Building A", which holds Core 1 and Edge.
                DataTable onA = db.GetDevicesOnDrawingWithoutEol(new long[] { 100 });
                Assert.Equal(new[] { "Core 1", "Edge" }, onA.AsEnumerable().Select(r => r.Field<string>("NAME")).OrderBy(n => n));
                // Two Cisco devices across both drawings, out of 3 devices in all.
                Assert.Equal(2, db.GetCiscoDevicesOnDrawing(new long[] { 100, 200 }).Rows.Count);
                Assert.Equal(3, db.GetNumOfAllDevices());
                DataTable ids = db.GetDevicesProductID(new[] { "C9300-24T", "P19766-B21" });
                // One product id per catalog number, sorted because row order is not checked.
                Assert.Equal(new long[] { 1001, 1005 }, ids.AsEnumerable().Select(r => Convert.ToInt64(r["PRODUCT_ID"])).OrderBy(i => i));
            }
        }

        [Fact]
        public void TheConsolidatedListCountsEachDeviceOnceAndTheVendorQueryKeepsTheGivenVendors()
        {
            // A fresh copy, so the rows added below don't reach other tests.
            string project = MakeDb("Project.sql", "Office.dxp");
            // A second switch of the same product on "Building A".
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + project + ";Version=3"))
            using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO TBLP_NET_OBJECTS VALUES (5, 'Core 2', 1); INSERT INTO TBLP_GRAPHICAL_OBJECTS VALUES (15, 100);" +
                " INSERT INTO TBLP_GOBJ_NOBJ VALUES (15, 5); INSERT INTO TBLP_DEVICE_INSTANCE VALUES (5, 1001, 0, 1, 0);", c))
            {
                c.Open();
                // Adds net object 5, "Core 2", with graphical object 15 on drawing 100, links the
                // two, and makes device instance 5 of product 1001.
                cmd.ExecuteNonQuery();
            }
            using (ProjectDbAccess db = new ProjectDbAccess(OdbcString(project)))
            {
                DataTable devices = db.QueryGetDevicesConsolidate(new long[] { 100 });
                // Column 3 is the count. With Core 2 added, the C9300-24T is counted twice on
                // drawing 100 and the ISR once.
                Assert.Equal(new[] { "C9300-24T 2", "ISR4331/K9 1" }, devices.AsEnumerable().Select(r => r["CATALOG_NUM"] + " " + Convert.ToInt64(r[3])).OrderBy(s => s));
                DataTable hpe = db.QueryGetDevInstanceByVendorId(new long[] { 1, 2, 3, 5 }, new long[] { 12 });
                // Of instances 1, 2, 3 and 5, only 3 belongs to vendor 12.
                Assert.Equal(new[] { 3L }, hpe.AsEnumerable().Select(r => Convert.ToInt64(r["DEVICE_INSTANCE_ID"])));
            }
        }

        [Fact]
        public void AMissingProjectFileFailsItsQueriesAndIsNotCreated()
        {
            string missing = Path.Combine(folder, "NoSuchProject.dxp");
            using (ProjectDbAccess db = new ProjectDbAccess(OdbcString(missing)))
            {
                // The missing file is not opened, every query throws, and no file is created by
                // trying.
                Assert.False(db.IsDbOpen);
                Assert.ThrowsAny<Exception>(() => db.GetDrawingNames());
            }
            Assert.False(File.Exists(missing));
        }

        [Fact]
        public void LibraryQueriesReadProductsAndPricesOfTheLibrary()
        {
            string library = MakeDb("Library.sql", "Library.sqlite");
            // FailIfMissing=True makes a wrong path fail instead of creating an empty library.
            LibraryDbAccess db = LibraryDbAccess.GetLibrary("Data Source=" + library + ";Version=3;FailIfMissing=True");
            DataTable details = db.GetProductsDetailsByProductName(new[] { "ISR 4331 router", "ProLiant DL360 server" });
            Assert.Equal(new[] { "ISR4331/K9", "P19766-B21" }, details.AsEnumerable().Select(r => r.Field<string>("CATALOG_NUM")).OrderBy(n => n));
            DataTable prices = db.GetProductsPriceByProductId(new[] { 1001, 1002, 1005 }, 88);
            // Three ids give two prices for 88, so one of them has no price row there.
            Assert.Equal(new[] { 3100.0, 5200.0 }, prices.AsEnumerable().Select(r => Convert.ToDouble(r["PRICE"])).OrderBy(p => p));
            DataTable ids = db.Query_GetProductId(new[] { "1000BASE-T SFP" });
            Assert.Equal(1004L, Convert.ToInt64(ids.Rows[0]["PRODUCT_ID"]));
        }

        [Fact]
        public void ServicesQueriesReadLevelsOptionsAndPricesOfAProduct()
        {
            string services = MakeDb("Services.sql", "services.db");
            // The lower-case catalog number still finds the levels.
            DataTable levels = SqlLiteDbServices.GetServicesLevels("c9300-24t", services);
            Assert.Equal(new[] { "OSP", "SNT" }, levels.AsEnumerable().Select(r => r.Field<string>("SERVICETYPE")).OrderBy(s => s));
            Assert.Equal(2, SqlLiteDbServices.GetServiceOptions("C9300-24T", services).Rows.Count);
            Assert.Equal("24x7x4 onsite", SqlLiteDbServices.GetServiceDescription("con-osp-c930024t", services));
            Assert.Equal(980.0, SqlLiteDbServices.GetServicePriceByCatalog(services, "CON-OSP-C930024T", 1));
            Assert.Equal(42, SqlLiteDbServices.GetPricesVersion(services));
            // A missing services file gives null rather than an empty table.
            Assert.Null(SqlLiteDbServices.GetServicesLevels("c9300-24t", Path.Combine(folder, "none.db")));
        }

        [Fact]
        public void TheVxPDatabaseKeepsAlternatesAndTheSubscription()
        {
            // System.Data.SQLite's Linux interop has no codec, so the database is used unprotected here.
            string vxp = MakeDb("PartnerCentral.sql", "PartnerCentral.sqlite");
            VxPDbAccess db = VxPDbAccess.Create(vxp, null);
            // InsertAll returns true once both alternates are stored.
            Assert.True(db.InsertAll(new PromotionXpert.CustomAlternateSKUInfo[]
            {
                new PromotionXpert.CustomAlternateSKUInfo { SKU = "C9300-24T", VendorName = "Cisco", AlternateSKU = "C9200-24T", AltSKUVendorName = "Cisco", Rebate = "10", Dap = "5", VipPeriod = "Q4", Reason = "VIP" },
                new PromotionXpert.CustomAlternateSKUInfo { SKU = "ISR4331/K9", VendorName = "Cisco", AlternateSKU = "ISR4321/K9", AltSKUVendorName = "Cisco", Rebate = "8", Dap = "4", VipPeriod = "Q4", Reason = "VIP" }
            }));
            Assert.True(db.IsAlternateSkuAvailable("C9300-24T"));
            // GetAlternateSkus is keyed by the alternate SKU.
            Assert.Equal(new[] { "C9200-24T" }, db.GetAlternateSkus("C9300-24T", "Cisco").Keys);
            Assert.Equal("Q4", db.GetVIPInfoIdBySku("ISR4331/K9").Name);
            Assert.False(db.IsUserSubscribedToPartnerCentral());
            // The subscription starts off. The update returns true, and the flag then reads back
            // as subscribed.
            Assert.True(db.UpdateUserSubscriptionToPartnerCentral(true));
            Assert.True(db.IsUserSubscribedToPartnerCentral());
            db.Dispose();
        }
    }
}
