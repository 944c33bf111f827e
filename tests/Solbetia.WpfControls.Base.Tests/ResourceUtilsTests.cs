using System.IO.Packaging;
using Solbetia.WpfControls.Base.Utils;
using Xunit;

namespace Solbetia.WpfControls.Base.Tests
{
    /// <summary>
    /// The shared icons (ResourceUtils.Instance) as the screens read them: each size reads its own image.
    /// </summary>
    public class ResourceUtilsTests
    {
        static ResourceUtilsTests()
        {
            // The pack: scheme of the icons' addresses, registered as WPF registers it when it starts.
            string pack = PackUriHelper.UriSchemePack;
        }

        [Fact]
        public void TheMediumConfiguratorIcon_IsTheMediumImage()
        {
            Assert.EndsWith("/Resources/configurator44X46.png", ResourceUtils.Instance.IconConfiguratior44X46.UriSource.OriginalString);
        }

        [Fact]
        public void TheLargeConfiguratorIcon_IsTheLargeImage()
        {
            Assert.EndsWith("/Resources/configurator66X69.png", ResourceUtils.Instance.IconConfiguratior66X69.UriSource.OriginalString);
        }
    }
}
