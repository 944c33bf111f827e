/*
 * Opens a project file through HostProject.Load and NativeHost.Open, and reaches devices through
 * Device.GetDevice by their host index. Each test then checks that reads and writes through the
 * NreAPI wrappers match the host objects: attributes, variables, ports, links and prices. The rule
 * tests load PowerSupplyRule from this test assembly and run it on a host device through
 * ManagedRules.Evaluate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using NreAPI;
using Xunit;

namespace NreAPI.Tests
{
    /// <summary>
    /// NreAPI over the host stand-in: a project of three devices opened as the host opens it, then
    /// read and changed through NreAPI's wrappers.
    /// </summary>
    public unsafe class NreAPITests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(NreAPITests).Assembly.Location);

        private static HostProject Open(string file)
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, file), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return project;
        }

        /// <summary>
        /// Looks the device up by name in the host project and wraps it by its host index.
        /// </summary>
        private static Device DeviceNamed(HostProject project, string name)
        {
            return Device.GetDevice(project.FindDevice(name).Index);
        }

        [Fact]
        public void Devices_AreReadAttachedIntoAndRemoved()
        {
            HostProject project = Open("Campus.xml");
            List<string> names = project.Devices.Select(d => (string)Device.GetDevice(d.Index).GetPropertyValue("Name")).ToList();
            Assert.Equal(new[] { "Core 1", "Edge", "Server 1" }, names);

            Device core = DeviceNamed(project, "Core 1");
            Assert.Equal(1001, core.ID);
            Device module = core.Attach("C9300-NM-8X");
            Assert.Equal("8-port 10G network module", module.GetPropertyValue("Name"));
            // Two attaches of the same part merge into one child of quantity 3, so the core holds
            // two children: the module and that part.
            core.AttachEx("GLC-TE", 2, null, true);
            core.AttachEx("GLC-TE", 1, null, true);
            Assert.Equal(2, core.Count());
            Assert.Equal(3.0, core.Find("GLC-TE").Quantity);
            // Worked price: 5200 + 2400 + 3 × 120 = 7960.
            Assert.Equal(5200.0 + 2400.0 + 3 * 120.0, core.CalculateTotalPrice());

            Assert.True(module.Remove());
            Assert.Equal(1, core.Count());
            // An unknown part attaches nothing and returns null.
            Assert.Null(core.Attach("NO-SUCH-PART"));
        }

        [Fact]
        public void Attributes_AreReadAndWrittenThroughTheWrappers()
        {
            HostProject project = Open("Campus.xml");
            Device core = DeviceNamed(project, "Core 1");

            Assert.Equal("Network team", core.GetAttribute("Owner").Value);
            Assert.Equal(1, core.GetAttribute("Rack units").Value);
            // Writes through the wrapper reach the host device; LastValidationTime is stored under
            // the Asset Management path, and the writes set Modified.
            core.GetAttribute("Owner").Value = "Campus team";
            core.LastValidationTime = "2024-05-01";

            HostDevice host = project.FindDevice("Core 1");
            Assert.Equal("Campus team", host.FindAttribute("Owner").Value);
            Assert.Equal("2024-05-01", host.FindAttribute("Asset Management/LastValidationTime").Value);
            Assert.True(core.Modified);
            // Colour reads as an empty string both through SafeValue and through DeviceReader.
            Assert.Equal("", core.GetAttribute("Colour").SafeValue);
            Assert.Equal("", DeviceReader.GetDeviceReader(host.Index).GetAttrValue("Colour"));
        }

        [Fact]
        public void ReadOnlyAttribute_RefusesAWrite()
        {
            HostProject project = Open("Campus.xml");
            NreAPI.Attribute serial = DeviceNamed(project, "Core 1").GetAttribute("Serial");

            // Serial is read-only: the write throws, and the old value stays.
            Assert.Throws<InvalidOperationException>(() => serial.Value = "OTHER");
            Assert.Equal("FOC2231X0AB", serial.Value);
        }

        [Fact]
        public void Variables_StayWithTheDeviceAndTheEngine()
        {
            HostProject project = Open("Campus.xml");
            // Device variables stay with the device, so a fresh wrapper for Edge still sees the
            // value while Server 1 has none. The engine context is shared through the static
            // Device.EngineVariable.
            DeviceNamed(project, "Edge").Variable["checked"] = true;
            Device.SetNreApiEngineContext("mode", "validate all");

            Assert.Equal(true, DeviceNamed(project, "Edge").Variable["checked"]);
            Assert.Null(DeviceNamed(project, "Server 1").Variable["checked"]);
            Assert.Equal("validate all", Device.EngineVariable["mode"]);
        }

        [Fact]
        public void Ports_ShowTheirPlaceDutyAddressesAndVlans()
        {
            HostProject project = Open("Campus.xml");
            HostDevice core = project.FindDevice("Core 1");
            List<PortConfig> ports = PortConfig.ConvertToPorts(HostLinkData.PortsOf(core), HostLinkData.ContainerOf(core));

            Assert.Equal(new[] { "Gi1/0/1", "Gi1/0/2", "Gi1/0/3", "Gi1/0/4", "Te1/1/1" }, ports.Select(p => p.General.Interface));
            // The two duty ports are the same interfaces that carry the core's links in
            // Links_ShowTheirEndsAndMedium.
            Assert.Equal(new[] { true, true, false, false, false }, ports.Select(p => p.IsDuty));
            Assert.Equal("Core 1", ports[0].General.DeviceName);
            Assert.Equal(1u, ports[0].General.Port);

            IPvTempAddress address = new IPvTempAddress { Address = "10.0.0.1", Prefix = 24 };
            // The added address is marked as the master address with a maximum prefix of 32, and
            // is kept under its address text with prefix 24.
            IPvAddress added = ports[0].IPv4.Add(address);
            ports[0].Vlans.Trunk = true;
            Assert.True(added.MasterIP);
            Assert.Equal(32, added.MaxPrefix);
            Assert.Equal(24, ports[0].IPv4.Addresses["10.0.0.1"].Prefix);
            // Setting Trunk on the converted port shows in the host port's config, so the wrappers
            // write through.
            Assert.True(core.Ports[0].Config.Vlans.Trunk);
            // An address with no fields set is refused with null.
            Assert.Null(ports[1].IPv4.Add(new IPvTempAddress()));
        }

        [Fact]
        public void Links_ShowTheirEndsAndMedium()
        {
            HostProject project = Open("Campus.xml");
            HostDevice core = project.FindDevice("Core 1");
            List<LinkHelper> links = LinkHelper.ConvertToLinks(HostLinkData.LinksOf(core), HostLinkData.ContainerOf(core), null);

            // Each description joins both ends, each given as device name and interface.
            Assert.Equal(new[] { "Core 1 Gi1/0/1 - Edge Gi0/0/0", "Core 1 Gi1/0/2 - Server 1 NIC1" }, links.Select(l => l.Description));
            Assert.Equal(1000u, links[0].PhysicalMedia.LinkSpeed);
            links[1].PhysicalMedia.CableLenght = 5;
            // Apply writes the new cable length of 5 back to the project's second link.
            Assert.True(links[1].Apply());
            Assert.Equal(5u, project.Links[1].CableLength);
        }

        [Fact]
        public void RuleInvoker_EvaluatesARulePluginOnADevice()
        {
            HostProject project = Open("Campus.xml");
            string plugin = typeof(PowerSupplyRule).Assembly.Location;
            int result;

            // Core 1 has no power supply, so the rule returns -1 with a title and one add
            // correction; once Edge has one attached, it returns 1 with no corrections.
            HostRuleRuntime run = ManagedRules.Evaluate(plugin, "NreAPI.Tests.PowerSupplyRule", project.FindDevice("Core 1"), out result);
            Assert.Equal(-1, result);
            Assert.Equal("Core 1 has no power supply", run.Title);
            Assert.Equal("add 1 x PWR-C1-715WAC to Core 1", run.Corrections.Single().ToString());

            DeviceNamed(project, "Edge").Attach("PWR-C1-715WAC");
            run = ManagedRules.Evaluate(plugin, "NreAPI.Tests.PowerSupplyRule", project.FindDevice("Edge"), out result);
            Assert.Equal(1, result);
            Assert.Empty(run.Corrections);
        }

        [Fact]
        public void EmptyProject_HasNoDevicesAndAnUnknownRuleClassIsRefused()
        {
            HostProject project = Open("Empty.xml");
            Assert.Empty(project.Devices);
            // With no devices in the project, index 1 resolves to no device.
            Assert.Null(Device.GetDevice(1));

            // The first drawing's root serves as the device to evaluate, and the unknown rule
            // class name is refused with ArgumentException.
            HostDevice root = project.Drawings[0].Root;
            Assert.Throws<ArgumentException>(() =>
            {
                int result;
                ManagedRules.Evaluate(typeof(PowerSupplyRule).Assembly.Location, "NreAPI.Tests.NoSuchRule", root, out result);
            });
        }
    }
}
