using System.Linq;
using CiscoServices;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Xunit;

namespace Solbetia.Foundation.CCWConfigurator.Tests
{
    /// <summary>
    /// CCWConfigurationService over CORE selections: the envelope is built from CORE's response, an
    /// option of the active item is attached by a new selections request, and CORE's messages on
    /// the result are the validation messages.
    /// </summary>
    public class CCWConfigurationServiceTests
    {
        [Fact]
        public void AnEnvelopeFromCoreSelections_AttachesAnOptionAndReportsCoresQuantityError()
        {
            // Only one recorded answer is queued, so the single Attach consumes it. Any further
            // request would get an empty reply and a false result.
            var core = new CoreSelections.Recorded("response-2.xml");
            var service = new CCWConfigurationService(core, null, null, null, null);

            var envelop = service.GetIntialEnvelop(CoreSelections.Token());
            // Names are sorted before comparing, so the order of the tree walk does not matter.
            Assert.Equal(new[] { "C9300-24T", "C9300-NM-8X", "C9300-OC-NM" }, CoreSelections.Items(envelop).Select(i => i.Name).OrderBy(n => n));
            Assert.Equal(7600m, envelop.TotalPrice);

            // The tree root has exactly one child, the switch. Single would throw if the response
            // held more.
            envelop = service.ChangeActiveConsolidatedTreeItem(envelop, (ConsolidatedTreeItem)envelop.ConsolidatedTree.Children.Single());
            Assert.Equal("Network modules", envelop.OptionalGroups.Single().Description);
            // Each option is shown as name and quantity: the installed 8X module at 1, and the 4G
            // module not yet chosen at 0.
            Assert.Equal(new[] { "C9300-NM-8X:1", "C9300-NM-4G:0" }, envelop.Options.Select(o => o.ProductName + ":" + o.Qty));
            Assert.Empty(envelop.ValidationMessages);

            // Attaching the last option, C9300-NM-4G, at quantity 1 sends exactly one request. Its
            // answer adds the module and raises the total from 7600 to 8700.
            envelop = service.Attach(envelop, envelop.Options.Last(), 1);
            // The new selection goes to CORE with the option's path.
            string request = core.Requests.Single();
            Assert.StartsWith("/selections ", request);
            Assert.Contains("<path>C9300-24T.NM.CAT.C9300-NM-4G</path>", request);
            Assert.Equal(new[] { "C9300-24T", "C9300-NM-4G", "C9300-NM-8X", "C9300-OC-NM" }, CoreSelections.Items(envelop).Select(i => i.Name).OrderBy(n => n));
            Assert.Equal(8700m, envelop.TotalPrice);

            envelop = service.ChangeActiveConsolidatedTreeItem(envelop, (ConsolidatedTreeItem)envelop.ConsolidatedTree.Children.Single());
            // The switch now holds two network modules. CORE's response carries one regular error,
            // and the service reports it as the only validation message.
            var error = envelop.ValidationMessages.Single();
            Assert.Equal(MessageType.RegularError, error.MessageType);
            Assert.Equal("Quantity 2 of network modules exceeds the maximum of 1 for C9300-24T.", error.Message);
        }

        [Fact]
        public void ACoreWithoutASelectionsService_LeavesTheEnvelopeAsItWas()
        {
            using (var cisco = StandInServer.Start())
            {
                StandInServer.TrustCertificate();
                var com = new Communicator { MainCOREURL = cisco.BaseUrl + "core" };
                var service = new CCWConfigurationService(new CoreSelections.OverCommunicator(com), null, null, null, null);
                var envelop = service.GetIntialEnvelop(CoreSelections.Token());
                envelop = service.ChangeActiveConsolidatedTreeItem(envelop, (ConsolidatedTreeItem)envelop.ConsolidatedTree.Children.Single());

                envelop = service.SetQuantity(envelop, envelop.Options.Last(), 1);

                Assert.Contains("POST /core/selections", cisco.Log);
                Assert.Equal(3, CoreSelections.Items(envelop).Count());
                Assert.DoesNotContain("NM-4G", envelop.Token.GetValue("request"));
            }
        }
    }
}
