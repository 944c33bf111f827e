/*
 * Builds two sets of keys from a pipe-separated data file in the JAR directory's dat folder: keys
 * whose second field is exactly BUNDLE, and keys whose second field is anything else. Both methods
 * call JARInvoker.GetURL first, then read and split the file the same way, so they differ only in
 * the comparison.
 */
namespace Solbetia.CiscoCORE.Translator.JARCommunicator
{
    using System.Collections.Generic;
    using Solbetia.CiscoCORE.Translator.Communicator;
    using System.IO;
    using System.Linq;

    public class DataExtractor
    {
        public static IEnumerable<string> GetCCWBundles(ILogger logger)
        {
            // The returned URL is ignored; the call is made only so the Java process is checked
            // and started if needed before the file is read.
            JARInvoker.GetURL(logger);
            var dirPath = Path.Combine(JARInvoker.GetJARDIRPath(logger), "dat");
            var lines = File.ReadAllLines(Path.Combine(dirPath, "_MajorlineSearch_New.search.cbom"));
            HashSet<string> res = new HashSet<string>();
            foreach (string line in lines)
            {
                var tmp = line.Split('|');
                // Lines without a '|' yield one field and are skipped, so blank or malformed lines
                // add nothing.
                if (tmp.Count() < 2)
                {
                    continue;
                }
                // The comparison is case-sensitive: "A1|BUNDLE|x" adds "A1", but "A1|Bundle" does
                // not.
                if (tmp[1] == "BUNDLE" && !res.Contains(tmp[0]))
                {
                    res.Add(tmp[0]);
                }
            }
            return res;
        }

        public static IEnumerable<string> GetNonBundleItems(ILogger logger)
        {
            JARInvoker.GetURL(logger);
            var dirPath = Path.Combine(JARInvoker.GetJARDIRPath(logger), "dat");
            var lines = File.ReadAllLines(Path.Combine(dirPath, "_MajorlineSearch_New.search.cbom"));
            HashSet<string> res = new HashSet<string>();
            foreach (string line in lines)
            {
                var tmp = line.Split('|');
                if (tmp.Count() < 2)
                {
                    continue;
                }
                // A key that appears on one BUNDLE line and one other line ends up in both this
                // set and the bundle set.
                if (tmp[1] != "BUNDLE" && !res.Contains(tmp[0]))
                {
                    res.Add(tmp[0]);
                }
            }
            return res;
        }
    }
}
