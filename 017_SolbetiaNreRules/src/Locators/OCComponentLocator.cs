/*
 * Locates components by a fixed item path below a device, with product IDs and group name supplied
 * through its properties. Each query method runs a fresh SearchComponentHelper.SearchComponents
 * call, so results reflect the device passed in at that moment.
 */
using ElterixAPI;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.NreRules.Locators
{
    internal class OCComponentLocator : IComponentLocator, ICloneable
    {
        public IEnumerable<int> ComponentProductIds { get; set; }
        public string GroupName { get; set; }
        public IEnumerable<int> ItemPath { get; set; }

        public bool IsSingleProduct
        {
            get
            {
                return Utils.IsSingleOC(this.ItemPath);
            }
        }

        public object Clone()
        {
            // Shallow copy: the clone refers to the same ItemPath and ComponentProductIds
            // sequences.
            return new OCComponentLocator() { ItemPath = this.ItemPath, ComponentProductIds = ComponentProductIds, GroupName = GroupName};
        }

        public IEnumerable<CandidateOption> GetCandidateOptions(Device thisDevice)
        {
            return new CandidateOption[] { Utils.CreateCandidateOption(thisDevice, ComponentProductIds, ItemPath) };
        }

        public int GetQty(Device thisDevice, List<Device> deviceList)
        {
            var components = SearchComponentHelper.SearchComponents(thisDevice, ItemPath);
            deviceList?.AddRange(components);
            // Sums Int32Quantity over the found components; for example, components with 3 and 2
            // give 5, and none found gives 0.
            if (components != null && components.Any())
                return components.Sum(cur => cur.Int32Quantity);
            return 0;
        }

        public IEnumerable<QtyInfoNode> GetQtyInfo(Device thisDevice, List<Device> deviceList)
        {
            var components = SearchComponentHelper.SearchComponents(thisDevice, ItemPath);
            return Utils.GetQtyInfo(deviceList, components);
        }

        public UOMStatistics GetOMStatistics(Device thisDevice, List<Device> deviceList)
        {
            // Stays null when nothing is found, so callers receive null rather than empty
            // statistics.
            UOMStatistics statistics = null;
            var components = SearchComponentHelper.SearchComponents(thisDevice, ItemPath);
            deviceList?.AddRange(components);
            if (components != null && components.Any())
                statistics = Utils.GetOMStatistics(components);
            return statistics;
        }

        public bool IsMatch(Option option)
        {
           // Matches on item path alone; the option's product is not checked.
           return Utils.IsEqual(option.ItemPath, ItemPath);
        }
    }
}
