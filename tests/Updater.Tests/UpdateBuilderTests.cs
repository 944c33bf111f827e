/*
 * Tests UpdateBuilder, which unpacks downloaded update zips into an update folder and applies
 * database packages to a copy of the client's content database. Each test works in its own temp
 * folder. MakeWorkingDb creates the client's lib.sqlite, MakeZip packs entries into a zip, Package
 * wraps the zip as a delta package with a local file path, and Build runs BuildUpdateFolder and
 * records the outcome from whichever end event fired. The assertions then read the extracted files
 * and the products of the cloned database, and several check that the working database keeps its
 * original rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using Ionic.Zip;
using UpdaterServiceSetting;
using Xunit;

namespace Updater.Tests
{
    public class UpdateBuilderTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own GUID-named folder
        /// and no files are shared between tests.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>A content database as the client keeps it: lib.sqlite with its property and product tables.</summary>
        private string MakeWorkingDb()
        {
            // The working database sits in client/db, and the folder path is returned rather than
            // the file path because DbInfoManager is given the folder.
            string folder = Directory.CreateDirectory(Path.Combine(_dir, "client", "db")).FullName;
            // The database starts with two products, 1 RTR-100 priced 100 and 2 SW-200 priced 20,
            // which the later assertions compare against.
            Exec(Path.Combine(folder, "lib.sqlite"),
                "CREATE TABLE TBL_DB_PROP (PROPERTY TEXT, PROPERTY_VALUE TEXT)",
                "CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER PRIMARY KEY, CATALOG_NUM TEXT, PRICE INTEGER)",
                "INSERT INTO TBL_PRODUCTS VALUES (1, 'RTR-100', 100)",
                "INSERT INTO TBL_PRODUCTS VALUES (2, 'SW-200', 20)");
            return folder;
        }

        private static void Exec(string dbPath, params string[] statements)
        {
            // Each call opens its own connection and disposes it before returning, so no
            // connection stays open while the builder runs.
            using (var connection = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;"))
            {
                connection.Open();
                foreach (string sql in statements)
                    using (var command = new SQLiteCommand(sql, connection))
                        command.ExecuteNonQuery();
            }
        }

        private static List<string> Products(string dbPath)
        {
            var rows = new List<string>();
            using (var connection = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;"))
            using (var command = new SQLiteCommand("SELECT PRODUCT_ID, CATALOG_NUM, PRICE FROM TBL_PRODUCTS ORDER BY PRODUCT_ID", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(reader.GetInt64(0) + " " + reader.GetString(1) + " " + reader.GetInt64(2));
            }
            return rows;
        }

        /// <summary>A package zip named as the update server names them (runtime-version-type).</summary>
        private string MakeZip(string name, Dictionary<string, string> entries)
        {
            string path = Path.Combine(_dir, "downloads", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var zip = new ZipFile())
            {
                foreach (var entry in entries)
                {
                    // Folder entries come first, as in the server's zips (the extractor makes no folders itself).
                    if (entry.Key.Contains("/") && zip[Path.GetDirectoryName(entry.Key) + "/"] == null)
                        zip.AddDirectoryByName(Path.GetDirectoryName(entry.Key));
                    zip.AddEntry(entry.Key, entry.Value);
                }
                // Each name in the dictionary becomes a zip entry, so a name such as
                // bin/ReadMe.txt keeps its bin folder when extracted.
                zip.Save(path);
            }
            return path;
        }

        private static UpdatePackage Package(string zip) =>
            new UpdatePackage(UpdateType.Delta, "2.0.0.0", new List<UrlData> { new UrlData("http://127.0.0.1/" + Path.GetFileName(zip), null) { FilePathOnDisk = zip } });

        /// <summary>Runs one build and waits for its end event.</summary>
        private (bool ok, BuildFailStatus status, VersionInfo versions) Build(DdsResponse response, DbInfoManager dbs, IList<string> privateContentFiles = null)
        {
            // DbsRootFolder is static, so each build points it at this test's own dbs folder
            // before the builder is made, and the first test checks that the clone lands under it.
            DbInfoManager.DbsRootFolder = Path.Combine(_dir, "dbs");
            var builder = new UpdateBuilder(Path.Combine(_dir, "update"), "RT1", dbs, CancellationToken.None, null);
            // The result starts as a failure with status Uninitialized, so if neither event has
            // fired by the time BuildUpdateFolder returns, the build reads as failed.
            var result = (ok: false, status: BuildFailStatus.Uninitialized, versions: (VersionInfo)null);
            builder.BuildSuccededEvent += (target, versions) => result = (true, BuildFailStatus.Uninitialized, versions);
            builder.BuildFailedEvent += (status, target, versions) => result = (false, status, versions);
            builder.BuildUpdateFolder(response, privateContentFiles, new VersionInfo { SoftwareVersion = "1.0.0.0", DBVersion = "1.0.0.0", FileVersion = "1.0.0.0" });
            return result;
        }

        /// <summary>
        /// The script is made of blocks separated by blank lines: an insert whose rows follow one
        /// per line, then an update and a delete, each split over two lines. Applied to the working
        /// rows, it gives 1 RTR-100 120, 3 RTR-300 300 and 4 SW-400 40.
        /// </summary>
        private const string P1 =
            "INSERT INTO TBL_PRODUCTS (PRODUCT_ID, CATALOG_NUM, PRICE) VALUES\n(3, 'RTR-300', 300)\n(4, 'SW-400', 40)\n\n" +
            "UPDATE TBL_PRODUCTS SET PRICE = 120\nWHERE PRODUCT_ID = 1\n\n" +
            "DELETE FROM TBL_PRODUCTS\nWHERE PRODUCT_ID = 2\n";

        [Fact]
        public void BuildsTheUpdateFolderAndUpdatesACloneOfTheContentDatabase()
        {
            string workingFolder = MakeWorkingDb();
            var dbs = new DbInfoManager("Sqlite", workingFolder);
            var response = new DdsResponse();
            // The software zip carries one file under bin, and the database zip carries the P1
            // script.
            response.SoftwarePackages.Add(Package(MakeZip("RT1-2.0.0.0-P1-SW.zip", new Dictionary<string, string> { ["bin/ReadMe.txt"] = "release 2" })));
            response.DbPackages.Add(Package(MakeZip("RT1-2.0.0.0-P1-DB.zip", new Dictionary<string, string> { ["001_products.sql"] = P1 })));

            var result = Build(response, dbs);

            Assert.True(result.ok);
            Assert.Equal("2.0.0.0", result.versions.SoftwareVersion);
            Assert.Equal("2.0.0.0", result.versions.DBVersion);
            // Software files are extracted under update/Software, keeping the zip's bin folder.
            Assert.Equal("release 2", File.ReadAllText(Path.Combine(_dir, "update", "Software", "bin", "ReadMe.txt")));
            // NextDb is the clone that the script ran on, and its rows show the insert, the update
            // and the delete applied.
            Assert.Equal(new[] { "1 RTR-100 120", "3 RTR-300 300", "4 SW-400 40" }, Products(dbs.NextDb.FullPath));
            Assert.StartsWith(DbInfoManager.DbsRootFolder, dbs.NextDb.FullPath);
            // The working lib.sqlite still holds its original two rows, so only the clone was
            // changed.
            Assert.Equal(new[] { "1 RTR-100 100", "2 SW-200 20" }, Products(Path.Combine(workingFolder, "lib.sqlite")));
            // The build writes nxvalidation.ini under Database/bin, and the test only checks that
            // it contains the line DBType = 3.
            Assert.Contains("DBType = 3", File.ReadAllText(Path.Combine(_dir, "update", "Database", "bin", "nxvalidation.ini")));
        }

        /// <summary>An "Update" block with a column list: each line gives the values in column order, blanks skipped.</summary>
        [Fact]
        public void AnUpdateBlockWithAColumnListSetsTheGivenColumns()
        {
            var dbs = new DbInfoManager("Sqlite", MakeWorkingDb());
            var response = new DdsResponse();
            // Line one sets PRICE to 150 and CATALOG_NUM to 'RTR-150' for product 1. Line two
            // gives 25 and leaves the second value empty, so product 2 keeps SW-200 and only its
            // price becomes 25.
            response.DbPackages.Add(Package(MakeZip("RT1-2.0.0.0-P1-DB.zip", new Dictionary<string, string>
            {
                ["001_products.sql"] = "Update TBL_PRODUCTS SET (PRICE,CATALOG_NUM)\n= 150\u00ff'RTR-150' WHERE PRODUCT_ID = 1\n= 25\u00ff WHERE PRODUCT_ID = 2\n"
            })));

            var result = Build(response, dbs);

            Assert.True(result.ok);
            Assert.Equal(new[] { "1 RTR-150 150", "2 SW-200 25" }, Products(dbs.NextDb.FullPath));
        }

        /// <summary>
        /// A private catalogue prepared for the merge: folders 2 > 3 hold its product, folders 4 > 5 hold
        /// nothing, so both of those go.
        /// </summary>
        [Fact]
        public void PreparingPrivateContentRemovesTheFoldersThatHoldNoProduct()
        {
            // The catalogue and the private database both have TBL_PRODUCTS. The private database
            // also gets the folder and product-related tables, which stay empty except for one
            // product, four folders and one folder entry.
            string catalog = Path.Combine(_dir, "catalog.sqlite");
            Exec(catalog, "CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER, CATALOG_NUM TEXT, VENDOR_ID INTEGER)",
                "INSERT INTO TBL_PRODUCTS VALUES (1, 'RTR-100', 19)");
            string privateDb = Path.Combine(_dir, "private.sqlite");
            Exec(privateDb,
                "CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER, CATALOG_NUM TEXT, VENDOR_ID INTEGER)",
                "CREATE TABLE TBL_FOLDERS (FOLDER_ID INTEGER, PARENT_FOLDER_ID INTEGER)",
                "CREATE TABLE TBL_FOLDER_CONTENTS (FOLDER_ID INTEGER, PRODUCT_ID INTEGER)",
                "CREATE TABLE TBL_ITEM_ATTRIBUTES (PRODUCT_ID INTEGER, ATTRIBUTE_ID INTEGER)",
                "CREATE TABLE TBL_NRE_ITEM_PROPERTY (PRODUCT_ID INTEGER, PROPERTY_ID INTEGER)",
                "CREATE TABLE TBL_DEVICE_CONFIG (PRODUCT_ID INTEGER, BASE_PRODUCT_ID INTEGER)",
                "CREATE TABLE TBL_PRODUCT_UPDATE (PRODUCT_ID INTEGER)",
                "CREATE TABLE TBL_PRICES (PRODUCT_ID INTEGER, PL_ID INTEGER)",
                "CREATE TABLE TBL_PRODUCT_LAYOUT (PRODUCT_ID INTEGER, LAYOUT_ID INTEGER)",
                "CREATE TABLE TBL_LAYOUT_DETAILS (LAYOUT_ID INTEGER)",
                "CREATE TABLE TBL_LAYOUT_VIEW (LAYOUT_ID INTEGER)",
                "INSERT INTO TBL_PRODUCTS VALUES (120000001, 'OUR-1', 19)",
                "INSERT INTO TBL_FOLDERS VALUES (2, 1), (3, 2), (4, 1), (5, 4)",
                "INSERT INTO TBL_FOLDER_CONTENTS VALUES (3, 120000001)");

            // The database is disposed right after the call, so the folders are read back over a
            // new connection.
            using (var db = new SQLiteDatabase(new DbInfo(privateDb, DbType.Sqlite), CancellationToken.None))
                Assert.True(PrivateContentHandler.SprintPrivateContentHandler.PreApplyPrivateContentFromSqliteToSqlite(db, catalog, CancellationToken.None));

            var folders = new List<long>();
            using (var connection = new SQLiteConnection("Data Source=" + privateDb + ";Version=3;"))
            using (var command = new SQLiteCommand("SELECT FOLDER_ID FROM TBL_FOLDERS ORDER BY FOLDER_ID", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        folders.Add(reader.GetInt64(0));
            }
            // Folder 3 holds the product and folder 2 is its parent, so both remain, while the
            // empty branch of folders 4 and 5 is gone.
            Assert.Equal(new long[] { 2, 3 }, folders);
        }

        [Fact]
        public void ANewFormatPackageRunsItsScriptsAgainstTheAttachedSchema()
        {
            string workingFolder = MakeWorkingDb();
            var dbs = new DbInfoManager("Sqlite", workingFolder);
            string schemaDb = Path.Combine(_dir, "schema.sqlite");
            Exec(schemaDb, "CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER, CATALOG_NUM TEXT, PRICE INTEGER)", "INSERT INTO TBL_PRODUCTS VALUES (7, 'AP-700', 70)");
            string zip = Path.Combine(_dir, "downloads", "RT1-2.0.0.0-P1-DB.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            // This zip is built by hand because the schema entry is a binary SQLite file added
            // from disk and renamed to DB/Schema/lib.sqlite, inside the Schema, Pre, Post and
            // Maintenance folders.
            using (var z = new ZipFile())
            {
                foreach (string folder in new[] { "DB", "DB/Schema", "DB/Pre", "DB/Post", "DB/Maintenance" })
                    z.AddDirectoryByName(folder);
                z.AddFile(schemaDb, "DB/Schema").FileName = "DB/Schema/lib.sqlite";
                // The Pre script removes products priced under 50, here product 2 at 20. The Post
                // script copies product 7 from the schema database, reached under the name
                // Lib_src. Together they leave rows 1 and 7.
                z.AddEntry("DB/Pre/01_clear.sql", "DELETE FROM TBL_PRODUCTS WHERE PRICE < 50;");
                z.AddEntry("DB/Post/01_copy.sql", "INSERT INTO TBL_PRODUCTS SELECT * FROM Lib_src.TBL_PRODUCTS;");
                z.Save(zip);
            }
            var response = new DdsResponse();
            response.DbPackages.Add(Package(zip));

            var result = Build(response, dbs);

            Assert.True(result.ok);
            Assert.Equal(new[] { "1 RTR-100 100", "7 AP-700 70" }, Products(dbs.NextDb.FullPath));
        }

        [Fact]
        public void ADownloadOfPrivateContentOnlyBuildsItsFiles()
        {
            var dbs = new DbInfoManager("Sqlite", MakeWorkingDb());
            string zip = MakeZip("Private-Templates.zip", new Dictionary<string, string> { ["Templates/plan.txt"] = "our plan" });

            // The service passes no response when only private content was downloaded.
            var result = Build(null, dbs, new List<string> { zip });

            // The status is passed as the failure message, so a failed build shows its reason.
            Assert.True(result.ok, result.status.ToString());
            // Private content is extracted under update/DataContent/bin and keeps the zip's
            // Templates folder.
            Assert.Equal("our plan", File.ReadAllText(Path.Combine(_dir, "update", "DataContent", "bin", "Templates", "plan.txt")));
        }

        [Fact]
        public void AMissingPackageFailsTheBuildAndLeavesTheWorkingDatabase()
        {
            string workingFolder = MakeWorkingDb();
            var dbs = new DbInfoManager("Sqlite", workingFolder);
            var response = new DdsResponse();
            // Nothing is ever written at this path, so the package's zip does not exist.
            response.DbPackages.Add(Package(Path.Combine(_dir, "downloads", "RT1-2.0.0.0-P1-DB.zip")));

            var result = Build(response, dbs);

            Assert.False(result.ok);
            // Both flags are set together in the reported status.
            Assert.Equal(BuildFailStatus.GeneralError | BuildFailStatus.PreparedUpdateCorrupt, result.status);
            // The working database still holds its original rows after the failed build.
            Assert.Equal(new[] { "1 RTR-100 100", "2 SW-200 20" }, Products(Path.Combine(workingFolder, "lib.sqlite")));
        }
    }
}
