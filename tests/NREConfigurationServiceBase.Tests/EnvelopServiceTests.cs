/*
 * Drives DXConfigurationEnvelopService through whole sessions. An envelope is opened from a
 * product tree or a product ID, then changed by requests that carry the latest response's State.
 * Each session is checked through its validation messages and total price, and the first one is
 * finalized back into a product tree. Every call returns a new response whose State the next
 * request must reuse, which is why resp is reassigned after each step. A device at one index runs
 * with IsNreMode false and logs a selection POST on the session's server log; another runs in
 * rule-engine mode and logs none.
 */
using System.Linq;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Xunit;

namespace NREConfigurationServiceBase.Tests
{
    /// <summary>
    /// The desktop's configuration service (DXConfigurationEnvelopService) as the host's
    /// configurator uses it: a host device's product tree opened as an envelope, changed, and
    /// handed back as the final tree the host applies to its device.
    /// </summary>
    public class EnvelopServiceTests
    {
        /// <summary>
        /// Single fails the test when no option, or more than one, has the given product name.
        /// </summary>
        static Option Option(ConfigurationEnvelopeResponse resp, string name)
        {
            return resp.Envelop.Options.Single(o => o.ProductName == name);
        }

        /// <summary>
        /// Copies State from the given response so the change continues that same session, and
        /// targets the option by its OriginalItem.
        /// </summary>
        static ConfigurationEnvelopeRequest Change(ConfigurationEnvelopeResponse resp, Option option, int quantity)
        {
            return new ConfigurationEnvelopeRequest { State = resp.State, TargetItemID = option.OriginalItem, Quantity = quantity };
        }

        [Fact]
        public void ACiscoDeviceIsConfiguredOverCore_AndTheFinalTreeCarriesTheChange()
        {
            using (var ccw = new CcwSession("Branch.xml"))
            {
                var service = new DXConfigurationEnvelopService();
                ProductTreeItem tree = DeviceGenerator.GenerateProductTreeItem(new IDHandlerInfo(), ccw.Index("Access 1"));

                var resp = service.GetInitialEnvelopeConfigurationByProductTree(new ProductTreeItemRequest { ProductTree = tree, PriceListID = 1109 });
                Assert.False(resp.State.IsNreMode);
                // Attaching 1 and then asking for 3 exceeds the limit of 2, which gives exactly
                // one validation message.
                resp = service.Attach(Change(resp, Option(resp, "PWR-C1-715WAC"), 1));
                resp = service.SetQuantityForOption(Change(resp, Option(resp, "PWR-C1-715WAC"), 3));
                Assert.Equal("Quantity 3 of PWR-C1-715WAC exceeds the maximum of 2 for C9300-24T.", resp.Envelop.ValidationMessages.Single().Message);
                resp = service.SetQuantityForOption(Change(resp, Option(resp, "PWR-C1-715WAC"), 2));
                Assert.Equal(10385.00m, resp.Envelop.TotalPrice);

                ProductTreeItem final = service.GetFinalConfigurationByProductTree(new FinalizeEnvelopeTreeItemRequest { State = resp.State }).ProductTree;
                Assert.Equal(1001, final.ProductID);
                // Each child is rendered as its product ID, " x" and its quantity; the expected
                // list holds one child of quantity 2, matching the last quantity set above.
                Assert.Equal(new[] { "1003 x1", "1006 x2" }, final.Children.Select(c => c.ProductID + " x" + c.Quantity));
                Assert.Contains("POST /core/selections", ccw.Cisco.Log);
            }
        }

        [Fact]
        public void ADeviceOfAnotherVendor_IsConfiguredByTheRuleEngineWithoutCore()
        {
            using (var ccw = new CcwSession("Branch.xml"))
            {
                var service = new DXConfigurationEnvelopService();
                ProductTreeItem tree = DeviceGenerator.GenerateProductTreeItem(new IDHandlerInfo(), ccw.Index("Server 1"));

                var resp = service.GetInitialEnvelopeConfigurationByProductTree(new ProductTreeItemRequest { ProductTree = tree });

                // A device at this index opens in rule-engine mode, and no selection POST is
                // logged.
                Assert.True(resp.State.IsNreMode);
                Assert.Equal("Server 1", resp.Envelop.ConsolidatedTree.Name);
                Assert.DoesNotContain("POST /core/selections", ccw.Cisco.Log);
            }
        }

        [Fact]
        public void InRuleEngineMode_TheEnginesOptionClassesCheckEachChange()
        {
            using (var ccw = new CcwSession("Branch.xml"))
            {
                var service = new DXConfigurationEnvelopService();
                // Starting from a bare product ID in rule-engine mode with validation on, the
                // envelope already reports the unmet minimum of one power supply.
                var resp = service.GetInitialEnvelopeByProductID(new ProductIDBasedRequest { ProductID = 1001, IsNreMode = true, PerformValidation = true, UseErrorPrevention = true });
                Assert.Equal("Catalyst 9300 24-port switch needs at least 1 of Power supplies", resp.Envelop.ValidationMessages.Single().Message);

                // Makes the optional group named C9300-OC-PWR active before the option is attached
                // from it.
                resp = service.ChangeActiveOptionalGroup(new ConfigurationEnvelopeRequest { State = resp.State, TargetItemID = resp.Envelop.ExtendedOptionalGroups.Single(g => g.Name == "C9300-OC-PWR").OriginalItem });
                resp = service.Attach(Change(resp, Option(resp, "PWR-C1-715WAC"), 3));
                Assert.Equal("Catalyst 9300 24-port switch takes no more than 2 of Power supplies", resp.Envelop.ValidationMessages.Single().Message);
                resp = service.SetQuantityForOption(Change(resp, Option(resp, "PWR-C1-715WAC"), 2));

                Assert.Empty(resp.Envelop.ValidationMessages);
                // Worked total: 5200 plus 2 × 650 gives 6500.
                Assert.Equal(5200m + 2 * 650m, resp.Envelop.TotalPrice);
            }
        }
    }
}
