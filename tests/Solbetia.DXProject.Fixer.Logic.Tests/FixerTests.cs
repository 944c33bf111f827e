/*
 * Each Proceed test gets its own temp folder holding a library and a project database built from
 * the same schema. It runs Invoker.Proceed and reads the rewritten project tables back with Join
 * as comma-separated strings. One further test runs the host program's fix command on Campus.xml
 * and checks its console output for the per-device renumbering lines. ListLogger captures the
 * fixer's messages into a list so that a test can look for one entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using Solbetia.DXProject.Fixer.Interface;
using Solbetia.DXProject.Fixer.Logic;
using Xunit;

// Runs the fixer on a library and a project SQLite database made here, over the host's connections: products matched by name
// take the library's product, layout, view and symbol ids; a project-only product and its drawing move above the library ids.
public class FixerTests : IDisposable
{
    /// <summary>
    /// Tables a test gives no rows stay empty. TBLP_DEVICE_INSTANCE and TBLP_GRAPHICAL_OBJECTS hold
    /// the project references that must follow the renumbered ids.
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

    readonly string dir = Path.Combine(Path.GetTempPath(), "fixer" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The log is filled through ListLogger in Proceed_RenumbersProjectIdsToLibrary.
    /// </summary>
    readonly List<string> log = new List<string>();

    public FixerTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

    HostConnection MakeDb(string name, string data)
    {
        var db = new HostConnection(HostDatabases.ConnectionString(Path.Combine(dir, name)));
        db.ExecuteSQL(Schema + data);
        return db;
    }

    static string Join(IConnection db, string sql)
    {
        var items = new List<string>();
        db.ProceedVoidMethod(sql, r => items.Add(r.GetString(0)));
        return string.Join(",", items);
    }

    /// <summary>
    /// The host's fix command (Host Campus.xml fix) on the project it has open: the project's database
    /// numbers its products in the order its devices use them; the fixer gives them the library's ids.
    /// </summary>
    [Fact]
    public void TheHostRenumbersTheOpenProjectsProductsAfterItsLibrary()
    {
        // Console output is redirected to capture the report and restored in finally, so later
        // code writes to the real console even if Main throws.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // Main must return 0. The project file is taken from the test's base directory, and
            // "fix" selects the command.
            Assert.Equal(0, Program.Main(new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Campus.xml"), "fix" }));
        }
        finally
        {
            Console.SetOut(console);
        }
        // Splitting on '\n' and trimming each line strips any '\r' and indentation, so the exact
        // line matches below hold.
        string[] lines = output.ToString().Split('\n').Select(l => l.Trim()).ToArray();
        Assert.Contains("Fixer done", lines);
        // Each line reads 'name (catalog number): product old -> new'. The new ids follow the
        // library rather than the order of use: product 2 becomes 1003 while product 3 becomes
        // 1002.
        Assert.Contains("Core 1 (C9300-24T): product 1 -> 1001", lines);
        Assert.Contains("Uplink module (C9300-NM-8X): product 2 -> 1003", lines);
        Assert.Contains("Edge (ISR4331/K9): product 3 -> 1002", lines);
        Assert.Contains("Server 1 (P19766-B21): product 4 -> 1005", lines);
    }

    [Fact]
    public void Proceed_RenumbersProjectIdsToLibrary()
    {
        // The library holds RTR-1 as 10 and SW-2 as 20. The project holds them as 3 and 4, plus a
        // project-only LOCAL whose id, 10, collides with the library's RTR-1.
        using (var lib = MakeDb("lib.sqlite",
            "INSERT INTO TBL_PRODUCTS VALUES (10,'RTR-1'),(20,'SW-2');" +
            "INSERT INTO TBL_PRODUCT_LAYOUT VALUES (10,100),(20,200);" +
            "INSERT INTO TBL_LAYOUT_VIEW VALUES (1000,100,1,500),(2000,200,1,600);" +
            "INSERT INTO TBL_SYMBOLS VALUES (500,'rtr.emf','2020-01-01'),(600,'sw.emf','2020-01-01');"))
        using (var prj = MakeDb("prj.sqlite",
            "INSERT INTO TBL_PRODUCTS VALUES (3,'RTR-1'),(4,'SW-2'),(10,'LOCAL');" +
            "INSERT INTO TBL_PRODUCT_LAYOUT VALUES (3,7),(4,8),(10,9);" +
            "INSERT INTO TBL_LAYOUT_VIEW VALUES (70,7,1,50),(80,8,1,60),(90,9,1,90);" +
            "INSERT INTO TBL_SYMBOLS VALUES (50,'rtr.emf','2020-01-01'),(60,'sw.emf','2020-01-01'),(90,'local.emf','2021-01-01');" +
            "INSERT INTO TBLP_DEVICE_INSTANCE VALUES (1,3),(2,4),(3,10);" +
            "INSERT INTO TBLP_GRAPHICAL_OBJECTS VALUES (1,7),(2,8);"))
        {
            // With a logger attached, Proceed reports success and records its messages in log.
            Assert.True(Invoker.Proceed(lib, prj, new ListLogger(log)));

            // RTR-1 goes from 3 to 10 and SW-2 from 4 to 20 by name. LOCAL has no match, so it
            // moves from 10 to 21, one above the library maximum of 20.
            Assert.Equal("10:RTR-1,20:SW-2,21:LOCAL", Join(prj, "SELECT PRODUCT_ID || ':' || PRODUCT_NAME FROM TBL_PRODUCTS ORDER BY PRODUCT_ID"));
            // Layouts follow: 7 becomes 100 and 8 becomes 200, and LOCAL's 9 becomes 201, above
            // the library maximum of 200. Likewise view 90 becomes 2001 and symbol 90 becomes 601.
            Assert.Equal("10:100,20:200,21:201", Join(prj, "SELECT PRODUCT_ID || ':' || LAYOUT_ID FROM TBL_PRODUCT_LAYOUT ORDER BY PRODUCT_ID"));
            Assert.Equal("1000:100:500,2000:200:600,2001:201:601", Join(prj, "SELECT LAYOUT_VIEW_ID || ':' || LAYOUT_ID || ':' || SYMBOL_ID FROM TBL_LAYOUT_VIEW ORDER BY LAYOUT_ID"));
            // Device 3 pointed at the project's own product 10 and ends on 21, while device 1 ends
            // on the library's 10, so old id 10 and new id 10 are not confused.
            Assert.Equal("1:10,2:20,3:21", Join(prj, "SELECT DEVICE_ID || ':' || PRODUCT_ID FROM TBLP_DEVICE_INSTANCE ORDER BY DEVICE_ID"));
            // Graphical objects reference layouts only, and 7 and 8 become 100 and 200.
            Assert.Equal("1:100,2:200", Join(prj, "SELECT OBJ_ID || ':' || LAYOUT_ID FROM TBLP_GRAPHICAL_OBJECTS ORDER BY OBJ_ID"));
            Assert.Contains(log, l => l.Contains("Add Unmatched ProductName='LOCAL'"));
        }
    }

    [Fact]
    public void Proceed_NewerLibrarySymbolUnderOtherName_LeavesLayoutUnmatched()
    {
        // The library's only symbol has another name and a later update date than the project's,
        // so the project layout is not matched to it.
        using (var lib = MakeDb("lib.sqlite",
            "INSERT INTO TBL_PRODUCTS VALUES (10,'RTR-1');" +
            "INSERT INTO TBL_PRODUCT_LAYOUT VALUES (10,100);" +
            "INSERT INTO TBL_LAYOUT_VIEW VALUES (1000,100,1,500);" +
            "INSERT INTO TBL_SYMBOLS VALUES (500,'rtr-v2.emf','2022-01-01');"))
        using (var prj = MakeDb("prj.sqlite",
            "INSERT INTO TBL_PRODUCTS VALUES (3,'RTR-1');" +
            "INSERT INTO TBL_PRODUCT_LAYOUT VALUES (3,7);" +
            "INSERT INTO TBL_LAYOUT_VIEW VALUES (70,7,1,50);" +
            "INSERT INTO TBL_SYMBOLS VALUES (50,'rtr.emf','2020-01-01');"))
        {
            // The return value is not checked here; only the rewritten rows are.
            Invoker.Proceed(lib, prj, null);

            // The product takes the library id; its own drawing (layout, view, symbol) is kept, moved above the library ids.
            Assert.Equal("10:101", Join(prj, "SELECT PRODUCT_ID || ':' || LAYOUT_ID FROM TBL_PRODUCT_LAYOUT"));
            // The library maxima of 100, 1000 and 500 give layout 7 to 101, view 70 to 1001 and
            // symbol 50 to 501.
            Assert.Equal("1001:101:501", Join(prj, "SELECT LAYOUT_VIEW_ID || ':' || LAYOUT_ID || ':' || SYMBOL_ID FROM TBL_LAYOUT_VIEW"));
        }
    }

    /// <summary>
    /// ListLogger puts error, warning and info messages into one list without their level.
    /// </summary>
    class ListLogger : ILogger
    {
        readonly List<string> log;
        public ListLogger(List<string> log) { this.log = log; }
        public void LogError(string msg) { log.Add(msg); }
        public void LogWarning(string msg) { log.Add(msg); }
        public void LogInfo(string msg) { log.Add(msg); }
    }
}
