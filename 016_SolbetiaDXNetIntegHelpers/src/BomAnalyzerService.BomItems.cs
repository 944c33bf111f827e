using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommonDTO.BOMAnalyzer;
using Solbetia.WpfControls.Model;

namespace Solbetia.DX.Net.Integ.Helpers
{
    /// <summary>The BOM lines the BOM analyser is sent: one per device, or per product of a device tree.</summary>
    public partial class BomAnalyzerService
    {
        private const string CiscoVendor = "Cisco Systems, Inc.";

        /// <summary>A device as one BOM line: its part, quantity and list and net prices.</summary>
        private static BOMItem GetBomItemFromDevice(IBaseDevice device)
        {
            return new BOMItem
            {
                Name = device.Name,
                CatalogNumber = device.CatalogNum,
                Vendor = CiscoVendor,
                Description = device.Description,
                Quantity = device.Quantity,
                UnitListPrice = device.Price,
                ExtendedListPrice = device.Price * device.Quantity,
                UnitNetPrice = device.NetPrice,
                ExtendedNetPrice = device.NetPrice * device.Quantity,
            };
        }

        /// <summary>
        /// The products of a device and its components as BOM lines: the same product at the same
        /// price is one line, its quantity the sum over the tree of each quantity times those above it.
        /// </summary>
        private static IEnumerable<BOMItem> GetBomItemsFromNodeHerarchical(DeviceData device)
        {
            if (device == null)
                return Enumerable.Empty<BOMItem>();
            var dict = new Dictionary<IEnumerable<string>, List<System.Tuple<DeviceData, int>>>(new StringEnumerableComparer());
            AddToDictionary(1, device, dict);
            return dict.Values.Select(list =>
            {
                BOMItem item = GetBomItemFromDevice(list[0].Item1);
                item.Quantity = list.Sum(t => t.Item2);
                item.ExtendedListPrice = item.UnitListPrice * item.Quantity;
                item.ExtendedNetPrice = item.UnitNetPrice * item.Quantity;
                return item;
            }).ToList();
        }

        /// <summary>What makes two devices the same BOM line: their part number and list price.</summary>
        private static IEnumerable<string> GetKey(DeviceData data)
        {
            return new[] { data.CatalogNum, data.Price.ToString(CultureInfo.InvariantCulture) };
        }
    }
}
