/*
 * Walks the host addresses of an IPv4 subnet, leaving out the network and broadcast addresses,
 * given either a dotted mask or a prefix length.
 */
using NDEngine.Utils;

namespace NDEngine.General.Ranges
{
    class SubnetRange : IIpAddressRange
    {
        private readonly int _fromIP;
        private readonly int _toIP;

        private int _curIndex;

        public SubnetRange(string subnetStr, string maskStr)
        {
            var ip = IpUtils.IP2Int(subnetStr);
            var mask = IpUtils.IP2Int(maskStr);
            var reverseSubnetMask = ~mask;

            _fromIP = (ip & mask) + 1;
            _toIP = (_fromIP | reverseSubnetMask) - 1;
        }

        public SubnetRange(string subnetStr, int cidr)
        {
            var ip = IpUtils.IP2Int(subnetStr);
            // A prefix of 24 shifts -1 left by 8, giving the same mask as 255.255.255.0.
            var mask = -1 << (32 - cidr);
            var reverseSubnetMask = ~mask;

            _fromIP = (ip & mask) + 1;
            _toIP = (_fromIP | reverseSubnetMask) - 1;
        }

        public bool IsCovered(string ip)
        {
            return IpUtils.IsBetween(IpUtils.IP2Int(ip), _fromIP, _toIP);
        }

        public void MoveFirst()
        {
            _curIndex = 0;
        }

        public bool MoveNext()
        {
            // Stops on reaching the end; an end below the start, as with /31 or /32, also stops.
            if ((uint)(_curIndex + _fromIP) >= (uint)_toIP)
            {
                return false;
            }

            ++_curIndex;
            return true;
        }

        public bool IsFirst()
        {
            return _curIndex == 0;
        }

        /// <summary>
        /// True while the cursor is on the last host, not only after MoveNext has returned false.
        /// </summary>
        public bool IsEndOfRange()
        {
            return _curIndex + _fromIP == _toIP;
        }

        public string GetCurrentAddress()
        {
            return IpUtils.LongToIP(_fromIP + _curIndex);
        }

        public int GetSize()
        {
            return _toIP - _fromIP + 1;
        }

        public override string ToString()
        {
            var fromIp = IpUtils.LongToIP(_fromIP);
            var toIp = IpUtils.LongToIP(_toIP);
            return $"StartIP: {fromIp}, EndIp: {toIp}";
        }
    }
}
