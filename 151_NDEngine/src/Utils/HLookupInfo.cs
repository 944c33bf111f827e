/*
 * Parses a line-based text file, read plainly or through MPSFileEncrypt.DecodeFile, into a
 * two-level lookup. A KEY line opens a section, and each following line maps its first word to the
 * remaining words. GenerateFromFile is the only builder of the dict field, and the getters return
 * null for any missing level instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;

namespace NDEngine.Utils
{
    public class HLookupInfo
    {
        /// <summary>
        /// Maps section name to entry name to value words; lookups use the default case-sensitive
        /// string comparer.
        /// </summary>
        internal Dictionary<string, Dictionary<string, string[]>> dict;

        public string[] GetValue(string key1, string key2)
        {
            if (dict == null)
                return null;
            Dictionary<string, string[]> v1 = null;
            if (!dict.TryGetValue(key1, out v1))
                return null;
            if (v1 == null)
                return null;
            string[] value = null;
            if (!v1.TryGetValue(key2, out value))
                return null;
            return value;
        }
        /// <summary>
        /// Gives null when either key is missing, otherwise the first value word.
        /// </summary>
        public string GetFirstValue(string key1, string key2)
        {
            var thisNode = GetValue(key1, key2);
            if (thisNode == null)
                return null;
            return thisNode.FirstOrDefault();
        }

        public Dictionary<string, string[]> GetInternalMap(string key1)
        {
            if (dict == null)
                return null;
            Dictionary<string, string[]> v1 = null;
            if (!dict.TryGetValue(key1, out v1))
                return null;
            if (v1 == null)
                return null;
            return v1;
        }

        public static HLookupInfo GenerateFromFile(string fileName, bool decrypt)
        {
            IEnumerable<string> lines = !decrypt ? File.ReadAllLines(fileName) : MPSFileEncrypt.DecodeFile(fileName);
            if (lines == null || !lines.Any())
                return null;
            Dictionary<string, Dictionary<string, string[]>> dict = new Dictionary<string, Dictionary<string, string[]>>();
            Dictionary<string, string[]> curMap = null;
            foreach (var dirtyL in lines)
            {
                var words = StringHelper.SplitCommandLine(dirtyL.Trim());
                string key = words?.FirstOrDefault()?.Trim();
                // Lines whose first word is empty or starts with // are skipped as comments, and a
                // line needs a key plus at least one more word.
                if (string.IsNullOrEmpty(key) || key.IndexOf("//") == 0 || (words.Count() < 2))
                    continue;
                // The KEY word matches in any case, and a repeated section name reopens the
                // existing section, so its entries merge.
                if (key.Equals("KEY", StringComparison.InvariantCultureIgnoreCase))
                {
                    string key1 = words.Skip(1)?.First()?.Trim(); // have another key
                    if (string.IsNullOrEmpty(key1) || key1.IndexOf("//") == 0)
                        continue;
                    Dictionary<string, string[]> v1 = null;
                    if (dict.TryGetValue(key1, out v1))
                        curMap = v1;
                    else
                    {
                        curMap = new Dictionary<string, string[]>();
                        dict[key1] = curMap;
                    }
                }
                else
                {
                    // Entries before the first KEY line are dropped, and a repeated entry name
                    // keeps its first values.
                    if (curMap == null)
                        continue;
                    if (curMap.ContainsKey(key))
                        continue;

                    // Values stop at the first word starting with //, so model A B // note stores
                    // [A, B]; once set, the flag stays set.
                    bool meetComment = false;
                    string[] value = words.Skip(1)?.Where(cur =>
                    {
                        if (meetComment)
                            return false;
                        meetComment = meetComment || (cur.IndexOf("//") == 0);
                        return !meetComment;
                    })?.ToArray();
                    if (value != null && value.Any())
                        curMap.Add(key, value);
                }
            }
            // Sections with no entries still count, so null here means no usable KEY line was
            // read.
            if (!dict.Any())
                return null;
            return new HLookupInfo()
            {
                dict = dict
            };
        }
    }
}
