using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using Xunit;

namespace Solbetia.CCWCrossContractTranslator.Tests
{
    /// <summary>What the bundle optimizer's input collector takes from the quote's groups for one bundle.</summary>
    public class CCWCrossContractTranslatorTests
    {
        private static BundleCategoryInfo Category(int min, int max, params BundleInfoConfigCoreItem[] items) =>
            new BundleCategoryInfo { MinInBundle = min, MaxInBundle = max, Items = new LinkedList<BundleInfoConfigCoreItem>(items) };

        private static BundleInfoConfigCoreItem Item(string part, int min, int max) =>
            new BundleInfoConfigCoreItem { PartNumber = part, MinInBundle = min, MaxInBundle = max, BundleDiscount = 10 };

        /// <summary>The root quantities of the groups taken, each group given as part:quantity.</summary>
        private static string[] Take(BundleInfoConfig bundle, params string[] groups)
        {
            Type type = typeof(BundleOptimizer).GetNestedType("InputCollector", BindingFlags.NonPublic);
            object collector = Activator.CreateInstance(type, true);
            int id = 0;
            foreach (string group in groups)
            {
                string[] pair = group.Split(':');
                var items = new[] { new ConfigItem { curID = ++id, ParentID = 0, PartNumber = pair[0], Qty = decimal.Parse(pair[1]) } };
                type.GetMethod("Add").Invoke(collector, new object[] { items, true });
            }
            var taken = (LinkedList<IEnumerable<ConfigItem>>)type.GetMethod("RetrivForBundleInfo").Invoke(collector, new object[] { bundle });
            return taken.Select(g => g.First().PartNumber + ":" + g.First().Qty).ToArray();
        }

        [Fact]
        public void ABundleIsFilledOnlyWhenItsRequiredItemsFit()
        {
            // The switch is required but its group of 4 is over the category's 2: no bundle, the stack module stays.
            var bundle = new BundleInfoConfig { PartNumber = "BUNDLE", Categories = new LinkedList<BundleCategoryInfo>(new[]
                { Category(1, 2, Item("C9300-24T-A", 1, 5)), Category(0, 0, Item("C9300-NM-8X", 0, 0)) }) };
            Assert.Empty(Take(bundle, "C9300-24T-A:4", "C9300-NM-8X:1"));

            // Two switches of 1 make the minimum of 2 and fit the maximum of 2 exactly.
            bundle.Categories = new LinkedList<BundleCategoryInfo>(new[] { Category(1, 2, Item("C9300-24T-A", 2, 2)) });
            Assert.Equal(new[] { "C9300-24T-A:1", "C9300-24T-A:1" }, Take(bundle, "C9300-24T-A:1", "C9300-24T-A:1"));

            // One switch of 1 and one of 5 cannot make the minimum of 2 within the maximum of 2: nothing is taken.
            bundle.Categories = new LinkedList<BundleCategoryInfo>(new[] { Category(1, 10, Item("C9300-24T-A", 2, 2)) });
            Assert.Empty(Take(bundle, "C9300-24T-A:1", "C9300-24T-A:5"));
        }
    }
}
