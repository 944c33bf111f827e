/*
 * Loads two comma-separated tables once, when the class is first used, and answers two lookups
 * from them: a category for a free-text description and a default product for a category. Both
 * tables are keyed by their first column upper-cased. Each lookup returns null when its file was
 * absent, its input is empty, or nothing matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NDEngine.Utils;

namespace NDEngine.General
{
    public class CSVPasrseDescriptionAndCategoryInfo
    {
        /// <summary>
        /// Static initializers run once per process; a missing file leaves the field null, so the
        /// matching lookup then always returns null.
        /// </summary>
        static Dictionary<string, string> categoryKeyWords = LoadCategoryKeyWords(Path.Combine(GeneralUtils.GetMIBSMAPDirectoryPath(), "DESCRIPTION_DATA_TABLE.CSV"));
        static Dictionary<string, Tuple<string, string>> categoryToGenericProductInfo = LoadCategoryToGenericProductInfo(Path.Combine(GeneralUtils.GetMIBSMAPDirectoryPath(), "DEVICES_DATA_TABLE.CSV"));

        public static string GetCategoryFromDescription(string descr)
        {
            if (categoryKeyWords != null && !string.IsNullOrEmpty(descr))
            {
                string descr_U = descr.ToUpper();
                // Returns the value of the first keyword found as a substring while enumerating
                // the map, so overlapping keywords depend on that order; e.g. key "SWITCH" matches
                // "core switch 48p" once both are upper-cased.
                foreach (var cur in categoryKeyWords)
                {
                    if (descr_U.Contains(cur.Key))
                        return cur.Value;
                }
            }
            return null;
        }
        public static string GetDefaultProductForCategory(string category)
        {
            if (categoryToGenericProductInfo != null && !string.IsNullOrEmpty(category))
            {
                Tuple<string, string> val = null;
                // Keys were upper-cased at load, so the category is upper-cased to match; Item1
                // holds the row's second column.
                if (categoryToGenericProductInfo.TryGetValue(category.ToUpper(), out val))
                    return val.Item1;
            }
            return null;
        }
        private static Dictionary<string, string> LoadCategoryKeyWords(string filPath)
        {
            if (File.Exists(filPath))
            {
                var lines = File.ReadAllLines(filPath);
                // Each line is split on commas and matching quotes are trimmed per cell; rows with
                // fewer than two cells are dropped, and when several rows share a key ignoring
                // case only the first row's second cell is kept.
                return lines?.Select(cur => { var ret = cur.Split(','); return ret?.Select(cur1 => StringHelper.TrimMatchingQuotes(cur1, '"')); })
                    .Where(cur => cur != null && cur.Count() >= 2 && cur.FirstOrDefault() != null)
                .GroupBy(cur => cur.FirstOrDefault().ToUpper())?.ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault()?.Skip(1)?.FirstOrDefault());
            }
            return null;
        }
        private static Dictionary<string, Tuple<string, string>> LoadCategoryToGenericProductInfo(string filPath)
        {
            if (File.Exists(filPath))
            {
                var lines = File.ReadAllLines(filPath);
                return lines?.Select(cur => { var ret = cur.Split(','); return ret?.Select(cur1 => StringHelper.TrimMatchingQuotes(cur1, '"')).ToArray(); })
                    .Where(cur => cur != null && cur.Count<string>() >= 3 && cur.FirstOrDefault() != null)
                .GroupBy(cur => cur.FirstOrDefault().ToUpper())?.ToDictionary(cur => cur.Key, cur => { var val = cur.FirstOrDefault(); return new Tuple<string, string>(val[1], val[2]); });
            }
            return null;
        }
    }
}
