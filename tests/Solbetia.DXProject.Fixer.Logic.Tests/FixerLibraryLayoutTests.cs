/*
 * One fixer case: a project product whose name matches a library product but whose layout uses a
 * different set of view types. MakeDb builds each SQLite database in a per-test temp folder from
 * the shared schema plus inserted rows. Invoker.Proceed then rewrites the project database against
 * the library, and Join reads the result back as one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using Solbetia.DXProject.Fixer.Interface;
using Solbetia.DXProject.Fixer.Logic;
using Xunit;

// The fixer on a library and a project database made here, as in FixerTests.
public class FixerLibraryLayoutTests : IDisposable
{
    /// <summary>
    /// Only the first four tables get rows here; the others are created empty so that both
    /// databases hold the full set of tables.
    /// </summary>
    const string Schema =
        "CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER PRIMARY KEY, PRODUCT_NAME TEXT);" +
        "CREATE TABLE TBL_PRODUCT_LAYOUT (PRODUCT_ID INTEGER PRIMARY KEY, LAYOUT_ID INTEGER);" +
        "CREATE TABLE TBL_LAYOUT_VIEW (LAYOUT_VIEW_ID INTEGER PRIMARY KEY, LAYOUT_ID INTEGER, VIEW_TYPE_ID INTEGER, SYMBOL_ID INTEGER);" +
        "CREATE TABLE TBL_SYMBOLS (SYMBOL_ID INTEGER PRIMARY KEY, SYMBOL_NAME TEXT, FILE_UPDATE_DATE DATETIME);" +
        "CREATE TABLE TBLP_METAFILE_DATA (SYMBOL_ID INTEGER);" +
        "CREATE TABLE TBL_LAYOUT_VIEW_SLOTS (LAYOUT_VIEW_ID INTEGER);" +
        "CREATE TABLE TBL_LAYOUT_DETAILS (LAYOUT_ID INTEGER);" +
        "CREATE TABLE TBL_LAYOUT_SLOT_NAME (LAYOUT_ID INTEGER);" +
        "CREATE TABLE TBLP_GRAPHICAL_OBJECTS (OBJ_ID INTEGER, LAYOUT_ID INTEGER);" +
        "CREATE TABLE TBL_PRODUCT_INFO (PRODUCT_ID INTEGER);" +
        "CREATE TABLE TBL_PRODUCTS_SIZE (PRODUCT_ID INTEGER);" +
        "CREATE TABLE TBL_PRODUCT_UPDATE (PRODUCT_ID INTEGER);" +
        "CREATE TABLE TBLP_DEVICE_INSTANCE (DEVICE_ID INTEGER, PRODUCT_ID INTEGER);";

    /// <summary>
    /// Each test gets a new instance and so a new folder, and Dispose deletes it while ignoring any
    /// failure.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "fixer" + Guid.NewGuid().ToString("N"));

    public FixerLibraryLayoutTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

    HostConnection MakeDb(string name, string data)
    {
        // The database file is created under dir, and the schema and rows run as one batch. The
        // tests dispose the returned connection through using.
        var db = new HostConnection(HostDatabases.ConnectionString(Path.Combine(dir, name)));
        db.ExecuteSQL(Schema + data);
        return db;
    }

    static string Join(IConnection db, string sql)
    {
        var items = new List<string>();
        // Join reads column 0 of each row as a string, so every query joins its fields with ||
        // into one text column. For example, a product 10 with layout 101 gives '10:101'.
        db.ProceedVoidMethod(sql, r => items.Add(r.GetString(0)));
        return string.Join(",", items);
    }

    [Fact]
    public void Proceed_LibraryLayoutWithOtherViewTypes_LeavesLayoutUnmatched()
    {
        // Library layout 100 has views of types 1 and 2, and project layout 7 has types 1 and 3.
        // The type-1 symbols share the same name and date, so only the other view types differ.
        using (var lib = MakeDb("lib.sqlite",
            "INSERT INTO TBL_PRODUCTS VALUES (10,'RTR-1');" +
            "INSERT INTO TBL_PRODUCT_LAYOUT VALUES (10,100);" +
            "INSERT INTO TBL_LAYOUT_VIEW VALUES (1000,100,1,500),(1001,100,2,501);" +
            "INSERT INTO TBL_SYMBOLS VALUES (500,'rtr.emf','2020-01-01'),(501,'rtr-front.emf','2020-01-01');"))
        using (var prj = MakeDb("prj.sqlite",
            "INSERT INTO TBL_PRODUCTS VALUES (3,'RTR-1');" +
            "INSERT INTO TBL_PRODUCT_LAYOUT VALUES (3,7);" +
            "INSERT INTO TBL_LAYOUT_VIEW VALUES (70,7,1,50),(71,7,3,51);" +
            "INSERT INTO TBL_SYMBOLS VALUES (50,'rtr.emf','2020-01-01'),(51,'rtr-rear.emf','2020-01-01');"))
        {
            // A null logger is accepted, and Proceed still reports success.
            Assert.True(Invoker.Proceed(lib, prj, null));

            // The product takes the library id; its own drawing is kept, moved above the library ids.
            Assert.Equal("10:101", Join(prj, "SELECT PRODUCT_ID || ':' || LAYOUT_ID FROM TBL_PRODUCT_LAYOUT"));
        }
    }
}
