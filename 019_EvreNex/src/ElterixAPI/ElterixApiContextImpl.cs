/*
 * Holds an optional DataTable and reports whether one is set as 1 or 0; Equal compares two strings
 * ordinally, ignoring case.
 */
using System;
using System.Data;

namespace ElterixAPI
{
    public class ElterixApiContextImpl
    {
        private DataTable table;

        public static bool Equal(string psz1, string psz2)
        {
            // For example, "Key" and "KEY" are equal, and two null strings are equal.
            return string.Compare(psz1, psz2, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public int HasTable()
        {
            if (getTable() == null)
            {
                return 0;
            }
            return 1;
        }

        public void SetTable(DataTable value)
        {
            table = value;
        }

        private DataTable getTable()
        {
            return table;
        }
    }
}
