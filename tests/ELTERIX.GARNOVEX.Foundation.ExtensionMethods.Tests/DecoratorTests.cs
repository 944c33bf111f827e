/*
 * Loads Branch.xml into the host, opens it and reads its devices back through the decorators:
 * Device.GetDevice by the host device's index, then AsSKU or AsField. Each test loads and opens
 * its own copy of the project before it changes Core 1.
 */
using System.IO;
using System.Linq;
using Host;
using NreAPI;
using Xunit;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods.Tests
{
    /// <summary>
    /// The decorators over the host's devices: a switch of Branch.xml read as a SKU, with its
    /// components, chassis and the options its product's catalogue offers.
    /// </summary>
    public class DecoratorTests
    {
        /// <summary>
        /// Branch.xml is looked up beside the test assembly, not in the working directory.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(DecoratorTests).Assembly.Location);

        [Fact]
        public void SKU_ReadsComponentsChassisAndOfferedOptions()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            // The decorator is looked up by the host device's index once the project has been
            // opened.
            SKU core = Device.GetDevice(project.FindDevice("Core 1").Index).AsSKU();

            Assert.Equal("C9300-24T", core.CatalogNumber);
            // Only first-level children count here: the three modules, in their order in the
            // project.
            Assert.Equal(new[] { "Module 1", "Module 2", "Module 3" }, core.FirstLevelComponents.Select(c => c.Name));
            SKU module = core.Find("Module 1");
            Assert.Equal(1, module.InSlot);
            // Chassis leads from a module back up to the SKU that holds it.
            Assert.True(module.Chassis.Equals(core));
            Assert.Equal(new[] { "Network modules", "Power supplies" }, core.OptionClasses.Select(oc => oc.Description));
            // The end-of-life 40G module is not offered.
            Assert.Equal(new[] { "C9300-NM-8X", "C9300-NM-4G", "PWR-C1-715WAC", "PWR-C1-350WAC" },
                core.OptionalComponents.Select(c => c.CatalogNumber));
            // An option class's device is a category rather than a SKU, so AsSKU gives null for
            // it.
            Assert.Null(core.OptionClasses.First().TheDevice.AsSKU());
        }

        [Fact]
        public void ComponentsAreFoundBesideAChildThatIsNoSKU()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            HostDevice host = project.FindDevice("Core 1");
            // Adds a child that is no SKU beside the modules; the two 8-port modules must still be
            // found past it.
            host.Attach(project.Library.Find("C9300-OC-NM"));
            SKU core = Device.GetDevice(host.Index).AsSKU();

            // Module 3 has another catalogue number, so only Modules 1 and 2 match.
            Assert.Equal(new[] { "Module 1", "Module 2" }, core.GetAllChildInstances("C9300-NM-8X").Select(c => c.Name));
        }

        [Fact]
        public void AFieldHoldingTextIsRolledBackToItsText()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            HostDevice host = project.FindDevice("Core 1");
            host.SetProperty(HostProperty.ValueId, "10.0.0.1");
            host.Properties.Add(new HostProperty(100, "OldCharValue") { Value = "" });
            host.Properties.Add(new HostProperty(101, "OldNumValue") { Value = "" });
            Field field = Device.GetDevice(host.Index).AsField();

            field.ResetOldValue();
            field.Value = "10.0.0.99";
            field.RollBackValue();

            Assert.Equal("10.0.0.1", field.Value);
        }
    }
}
