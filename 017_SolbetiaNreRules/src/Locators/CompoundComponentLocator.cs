/*
 * Combines several component locators so rule code can treat them as one. Candidate options are
 * concatenated, IsMatch is true when any inner locator matches, and group names are joined. The
 * quantity and statistics methods give each inner locator a fresh device list to fill. They then
 * merge the results, keeping the first device seen for each Device.Index, so a device found by two
 * locators counts once.
 */
using ElterixAPI;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.NreRules.Locators
{
    public class CompoundComponentLocator : IComponentLocator, ICloneable
    {
        private IEnumerable<IComponentLocator> locatorList;
        public CompoundComponentLocator(IEnumerable<IComponentLocator> locatorList)
        {
            this.locatorList = locatorList;
        }

        public string GroupName
        {
            get
            {
                // Empty and null names are dropped and duplicates removed; for example, inner
                // names "A", "", "A", "B" give "A, B".
                var list = locatorList.Where(cur => !String.IsNullOrEmpty(cur.GroupName)).Select(cur => cur.GroupName).Distinct();
                if (!list.Any())
                    return "";
                return String.Join(", ", list);
            }
        }

        public bool IsSingleProduct
        {
            get
            {
                // Only a wrapper of exactly one locator can report single-product; with zero or
                // several it answers false.
                if (locatorList != null && locatorList.Count() == 1)
                {
                    var loca = locatorList.FirstOrDefault();
                    if (loca != null)
                        return loca.IsSingleProduct;
                }
                return false;
            }
        }

        public object Clone()
        {
            // Each inner locator is cloned, so the copy does not share locator objects with this
            // one.
            return new CompoundComponentLocator(locatorList.Select(cur => cur.Clone() as IComponentLocator));
        }

        public IEnumerable<CandidateOption> GetCandidateOptions(Device thisDevice)
        {
            // Inner locators may yield null options; they are filtered out here.
            return locatorList.SelectMany(cur => cur.GetCandidateOptions(thisDevice)).Where(cur => cur != null);
        }

        public IEnumerable<QtyInfoNode> GetQtyInfo(Device thisDevice, List<Device> deviceList)
        {
            HashSet<int> existIndex = new HashSet<int>();
            List<QtyInfoNode> list = new List<QtyInfoNode>();
            foreach (var locator in locatorList)
            {
                List<Device> deviceSerachList = new List<Device>();
                // The inner return value is ignored; only the devices the locator appends to the
                // search list are used.
                locator.GetQtyInfo(thisDevice, deviceSerachList);
                foreach (var device in deviceSerachList)
                {
                    int curDeviceIndex = device.Index;
                    // If locators A and B both find the device with index 7, only the device from
                    // A is kept and turned into a quantity entry.
                    if (!existIndex.Contains(curDeviceIndex))
                    {
                        existIndex.Add(curDeviceIndex);
                        list.Add(Utils.GenertateQtyInfo(device));
                        // deviceList is optional output; when given, it receives the same
                        // deduplicated devices as the returned entries.
                        if (deviceList != null)
                            deviceList.Add(device);
                    }
                }
            }
            return list;
        }

        public UOMStatistics GetOMStatistics(Device thisDevice, List<Device> deviceList)
        {
            if (deviceList == null)
                deviceList = new List<Device>();
            HashSet<int> existIndex = new HashSet<int>();
            foreach (var locator in locatorList)
            {
                List<Device> deviceSerachList = new List<Device>();
                locator.GetQtyInfo(thisDevice, deviceSerachList);
                foreach (var device in deviceSerachList)
                {
                    int curDeviceIndex = device.Index;
                    if (!existIndex.Contains(curDeviceIndex))
                    {
                        existIndex.Add(curDeviceIndex);
                        if (deviceList != null)
                            deviceList.Add(device);
                    }
                }
            }
            // When deviceList is null a local list collects the devices, and it is passed on to the
            // statistics helper.
            return Utils.GetOMStatistics(deviceList);
        }

        /// <summary>
        /// Stops at the first locator that matches; an empty locator list never matches.
        /// </summary>
        public bool IsMatch(Option option)
        {
            foreach(var locator in this.locatorList)
            {
                if (locator.IsMatch(option))
                    return true;
            }
            return false;
        }
    }
}
