/*
 * Helpers for the batched SQL in the library cache: chunking a sequence, turning strings or ints
 * into comma-separated IN lists, and merging two int sequences into one sorted set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.DXProject.Fixer.Logic
{
    public static class Extensions
    {
        /// <summary>
        /// parts is the chunk size, not the number of chunks: 1200 items with parts 500 give chunks
        /// of 500, 500 and 200. Empty input yields an empty list, and all chunks are built eagerly.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> list, int parts)
        {
            List<List<T>> ret = new List<List<T>>();
            int count = 0;
            List<T> cur = null;
            foreach (T item in list)
            {
                if (count % parts == 0)
                {
                    cur = new List<T>();
                    ret.Add(cur);
                }
                count++;
                cur.Add(item);
            }
            return ret;
        }
        /// <summary>
        /// Quotes each item and doubles any embedded quotes, so ["a", "O'Neil"] becomes
        /// 'a','O''Neil'. Empty input returns null.
        /// </summary>
        public static string GenerateWhereClause(this IEnumerable<string> list)
        {
            string ret = null;
            foreach (string item in list)
            {
                string val = string.Format("'{0}'", item.Replace("'", "''"));
                if (ret == null)
                {
                    ret = val;
                }
                else
                {
                    ret = ret + "," + val;
                }
            }
            return ret;
        }
        /// <summary>
        /// Items are unquoted, so [3, 7] becomes 3,7; empty input returns null.
        /// </summary>
        public static string GenerateWhereClause(this IEnumerable<int> list)
        {
            string ret = null;
            foreach (int item in list)
            {
                string val = string.Format("{0}", item);
                if (ret == null)
                {
                    ret = val;
                }
                else
                {
                    ret = ret + "," + val;
                }
            }
            return ret;
        }

        /// <summary>
        /// The result is sorted ascending with duplicates dropped, so {5,1} and {1,3} give {1,3,5}.
        /// </summary>
        public static SortedSet<int> UnionToSortedSet(this IEnumerable<int> set1, IEnumerable<int> set2)
        {
            SortedSet<int> ret = new SortedSet<int>();
            
            foreach (int a in set1)
            {
                if (!ret.Contains(a))
                {
                    ret.Add(a);
                }
            }
            foreach (int a in set2)
            {
                if (!ret.Contains(a))
                {
                    ret.Add(a);
                }
            }
            return ret;
        }

    }
}
