/*
 * Feeds fixed device output to NDEngine's parsers and tree builders and checks the objects they
 * return, with no device or network involved. Two tests call parsing rules directly, and one goes
 * through ParsingCompound for interfaces. Another builds entity trees from a hand-made table, and
 * the last drives a cloud device list's merge and watches its update event.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NDEngine.CLI;
using NDEngine.CLI.ParsingRules;
using NDEngine.Cloud.Meraki.Contracts;
using NDEngine.General;
using NDEngine.Utils;
using Xunit;

namespace NDEngine.Tests
{
    /// <summary>
    /// NDEngine's CLI inventory and interface parsers, entity trees and
    /// the cloud device list merge, on plain device output.
    /// </summary>
    public class NDEngineInventoryTests
    {
        [Fact]
        public void InventoryParsersKeepChassisBlockAndServiceTag()
        {
            // H3C "display device manuinfo": the device-level block comes before the first slot.
            var manuinfo = "display device manuinfo\r\n" +
                           "DEVICE_NAME             :    S5120-28P-SI\r\n" +
                           "DEVICE_SERIAL_NUMBER    :    210235A08HC102000946\r\n" +
                           "MAC_ADDRESS             :    085108-08285B\r\n" +
                           "VENDOR_NAME             :    H3C\r\n" +
                           "slot 1\r\n" +
                           "DEVICE_NAME             :    LSW7M24GP1\r\n" +
                           "DEVICE_SERIAL_NUMBER    :    210235A13FH107000006\r\n";
            // The top-level PID comes from the block before "slot 1". The slot block becomes the
            // single child and carries its own serial.
            var h3c = (HierachicalInfo)new Display1Rule().ParseInventory(new[] { manuinfo });
            Assert.Equal("S5120-28P-SI", h3c.InventoryInfoPart.PID);
            Assert.Equal("210235A13FH107000006", Assert.Single(h3c.Children.Cast<HierachicalInfo>()).InventoryInfoPart.SN);

            // Dell "getsysinfo" with a service tag and no System Model line.
            var sysinfo = "Chassis Name                               : PE R740\r\n" +
                          "Chassis Model                              : PowerEdge R740\r\n" +
                          "Chassis Service Tag                        : ABCDEF\r\n";
            // The service tag line is expected as the serial. The null-conditional turns a null
            // result into a failed assertion instead of an exception.
            var dell = (HierachicalInfo)new Get1Rule().ParseInventory(new[] { sysinfo });
            Assert.Equal("ABCDEF", dell?.InventoryInfoPart.SN);
        }

        [Fact]
        public void InterfaceWithLineProtocolDownIsListed()
        {
            var showInterfaces = "GigabitEthernet0/1 is up, line protocol is up\r\n" +
                                 "  Hardware is iGbE, address is 0011.2233.4455\r\n" +
                                 "GigabitEthernet0/2 is administratively down, line protocol is down\r\n" +
                                 "  Hardware is iGbE, address is 0011.2233.4466\r\n";
            // Interface 0/2 is administratively down and its line protocol is down, yet it must
            // still be listed, in input order, with portStatus "down".
            var interfaces = ParsingCompound.Inst.ParseInterfaces(new Dictionary<string, string> { { "show interfaces", showInterfaces } }).ToList();
            Assert.Equal(new[] { "GigabitEthernet0/1", "GigabitEthernet0/2" }, interfaces.Select(i => i.InterfaceName));
            Assert.Equal("down", interfaces[1].portStatus);
        }

        [Fact]
        public void JuniperChassisWithoutSerialKeepsItsModules()
        {
            var xml = "<rpc-reply><chassis-inventory><chassis>" +
                      "<name>Chassis</name><description>EX2200</description>" +
                      "<chassis-module><name>FPC 0</name><serial-number>GP0211</serial-number><description>EX2200-24T</description></chassis-module>" +
                      "<chassis-module><name>Power Supply 0</name><serial-number>PS0311</serial-number><description>PSU</description></chassis-module>" +
                      "</chassis></chassis-inventory></rpc-reply>";
            // The chassis element has no serial-number. The filter below drops the root's empty
            // serial and leaves the two module serials, which are sorted before comparing.
            var root = Show3Rule.ExtendedParse(xml);
            Assert.NotNull(root);
            var serials = new[] { root }.Concat(root.Children).Select(n => n.SerialNumber).Where(s => !string.IsNullOrEmpty(s));
            Assert.Equal(new[] { "GP0211", "PS0311" }, serials.OrderBy(s => s));
        }

        [Fact]
        public void EntityTreeRootRowWithNullParentIsBuilt()
        {
            var table = new DataTable();
            // Columns are named only by position, 0 to 13, and all hold strings.
            for (int i = 0; i <= 13; i++)
                table.Columns.Add(i.ToString(), typeof(string));
            // The chassis row has no parent value (database null); the module sits in it.
            table.Rows.Add("1", null, "Chassis", null, null, "3", "-1", "chassis", null, null, null, "FOC1", null, "WS-C2960");
            // Column 0 is the instance ID the test checks. The module's column 4 holds "1", which
            // is the chassis's column 0.
            table.Rows.Add("2", null, "Module", null, "1", "9", "1", "module 1", null, null, null, "FOC2", null, "WS-X");

            // The ?? turns a null result into a failed Assert.Single instead of an exception. Both
            // builders must produce one root whose single child is instance 2.
            var entityRoot = Assert.Single(EntityNode.BuildEntityTree(table, "10.0.0.1", null) ?? new List<EntityNode>());
            Assert.Equal("2", Assert.Single(entityRoot.Children).InstanceId);

            var infoRoot = Assert.Single(HierachicalInfo.BuildEntityTree(table, null, null, null, null, null, null, null) ?? new List<HierachicalInfo>());
            Assert.Equal("2", Assert.Single(infoRoot.Children).InstanceId);
        }

        private class FreshCloudList : CloudManagedDeviceList { }

        [Fact]
        public void CloudHeadersWithForeignMacStillMergeAndStaleDevicesAreAnnounced()
        {
            var list = new FreshCloudList();
            var removed = new List<CloudManagedDevice>();
            // Only Remove actions are collected.
            list.ListUpdateEvent += (dev, action) => { if (action == CloudManagedDeviceList.ActionType.Remove) removed.Add(dev); };
            DeviceHeader Header(string mac, string serial) => new DeviceHeader { mac = mac, serial = serial, name = serial, model = "MR33" };

            list.AddDeviceHeaders("org-a", new[] { Header("00:18:0a:00:00:01", "Q2A-0001") });
            // The first header's MAC belongs to org-a; the second header is new.
            list.AddDeviceHeaders("org-b", new[] { Header("00:18:0a:00:00:01", "Q2A-0001"), Header("00:18:0a:00:00:02", "Q2B-0002") });
            // MAC 02 appears only in org-b's headers. The text is converted with ToSyncMACAddress
            // before the lookup.
            var orgB = list.GetByStrIndex(CloudManagedDeviceIndexedList.StringIndexType.MACAddress, "00:18:0a:00:00:02".ToSyncMACAddress())?.ToList();
            Assert.Single(orgB ?? new List<CloudManagedDevice>());

            // An empty header list for org-b must announce exactly one Remove, and it must be the
            // same instance found above. The MAC 01 device from org-a is therefore not removed.
            list.AddDeviceHeaders("org-b", new DeviceHeader[0]);
            Assert.Same(orgB[0], Assert.Single(removed));
        }
    }
}
