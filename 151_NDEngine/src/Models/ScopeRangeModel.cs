/*
 * Describes one address range to scan: start and end, CIDR, subnet mask or a free-text advanced
 * range, selected by ScopeRangeType. Addresses are held as IPAddress objects that JSON ignores.
 * JSON instead reads and writes the matching *Serialize strings, which format on get and parse on
 * set.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using NDEngine.General;
using NDEngine.Utils;

namespace NDEngine.Models
{
    [DebuggerDisplay("ScopeType {ScopeRangeType} RangeStart {RangeStartSerialize} RangeEnd {RangeEndSerialize} RangeCidr {RangeCidr} RangeSubnetMask {RangeSubnetMaskSerialize} AdvancedRange {AdvancedRange}")]
    public class ScopeRangeModel : ICloneable
    {
        public static int SchemaVersion { get; set; } = 1;

        /// <summary>
        /// Leaves RangeCidr at 0, unlike the other constructor, which sets 24.
        /// </summary>
        public ScopeRangeModel()
        {
        }

        public ScopeRangeModel(ScopeRangeType scopeRangeType)
        {
            ScopeRangeType = scopeRangeType;
            //Default value for RangeCidr if we create a new scope range
            RangeCidr = 24;
        }

        #region Properties

        public ScopeRangeType ScopeRangeType { get; set; }

        [JsonIgnore]
        public System.Net.IPAddress RangeStart { get; set; }

        public string RangeStartSerialize
        {
            get { return RangeStart?.ToString(); }
            set
            {
                if (value == null && RangeStart != null)
                {
                    RangeStart = null;
                }
                else if (value != null && RangeStart != null && !value.Equals(RangeStart.ToString()) ||
                         RangeStart == null)
                {
                    if (System.Net.IPAddress.TryParse(value, out var ip))
                        RangeStart = ip;
                }
            }
        }

        [JsonIgnore]
        public System.Net.IPAddress RangeEnd { get; set; }

        public string RangeEndSerialize
        {
            get { return RangeEnd?.ToString(); }
            set
            {
                // Same rules as RangeStartSerialize, applied to RangeEnd.
                if (value == null && RangeEnd != null)
                {
                    RangeEnd = null;
                }
                else if (value != null && RangeEnd != null && !value.Equals(RangeEnd.ToString()) ||
                         RangeEnd == null)
                {
                    if (System.Net.IPAddress.TryParse(value, out var ip))
                        RangeEnd = ip;
                }
            }
        }

        public int RangeCidr { get; set; }

        [JsonIgnore]
        public System.Net.IPAddress RangeSubnetMask { get; set; }

        public string RangeSubnetMaskSerialize
        {
            get { return RangeSubnetMask?.ToString(); }
            set
            {
                // Same rules as RangeStartSerialize, applied to RangeSubnetMask.
                if (value == null && RangeSubnetMask != null)
                {
                    RangeSubnetMask = null;
                }
                else if (value != null && RangeSubnetMask != null && !value.Equals(RangeSubnetMask.ToString()) ||
                         RangeSubnetMask == null)
                {
                    if (System.Net.IPAddress.TryParse(value, out var ip))
                        RangeSubnetMask = ip;
                }
            }
        }

        public string AdvancedRange { get; set; }

        #endregion

        public object Clone()
        {
            // The constructor sets RangeCidr to 24, and the initializer then overwrites it with
            // this instance's value. The IPAddress references are assigned directly, so the clone
            // shares the same address objects.
            return new ScopeRangeModel(ScopeRangeType)
            {
                RangeStart = RangeStart,
                RangeEnd = RangeEnd,
                RangeCidr = RangeCidr,
                RangeSubnetMask = RangeSubnetMask,
                AdvancedRange = AdvancedRange
            };
        }
    }
}
