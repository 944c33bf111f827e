using System;
using System.IO;
using System.Linq;
using Host;
using NreAPI;
using Xunit;

namespace Solbetia.CompositionHost.Tests
{
    /// <summary>
    /// RuntimeModelFactory.Create over devices of the host stand-in: the model class is emitted at run time
    /// and reads and writes the device's attributes and properties, and lists its children of one type.
    /// </summary>
    public class RuntimeModelTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(RuntimeModelTests).Assembly.Location);

        /// <summary>
        /// Opening the project in NativeHost is what lets Device.GetDevice find its devices by
        /// index.
        /// </summary>
        private static HostProject Open()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Campus.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return project;
        }

        private static Device DeviceNamed(HostProject project, string name)
        {
            return Device.GetDevice(project.FindDevice(name).Index);
        }

        [Fact]
        public void Model_ReadsAndWritesTheDeviceAndListsItsTransceivers()
        {
            HostProject project = Open();
            ISwitchModel core = RuntimeModelFactory.Create<ISwitchModel>(DeviceNamed(project, "Core 1"));
            // Holds the name from the last PropertyChanged raised.
            string changed = null;
            ((System.ComponentModel.INotifyPropertyChanged)core).PropertyChanged += (s, e) => changed = e.PropertyName;

            Assert.Equal("Network team", core.Owner);
            Assert.Equal(1, core.RackUnits);
            // Read through YesNoToBooleanConverter from the device's attribute text.
            Assert.False(core.Stacked);
            Assert.Equal(1.0, core.Quantity);
            Assert.Equal("Core 1", core.Device.Name);

            core.Owner = "Campus team";
            core.RackUnits = 2;
            core.Stacked = true;
            core.Note = "spare";
            HostDevice host = project.FindDevice("Core 1");
            Assert.Equal("Campus team", host.FindAttribute("Owner").Value);
            // Compared as text because the stored value need not be a string.
            Assert.Equal("2", Convert.ToString(host.FindAttribute("Rack units").Value));
            Assert.Equal("YES", host.FindAttribute("Stacked").Value);
            // Note was the last property set, and it raises PropertyChanged even though it has no
            // device attribute.
            Assert.Equal("Note", changed);

            Device coreDevice = core.Device.SourceDevice;
            coreDevice.AttachEx("GLC-TE", 1, null, false);
            coreDevice.Attach("C9300-NM-8X");
            // Two transceivers with a network module attached between them.
            coreDevice.AttachEx("GLC-TE", 1, null, false);
            ISwitchModel reread = RuntimeModelFactory.Create<ISwitchModel>(coreDevice);
            // A newly created model lists only the two GLC-TE transceivers, in attach order. The
            // module is left out because it is not a transceiver.
            Assert.Equal(new[] { "GLC-TE", "GLC-TE" },
                reread.Transceivers.Select(t => (string)t.Device.SourceDevice.GetPropertyValue("CatalogNumber")));

            ISwitchModel edge = RuntimeModelFactory.Create<ISwitchModel>(DeviceNamed(project, "Edge"));
            Assert.Equal("WAN team", edge.Owner);
            // Edge has no rack units attribute value, so it reads as 0.
            Assert.Equal(0, edge.RackUnits);
            // Reading Stacked throws ArgumentException for the Edge device.
            Assert.Throws<ArgumentException>(() => edge.Stacked);
        }

        [Fact]
        public void Create_RefusesAClassAndANullDevice()
        {
            // Only interfaces can be modelled, so a class type throws ArgumentException. A null
            // device throws ArgumentNullException.
            Assert.Throws<ArgumentException>(() => RuntimeModelFactory.Create(typeof(RuntimeModelTests), (IDevice)null));
            Assert.Throws<ArgumentNullException>(() => RuntimeModelFactory.Create<ISwitchModel>((Device)null));
        }
    }
}
