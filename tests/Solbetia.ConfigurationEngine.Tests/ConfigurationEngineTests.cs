using System.Linq;
using NREConfigurationServiceBase.Tests;
using Xunit;

namespace Solbetia.ConfigurationEngine.Tests
{
    /// <summary>The desktop configuration engine as the host opens it for a device of its project.</summary>
    public class ConfigurationEngineTests
    {
        [Fact]
        public void OpeningADevice_ShowsItsEnvelopeAsTheWindowsTree()
        {
            using (var ccw = new CcwSession("Branch.xml"))
            {
                var engine = new ConfigurationEngine();

                // WPF does not run under Mono: the call gets as far as the window, whose assembly is
                // missing here; the tree it hands the window is then read from the engine.
                var e = Record.Exception(() => engine.OpenConfigurator(ccw.Index("Access 1")));
                Assert.True(e == null || e.Message.Contains("PresentationFramework"));

                var root = engine.GetConsolidatedTreeVM().Single();
                Assert.Equal("C9300-24T", root.CatalogNumber);
                Assert.True(root.IsRootDevice);
                Assert.Equal("C9300-NM-8X", root.ChildrenCollection.Single().ChildrenCollection.Single().CatalogNumber);
            }
        }

        [Fact]
        public void AnIndexWithNoDevice_OpensNoConfigurator()
        {
            using (var ccw = new CcwSession("Branch.xml"))
            {
                var engine = new ConfigurationEngine();

                Assert.False(engine.OpenConfigurator(999));
                Assert.Null(engine.GetConsolidatedTreeVM());
            }
        }
    }
}
