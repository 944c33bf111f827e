using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace EADAPI
{
    public partial class IPUtils
    {
        /// <summary>
        /// Checks an include subnet and returns its network address. A fault goes to strErrMsg; an
        /// address that is no network address of the mask asks, in strMsg1, to use the network
        /// address instead; a subnet of more than 65536 addresses warns, in strMsg2, that its
        /// discovery takes long.
        /// </summary>
        public static string IsSubnetValid(string strSubnet, string strMask, ref string strErrMsg, ref string strMsg1, ref string strMsg2)
        {
            uint address, mask;
            if (!TryParse(strSubnet, out address))
            {
                strErrMsg = "The subnet address " + strSubnet + " is not valid.";
                return "";
            }
            if (!TryParseMask(strMask, out mask))
            {
                strErrMsg = "The subnet mask " + strMask + " is not valid.";
                return "";
            }
            string network = ToString(address & mask);
            if ((address & mask) != address)
            {
                strMsg1 = "The address " + strSubnet + " is not the network address of the mask " + strMask + ".\nUse the subnet " + network + " instead?";
            }
            ulong count = (ulong)(~mask) + 1;
            if (count > 65536)
            {
                strMsg2 = "The subnet " + network + "/" + strMask + " holds " + count + " addresses; its discovery can take a long time.";
            }
            return network;
        }

        /// <summary>
        /// True, with strErrMsg saying so, when the subnet strSubnet/strMask shares addresses with
        /// strExisting ("address/mask", or one address).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsOverlapSubnet(string strExisting, string strSubnet, string strMask, ref string strErrMsg)
        {
            uint first1, last1, first2, last2;
            if (!TryRange(strExisting, out first1, out last1) || !TryRange(strSubnet + "/" + strMask, out first2, out last2))
            {
                return false;
            }
            if (first1 > last2 || first2 > last1)
            {
                return false;
            }
            strErrMsg = "The subnet " + strSubnet + "/" + strMask + " overlaps the subnet " + strExisting + ".";
            return true;
        }

        /// <summary>
        /// An advanced range is A.B.C.D where each part is a number from 0 to 255, [X-Y] with
        /// X &lt; Y from 0 to 255, or * for all of 0 to 255.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAdvancedRangeValid(string strRange, ref string strErrMsg)
        {
            string[] parts = (strRange ?? "").Split('.');
            bool valid = parts.Length == 4;
            for (int i = 0; valid && i < 4; i++)
            {
                Match range = Regex.Match(parts[i], @"^\[(\d{1,3})-(\d{1,3})\]$");
                int from, to;
                if (parts[i] == "*")
                {
                    continue;
                }
                if (range.Success)
                {
                    valid = int.TryParse(range.Groups[1].Value, out from) && int.TryParse(range.Groups[2].Value, out to) && from < to && to <= 255;
                }
                else
                {
                    valid = Regex.IsMatch(parts[i], @"^\d{1,3}$") && int.Parse(parts[i]) <= 255;
                }
            }
            if (!valid)
            {
                strErrMsg = "The range " + strRange + " is not valid.";
            }
            return valid;
        }

        private static bool TryParse(string text, out uint address)
        {
            address = 0;
            string[] parts = (text ?? "").Trim().Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (string part in parts)
            {
                byte b;
                if (!Regex.IsMatch(part, @"^\d{1,3}$") || !byte.TryParse(part, out b))
                {
                    return false;
                }
                address = (address << 8) | b;
            }
            return true;
        }

        /// <summary>
        /// A mask is ones followed by zeros.
        /// </summary>
        private static bool TryParseMask(string text, out uint mask)
        {
            return TryParse(text, out mask) && ((~mask) & (~mask + 1)) == 0;
        }

        private static bool TryRange(string text, out uint first, out uint last)
        {
            first = last = 0;
            string[] parts = (text ?? "").Split('/');
            uint mask = uint.MaxValue;
            if (parts.Length > 2 || !TryParse(parts[0], out first) || (parts.Length == 2 && !TryParseMask(parts[1], out mask)))
            {
                return false;
            }
            first &= mask;
            last = first | ~mask;
            return true;
        }

        private static string ToString(uint address)
        {
            return (address >> 24) + "." + ((address >> 16) & 255) + "." + ((address >> 8) & 255) + "." + (address & 255);
        }
    }
}
