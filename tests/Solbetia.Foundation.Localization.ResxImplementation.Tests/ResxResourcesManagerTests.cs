/*
 * Tests ResxResourcesManager through the IResourcesManager overload that takes an assembly name, a
 * prefix, a suffix and format arguments, and through the culture-only overloads. The fr-FR case
 * reads text from a satellite resource set, and a key the satellite lacks comes back from the
 * neutral resources.
 */
using System.Globalization;
using Solbetia.Foundation.Localization.Contracts;
using Xunit;

namespace Solbetia.Foundation.Localization.ResxImplementation.Tests
{
    public class ResxResourcesManagerTests
    {
        /// <summary>
        /// Assembly whose embedded resources the five-argument overload searches for the key.
        /// </summary>
        const string ThisAssembly = "Solbetia.Foundation.Localization.ResxImplementation.Tests";

        [Fact]
        public void KeyIsLookedUpAndFormattedAsTheLocExtensionAsksForIt()
        {
            IResourcesManager manager = new ResxResourcesManager();

            // The prefix and suffix wrap the formatted text, so "Hello {0}"-style text with
            // "World" comes back as "[Hello World]"; empty ones leave it bare, as the next line
            // shows.
            Assert.Equal("[Hello World]", manager.GetLocalizedString("greeting", ThisAssembly, CultureInfo.InvariantCulture, "[", "]", "World"));
            Assert.Equal("Network discovery", manager.GetLocalizedString("DiscoveryTitle", ThisAssembly, CultureInfo.InvariantCulture, "", "", new object[0]));
        }

        [Fact]
        public void FrenchTextComesFromTheSatelliteAndFallsBackToTheNeutralOne()
        {
            var manager = new ResxResourcesManager();
            var french = CultureInfo.GetCultureInfo("fr-FR");

            Assert.Equal("Bonjour Anne", manager.GetLocalizedString("Greeting", french, "Anne"));
            // DiscoveryTitle has no French entry, so the neutral English text is returned.
            Assert.Equal("Network discovery", manager.GetLocalizedString("DiscoveryTitle", french));
        }
    }
}
