/*
 * Plain data carriers passed between the locators and the rule code: candidate options that could
 * be offered for a device, quantity entries for located devices, their totals, and unit-of-measure
 * statistics.
 */
using NreAPI;
using System.Collections.Generic;

namespace Solbetia.NreRules.Locators
{
    public class CandidateOption
    {
        public IEnumerable<int> ItemPath { get; set; }
        public IEnumerable<int> ComponentProductIds { get; set; }
        public bool ShouldBeIgnored { get; set; }
        public IEnumerable<int> IgnoreList { get; set; }
        public Dictionary<int, ParentCandidate> newParentCandidates { get; set; }

    }

    public class UOMStatistics
    {
        public Dictionary<string, int> QtyPerUOM { get; set; }
        public Dictionary<int, IEnumerable<string>> UOMsPerIds { get; set; }
    }

    /// <summary>
    /// One entry per located device; CompoundComponentLocator builds these with
    /// Utils.GenertateQtyInfo from a Device.
    /// </summary>
    public class QtyInfoNode
    {
        public Device Node { get; set; }
        public int Qty { get; set; }
        public string UOM { get; set; }
        public string LIBUOM { get; set; }
    }

    public class QtyInfoTotal
    {
        public double DoubleQty { get; set; }
        public int Int32Qty { get; set; }
        public int Int32QtyInMonth { get; set; }
        public IEnumerable<QtyInfoNode> LibYearInstMonth { get; set; }
        public IEnumerable<QtyInfoNode> OriginlList { get; set; }
    }
}
