// Stands in for the native host's project and library databases, which the parts reach by the
// connection string the host hands them (the glue's project counts) or by the connection it holds
// (the project fixer, see FixCommand). The host writes them, once a run, as SQLite databases in a
// folder of its own under the temp folder: the library's products (DeviceLibrary.txt, vendor ids
// from DeviceCatalog.txt) and the open project's products and device instances. Each product has one
// drawing: a layout, its view and a symbol named after the catalogue number. The library numbers
// them by product id; a project numbers them 1, 2, ... in the order its devices first use them, as
// a project copies what it uses from the library. They are reached through ODBC with the SQLite3
// driver of unixODBC (Debian's unixodbc and libsqliteodbc).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace Host
{
    public static class HostDatabases
    {
        private const string Tables =
            "CREATE TABLE TBL_VENDORS (VENDOR_ID INTEGER PRIMARY KEY, VENDOR_NAME TEXT);" +
            "CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER PRIMARY KEY, PRODUCT_NAME TEXT, CATALOG_NUM TEXT, VENDOR_ID INTEGER, ITEM_TYPE_ID INTEGER);" +
            "CREATE TABLE TBL_PRODUCT_LAYOUT (PRODUCT_ID INTEGER PRIMARY KEY, LAYOUT_ID INTEGER);" +
            "CREATE TABLE TBL_LAYOUT_VIEW (LAYOUT_VIEW_ID INTEGER PRIMARY KEY, LAYOUT_ID INTEGER, VIEW_TYPE_ID INTEGER, SYMBOL_ID INTEGER);" +
            "CREATE TABLE TBL_SYMBOLS (SYMBOL_ID INTEGER PRIMARY KEY, SYMBOL_NAME TEXT, FILE_UPDATE_DATE DATETIME);" +
            "CREATE TABLE TBLP_METAFILE_DATA (SYMBOL_ID INTEGER);" +
            "CREATE TABLE TBL_LAYOUT_VIEW_SLOTS (LAYOUT_VIEW_ID INTEGER);" +
            "CREATE TABLE TBL_LAYOUT_DETAILS (LAYOUT_ID INTEGER);" +
            "CREATE TABLE TBL_LAYOUT_SLOT_NAME (LAYOUT_ID INTEGER);" +
            "CREATE TABLE TBL_PRODUCT_INFO (PRODUCT_ID INTEGER);" +
            "CREATE TABLE TBL_PRODUCTS_SIZE (PRODUCT_ID INTEGER);" +
            "CREATE TABLE TBL_PRODUCT_UPDATE (PRODUCT_ID INTEGER);" +
            "CREATE TABLE TBLP_DEVICE_INSTANCE (DEVICE_INSTANCE_ID INTEGER PRIMARY KEY, PRODUCT_ID INTEGER, PARENT_ID INTEGER);" +
            "CREATE TABLE TBLP_GRAPHICAL_OBJECTS (OBJ_ID INTEGER, LAYOUT_ID INTEGER)";

        private static readonly Dictionary<object, string> files = new Dictionary<object, string>();
        private static string folder;

        /// <summary>The ODBC connection string of a SQLite database file.</summary>
        public static string ConnectionString(string file)
        {
            return "Driver={SQLite3};Database=" + file;
        }

        /// <summary>The connection string of the project's database, written on first use.</summary>
        public static string ProjectConnectionString(HostProject project)
        {
            return ConnectionString(FileOf(project, project.Name, () =>
            {
                List<LibraryEntry> used = project.Devices.Where(d => d.Entry != null).Select(d => d.Entry).Distinct().ToList();
                return used.Select((e, i) => Tuple.Create(i + 1, e));
            }));
        }

        /// <summary>The connection string of the library database of the project's device library, written on first use.</summary>
        public static string LibraryConnectionString(HostProject project)
        {
            return ConnectionString(FileOf(project.Library, "Library", () => project.Library.Entries.Select(e => Tuple.Create(e.ProductId, e))));
        }

        private static string FileOf(object owner, string name, Func<IEnumerable<Tuple<int, LibraryEntry>>> products)
        {
            lock (files)
            {
                string file;
                if (files.TryGetValue(owner, out file)) return file;
                if (folder == null)
                {
                    folder = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(folder);
                    EventHandler removeFolder = (s, e) => { try { Directory.Delete(folder, true); } catch (IOException) { } };
                    AppDomain.CurrentDomain.ProcessExit += removeFolder;
                    AppDomain.CurrentDomain.DomainUnload += removeFolder;
                }
                file = Path.Combine(folder, string.Concat(name.Split(Path.GetInvalidFileNameChars())) + "-" + files.Count + ".sqlite");
                List<Tuple<int, LibraryEntry>> numbered = products().ToList();
                using (OdbcConnection c = new OdbcConnection(ConnectionString(file)))
                {
                    c.Open();
                    foreach (string table in Tables.Split(';')) Execute(c, table);
                    foreach (var vendor in numbered.Select(p => Tuple.Create(VendorId(p.Item2), p.Item2.Vendor)).Distinct())
                        Execute(c, "INSERT OR IGNORE INTO TBL_VENDORS VALUES (?, ?)", vendor.Item1, vendor.Item2);
                    foreach (var p in numbered)
                    {
                        Execute(c, "INSERT INTO TBL_PRODUCTS VALUES (?, ?, ?, ?, ?)", p.Item1, p.Item2.Name, p.Item2.CatalogNumber, VendorId(p.Item2), 0);
                        Execute(c, "INSERT INTO TBL_PRODUCT_LAYOUT VALUES (?, ?)", p.Item1, p.Item1);
                        Execute(c, "INSERT INTO TBL_LAYOUT_VIEW VALUES (?, ?, ?, ?)", p.Item1, p.Item1, 1, p.Item1);
                        Execute(c, "INSERT INTO TBL_SYMBOLS VALUES (?, ?, ?)", p.Item1, p.Item2.CatalogNumber + ".emf", "2026-01-01 00:00:00");
                    }
                    HostProject project = owner as HostProject;
                    if (project != null)
                    {
                        foreach (HostDevice d in project.Devices.Where(d => d.Entry != null))
                        {
                            int product = numbered.First(p => p.Item2 == d.Entry).Item1;
                            int parent = d.Parent == null || d.Parent.Entry == null ? 0 : d.Parent.Index;
                            Execute(c, "INSERT INTO TBLP_DEVICE_INSTANCE VALUES (?, ?, ?)", d.Index, product, parent);
                            Execute(c, "INSERT INTO TBLP_GRAPHICAL_OBJECTS VALUES (?, ?)", d.Index, product);
                        }
                    }
                }
                files[owner] = file;
                return file;
            }
        }

        /// <summary>The library's vendor id of a product (its catalogue's VendorID), 0 when it gives none.</summary>
        private static int VendorId(LibraryEntry entry)
        {
            object id = DeviceCatalog.Property(entry, "VendorID");
            return id == null ? 0 : Convert.ToInt32(id, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void Execute(OdbcConnection c, string sql, params object[] values)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, c))
            {
                foreach (object v in values) cmd.Parameters.AddWithValue("", v ?? "");
                cmd.ExecuteNonQuery();
            }
        }
    }
}
