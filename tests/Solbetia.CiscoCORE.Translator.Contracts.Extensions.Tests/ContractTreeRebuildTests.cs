/*
 * Checks that ToConfigTreeItem, which rebuilds a configuration tree from hierarchical translated
 * lines, carries each line's service item along, including its secondary services. It also checks
 * that it turns a child's quantity into a count per parent.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Solbetia.CiscoCORE.Translator.Contracts.Extensions.Tests
{
    public class ContractTreeRebuildTests
    {
        [Fact]
        public void TheRebuiltTreeKeepsEachItemsServiceWithItsSecondaryServices()
        {
            // A chassis x2 with a service (and a secondary one) holding 4 line cards with their own service.
            var chassisService = new ServiceItem { ProductName = "CON-SNT-C9400", SecondaryServices = new LinkedList<ServiceItem>(new[] { new ServiceItem { ProductName = "CON-ECMU-C9400", IsSecondary = true } }) };
            var cardService = new ServiceItem { ProductName = "CON-SNT-LC48" };
            // On the hierarchical side, Qty is the total in the configuration. The 4 line cards
            // are spread over 2 chassis.
            var chassis = new ConfigCoreItemHierarchical { PartNumber = "C9400", Qty = 2, ServiceItem = chassisService, ChildrenList = new LinkedList<ConfigCoreItemHierarchical>() };
            chassis.ChildrenList.AddLast(new ConfigCoreItemHierarchical { PartNumber = "LC-48", Qty = 4, ServiceItem = cardService });

            ConfigTreeItem tree = chassis.ToConfigTreeItem();

            Assert.Equal("CON-SNT-C9400", tree.ServiceItem.ProductName);
            Assert.Equal("CON-ECMU-C9400", tree.ServiceItem.SecondaryServices.Single().ProductName);
            ConfigTreeItem card = tree.Children.Cast<ConfigTreeItem>().Single();
            // The rebuilt child counts per parent: 4 cards / 2 chassis = 2.
            Assert.Equal(2, card.Quantity);
            Assert.Equal("CON-SNT-LC48", card.ServiceItem.ProductName);
        }
    }
}
