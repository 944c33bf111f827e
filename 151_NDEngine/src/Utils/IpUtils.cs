/*
 * Static helpers for IPv4 addressing: masking addresses to their network, converting between
 * dotted strings, ints and hex, validating masks and seed addresses, and choosing the best subnet
 * for an address. Many helpers work on 32-bit ints from IP2Int, where the first octet lands in the
 * highest bits. Masks beginning with 255 are therefore negative and are compared as uint where
 * order matters. String parsers mostly return null, 0 or false on malformed input, while methods
 * taking IPAddress or calling IPAddress.Parse let exceptions through.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using log4net;

namespace NDEngine.Utils
{
    public static class IpUtils
    {
        internal static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        {
            var ipAdressBytes = address.GetAddressBytes();
            var subnetMaskBytes = subnetMask.GetAddressBytes();

            if (ipAdressBytes.Length != subnetMaskBytes.Length)
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");

            var broadcastAddress = new byte[ipAdressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] & (subnetMaskBytes[i]));
            }
            return new IPAddress(broadcastAddress);
        }

        /// <summary>
        /// Both addresses are masked with the same mask, and equal results mean the same subnet.
        /// </summary>
        public static bool IsInSameSubnet(this IPAddress address2, IPAddress address, IPAddress subnetMask)
        {
            var network1 = GetNetworkAddress(address, subnetMask);
            var network2 = GetNetworkAddress(address2, subnetMask);

            return network1.Equals(network2);
        }

        /// <summary>
        /// Takes the low byte four times, filling the array from the last octet back, so 0xC0A80101
        /// gives 192.168.1.1.
        /// </summary>
        public static string LongToIP(long longIP)
        {
            var mask = 255;
            string[] ipAddressArr = new string[4];
            for (int i = 0; i < 4; i++)
            {
                var octet = longIP & mask;
                ipAddressArr[3 - i] = octet.ToString(); // 从低到高放置
                longIP = longIP >> 8;
            }

            return string.Join(".", ipAddressArr);
        }

        public static string CIDRToIPStr(this int cidr)
        {
            // The all-ones int is shifted left so only the top cidr bits stay set. For 24 this
            // gives -256, whose low byte is 0; its higher bytes stay 255 through the arithmetic
            // shift in LongToIP, giving 255.255.255.0.
            return LongToIP((-1) << (32 - cidr));
        }

        /// <summary>
        /// Parse throws FormatException on a malformed address or mask rather than returning false.
        /// </summary>
        public static bool IsInSameSubnet(string ipAddress, string ipAdress1, string mask1)
        {
            //判断IPAddress与ipAdress1是否在同一个网段内
            IPAddress address = IPAddress.Parse(ipAddress);
            IPAddress address1 = IPAddress.Parse(ipAdress1);

            //构建子网掩码endMask
            IPAddress endMask = IPAddress.Parse(mask1);

            if (address.IsInSameSubnet(address1, endMask))
            {
                return true;
            }
            return false;
        }

        public static int IP2Int(string ip)
        {
            int bIP = 0;
            if (!string.IsNullOrEmpty(ip))
            {
                string[] strArr = ip.Split('.');
                if (strArr.Length == 4)
                {
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        int val = 0;
                        if (int.TryParse(strArr[i], out val))
                        {
                            bIP = bIP << 8 | val;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            return bIP;
        }

        public static bool IsValidMask(string ipMask)
        {
            int m = IP2Int(ipMask);
            if (m == 0)
            {
                // not valid mask
                return false;
            }
            int Mask = 1;
            for (int j = 0; j < 32; j++)
            {
                if ((m & Mask) != 0)
                {
                    break;
                }
                m |= Mask;
                Mask <<= 1;
            }
            return m == (-1);
        }

        public static bool IsLoopback(this string address)
        {
            IPAddress o;
            return !string.IsNullOrEmpty(address) && IPAddress.TryParse(address, out o) && IPAddress.IsLoopback(o);
        }

        /// <summary>
        /// Each space-separated token is read as base 16, so 0A 06 00 01 gives 10.6.0.1. A token
        /// that fails is logged and left as written.
        /// </summary>
        public static string HexIpToIp(this string hexIp)
        {
            if (string.IsNullOrWhiteSpace(hexIp))
                return "";
            var hexArr = hexIp.Split(' ');
            for (int i = 0; i < hexArr.Length; i++)
            {
                try
                {
                    hexArr[i] = Convert.ToInt32(hexArr[i], 16).ToString();
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Failed to translate hex to IP. <HexIp = {0}> <Exception = {1}>", hexIp, ex);
                    continue;
                }
            }
            return string.Join(".", hexArr);
        }
        public static bool IsValidSeedIp(string ip)
        {
            IPAddress ipAddress = null;
            if (string.IsNullOrEmpty(ip) || ip.Length < 7 || ip.Length > 15 || ip.CountChar('.') != 3 || ip.StartsWith("0") || !IPAddress.TryParse(ip, out ipAddress)
                || ipAddress.Equals(IPAddress.Any) || ipAddress.Equals(IPAddress.Broadcast) || ipAddress.Equals(IPAddress.Loopback))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Splits on / and needs exactly two parts, otherwise it returns null; neither part is
        /// validated.
        /// </summary>
        public static Tuple<string, string> ToTuple(this string addressWithMask)   // 10.6.0.1/255.255.255.0
        {
            var spArr = addressWithMask.Split('/');
            if (spArr == null || spArr.Count() != 2)
                return null;
            return new Tuple<string, string>(spArr[0], spArr[1]);
        }
        public static string ToAddressWithMaskString(this string address, string mask)
        {
            return address + "/" + mask;
        }

        public static Tuple<string, string> GetSubnetAddress(this string addressWithMask, bool avoidLoopback)    //192.168.12.1/255.255.255.0
        {
            var spArr = addressWithMask.Split('/');
            if (spArr == null || spArr.Count() != 2)
                return null;
            IPAddress addressParse = null;
            IPAddress maskParse = null;
            if (!IPAddress.TryParse(spArr[0], out addressParse))
                return null;
            if (avoidLoopback && IPAddress.IsLoopback(addressParse))
                return null;
            if (!IPAddress.TryParse(spArr[1], out maskParse))
                return null;
            var network = addressParse.GetNetworkAddress(maskParse);
            if (network == null)
                return null;
            return new Tuple<string, string>(network.ToString(), maskParse.ToString());
        }
        /// <summary>
        /// Returns the first IPv4 gateway of the first interface that is up and not loopback, in
        /// the order the system lists them, or null if there is none.
        /// </summary>
        public static IPAddress GetDefaultGateway()
        {
            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (n.OperationalStatus == OperationalStatus.Up)
                {
                    if (n.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        continue;
                    var gateways = n.GetIPProperties()?.GatewayAddresses;
                    if (gateways == null)
                        continue;
                    foreach (GatewayIPAddressInformation d in gateways)
                    {
                        if (d.Address == null)
                            continue;
                        if (d.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return d.Address;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// partiallyMatch is true whenever the address masked by the subnet mask equals the subnet
        /// address. The result is a full match only if maskStr is also empty or equal to the subnet
        /// mask.
        /// </summary>
        public static bool IsMatchSubnet(string subnetAddressStr, string subnetMaskStr, string addressStr, string maskStr, ref bool partiallyMatch)
        {
            partiallyMatch = false;
            int subnetAddressInt = IpUtils.IP2Int(subnetAddressStr);
            int subnetMaskInt = IpUtils.IP2Int(subnetMaskStr);
            int addressInt = IpUtils.IP2Int(addressStr);
            if (subnetAddressInt == (addressInt & subnetMaskInt))
            {
                partiallyMatch = true;
                int maskInt = IpUtils.IP2Int(maskStr);
                if (!string.IsNullOrEmpty(maskStr) && maskInt != subnetMaskInt)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public static Tuple<string, string> GetBestMatchSubnet(IEnumerable<Tuple<string, string>> subnets, string addressStr, string maskStr)
        {
            Tuple<string, string> perfectMatch = null;
            Tuple<string, string> matchedSubnet = null;
            foreach (Tuple<string, string> currSubnet in subnets)
            {
                bool partiallyMatch = false;
                if (IpUtils.IsMatchSubnet(currSubnet.Item1, currSubnet.Item2, addressStr, maskStr, ref partiallyMatch))
                {
                    if (perfectMatch != null)
                    {
                        var preMask = IpUtils.IP2Int(perfectMatch.Item2);
                        var curMask = IpUtils.IP2Int(currSubnet.Item2);
                        if ((uint)curMask > (uint)preMask)
                            perfectMatch = currSubnet;
                    }
                    else
                        perfectMatch = currSubnet;
                }
                else if (partiallyMatch && matchedSubnet == null)
                    matchedSubnet = currSubnet;
            }
            // A full match wins; otherwise the result is the first partial match, or null if there
            // is none.
            if (perfectMatch != null)
                return perfectMatch;
            return matchedSubnet;
        }

        /// <summary>
        /// Inclusive at both ends and independent of bound order, so 5.IsBetween(10, 1) is true.
        /// </summary>
        public static bool IsBetween(this int val, int from, int to)
        {
            return (val >= from && val <= to) || (val >= to && val <= from);
        }
    }
}
