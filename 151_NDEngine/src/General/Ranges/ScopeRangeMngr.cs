/*
 * Presents a list of scope range models as one address sequence. It builds an IIpAddressRange for
 * one model at a time through CreateRange and moves to the next model when the current one runs
 * out. MoveFirst indexes the first model directly, so callers must check Any before using it on a
 * list that may be empty.
 */
using NDEngine.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using NDEngine.Utils;

namespace NDEngine.General.Ranges
{
    public class ScopeRangeMngr : IIpAddressRange
    {
        private readonly List<ScopeRangeModel> _rangeModels;

        private int _curRangeIndex;
        private bool _endOfRange;

        private IIpAddressRange _curRange;

        public ScopeRangeMngr(List<ScopeRangeModel> rangeModels)
        {
            _rangeModels = rangeModels;
        }

        public bool Any()
        {
            return _rangeModels.Any();
        }

        public virtual void MoveFirst()
        {
            _endOfRange = false;
            _curRangeIndex = 0;
            var curRange = _rangeModels[_curRangeIndex];
            _curRange = CreateRange(curRange);
            _curRange.MoveFirst();
        }

        /// <summary>
        /// Maps each range type to its walker. An IPToIP model with no end gives a single address,
        /// and an unknown type throws ArgumentOutOfRangeException. An invalid advanced pattern
        /// throws from IpAdvancedRangeWrap.Parse.
        /// </summary>
        public static IIpAddressRange CreateRange(ScopeRangeModel item)
        {
            IIpAddressRange curRange = null;
            switch (item.ScopeRangeType)
            {
                case ScopeRangeType.IPToIP:
                    curRange = new IpStandardRangeWrap(item.RangeStart.ToString(), item.RangeEnd?.ToString());
                    break;
                case ScopeRangeType.IPToCIDR:
                    curRange = new SubnetRange(item.RangeStart.ToString(), item.RangeCidr);
                    break;
                case ScopeRangeType.IPToSubnetMask:
                    curRange = new SubnetRange(item.RangeStart.ToString(), item.RangeSubnetMask.ToString());
                    break;
                case ScopeRangeType.IPAdvanced:
                    curRange = IpAdvancedRangeWrap.Parse(item.AdvancedRange);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return curRange;
        }

        /// <summary>
        /// When the current walker is exhausted, the next model's walker is created, placed on its
        /// first address, and true is returned. That first address is therefore visited without
        /// another MoveNext call.
        /// </summary>
        public virtual bool MoveNext()
        {
            if (_curRange.MoveNext())
            {
                return true;
            }

            if (_curRangeIndex + 1 < _rangeModels.Count)//handle next Range in list
            {
                ++_curRangeIndex;
                var curModel = _rangeModels[_curRangeIndex];
                _curRange = CreateRange(curModel);
                _curRange.MoveFirst();
                return true;
            }

            _endOfRange = true;
            return false;
        }

        public virtual bool IsFirst()
        {
            return _curRangeIndex == 0 && _curRange != null && _curRange.IsFirst();
        }

        public virtual bool IsEndOfRange()
        {
            return _endOfRange;
        }

        public virtual string GetCurrentAddress()
        {
            return _curRange.GetCurrentAddress();
        }
        /// <summary>
        /// Size of the current model's range only, not of the whole list.
        /// </summary>
        public int GetSize()
        {
            return _curRange.GetSize();
        }

        /// <summary>
        /// Builds a fresh walker for every model on each call and stops at the first one that
        /// covers the address.
        /// </summary>
        public bool IsCovered(string ip)
        {
            return _rangeModels != null && _rangeModels.Any(cur =>
                {
                    var iRange = CreateRange(cur);

                    return iRange != null && iRange.IsCovered(ip);
                }
            );
        }
    }
}
