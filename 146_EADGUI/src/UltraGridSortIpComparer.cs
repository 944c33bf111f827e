using System;
using System.Net;

namespace EADGUI
{
    /// <summary>
    /// Sorts the results grid's Address column by address, so 10.0.0.9 comes before 10.0.0.10.
    /// Texts that are no IPv4 address follow the addresses, in text order.
    /// </summary>
    internal class UltraGridSortIpComparer : UltraGridSortComparer
    {
        protected override int CompareCells(string firstCellStr, string secondCellStr)
        {
            long first = ToNumber(firstCellStr), second = ToNumber(secondCellStr);
            if (first < 0 || second < 0)
            {
                if (first >= 0) return -1;
                if (second >= 0) return 1;
                return string.CompareOrdinal(firstCellStr, secondCellStr);
            }
            return first.CompareTo(second);
        }

        private static long ToNumber(string text)
        {
            IPAddress address;
            if (text == null || text.Split('.').Length != 4 || !IPAddress.TryParse(text.Trim(), out address)) return -1;
            byte[] bytes = address.GetAddressBytes();
            return ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
        }
    }
}
