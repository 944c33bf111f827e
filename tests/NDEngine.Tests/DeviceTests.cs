/*
 * Checks that a device built from an address, name and serial number writes both values as XML
 * elements.
 */
using System.Net;
using NDEngine.General;
using Xunit;

namespace NDEngine.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void DeviceWritesItsAttributesAsXml()
        {
            var device = new Device(IPAddress.Parse("10.0.0.1")) { Name = "core-sw1", SerialNumber = "FOC1234X0AB" };

            var xml = device.ToXml();

            Assert.Contains("<Name>core-sw1</Name>", xml);
            Assert.Contains("<SerialNumber>FOC1234X0AB</SerialNumber>", xml);
        }
    }
}
