/*
 * Checks that two model interfaces with the same simple name in different namespaces each get
 * their own runtime class over the same device. If they shared one, one of the two Create calls
 * would return the wrong type.
 */
using System.IO;
using Host;
using NreAPI;
using Xunit;

namespace Solbetia.CompositionHost.Tests.Rack
{
    /// <summary>A second model named ISwitchModel, in another namespace.</summary>
    public interface ISwitchModel
    {
        /// <summary>
        /// Read-only here, unlike the settable RackUnits of the other ISwitchModel.
        /// </summary>
        [DeviceAttribute("Rack units")]
        int RackUnits { get; }
    }
}

namespace Solbetia.CompositionHost.Tests
{
    public class RuntimeModelFactoryTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(RuntimeModelFactoryTests).Assembly.Location);

        [Fact]
        public void TwoModelsWithTheSameNameInTwoNamespacesEachGetTheirOwnClass()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Campus.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            Device core = Device.GetDevice(project.FindDevice("Core 1").Index);

            ISwitchModel model = RuntimeModelFactory.Create<ISwitchModel>(core);
            // Same device, same interface name and a different namespace. Both models must read
            // the device correctly.
            Rack.ISwitchModel rack = RuntimeModelFactory.Create<Rack.ISwitchModel>(core);

            Assert.Equal("Network team", model.Owner);
            Assert.NotNull(rack);
            Assert.Equal(1, rack.RackUnits);
        }
    }
}
