/*
 * Checks that a dictionary using BaseTokenEqualityComparer finds an ItemIdentifier key when the
 * lookup key holds the same name/value pairs set in a different order.
 */
using System.Collections.Generic;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Xunit;

namespace Solbetia.Foundation.CCWConfigurator.Tests
{
    public class BaseTokenEqualityComparerTests
    {
        /// <summary>
        /// Takes alternating name and value arguments, so it expects an even count; an odd count
        /// makes pairs[i + 1] go past the end.
        /// </summary>
        private static ItemIdentifier Id(params string[] pairs)
        {
            var id = new ItemIdentifier();
            for (int i = 0; i < pairs.Length; i += 2)
                id.SetValue(pairs[i], pairs[i + 1]);
            return id;
        }

        [Fact]
        public void AnIdentifierWithTheSamePairsInAnotherOrderFindsTheEntry()
        {
            var map = new Dictionary<ItemIdentifier, string>(new BaseTokenEqualityComparer());
            map.Add(Id("LineID", "1.0", "ProductName", "C9300-24T", "ConfigSetID", "CS-7"), "switch");

            Assert.True(map.TryGetValue(Id("ConfigSetID", "CS-7", "ProductName", "C9300-24T", "LineID", "1.0"), out string found));
            Assert.Equal("switch", found);
        }
    }
}
