using System;

namespace EADGUI
{
    /// <summary>
    /// Sorts the results grid's System Object ID column by OID arc, so 1.3.6.1.4.1.9 comes before
    /// 1.3.6.1.4.1.11; a shorter OID comes before the longer ones it begins. Arcs that are no number
    /// compare as text.
    /// </summary>
    internal class UltraGridSortOidComparer : UltraGridSortComparer
    {
        protected override int CompareCells(string firstCellStr, string secondCellStr)
        {
            string[] first = (firstCellStr ?? "").Trim().Trim('.').Split('.');
            string[] second = (secondCellStr ?? "").Trim().Trim('.').Split('.');
            for (int i = 0; i < Math.Min(first.Length, second.Length); i++)
            {
                long a, b;
                int c = long.TryParse(first[i], out a) && long.TryParse(second[i], out b)
                    ? a.CompareTo(b)
                    : string.CompareOrdinal(first[i], second[i]);
                if (c != 0) return c;
            }
            return first.Length.CompareTo(second.Length);
        }
    }
}
