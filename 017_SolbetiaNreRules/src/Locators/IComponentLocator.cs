/*
 * Contract for component locators: find component devices under a device, report their quantities
 * and unit statistics, match options, and offer candidate options.
 */
using NreAPI;
using System;
using System.Collections.Generic;

namespace Solbetia.NreRules.Locators
{
    public interface IComponentLocator: ICloneable
    {
        IEnumerable<QtyInfoNode> GetQtyInfo(Device thisDevice, List<Device> deviceList);
        UOMStatistics GetOMStatistics(Device thisDevice, List<Device> deviceList);
        bool IsMatch(Option option);
        IEnumerable<CandidateOption> GetCandidateOptions(Device thisDevice);
        string GroupName { get; }
        bool IsSingleProduct { get; }
    }
}
