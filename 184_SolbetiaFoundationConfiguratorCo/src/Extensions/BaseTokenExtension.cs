/*
 * Treats a BaseToken's KeyValueList as a small multimap of string pairs. EqualsTo and
 * GetHashCodeFrom compare it as an unordered multiset. GetValue, SetValue and RemoveKey act on the
 * first pair with a key, and the remaining helpers copy, filter or flatten the pairs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public static class BaseTokenExtension
    {
        public static bool EqualsTo(this BaseToken x, BaseToken y)
        {
            if(x == null && y == null)
                return true;

            if(x == null)
                return false;

            if(y == null)
                return false;

            // Each of x's values is queued under its key, and each of y's pairs then consumes one
            // matching value. For example, x = [a=1, a=2] and y = [a=2, a=1] are equal, but y =
            // [a=1] leaves a=2 unconsumed, so the result is false.
            Dictionary<string, List<string>> targetMap = new Dictionary<string, List<string>>();
            if (x.KeyValueList != null)
            {
                foreach (var cur in x.KeyValueList)
                {
                    List<string> curValueList = null;
                    if (!targetMap.TryGetValue(cur.Key, out curValueList))
                    {
                        curValueList = new List<string>();
                        targetMap[cur.Key] = curValueList;
                    }
                    curValueList.Add(cur.Value);
                }
            }

            if (y.KeyValueList != null)
            {
                foreach (var cur in y.KeyValueList)
                {
                    List<string> curValueList = null;
                    if (!targetMap.TryGetValue(cur.Key, out curValueList))
                        return false;

                    int index = curValueList.FindIndex((string curValue) => curValue == cur.Value);
                    if (index < 0)
                        return false;

                    curValueList.RemoveAt(index);
                    if (curValueList.Count == 0)
                        targetMap.Remove(cur.Key);
                }
            }

            // Any value of x not matched by y leaves the map non-empty.
            return targetMap.Count == 0;
        }

        /// <summary>
        /// Adds up the hashes of the pairs, so the same pairs in another order give the same hash,
        /// as EqualsTo ignores their order.
        /// </summary>
        public static int GetHashCodeFrom(this BaseToken obj)
        {
            int hash = 0;
            if (obj != null && obj.KeyValueList != null)
            {
                foreach (var pair in obj.KeyValueList)
                {
                    string str = string.Empty;
                    if (pair.Key != null)
                        str += pair.Key;
                    if (pair.Value != null)
                        str += pair.Value;
                    hash += str.GetHashCode();
                }
            }

            return hash;
        }

        public static string GetValue(this BaseToken obj, string key)
        {
            if (obj == null)
                return null;

            if (obj.KeyValueList == null)
                return null;

            // Only the first pair with the key is read; later duplicates are ignored.
            var index = obj.KeyValueList.FindIndex(cur => cur.Key == key);
            if (index < 0)
                return null;

            return obj.KeyValueList.ElementAt(index).Value;
        }

        /// <summary>
        /// Same as GetValue, but returns an empty string instead of null.
        /// </summary>
        public static string GetSafetValue(this BaseToken obj, string key)
        {
            var str = obj.GetValue(key);
            if (str == null)
                return string.Empty;

            return str;
        }

        /// <summary>
        /// Goes through SetValue with duplicates disallowed, so repeated keys in src collapse into
        /// one pair and the last value wins.
        /// </summary>
        public static void CopyContentFrom(this BaseToken obj, BaseToken src)
        {
            if (obj == null || src == null)
                return;

            if (src.KeyValueList == null)
                return;

            foreach (var cur in src.KeyValueList)
                obj.SetValue(cur.Key, cur.Value);
        }

        /// <summary>
        /// With bNoDuplicate false, a pair is always appended even if the key already exists.
        /// </summary>
        public static void SetValue(this BaseToken obj, string key, string value, bool bNoDuplicate = true)
        {
            if (obj == null)
                return;

            if (obj.KeyValueList == null)
                obj.KeyValueList = new List<StringKeyValuePair>();

            var index = obj.KeyValueList.FindIndex(cur => cur.Key == key);
            if (index < 0 || !bNoDuplicate)
                obj.KeyValueList.Add(new StringKeyValuePair() { Key = key, Value = value });
            else
                obj.KeyValueList.ElementAt(index).Value = value;
        }

        public static void RemoveKey(this BaseToken obj, string key)
        {
            if (obj == null)
                return;

            if (obj.KeyValueList == null)
                return;

            // Only the first matching pair is removed. Returning right away also avoids continuing
            // to enumerate a list that has just changed.
            foreach(var cur in obj.KeyValueList)
            {
                if(cur.Key == key)
                {
                    obj.KeyValueList.Remove(cur);
                    return;
                }
            }
        }

        /// <summary>
        /// Writes into src the value id holds for key. If id has no such key, a null value is
        /// stored.
        /// </summary>
        public static void CopyValue(this BaseToken src, BaseToken id, string key)
        {
            src.SetValue(key, id.GetValue(key));
        }

        /// <summary>
        /// Keeps the full keys that start with prefix and skips pairs with a null key or value. An
        /// empty prefix matches every key.
        /// </summary>
        public static Dictionary<string, string> CollectWithPrefix(this BaseToken src, string prefix)
        {
            if (src == null || prefix == null)
                return null;

            Dictionary<string, string> map = new Dictionary<string, string>();
            if(src.KeyValueList != null)
            {
                foreach(var pair in src.KeyValueList)
                {
                    if (pair.Key == null || pair.Value == null)
                        continue;

                    if (pair.Key.IndexOf(prefix) == 0)
                        map[pair.Key] = pair.Value;
                }
            }

            return map;
        }

        public static string ToIDStr(this BaseToken src)
        {
            if (src == null || src.KeyValueList == null || src.KeyValueList.Count == 0)
                return null;

            // Pairs with a null key are left out, and a null value gives "key=". For example,
            // [a=1, b=null] becomes "a=1,b=".
            var strings = src.KeyValueList.Where(cur => cur.Key != null).Select(cur => cur.Value == null ? string.Format("{0}=", cur.Key) : string.Format("{0}={1}", cur.Key, cur.Value));
            return string.Join(",", strings.ToArray());
        }
    }
}
