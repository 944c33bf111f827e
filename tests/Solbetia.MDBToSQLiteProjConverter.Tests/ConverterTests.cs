/*
 * Builds small DataTables shaped like Jet's column and index schema rowsets and feeds them to the
 * generators in place of a live Access read. The resulting CREATE TABLE and CREATE INDEX text is
 * checked, then run on a fresh SQLite file to show that the unique index rejects a duplicate key.
 * Other tests check that an unmapped OleDbType gives no SQL plus a logged error, and that
 * Logic.CleanupAllData empties some tables and keeps others. The constructor gives each test its
 * own temp folder and routes logger errors into the static Errors list. Dispose removes that
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using JalreTix;
using JalreTix.interfaces;
using Solbetia.MDBToSQLiteProjConverter;
using Xunit;

// The Access read (Jet OLE DB) does not run here; these run the SQLite side of Logic.Convert:
// the CREATE TABLE / CREATE INDEX text it makes from Jet's schema rowsets, run on a template copy,
// and the SQLite clean-up.
public class ConverterTests : IDisposable
{
    /// <summary>
    /// Static, so every test instance and the nested ListLogger share one list. Errors from earlier
    /// tests stay in it, which is why tests only check that an expected message is present.
    /// WriteError locks it before adding.
    /// </summary>
    static readonly List<string> Errors = new List<string>();
    /// <summary>
    /// Guid format "N" gives 32 hex digits without dashes, so each test's folder name is unique.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "mdbconv" + Guid.NewGuid().ToString("N"));

    public ConverterTests()
    {
        Directory.CreateDirectory(dir);
        // The logger must be installed before any code under test runs; otherwise the error
        // checked in UnknownAccessType_GivesNoTableAndIsLogged would not reach Errors.
        ElterixLogger.InitManager(new ListLogger());
    }
    /// <summary>
    /// Any exception from the delete, such as a file still held open, is ignored so clean-up cannot
    /// fail a test.
    /// </summary>
    public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

    /// <summary>
    /// Arguments come in pairs of column name and OleDbType. Each pair becomes one nullable row.
    /// </summary>
    static DataTable Columns(params object[] rows)
    {
        var t = new DataTable();
        t.Columns.Add("COLUMN_NAME", typeof(string));
        t.Columns.Add("DATA_TYPE", typeof(int));
        t.Columns.Add("ORDINAL_POSITION", typeof(long));
        t.Columns.Add("IS_NULLABLE", typeof(bool));
        // ORDINAL_POSITION is rows.Length - i, so the first pair gets the highest ordinal. For
        // PRICE, PRODUCT_NAME, PRODUCT_ID (6 items) the ordinals are 6, 4 and 2.
        for (int i = 0; i < rows.Length; i += 2)
            t.Rows.Add(rows[i], (int)(OleDbType)rows[i + 1], (long)(rows.Length - i), true);
        return t;
    }

    /// <summary>
    /// Arguments come in triples of index name, column name and unique flag, one row per indexed
    /// column. A multi-column index repeats its name on each row.
    /// </summary>
    static DataTable Indexes(params object[] rows)
    {
        var t = new DataTable();
        t.Columns.Add("INDEX_NAME", typeof(string));
        t.Columns.Add("COLUMN_NAME", typeof(string));
        t.Columns.Add("UNIQUE", typeof(bool));
        for (int i = 0; i < rows.Length; i += 3) t.Rows.Add(rows[i], rows[i + 1], rows[i + 2]);
        return t;
    }

    [Fact]
    public void SchemaFromJetRowsets_CreatesTablesAndIndexesInSqlite()
    {
        // Ordinals are given in reverse so the columns come out sorted by ORDINAL_POSITION.
        string sql = CreateTableInfo.GenerateSQL("TBL_PRODUCTS", Columns(
            "PRICE", OleDbType.Double, "PRODUCT_NAME", OleDbType.VarWChar, "PRODUCT_ID", OleDbType.Integer));
        // The type mapping shown here is Integer to INTEGER, VarWChar to TEXT and Double to
        // DOUBLE. Table and column names are single-quoted.
        Assert.Equal("CREATE TABLE 'TBL_PRODUCTS' ('PRODUCT_ID' INTEGER, 'PRODUCT_NAME' TEXT, 'PRICE' DOUBLE)", sql);

        // The set already holds "PrimaryKey", so the name derived from "Primary Key" collides and
        // comes back as "PrimaryKey1".
        var created = new HashSet<string> { "PrimaryKey" };
        List<string> idx = CreateIndexInfo.GenerateSQL("TBL_PRODUCTS", Indexes(
            "Primary Key", "PRODUCT_ID", true, "NameIdx", "PRODUCT_NAME", false, "NameIdx", "PRICE", false), created);
        // The two NameIdx rows merge into one non-unique index, with its columns in row order.
        Assert.Equal(new[] {
            "CREATE UNIQUE INDEX \"PrimaryKey1\" ON \"TBL_PRODUCTS\" ('PRODUCT_ID')",
            "CREATE INDEX \"NameIdx\" ON \"TBL_PRODUCTS\" ('PRODUCT_NAME', 'PRICE')" }, idx);

        using (var con = new SQLiteConnection("Data Source=" + Path.Combine(dir, "dest.sqlite")))
        {
            con.Open();
            // The table statement runs first because each CREATE INDEX refers to it.
            foreach (string s in new[] { sql }.Concat(idx)) new SQLiteCommand(s, con).ExecuteNonQuery();
            new SQLiteCommand("INSERT INTO TBL_PRODUCTS VALUES (1,'RTR',9.5)", con).ExecuteNonQuery();
            // PRODUCT_ID 1 already exists, so the unique index makes this second insert throw.
            Assert.Throws<SQLiteException>(() => new SQLiteCommand("INSERT INTO TBL_PRODUCTS VALUES (1,'SW',1)", con).ExecuteNonQuery());
        }
    }

    [Fact]
    public void UnknownAccessType_GivesNoTableAndIsLogged()
    {
        // Variant has no SQLite mapping here, so no statement is produced.
        Assert.Null(CreateTableInfo.GenerateSQL("TBL_X", Columns("C", OleDbType.Variant)));
        Assert.Contains(Errors, e => e.Contains("Data type Variant in column C in table TBL_X"));
    }

    [Fact]
    public void CleanupAllData_EmptiesTblTablesButLayoutOnes()
    {
        string db = Path.Combine(dir, "lib.sqlite");
        using (var con = new SQLiteConnection("Data Source=" + db))
        {
            con.Open();
            // One command runs every statement. TBL_PRODUCTS gets two rows and the other tables
            // one each, so a cleared table and a kept table give different counts.
            new SQLiteCommand("CREATE TABLE TBL_PRODUCTS (ID INTEGER); CREATE TABLE TBL_LOOKUP (ID INTEGER); CREATE TABLE SETTINGS (ID INTEGER);" +
                "INSERT INTO TBL_PRODUCTS VALUES (1),(2); INSERT INTO TBL_LOOKUP VALUES (1); INSERT INTO SETTINGS VALUES (1);", con).ExecuteNonQuery();
        }
        // The setup connection is already disposed at this point, and CleanupAllData opens the
        // file by its path.
        Assert.True(Logic.CleanupAllData(db));
        using (var con = new SQLiteConnection("Data Source=" + db))
        {
            con.Open();
            // SQLite returns COUNT(*) as a 64-bit integer, hence the cast to long.
            Func<string, long> count = t => (long)new SQLiteCommand("SELECT COUNT(*) FROM " + t, con).ExecuteScalar();
            Assert.Equal(0, count("TBL_PRODUCTS"));
            Assert.Equal(1, count("TBL_LOOKUP"));
            Assert.Equal(1, count("SETTINGS"));
        }
    }

    /// <summary>
    /// Implements logger, manager and factory at once, each returning this same object. Only error
    /// writes are kept; the other levels do nothing.
    /// </summary>
    class ListLogger : ILogger, ILoggerManager, ILoggerFactory
    {
        public ILogger DefaultLogger => this;
        public ILogger GetLogger(string loggerName) => this;
        public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
        public ILoggerManager CreateLoggerManager() => this;
        public void WriteFatal(object obj) { }
        public void WriteFatal(object obj, Exception exception) { }
        public void WriteError(object obj) { lock (Errors) Errors.Add(obj?.ToString()); }
        public void WriteError(object obj, Exception exception) { WriteError(obj); }
        public void WriteWarning(object obj) { }
        public void WriteWarning(object obj, Exception exception) { }
        public void WriteInfo(object obj) { }
        public void WriteInfo(object obj, Exception exception) { }
        public void WriteDebug(object obj) { }
        public void WriteDebug(object obj, Exception exception) { }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
        /// <summary>
        /// The string overload forwards to the object overload, so both forms of error land in
        /// Errors.
        /// </summary>
        public void WriteError(string message, string assemblyName, string className, string methodName) { WriteError((object)message); }
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
    }
}
