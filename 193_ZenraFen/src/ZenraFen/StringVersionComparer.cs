/*
 * Orders dotted version strings numerically part by part, so 1.10 sorts after 1.9, unlike in an
 * ordinal string comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenraFen
{
    public class StringVersionComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // A null or empty string sorts after any non-empty version, and two empty inputs give
            // 1 rather than 0.
            if (string.IsNullOrEmpty(x))
                return 1;

            if (string.IsNullOrEmpty(y))
                return -1;

            if (x.Equals(y))
                return 0;

            var versions = new
            {
                First = GetVersion(x),
                Second = GetVersion(y)
            };

            // Missing trailing parts count as 0 through ElementAtOrDefault, so 1.2 and 1.2.0
            // compare equal: with [1,2] against [1,2,0], index 2 compares 0 with 0.
            int maxItemIndex = Math.Max(versions.First.Length, versions.Second.Length);
            for (int i = 0; i < maxItemIndex; i++)
            {
                int xNum = versions.First.ElementAtOrDefault(i);
                int yNum = versions.Second.ElementAtOrDefault(i);
                if (xNum > yNum) 
                    return 1;

                if (yNum > xNum) 
                    return -1;
            }

            return 0;
        }

        static int[] GetVersion(string version)
        {
            return version.Split('.')
               .Select(part => Parse(part))
               .ToArray(); ;
        }

        static int Parse(string version)
        {
            int number;
            // A non-numeric part such as "beta" becomes int.MaxValue, so it outranks any numeric
            // part in the same position.
            return int.TryParse(version, out number) ? number : int.MaxValue;
        }
    }
}
