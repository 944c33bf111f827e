/*
 * Runs the VCS proxy against a local HTTPS service. Each test gets a new instance, hence a new
 * service, a temp folder for the CCWURLs file and fresh request parameters, and Dispose stops the
 * service and removes the folder. Switch builds one configuration tree with a chassis, a module, a
 * chosen option and a service line, and the tests vary only that option and the sign-in.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BeldeTia;
using CiscoServices;
using Xunit;

namespace CiscoIPToCPTranslatorProxy.Tests
{
    /// <summary>
    /// CallVCS against the Cisco services stand-in: the user's profile from the CCW profile service,
    /// then the configuration validated and priced by the VCS at the CCWURLs.xml IPToCP address.
    /// </summary>
    public class CallVcsTests : IDisposable
    {
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder = Path.Combine(Path.GetTempPath(), "vcs-" + Guid.NewGuid().ToString("N"));
        readonly ConfigSetRequestParam param;

        public CallVcsTests()
        {
            StandInServer.TrustCertificate();
            // The endpoint address is built from the CCWURLs file that WriteCcwUrls writes into
            // the temp folder, so the proxy's requests reach the local service.
            param = new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                SystemUserName = "dxsystem",
                SystemPassword = "system-secret",
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)),
                PriceListInfo = new PriceListInfo { PLID = 1109 },
            };
        }

        public void Dispose()
        {
            cisco.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Items 2 to 4 hang under item 1 through ParentID; item 3 carries the part under test, and
        /// item 4 is a one-year service line with quantity 2.
        /// </summary>
        static ConfigItem[] Switch(string option)
        {
            return new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 2, ProductType = ProductType.SingleVersion, ConfigPath = "C9300-24T-A" },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 2, ProductType = ProductType.Pickable, ConfigPath = "C9300-24T-A/NM" },
                new ConfigItem { curID = 3, ParentID = 1, PartNumber = option, Qty = 1, ProductType = ProductType.Pickable, ConfigPath = "C9300-24T-A/PWR" },
                new ConfigItem { curID = 4, ParentID = 1, PartNumber = "CON-SNT-C93002TA", Qty = 2, ProductType = ProductType.SERVICE, ServiceLevelCode = "SNT", SericeDurationYears = 1 },
            };
        }

        [Fact]
        public void ValidatesAndPricesTheConfigurationAndReportsTheUnknownPart()
        {
            // An unknown part does not fail the call: the response has no Error, and the fault is
            // attached to item 3 alone.
            var response = Proxy.CallVCS(param, Switch("XX-NOT-A-PART"));

            Assert.Null(response.Error);
            var items = response.ResponseList.ToDictionary(i => i.curID);
            Assert.Equal(new[] { 1m, 2m, 3m, 4m }, items.Keys.OrderBy(k => k));
            Assert.Equal(7395.00m, items[1].Price);
            // ExtendedPrice is unit price times quantity: 2 × 2795.00 = 5590.00 for the module and
            // 2 × 1124.00 = 2248.00 for the service.
            Assert.Equal(2 * 2795.00m, items[2].ExtendedPrice);
            Assert.Equal(2 * 1124.00m, items[4].ExtendedPrice);
            Assert.True(items[1].IsValid);
            Assert.Null(items[2].ConfigErrorMessages);
            Assert.Equal("XX-NOT-A-PART is not a valid product number.", Assert.Single(items[3].ConfigErrorMessages));
            Assert.Contains(cisco.Log, l => l == "POST /ccw/iptocp");
        }

        [Fact]
        public void TranslatesTheConfigurationToTheLegacyLineFile()
        {
            // A unique id on input; afterwards the test reads ConfigSetID as the path of the
            // written file, which must lie directly in the temp folder.
            param.ConfigSetID = "cp2ip-" + Guid.NewGuid().ToString("N");

            new Proxy { ConfigSetRequest = param }.TranslateCp2Ip(new LinkedList<ConfigItem>(Switch("PWR-C1-715WAC")));

            var file = param.ConfigSetID;
            // GetDirectoryName drops the trailing separator that GetTempPath keeps, so one is
            // added back before comparing.
            Assert.Equal(Path.GetTempPath(), Path.GetDirectoryName(file) + Path.DirectorySeparatorChar);
            var lines = XDocument.Load(file).Root.Elements("ProductLineItem")
                .Select(l => string.Join(" ", (string)l.Element("LineNumber"), (string)l.Element("Product"), (string)l.Element("Quantity"), (string)l.Element("ServicedLineNumber")));
            File.Delete(file);
            Assert.Equal(new[] { "1.0 C9300-24T-A 2 N/A", "1.1 C9300-NM-8X 2 N/A", "1.2 PWR-C1-715WAC 1 N/A", "2.0 CON-SNT-C93002TA 1 1.0" }, lines);
        }

        [Fact]
        public void WithoutSignInNothingIsValidated()
        {
            // An empty password is refused as a token violation before any iptocp request, and no
            // response list is returned.
            param.Password = "";

            var response = Proxy.CallVCS(param, Switch("PWR-C1-715WAC"));

            Assert.True(response.Error.TokenViolated);
            Assert.Null(response.ResponseList);
            Assert.DoesNotContain(cisco.Log, l => l.Contains("iptocp"));
        }
    }
}
