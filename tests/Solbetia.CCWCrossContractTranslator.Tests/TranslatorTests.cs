/*
 * Covers the CORE translator side in three ways. ToBasicCoreTree turns a flat ConfigItem list into
 * a tree. XAASHelper formats dates under a German culture. A CORETranslator over a
 * TokenBasedCommunicator talks to StandInServer, which records each request in its Log. The two
 * online tests write the service URLs into a temp folder, point the request parameters at them,
 * and delete the folder at the end.
 */
using System;
using System.IO;
using System.Linq;
using BeldeTia;
using CiscoServices;
using Solbetia.CiscoCORE.Translator.Implementation;
using Xunit;

namespace Solbetia.CCWCrossContractTranslator.Tests
{
    public class TranslatorTests
    {
        [Fact]
        public void ConfigItemsBecomeTheCoreTreeWithQuantitiesPerParentAndServicesOnTheirItem()
        {
            // The root has Qty 2 and its children 4 and 2. The tree shows the children as 2 and 1,
            // that is 4/2 and 2/2, the quantity for each parent unit.
            var tree = new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 2, ProductType = ProductType.ATO, ConfigPath = "C9300" },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 4, ProductType = ProductType.UserPicked, ConfigPath = "C9300/NM" },
                new ConfigItem { curID = 3, ParentID = 1, PartNumber = "PWR-C1-715WAC", Qty = 2, ProductType = ProductType.Included, IsSystemSelected = true },
                new ConfigItem { curID = 4, ParentID = 1, PartNumber = "CON-SNT-C93002TA", Qty = 2, ProductType = ProductType.SERVICE, ServiceLevelCode = "SNT", SericeDurationYears = 1 },
            }.ToBasicCoreTree(null);

            Assert.Equal("C9300-24T-A", tree.ProductName);
            Assert.Equal(2, tree.Quantity);
            // The SERVICE item is not among Children; it appears as the root's ServiceItem. The
            // Included power supply is flagged IsIncluded.
            Assert.Equal(new[] { "C9300-NM-8X 2 False", "PWR-C1-715WAC 1 True" },
                tree.Children.Select(c => c.ProductName + " " + c.Quantity + " " + c.IsIncluded));
            Assert.Equal("CON-SNT-C93002TA", tree.ServiceItem.ProductName);
            // The ConfigPath of a child item is carried into its node's
            // IPToCPInfo.StoredConfigPath.
            Assert.Equal("C9300/NM", tree.Children.First().IPToCPInfo.StoredConfigPath);
        }

        [Fact]
        public void XaasTermsGiveTheirDatesWithSlashesInAnyCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A de-DE culture formats dates with dots by default, so slashes in the output show
            // that the format does not follow the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var terms = XAASHelper.CreateXAASNode(new XAASInfoType { Terms = new XAASTerms { RequestedStartDate = new DateTime(2026, 3, 1), RequestedEndDate = new DateTime(2027, 2, 28) } });

                // The value is in month/day/year order, with two-digit month and day.
                Assert.Equal("03/01/2026", terms.Element("startdate").Attribute("requested").Value);
                Assert.Equal("02/28/2027", terms.Element("enddate").Attribute("requested").Value);
            }
            finally
            {
                // The culture is restored in finally so that a failing assert does not leave de-DE
                // on the thread for later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheTokenBasedCommunicatorSignsInOnceAndAsksTheOnlineCore()
        {
            using (var cisco = StandInServer.Start())
            {
                StandInServer.TrustCertificate();
                string folder = Path.Combine(Path.GetTempPath(), "tbc-" + Guid.NewGuid().ToString("N"));
                var param = new ConfigSetRequestParam
                {
                    UserName = "jdoe",
                    Password = "secret",
                    ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)),
                };
                var translator = new CORETranslator(new TokenBasedCommunicator(param, TimeSpan.FromMinutes(30), null, null));

                Assert.True(translator.IsPartNumberSupported("C9300-24T-A"));
                Assert.False(translator.IsPartNumberSupported("XX-NOT-A-PART"));

                // Two lookups produce a single sign-in POST, so the token obtained for the first
                // lookup is used again for the second.
                Assert.Single(cisco.Log, l => l.StartsWith("POST /oauth2/"));
                // An unknown part is still searched online; the empty answer makes the lookup
                // false.
                Assert.Contains("GET /core/search/majorline?name=XX-NOT-A-PART", cisco.Log);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void WithoutSignInTheOnlineCoreAnswersNothing()
        {
            using (var cisco = StandInServer.Start())
            {
                StandInServer.TrustCertificate();
                string folder = Path.Combine(Path.GetTempPath(), "tbc-" + Guid.NewGuid().ToString("N"));
                var param = new ConfigSetRequestParam
                {
                    UserName = "jdoe",
                    Password = "",
                    ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)),
                };

                // With an empty password, even the part that the other test finds comes back
                // unsupported.
                Assert.False(new CORETranslator(new TokenBasedCommunicator(param, TimeSpan.FromMinutes(30), null, null)).IsPartNumberSupported("C9300-24T-A"));
                Directory.Delete(folder, true);
            }
        }
    }
}
