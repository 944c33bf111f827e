/*
 * Builds a two-item configuration (a switch and a module beneath it), asks
 * FindServiceSKUsOAGI.Attach for service parts using the shared Cisco-services fixture's
 * parameters, and checks where the one service found is placed in the returned list.
 */
using System.Linq;
using BeldeTia.Contract;
using BeldeTia.Services;
using Xunit;

namespace BeldeTia.Tests
{
    [Collection("CiscoServices")]
    public class FindServiceSKUsOAGITests
    {
        readonly CiscoServicesFixture ccw;

        /// <summary>
        /// xUnit passes in the fixture shared by the "CiscoServices" collection.
        /// </summary>
        public FindServiceSKUsOAGITests(CiscoServicesFixture ccw) { this.ccw = ccw; }

        [Fact]
        public void Attach_AddsTheFoundServiceUnderItsHardware()
        {
            var list = new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 2, ProductType = ProductType.ATO },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 2, ProductType = ProductType.Included },
            };
            var preference = new ServicePreferences { ServiceProgramName = "SNTC", AdvHardwareReplacement = "8x5xNBD", DurationInMonth = 24 };

            var resp = FindServiceSKUsOAGI.Attach(ccw.Param(), list, preference);

            Assert.Null(resp.Error);
            var items = resp.Items.Single().Items;
            var service = items.Single(i => i.ProductType == ProductType.SERVICE);
            Assert.Equal("CON-SNT-C930024T", service.PartNumber);
            // ParentID 1 places the service under the switch, not under the module (curID 2).
            Assert.Equal(1m, service.ParentID);
            Assert.Equal(3m, service.curID);
            // The service takes the next free id, 3, and comes after the two existing items.
            Assert.Equal(new[] { 1m, 2m, 3m }, items.Select(i => i.curID));
        }
    }
}
