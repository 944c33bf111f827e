using System.Globalization;
using Xunit;

namespace Solbetia.Foundation.Localization.ResxImplementation.Tests
{
    public class ResxImplementationTests
    {
        [Fact]
        public void AKeyFoundInNoAssemblyGivesItsMarker()
        {
            // Loaded here, xunit.core embeds a file that is no .resources (xunit.core.rd.xml).
            var manager = new ResxResourcesManager();

            Assert.Equal("# NoSuchKey #", manager.GetLocalizedString("NoSuchKey", CultureInfo.InvariantCulture));
        }
    }
}
