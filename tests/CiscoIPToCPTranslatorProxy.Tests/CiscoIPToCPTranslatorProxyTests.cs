/*
 * Checks two behaviours of the proxy library against a per-test StandInServer and a temporary
 * folder. The first test writes the server's URL settings file into the folder, deletes its IPToCP
 * element, and expects CallVCS to return the "Missing Cisco URL File" error with no response list
 * and no request logged for that address. The second test only builds a ConfigItemAnalyzer over a
 * three-level item tree and expects a single major line. Dispose stops the server and removes the
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BeldeTia;
using CiscoServices;
using Xunit;

namespace CiscoIPToCPTranslatorProxy.Tests
{
    public class CiscoIPToCPTranslatorProxyTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own server,
        /// which Dispose stops.
        /// </summary>
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder = Path.Combine(Path.GetTempPath(), "vcs-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            cisco.Stop();
            // Deletion is recursive, and IOException is swallowed, which also covers
            // DirectoryNotFoundException when a test never created the folder, as the analyzer
            // test does not.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void WithoutTheValidationAddressTheCallReportsItsError()
        {
            StandInServer.TrustCertificate();
            // The settings file of an installation that lacks the IPToCP address.
            string urls = cisco.WriteCcwUrls(folder);
            // Load, remove and save back to the same path, so the proxy reads a settings file
            // without the IPToCP element; Element returns null if the file had none, and Remove
            // would then throw.
            XDocument doc = XDocument.Load(urls);
            doc.Root.Element("IPToCP").Remove();
            doc.Save(urls);
            var param = new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                SystemUserName = "dxsystem",
                SystemPassword = "system-secret",
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(urls),
                PriceListInfo = new PriceListInfo { PLID = 1109 },
            };

            var response = Proxy.CallVCS(param, new[] { new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 1, ProductType = ProductType.SingleVersion, ConfigPath = "C9300-24T-A" } });

            // The null-conditional keeps a missing Error object from throwing, so the assertion
            // fails with a null message instead.
            Assert.Equal("Missing Cisco URL File", response.Error?.ErrMsg);
            Assert.Null(response.ResponseList);
            // No log line may mention iptocp, so the proxy must stop before calling the validation
            // address.
            Assert.DoesNotContain(cisco.Log, l => l.Contains("iptocp"));
        }

        [Fact]
        public void AnOptionUnderAnOptionDoesNotStopTheRequest()
        {
            // ParentID chains the items: 2 sits under 1 and 3 under 2, so 3 is an option under an
            // option.
            var analyzer = new ConfigItemAnalyzer(new System.Collections.Generic.LinkedList<ConfigItem>(new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 1, ProductType = ProductType.SingleVersion, ConfigPath = "C9300-24T-A" },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 1, ProductType = ProductType.Pickable, ConfigPath = "C9300-24T-A/NM" },
                new ConfigItem { curID = 3, ParentID = 2, PartNumber = "SFP-10G-SR", Qty = 2, ProductType = ProductType.Pickable, ConfigPath = "C9300-24T-A/NM/SFP" },
            }), false);

            // Assert.Single both requires exactly one major line and returns it for the name
            // check.
            Assert.Equal("C9300-24T-A", Assert.Single(analyzer.MajorLineCollection).itemName);
        }
    }
}
