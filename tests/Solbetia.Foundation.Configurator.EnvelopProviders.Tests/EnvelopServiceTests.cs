/*
 * Drives CCWConfigurationEnvelopService against a local HTTPS server started for each test. The
 * constructor trusts the server's certificate, writes its URLs into a temp folder and builds the
 * service from one fixed ConfigSetRequestParam; Dispose stops the server and deletes the folder.
 * One test opens a product by name, attaches an option and then raises its quantity past a limit,
 * checking totals, option order and the error. The other test checks that an unknown part opens
 * nothing and sends no selection request. Params is a minimal IEnvelopServiceParamProvider, which
 * ServiceFactoryTests also uses.
 */
using System;
using System.IO;
using System.Linq;
using BeldeTia;
using CiscoServices;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Xunit;

namespace Solbetia.Foundation.Configurator.EnvelopProviders.Tests
{
    /// <summary>
    /// The envelope service as an application builds it from its parameters, over the Cisco
    /// services stand-in: CORE online for the option tree, the validation service for prices.
    /// </summary>
    public class EnvelopServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own server and
        /// temp folder.
        /// </summary>
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder = Path.Combine(Path.GetTempPath(), "env-" + Guid.NewGuid().ToString("N"));
        readonly CCWConfigurationEnvelopService service;

        public EnvelopServiceTests()
        {
            StandInServer.TrustCertificate();
            service = new CCWConfigurationEnvelopService(new Params(new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                SystemUserName = "dxsystem",
                SystemPassword = "system-secret",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)),
            }));
        }

        public void Dispose()
        {
            cisco.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AProductIsOpenedByNameAnOptionAttachedAndATooLargeQuantityReported()
        {
            var resp = service.GetInitialEnvelopeConfigurationByProductName(new ProductNameBasedRequest { ProductName = "C9300-24T", PriceListID = 1109 });
            // 5200 is the opened product on its own; attaching one of the power option below
            // brings the total to 6395, that is 1195 more.
            Assert.Equal(5200m, resp.Envelop.TotalPrice);
            Assert.Equal(new[] { "C9300-NM-8X", "PWR-C1-715WAC", "STACK-T1-50CM" }, resp.Envelop.Options.Select(o => o.ProductName));

            var option = resp.Envelop.Options.Single(o => o.ProductName == "PWR-C1-715WAC");
            // Each call takes the State returned by the previous response, so a step must pass the
            // latest State together with an item taken from that same response.
            resp = service.Attach(new ConfigurationEnvelopeRequest { State = resp.State, TargetItemID = option.OriginalItem, Quantity = 1 });
            Assert.Equal(6395m, resp.Envelop.TotalPrice);
            Assert.Empty(resp.Envelop.ValidationMessages);

            // The option is looked up again in the new response instead of reusing the item from
            // the earlier envelope.
            option = resp.Envelop.Options.Single(o => o.ProductName == "PWR-C1-715WAC");
            resp = service.SetQuantityForOption(new ConfigurationEnvelopeRequest { State = resp.State, TargetItemID = option.OriginalItem, Quantity = 3 });
            // The quantity of 3 is kept in the tree even though it exceeds the limit of 2; the
            // breach comes back as a validation message rather than as a failed call.
            Assert.Equal(3, resp.Envelop.ConsolidatedTree.Descendants().Single(i => i.Name == "PWR-C1-715WAC").UserQty);
            var error = resp.Envelop.ValidationMessages.First();
            Assert.Equal(ConfigurationServiceContract.MessageType.RegularError, error.MessageType);
            Assert.Equal("Quantity 3 of PWR-C1-715WAC exceeds the maximum of 2 for C9300-24T.", error.Message);
            Assert.Contains("POST /core/selections", cisco.Log);
        }

        [Fact]
        public void AnUnknownProductOpensNoEnvelope()
        {
            var resp = service.GetInitialEnvelopeConfigurationByProductName(new ProductNameBasedRequest { ProductName = "XX-NOT-A-PART", PriceListID = 1109 });

            Assert.Null(resp.Envelop);
            Assert.Null(resp.State);
            // The product name and the price list id 1109 reach the server as query parameters of
            // the search.
            Assert.Contains("GET /core/search/majorline?name=XX-NOT-A-PART&price=1109", cisco.Log);
            // When the search finds nothing, no selection is posted, so the response carries
            // neither an envelope nor a State.
            Assert.DoesNotContain("POST /core/selections", cisco.Log);
        }

        /// <summary>
        /// GetParams returns the request parameters it was built with; every other member is a
        /// plain settable property, and TokenSpan defaults to 30 minutes.
        /// </summary>
        internal class Params : IEnvelopServiceParamProvider
        {
            readonly ConfigSetRequestParam param;
            public Params(ConfigSetRequestParam param) { this.param = param; }
            public ConfigSetRequestParam GetParams() { return param; }
            public TimeSpan TokenSpan { get; set; } = TimeSpan.FromMinutes(30);
            public string ConnectionString { get; set; }
            public int excludeVendorID { get; set; }
            public Solbetia.Foundation.CCWConfigurator.ILogger Logger { get; set; }
            public IPriceProvider PriceProvider { get; set; }
            public IApplicationProvider AppProvider { get; set; }
            public ICache Cache { get; set; }
            public IExternalItemFilter ExternalItemFilter { get; set; }
            public ICiscoCridentialsProvider CiscoCridentialsProvider { get; set; }
        }
    }
}
