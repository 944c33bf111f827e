/*
 * Drives price-list selection through Mediator.Invoke. The library database is built from
 * Library.sql beside the test assembly, and the report database from Report.sql in a temp folder,
 * where the settings XML is also written. The constructor rebuilds both databases and installs a
 * logger that records errors in a static list. After each run, Settings deserializes the XML the
 * code wrote. The cases run one at a time because they share Library.sqlite, that list and the
 * XDG_CONFIG_HOME variable.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using JalreTix;
using JalreTix.interfaces;
using PriceListSelection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriceListSelection.Tests
{
    /// <summary>
    /// Price-list selection as the host starts it (Mediator.Invoke) over the host's library database
    /// (Library.sqlite beside the host) and a report database and settings file in a temp folder.
    /// </summary>
    public class PriceListSelectionTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(PriceListSelectionTests).Assembly.Location);
        /// <summary>
        /// Static because every ErrorLog instance writes here. A case that asserts on it clears it
        /// first.
        /// </summary>
        private static readonly List<string> Errors = new List<string>();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pl-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The subfolder does not exist at first; MakeDb creates it.
        /// </summary>
        private string Db => Path.Combine(folder, "ExternalDB", "report.mdb");
        private string Xml => Path.Combine(folder, "PriceList", "pl.xml");

        public PriceListSelectionTests()
        {
            ElterixLogger.InitManager(new ErrorLog());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            // Written beside the assembly rather than in the temp folder, so Dispose does not
            // delete it; each constructor recreates it instead.
            MakeDb("Library.sql", Path.Combine(Dir, "Library.sqlite"));
            MakeDb("Report.sql", Db);
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Deletes any old file so the script runs on an empty database, then runs the whole script
        /// as one command.
        /// </summary>
        private static void MakeDb(string script, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + path))
            using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Dir, script)), c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// ToDictionary throws on a repeated vendor name, so duplicate vendors in the written
        /// settings fail the case.
        /// </summary>
        private Dictionary<string, VendorPricelist> Settings(out string mainCurrency)
        {
            using (StreamReader reader = new StreamReader(Xml))
            {
                PLSettings settings = (PLSettings)new XmlSerializer(typeof(PLSettings)).Deserialize(reader);
                mainCurrency = settings.MainCurrency;
                return settings.VendorPricelists.ToDictionary(v => v.VendorName);
            }
        }

        /// <summary>
        /// Only the command text changes between cases; the list returned through userPlList is
        /// dropped.
        /// </summary>
        private bool Invoke(string command)
        {
            string userPlList = null;
            return Mediator.Invoke(0, "", false, command, "", "", Db, Xml, ref userPlList);
        }

        [Fact]
        public void SilentInvokeChoosesEachVendorsPriceListAndWritesTheSettings()
        {
            Assert.True(Invoke("-silent"));

            Dictionary<string, VendorPricelist> vendors = Settings(out string main);
            Assert.Equal("USD", main);
            // One list besides "None" is taken; several, or none (Cisco without a CCO login), give "None".
            Assert.Equal(new[] { ("Avaya (formerly Nortel products)", -5001, "Branch prices"), ("Cisco", 0, "None"),
                ("Customer Price Lists", 800000000, "Customer List"), ("HPE", 2001, "HPE US List"), ("Juniper", 0, "None") },
                vendors.Values.OrderBy(v => v.VendorName).Select(v => (v.VendorName, v.PricelistId, v.PricelistDescription)));
            // After a silent run, ids 12 and 45 (used again in the vendor-filter case) give USD
            // and price list 0.
            string currency = null;
            int pricelist = 0;
            Assert.True(Mediator.GetCurrency(12, Db, Xml, ref currency));
            Assert.True(Mediator.GetPricelistId(45, Db, Xml, ref pricelist));
            Assert.Equal(("USD", 0), (currency, pricelist));
        }

        [Fact]
        public void TheDialogChangesAVendorsCurrencyAndPriceList()
        {
            Assert.True(Invoke("-silent"));
            string[] currencies = null;
            object pricelist = null;
            // The timer stops itself as soon as the form appears, so it acts once. It sets one
            // vendor's currency to GBP, reads the price-list cell after that change, and clicks
            // OK.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FrmPriceList");
                if (form == null) return;
                timer.Stop();
                DataGridView grid = (DataGridView)form.Controls["gridPricelists"];
                DataGridViewRow hpe = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "HPE");
                currencies = ((DataGridViewComboBoxCell)hpe.Cells[1]).Items.Cast<string>().ToArray();
                hpe.Cells[1].Value = "GBP";
                // Read after the currency change, so the assert on it shows that the price-list
                // column follows the chosen currency.
                pricelist = hpe.Cells[2].Value;
                ((Button)form.Controls["buttonOk"]).PerformClick();
            };
            timer.Start();

            // Without "-silent" the dialog is shown, and Invoke returns once OK has been clicked.
            Assert.True(Invoke(""));

            Assert.Equal(new[] { "GBP", "USD" }, currencies);
            Assert.Equal("HPE UK List", pricelist);
            VendorPricelist vendor = Settings(out string main)["HPE"];
            // The settings keep the list the dialog picked, its currency, and a flag marking it as
            // the user's choice.
            Assert.Equal((2002, "GBP", true), (vendor.PricelistId, vendor.CurrencyName, vendor.PricelistUserSelected));
        }

        [Fact]
        public void OnlyTheSingleVendorsGivenAfterTheIndicatorAreListed()
        {
            // Only vendors named after the "-/vendor" indicator end up in the settings file.
            Assert.True(Invoke("-silent -/vendor 12 x 45"));

            Assert.Equal(new[] { "Avaya (formerly Nortel products)", "HPE", "Juniper" }, Settings(out string main).Keys.OrderBy(n => n));
        }

        [Fact]
        public void AMissingReportDatabaseIsLoggedAndNotCreated()
        {
            // The check on File.Exists below shows that the code opens the missing database
            // without creating it, and that the failure is logged while Invoke still returns true.
            File.Delete(Db);
            Errors.Clear();

            Assert.True(Invoke("-silent"));

            Assert.Contains(Errors, e => e.Contains("unable to open database file"));
            Assert.False(File.Exists(Db));
        }

        /// <summary>Keeps the errors the code logs.</summary>
        private class ErrorLog : ILogger, ILoggerManager, ILoggerFactory
        {
            public ILogger DefaultLogger => this;
            public ILogger GetLogger(string loggerName) => this;
            public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
            public ILoggerManager CreateLoggerManager() => this;
            public void WriteFatal(object obj) { }
            public void WriteFatal(object obj, Exception exception) { }
            public void WriteError(object obj) { lock (Errors) Errors.Add(obj.ToString()); }
            public void WriteError(object obj, Exception exception) { lock (Errors) Errors.Add(obj + " " + exception); }
            public void WriteWarning(object obj) { }
            public void WriteWarning(object obj, Exception exception) { }
            public void WriteInfo(object obj) { }
            public void WriteInfo(object obj, Exception exception) { }
            public void WriteDebug(object obj) { }
            public void WriteDebug(object obj, Exception exception) { }
            public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
            public void WriteError(string message, string assemblyName, string className, string methodName) { }
            public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
            public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
            public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
        }
    }
}
