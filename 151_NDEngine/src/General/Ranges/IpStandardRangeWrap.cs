/*
 * Walks a contiguous address range held as two integers from IpUtils.IP2Int, using an index offset
 * from the start; a null or empty end string makes the range a single address.
 */
using NDEngine.Utils;

namespace NDEngine.General.Ranges
{
    public class IpStandardRangeWrap : IIpAddressRange
    {
        private int _ipRangeIndex;

        private readonly int _fromIP;
        private readonly int _toIP;

        private bool _endOfRange;

        public IpStandardRangeWrap(string ipFromStr, string ipToStr)
        {
            _fromIP = IpUtils.IP2Int(ipFromStr);
            _toIP = string.IsNullOrEmpty(ipToStr) ? _fromIP : IpUtils.IP2Int(ipToStr);
        }

        public void MoveFirst()
        {
            _ipRangeIndex = 0;
            _endOfRange = false;
        }

        /// <summary>
        /// Advances while start plus index is below the end. Once the end is reached, the flag is
        /// set and false is returned, leaving the current address on the last one. A single-address
        /// range returns false on the first call.
        /// </summary>
        public bool MoveNext()
        {
            if (_ipRangeIndex + _fromIP < _toIP)
            {
                ++_ipRangeIndex;
            }
            else
            {
                _endOfRange = true;
            }
            return !_endOfRange;
        }

        public bool IsFirst()
        {
            return _ipRangeIndex == 0;
        }

        public bool IsEndOfRange()
        {
            return _endOfRange;
        }

        public string GetCurrentAddress()
        {
            return IpUtils.LongToIP(_fromIP + _ipRangeIndex);
        }

        public int GetSize()
        {
            return _toIP - _fromIP + 1;
        }

        public bool IsCovered(string ip)
        {
            return IpUtils.IsBetween(IpUtils.IP2Int(ip), _fromIP, _toIP);
        }
    }
}
