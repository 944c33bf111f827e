/*
 * Uses the query manager and the validation model against a project opened through NativeHost. The
 * static constructor runs once per process: it points XDG_CONFIG_HOME at a temp folder, builds the
 * library and online-price SQLite databases from SQL scripts, and writes price-list settings XML
 * under the user folder. Each instance opens Branch.xml and writes an infolog that turns online
 * pricing on. Find checks the vendor list and then searches the library across every vendor, while
 * Tables builds and fills the expanded or collapsed device tables that Validate works on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DxAPI;
using Host;
using MitaVel;
using NNetDX.QueryBuilder;
using NNetDX.Validation;
using Xunit;

namespace NNetDX.Tests
{
    /// <summary>
    /// The query manager and the validation model as the host's Find and Validate windows use them:
    /// a project open in the host stand-in, the library database beside the host, the user's
    /// price-list settings and Cisco's up-to-date price file under a temp application-data folder.
    /// </summary>
    public class NNetDXTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(NNetDXTests).Assembly.Location);
        /// <summary>
        /// Static, so the folder is shared by every instance and by NNetDXBranchProjectTests, which
        /// builds this fixture.
        /// </summary>
        private static readonly string AppData = Path.Combine(Path.GetTempPath(), "nnetdx-" + Guid.NewGuid().ToString("N"));
        private static readonly string UserFolder = Path.Combine(AppData, "Solbetia", "DesignXpert");
        private readonly HostProject project;

        static NNetDXTests()
        {
            // Set before any setting is read, so the user folder under AppData is the one found.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            MakeDb("Library.sql", Path.Combine(Dir, "Library.sqlite"));
            MakeDb("CiscoPrices.sql", Path.Combine(UserFolder, "OnlinePrices", "Cisco.sqlite"));
            // Elements are qualified with this namespace, while the attributes stay unqualified.
            XNamespace ns = "Vendor-Pricelist";
            Directory.CreateDirectory(Path.Combine(UserFolder, "PriceList"));
            new XElement(ns + "PricelistSettings",
                new XElement(ns + "VendorPricelist", new XAttribute("VendorName", "Cisco"), new XAttribute("VendorId", 88), new XElement(ns + "PricelistId", 19)),
                new XElement(ns + "VendorPricelist", new XAttribute("VendorName", "HPE"), new XAttribute("VendorId", 12), new XElement(ns + "PricelistId", 2001)))
                .Save(Path.Combine(UserFolder, "PriceList", "pl.xml"));
        }

        public NNetDXTests()
        {
            project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            // Each test starts with online pricing on. A test that turns it off does not affect
            // the next one, because the next constructor rewrites the file.
            PriceCiscoOnline(true);
        }

        public void Dispose()
        {
            NativeHost.Close();
        }

        private static void MakeDb(string script, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // File.Delete does not throw for a missing file, so each process starts from a fresh
            // database.
            File.Delete(path);
            using (var c = new SQLiteConnection("Data Source=" + path))
            using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Dir, script)), c))
            {
                c.Open();
                // A single ExecuteNonQuery runs the whole script, with all its statements.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The infolog names Cisco's up-to-date price file, or no online-priced vendor.</summary>
        private static void PriceCiscoOnline(bool online)
        {
            Directory.CreateDirectory(Path.Combine(UserFolder, "Favorites"));
            // When online is false, the null child is ignored, leaving an empty OnlinePricing
            // element. The path is relative, under the user data folder.
            new XElement("Infolog", new XElement("OnlinePricing", online
                ? new XElement("Vendor", new XAttribute("id", "88"), new XAttribute("path", Path.Combine("Solbetia", "DesignXpert", "OnlinePrices", "Cisco.sqlite")))
                : null)).Save(Path.Combine(UserFolder, "Favorites", "Infolog.xml"));
        }

        private static DataTable Find(string text)
        {
            QueryManager manager = QueryManager.Instance;
            Dictionary<int, string> vendors = manager.GetVendors();
            Assert.Equal(new[] { "Cisco", "HPE", "Juniper" }, vendors.Values.OrderBy(v => v));
            // The search is limited to every vendor the manager lists, passed as the string form
            // of their ids.
            return manager.FindInLibrary(new LibQueryObject(text) { Vendors = vendors.Keys.Select(k => k.ToString()).ToList() });
        }

        [Fact]
        public void AFindInTheLibraryGivesTheCurrentItemsWithUpToDateCiscoPrices()
        {
            DataTable dt = Find("C9300");

            Assert.Equal("Wrapper", dt.Columns[0].ColumnName);
            Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.IsType<QueryResultsWrapper>(r[0]));
            var found = dt.AsEnumerable().Select(r => (r.Field<string>("Part Number"), r.Field<float>("Price(Catalog)"))).OrderBy(r => r.Item1);
            // The online file overrides the catalogue: C9300-24T reads 4990.5 here but 5200 once
            // online pricing is off.
            Assert.Equal(new[] { ("C9300-24T", 4990.5f), ("C9300-48T", 8100f) }, found);
        }

        [Fact]
        public void WithoutCiscoPricedOnlineTheCataloguePriceStays()
        {
            PriceCiscoOnline(false);

            DataTable dt = Find("9300-24");

            var found = dt.AsEnumerable().Select(r => (r.Field<string>("Part Number"), r.Field<float>("Price(Catalog)"))).OrderBy(r => r.Item1);
            Assert.Equal(new[] { ("C9300-24T", 5200f) }, found);
        }

        [Fact]
        public void AFindInTheProjectLooksInComponentsWhenAsked()
        {
            // Matches on part number only. The project's top-level devices do not match "NM", so
            // the result is empty.
            var query = new FavoritesQueryObject("NM") { Name = false, PartNumber = true };
            Assert.Empty(QueryManager.Instance.FindInProject(query).Rows);

            // Searching components as well finds the uplink module, which is reported with its
            // drawing.
            query.LookInChildren = true;
            DataRow row = QueryManager.Instance.FindInProject(query).Rows.Cast<DataRow>().Single();

            Assert.Equal(("C9300-NM-8X", "Uplink module", "Building A"), (row["Part Number"], row["Name"], row["Drawing"]));
            Assert.Equal("Uplink module", ((QueryResultsWrapper)row["Wrapper"]).GetDevice().DeviceName);
        }

        private static DataTable Tables(IValidateAllModel model, bool expanded)
        {
            DataTable expandedDt = null, collapsedDt = null;
            model.CreateDeviceDataTables(ref expandedDt, ref collapsedDt);
            model.FillDeviceDataTables(0, ref expandedDt, ref collapsedDt);
            // Both tables are always built and filled; only the one asked for is returned.
            return expanded ? expandedDt : collapsedDt;
        }

        /// <summary>
        /// Returns null when no attribute ends with LastValidationTime. SingleOrDefault throws if
        /// more than one does.
        /// </summary>
        private string Validated(string device) =>
            project.FindDevice(device).Attributes.SingleOrDefault(a => a.Name.EndsWith("LastValidationTime"))?.Value;

        [Fact]
        public void ValidateAllValidatesEachSelectedDeviceAndKeepsAFailedOneSelected()
        {
            // Forces Edge to fail validation.
            project.FindDevice("Edge").ErrorPrevention.IsValid = false;
            IValidateAllModel model = new ValidateAllModel();
            DataTable devices = Tables(model, true);

            Assert.True(model.Validate(true, true, devices));

            var rows = devices.AsEnumerable().ToDictionary(r => ((ValidateAllItem)r["Device"]).Name, r => (r["Validation Status"], r["Selected"]));
            // A failed device stays selected and gets no validation time, while a passing one is
            // deselected.
            Assert.Equal(("Not Valid", (object)true), rows["Edge"]);
            Assert.Equal(("Valid", (object)false), rows["Core 1"]);
            Assert.Null(Validated("Edge"));
            Assert.NotNull(Validated("Server 2"));
        }

        [Fact]
        public void InTheCollapsedViewOneValidDeviceValidatesItsWholeGroup()
        {
            // Server 2 would fail on its own; it has Server 1's configuration, so it is marked valid with it.
            project.FindDevice("Server 2").ErrorPrevention.IsValid = false;
            IValidateAllModel model = new ValidateAllModel();
            DataTable groups = Tables(model, false);
            DataRow servers = groups.AsEnumerable().Single(r => r.Field<int>("Count") == 2);

            // Validating the collapsed table runs one check per group row, and a group of two is
            // marked valid as a whole.
            Assert.True(model.Validate(false, true, groups));

            Assert.Equal("Valid", servers["Validation Status"]);
            // Server 2 gets a validation time even though it fails on its own.
            Assert.NotNull(Validated("Server 2"));
        }
    }
}
