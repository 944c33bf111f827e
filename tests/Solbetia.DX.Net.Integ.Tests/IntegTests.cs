/*
 * Integration tests that run the BOM analyser and the report exchange-rate view model against a
 * local HTTP Hub server on port 47351. The SignedInHub fixture is built once for the test class:
 * it points XDG_CONFIG_HOME at a fresh temp folder, starts the server, writes a HubDAL.config that
 * sends the Hub, analyser and exchange-rate URLs to that server, and signs in. Its Dispose stops
 * the server and deletes the folder. The tests open host projects copied into that folder, turn
 * the host's devices into the analyser's flat list and tree, and check what comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using JalreTix;
using JalreTix.interfaces;
using ReportExchangeRate;
using Solbetia.DX.Net.Integ.Helpers;
using Solbetia.DXHubDAL;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;
using Xunit;
using static Solbetia.WpfControls.ReplaceMatrixBridge;

namespace Solbetia.DX.Net.Integ.Tests
{
    /// <summary>
    /// The Hub stand-in (with its BOM analyser) on 127.0.0.1:47351 and HubDAL pointed at it through a HubDAL.config
    /// beside its favourites, signed in as the user of the host; once for all tests.
    /// </summary>
    public class SignedInHub : IDisposable
    {
        /// <summary>
        /// A fresh GUID-named folder keeps this fixture's saved credentials, config and copied
        /// projects apart from any other run.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "integ-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The server knows one account, ann with password pw-ann, and the constructor signs in
        /// with exactly these, so a mismatch fails the fixture.
        /// </summary>
        public readonly HubServer.HubServer Server = new HubServer.HubServer(47351, new Dictionary<string, string> { ["ann"] = "pw-ann" });
        public readonly HubDAL Dal;

        public SignedInHub()
        {
            Directory.CreateDirectory(Folder);
            // This is set before HubDAL is created, so the credentials it saves land inside the
            // temp folder and not in the real user configuration.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            // The logger is shared by the whole process and another test may already have set it,
            // so it is set only once, with a logger that drops everything.
            if (ElterixLogger.Instance.DefaultLogger == null)
                ElterixLogger.InitManager(new NullLogger());
            Server.Start();
            // The trailing slash is removed because each key below appends a path that starts with
            // '/'.
            string url = Server.BaseUrl.TrimEnd('/');
            // The config is written beside favorites.xml before GetInstance runs. Currency id 1 is
            // USD, which the rates test expects as the default report currency.
            File.WriteAllText(Path.Combine(Folder, "HubDAL.config"), "<configuration><appSettings>" +
                "<add key=\"HubServerName\" value=\"" + url + "\" /><add key=\"AuthorizeURL\" value=\"" + url + "/oauth/ro\" />" +
                "<add key=\"GetSupportedAnalyzerModules\" value=\"" + url + "/bomanalyzer/api/modules\" />" +
                "<add key=\"ExecuteBOMAnalyzer\" value=\"" + url + "/bomanalyzer/api/analyze\" />" +
                "<add key=\"DefaultReportCurrencyId\" value=\"1\" /><add key=\"DefaultExchangeRateMode\" value=\"0\" />" +
                "<add key=\"ExchangeRateServiceBaseUrl\" value=\"" + url + "\" /></appSettings></configuration>");
            Dal = HubDAL.GetInstance(Path.Combine(Folder, "favorites.xml"));
            // Signing in inside the constructor means a wrong password or an unreachable server
            // fails every test in the class before any test runs.
            Assert.True(Dal.SetHubCredentials("ann", "pw-ann"));
        }

        public void Dispose()
        {
            // The server is stopped before the folder is deleted, and IOException from the delete
            // is swallowed, so disposal does not throw for it.
            Server.Stop();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// xUnit passes in the single shared SignedInHub, so both tests use one server and one
    /// signed-in HubDAL.
    /// </summary>
    public class IntegTests : IClassFixture<SignedInHub>
    {
        /// <summary>
        /// This is the folder of the test assembly, where Campus.xml and Empty.xml are looked up.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(IntegTests).Assembly.Location);
        private readonly SignedInHub hub;

        public IntegTests(SignedInHub hub)
        {
            this.hub = hub;
        }

        /// <summary>The host opens a copy of the project file.</summary>
        private HostProject Open(string file)
        {
            // The GUID prefix gives each call its own copy, so the file beside the assembly stays
            // unchanged and repeated opens never collide.
            string copy = Path.Combine(hub.Folder, Guid.NewGuid().ToString("N") + file);
            File.Copy(Path.Combine(Dir, file), copy);
            // The copy is loaded against the default device library and then opened through
            // NativeHost before it is returned.
            HostProject project = HostProject.Load(copy, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return project;
        }

        /// <summary>The project's devices as the host hands them over: one line each, and their tree.</summary>
        private static DevInfo Info(HostDevice d)
        {
            // Info recurses through Sons, so nested devices such as the switch's uplink module
            // appear as children. Index fills both InstanceId and GraphicsId, and because Quantity
            // is 1 the unit and extended prices are the same string.
            return new DevInfo
            {
                CatalogNumber = d.Entry.CatalogNumber, Description = d.Entry.Name, ProductId = d.ProductId, InstanceId = d.Index,
                GraphicsId = d.Index, Quantity = 1, UnitListPrice = d.Entry.Price.ToString(), ExtendedListPrice = d.Entry.Price.ToString(),
                Children = d.Sons.Select(Info).ToList(),
            };
        }

        [Fact]
        public void TheBomAnalyserFindsEachDevicesModulesAndAlternates()
        {
            HostProject project = Open("Campus.xml");
            // Only the direct sons of each drawing's root count as top-level devices; nested
            // devices reach the analyser through the Children built by Info.
            List<HostDevice> top = project.Drawings.SelectMany(drawing => drawing.Root.Sons).ToList();
            // The flat list takes Index and ProductId from the same host devices as the tree, so
            // both inputs carry the same ids for each device.
            var devices = top.Select(d => (IBaseDevice)new BaseDevice
            {
                Name = d.Name, CatalogNum = d.Entry.CatalogNumber, Description = d.Entry.Name, Price = d.Entry.Price, NetPrice = d.Entry.Price,
                Quantity = 1, ProductID = d.ProductId, ProductInstanceID = d.Index, GraphicsID = d.Index,
            }).ToList();

            // The analyser gets the flat list, the tree, a false flag, the country, the user and
            // an account number. Its result holds per-module summaries, the device tree and the
            // per-device modules keyed by instance id.
            BomAnalyzerData data = BomAnalyzerService.GetBomAnalyzerData(devices, top.Select(Info).ToList(), false, "United States", "ann", "0011000001");

            Assert.Equal("Campus", data.ProjectName);
            // The summary modules come back in this fixed order, and each one reports exactly one
            // item found.
            Assert.Equal(new[] { "EOX", "Alternates", "DNA" }, data.SummaryData.Select(s => s.ModuleName));
            Assert.Equal(new[] { "1", "1", "1" }, data.SummaryData.Select(s => s.ModuleInfo.Single(m => m.Data == "Items found").Description));

            // The tree keeps the order of the top-level devices: switch, router, server.
            Assert.Equal(new[] { "C9300-24T", "ISR4331/K9", "P19766-B21" }, data.DevicesTree.Select(t => t.CatalogNumber));
            Assert.Equal("C9300-NM-8X", data.DevicesTree[0].ChildrenCollection.Single().CatalogNumber);
            // ModuleFilter is a flags value: the router has both Eox and Alternates results, and
            // the server has none.
            Assert.Equal(ModuleType.Eox | ModuleType.Alternates, data.DevicesTree[1].ModuleFilter);
            Assert.Equal(ModuleType.None, data.DevicesTree[2].ModuleFilter);

            // Two alternates, sent as one ';' list, are two modules of the router, each proposing its part.
            HostDevice edge = top[1];
            // Devices is indexed by the host's Index, the same value that was sent as InstanceId
            // and ProductInstanceID.
            AnalyzerDevice router = data.Devices[edge.Index];
            var alternates = router.Modules.Where(m => m.ModuleType == ModuleType.Alternates).ToList();
            // AlternateSku holds the instance id, the product id and the proposed catalog number
            // in Item1 to Item3. Both ids are longs, hence the casts on the next line.
            Assert.Equal(new[] { "C8200-1N-4T", "C8300-1N1S-4T2X" }, alternates.Select(m => m.AlternateSku.Item3));
            Assert.Equal(Tuple.Create((long)edge.Index, (long)edge.ProductId), Tuple.Create(alternates[0].AlternateSku.Item1, alternates[0].AlternateSku.Item2));
            // The Eox module's Data is a list of name/value pairs, and one support date is read by
            // its name.
            Assert.Equal("2029-11-30", router.Modules.Single(m => m.ModuleType == ModuleType.Eox).Data.Single(kv => kv.Item1 == "Last Date of Support").Item2);

            // An empty project has nothing to analyse.
            Open("Empty.xml");
            // A call with no devices and a null tree returns null, not an empty result.
            Assert.Null(BomAnalyzerService.GetBomAnalyzerData(new IBaseDevice[0], null, false, "United States", "ann", "0011000001"));
        }

        [Fact]
        public void TheReportCurrencyAndRatesOfAQuoteAreReadChangedAndKeptOnTheHub()
        {
            // The report first saves and syncs the project to the Hub; its id is the quote id.
            string file = Path.Combine(hub.Folder, "campus.dxp");
            // Any content will do; what matters is the id Q-1, which every view model below is
            // created with.
            File.WriteAllText(file, "project");
            Assert.True(hub.Dal.UploadFile(file, "Q-1", "Campus"));
            Assert.True(hub.Dal.ExchangeRateServiceEnabled());

            // The constructor loads the currencies, the report currency and the rates for the
            // quote, because they are read right after construction.
            var rates = new ReportExchangeRateViewModel("Q-1");
            Assert.Equal(new[] { "USD", "EUR", "GBP" }, rates.Currencies.Select(c => c.ShortName));
            Assert.Equal("USD", rates.ReportCurrency.ShortName);
            // Each row converts another currency into the report currency: with USD (id 1) as the
            // report currency, the rows are EUR (2) and GBP (3).
            Assert.Equal(new[] { (2, 1.087), (3, 1.2658) }, rates.ExchangeRates.Select(r => (r.FromCurrencyId, r.ExchangeRate)));

            // Setting the report currency refreshes ExchangeRates at once, so the rows become USD
            // (1) and GBP (3) against EUR.
            rates.ReportCurrency = rates.Currencies.Single(c => c.ShortName == "EUR");
            Assert.Equal(new[] { (1, 0.92), (3, 1.1646) }, rates.ExchangeRates.Select(r => (r.FromCurrencyId, r.ExchangeRate)));
            // A row is edited in place. Save then stores both the new report currency and the
            // edited rate, and a fresh view model reads both back.
            rates.ExchangeRates[0].ExchangeRate = 0.95;
            rates.Save();

            var reopened = new ReportExchangeRateViewModel("Q-1");
            Assert.Equal("EUR", reopened.ReportCurrency.ShortName);
            Assert.Equal(new[] { 0.95, 1.1646 }, reopened.ExchangeRates.Select(r => r.ExchangeRate));

            // A quote the Hub does not have gives nothing to choose from.
            var unknown = new ReportExchangeRateViewModel("Q-404");
            // An unknown quote gives an empty list rather than null, and no report currency.
            Assert.Empty(unknown.Currencies);
            Assert.Null(unknown.ReportCurrency);
        }
    }

    /// <summary>
    /// NullLogger satisfies ElterixLogger.InitManager by being its own manager, its own factory and
    /// every logger it hands out. Each write method discards its arguments.
    /// </summary>
    internal class NullLogger : ILogger, ILoggerManager, ILoggerFactory
    {
        public ILogger DefaultLogger => this;
        public ILogger GetLogger(string loggerName) => this;
        public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
        public ILoggerManager CreateLoggerManager() => this;
        public void WriteFatal(object obj) { }
        public void WriteFatal(object obj, Exception exception) { }
        public void WriteError(object obj) { }
        public void WriteError(object obj, Exception exception) { }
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
