using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;
using EcbRates;
using Infragistics.Win.UltraWinGrid;
using PriceListSelection;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExchangeRates.Tests
{
    /// <summary>
    /// Exchange rates as the host asks for them (Mediator), over the ECB feed's stand-in on 127.0.0.1, which the
    /// proxy settings name. The application data, report database and settings file are in a temp folder.
    /// </summary>
    public class ExchangeRatesTests : IDisposable
    {
        /// <summary>
        /// This is the test assembly's folder, which holds the SQL scripts, the feed file and
        /// Library.sqlite.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(ExchangeRatesTests).Assembly.Location);
        /// <summary>
        /// The field is static, so every test in the class shares this root. Dispose deletes it
        /// after each test, and the next constructor recreates it through
        /// Directory.CreateDirectory.
        /// </summary>
        private static readonly string AppData = Path.Combine(Path.GetTempPath(), "rates-" + Guid.NewGuid().ToString("N"));
        private readonly string folder = Path.Combine(AppData, Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Port 0 lets the system choose a free port, which UseProxy reads back from feed.Port.
        /// </summary>
        private readonly EcbRatesServer feed = new EcbRatesServer(0, Path.Combine(Dir, "eurofxref-daily.xml"));
        private string Db => Path.Combine(folder, "report.mdb");
        private string Xml => Path.Combine(folder, "pl.xml");

        public ExchangeRatesTests()
        {
            // On Unix, .NET resolves the ApplicationData folder from XDG_CONFIG_HOME, so the
            // Infolog paths built in the tests lie under AppData.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            // Library.sqlite sits beside the test assembly, so it is rebuilt from its script for
            // each test.
            MakeDb("Library.sql", Path.Combine(Dir, "Library.sqlite"));
            MakeDb("Report.sql", Db);
            UseProxy(feed.Port);
            // InitPricelistSettings writes pl.xml, which later tests edit by string replacement.
            Assert.True(Mediator.InitPricelistSettings(Db, Xml));
            // HPE is priced from its UK list, in pounds.
            Assert.True(Mediator.SetPricelistToXML(12, 2002, Db, Xml));
        }

        public void Dispose()
        {
            feed.Dispose();
            // Pooled connections keep the database files open, which would make the directory
            // delete fail.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(AppData, true);
        }

        private static void MakeDb(string script, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // File.Delete does nothing when the file is absent, so the first run needs no check.
            File.Delete(path);
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + path))
            using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Dir, script)), c))
            {
                c.Open();
                // The whole script runs as one command text.
                cmd.ExecuteNonQuery();
            }
        }

        private static void UseProxy(int port)
        {
            ProxyXmlHelper.EncryptXml(new List<ProxyInfo> { new ProxyInfo(ProxyType.Http, ProxyMode.Custom, "", "", "127.0.0.1", port) });
            ProxySetting.UpdateProxyInfo();
        }

        private float VendorRate(string vendor)
        {
            // The rate starts at 0, and the call's return value is ignored. A call that never sets
            // the rate therefore yields 0.
            float rate = 0;
            Mediator.GetExchangeRate(vendor, Db, Xml, ref rate);
            return rate;
        }

        [Fact]
        public void RatesFromTheFeedConvertAVendorsPricesToTheMainCurrency()
        {
            // USD 1.0705 and GBP 0.84638 per euro: a pound is 1.0705 / 0.84638 dollars.
            Assert.Equal(1.2649f, VendorRate("HPE"), 4);
            float rate = 0;
            Assert.True(Mediator.GetExchangeRate("EUR", "GBP", Db, Xml, ref rate));
            // Asking for EUR against GBP takes the pair form of GetExchangeRate, which returns
            // success and the rate separately.
            Assert.Equal(1.1816f, rate, 4);
            // The feed's rates are kept for the user, dated by the feed.
            Assert.Contains("2024", File.ReadAllText(Path.Combine(folder, "AutomaticRates.xml")));
            Assert.True(feed.Requests > 0);
        }

        [Fact]
        public void AManualRateEditedInTheDialogIsSavedAndUsed()
        {
            string infolog = Path.Combine(AppData, "Solbetia", "DesignXpert", "Favorites", "Infolog.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(infolog));
            // The Infolog settings enable manual rates for the dialog.
            File.WriteAllText(infolog, "<Infolog><ExchangeRates Automatic=\"default\" Manual=\"enabled\" /></Infolog>");
            // RateSource is inserted just before MainCurrency so the price list reads its rates
            // from the manual source.
            File.WriteAllText(Xml, File.ReadAllText(Xml).Replace("<MainCurrency>", "<RateSource>Manual</RateSource><MainCurrency>"));
            string[] shown = null;
            // A Windows Forms timer ticks on the UI thread, which the modal dialog's message loop
            // keeps pumping. This lets the handler reach the dialog while InvokeExchangeRates
            // blocks.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FrmRates");
                if (form == null) return;
                // The timer is stopped before acting, so the dialog is read and edited once only.
                timer.Stop();
                UltraGrid grid = (UltraGrid)form.Controls["ultraGridRates"];
                shown = grid.Rows.Cast<UltraGridRow>().Select(r => r.Cells["Currency"].Text + "=" + r.Cells["Rate"].Text).ToArray();
                // Setting GBP to 0.8 per dollar makes the HPE rate 1 / 0.8 = 1.25 once saved.
                grid.Rows.Cast<UltraGridRow>().Single(r => r.Cells["Currency"].Text == "GBP").Cells["Rate"].Value = 0.8f;
                ((Button)form.Controls["btnSave"]).PerformClick();
            };
            timer.Start();

            Mediator.InvokeExchangeRates(Db, Xml, false);

            // The grid shows rates per main-currency dollar: EUR 1 / 1.0705 = 0.9341 and GBP
            // 0.84638 / 1.0705 = 0.7906.
            Assert.Equal(new[] { "EUR=0.9341", "GBP=0.7906", "JPY=160.6165" }, shown);
            Assert.Equal(1.25f, VendorRate("HPE"), 4);
        }

        [Fact]
        public void TheDialogOpensOnSavedManualRatesWithoutAnAutomaticRatesFile()
        {
            string infolog = Path.Combine(AppData, "Solbetia", "DesignXpert", "Favorites", "Infolog.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(infolog));
            File.WriteAllText(infolog, "<Infolog><ExchangeRates Manual=\"default\" /></Infolog>");
            File.WriteAllText(Xml, File.ReadAllText(Xml).Replace("<MainCurrency>", "<RateSource>Manual</RateSource><MainCurrency>"));
            // Deleting the automatic file leaves only the manual rates for the dialog to open on.
            File.Delete(Path.Combine(folder, "AutomaticRates.xml"));
            // Ids 1 to 4 pair USD 1.25, EUR 1, GBP 0.8 and JPY 150.
            var manual = new CurrencyRatesXml { LastUpdate = DateTime.Today.ToString(), Currencies = new[] { 1.25f, 1f, 0.8f, 150f }
                .Select((r, i) => new CurrencyRate { CurrencyId = i + 1, CurrencyName = new[] { "USD", "EUR", "GBP", "JPY" }[i], Rate = r }).ToArray() };
            using (FileStream file = File.Create(Path.Combine(folder, "ManualRates.xml")))
                new XmlSerializer(typeof(CurrencyRatesXml)).Serialize(file, manual);
            string[] shown = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FrmRates");
                if (form == null) return;
                timer.Stop();
                shown = ((UltraGrid)form.Controls["ultraGridRates"]).Rows.Cast<UltraGridRow>().Select(r => r.Cells["Currency"].Text + "=" + r.Cells["Rate"].Text).ToArray();
                ((Button)form.Controls["btnCancel"]).PerformClick();
            };
            timer.Start();

            Mediator.InvokeExchangeRates(Db, Xml, false);
            // The timer is stopped again in case the dialog never appeared.
            timer.Stop();

            // Each shown rate is the stored one divided by USD's 1.25, for example 150 / 1.25 =
            // 120. The main currency's own row is not listed.
            Assert.Equal(new[] { "EUR=0.8", "GBP=0.64", "JPY=120" }, shown);
        }

        [Fact]
        public void AnUnreachableFeedIsReportedAndEveryRateIsOne()
        {
            // A listener is bound to get a free loopback port and is then stopped. Connections to
            // that port are refused, so the feed cannot be reached.
            TcpListener closed = new TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            UseProxy(port);
            string caption = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The error box is found by its caption, because it has no known form name.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Price List Error");
                if (box == null) return;
                timer.Stop();
                caption = box.Text;
                box.Close();
            };
            timer.Start();

            // With no rates downloaded, the vendor's rate is 1.
            Assert.Equal(1f, VendorRate("HPE"));

            Assert.Equal("Price List Error", caption);
            // A failed download writes no automatic rates file.
            Assert.False(File.Exists(Path.Combine(folder, "AutomaticRates.xml")));
        }
    }
}
