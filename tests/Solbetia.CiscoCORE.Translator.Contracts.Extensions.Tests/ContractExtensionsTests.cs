/*
 * Tests of two extensions on the CORE translator response. FillErrorInfo compares a configuration
 * tree with the flat list of translated lines and records an UnmatchTranslatorError when they
 * differ. FillNonCoreInfo turns an empty translation into a single UNKNOWN line, but only for a
 * tree item that allows it. Each test builds the tree and the response by hand, calls one
 * extension, and then reads Error or Items.
 */
using System.Collections.Generic;
using Xunit;

namespace Solbetia.CiscoCORE.Translator.Contracts.Extensions.Tests
{
    public class ContractExtensionsTests
    {
        /// <summary>
        /// Makes one flat translated line. The type defaults to ATO, so only the fee line in the
        /// first test passes another type.
        /// </summary>
        static ConfigCoreItem Line(string part, decimal qty, ProductType type = ProductType.ATO)
        {
            return new ConfigCoreItem { PartNumber = part, Qty = qty, ProductType = type };
        }

        [Fact]
        public void ComparesTheTreeWithTheTranslationAndRecordsShortageSurplusAndMissingService()
        {
            // A chassis x2 holding 3 line cards each (6 in all), with a service on the chassis.
            var tree = new ConfigTreeItem
            {
                ProductName = "C9400", Quantity = 2, SyncKey = "1",
                ServiceItem = new ServiceItem { SyncKeys = new LinkedList<string>(new[] { "S1" }) },
                Children = new ConfigTreeItemLinkedList()
            };
            // A child's Quantity counts per parent, so the tree expects 3 × 2 = 6 LC-48 against
            // the 4 translated, and PWR is not in the tree at all.
            tree.Children.Add(new ConfigTreeItem { ProductName = "LC-48", Quantity = 3, SyncKey = "2" });
            var response = new CORETranslatorResponse
            {
                Items = new LinkedList<ConfigCoreItem>(new[]
                {
                    Line("C9400", 2), Line("LC-48", 4), Line("PWR", 1), Line("DISTI-FEE", 5, ProductType.DISTI)
                })
            };

            response.FillErrorInfo(tree);

            var error = Assert.IsType<UnmatchTranslatorError>(response.Error);
            // The shortage is expected minus translated: 6 − 4 = 2. The chassis matches at 2 and
            // so is absent from the map.
            Assert.Equal(new Dictionary<string, decimal> { { "LC-48", 2 } }, error.UnresolvedPartsInfo.QtyMap);
            Assert.Equal(new[] { "S1" }, error.UnresolvedPartsInfo.MissingServices);
            // PWR is the only surplus. The DISTI-typed fee line appears in neither map, so lines
            // of that type are kept out of the comparison.
            Assert.Equal(new Dictionary<string, decimal> { { "PWR", 1 } }, error.ExtraPartsInfo.QtyMap);
            // The error holds the compared tree itself, not a copy.
            Assert.Same(tree, error.Item);
        }

        [Fact]
        public void AMatchingTranslationGetsNoError()
        {
            // The tree has no children, and one line of the same part and quantity translates it
            // exactly.
            var tree = new ConfigTreeItem { ProductName = "C9300", Quantity = 3 };
            var response = new CORETranslatorResponse { Items = new LinkedList<ConfigCoreItem>(new[] { Line("C9300", 3) }) };

            response.FillErrorInfo(tree);

            Assert.Null(response.Error);
        }

        [Fact]
        public void AnEmptyTranslationBecomesOneUnknownLineOnlyWhereAllowed()
        {
            // Only this item sets CouldProceedNonCoreLogic. The second keeps the default and so
            // must be refused.
            var allowed = new ConfigTreeItem { ProductName = "THIRD-PARTY-1", Quantity = 4, SyncKey = "7", CouldProceedNonCoreLogic = true };
            var refused = new ConfigTreeItem { ProductName = "THIRD-PARTY-2", Quantity = 1 };
            var r1 = new CORETranslatorResponse();
            var r2 = new CORETranslatorResponse();

            r1.FillNonCoreInfo(allowed);
            r2.FillNonCoreInfo(refused);

            // The allowed item becomes exactly one line carrying its name, quantity and sync key,
            // and the response takes the same sync key.
            var line = Assert.Single(r1.Items);
            Assert.Equal(ProductType.UNKNOWN, line.ProductType);
            Assert.Equal("THIRD-PARTY-1", line.PartNumber);
            Assert.Equal(4, line.Qty);
            Assert.Equal(new[] { "7" }, line.SyncKeys);
            Assert.Equal("7", r1.SyncKey);
            // A refused item leaves Items unset rather than empty.
            Assert.Null(r2.Items);
        }
    }
}
