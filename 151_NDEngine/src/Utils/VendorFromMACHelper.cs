/*
 * Looks up a vendor name from the first six hex digits of a MAC address, using a prefix table
 * parsed from oui.txt in Discovery.ResourcesDir. The file is parsed on a background task: Init
 * starts that load early, and GetVendor waits until it finishes. The map and the load flag are
 * guarded by _syncObject so that only one load runs at a time.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace NDEngine.Utils
{
    public class VendorFromMACHelper
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Null until the background load finishes, then replaced as a whole under the lock; after
        /// a failed read it holds an empty dictionary, so lookups return null without a reload.
        /// </summary>
        private static Dictionary<string, string> map = null;

        /// <summary>
        /// This should be realy quick since we have caching the parsed oui.txt
        /// </summary>
        public static string GetVendor(string MACAdress)
        {
            // Separators are stripped before the length test: "24:DA:9B:11:22:33" becomes
            // "24DA9B112233", whose key is "24DA9B". Input of six characters or fewer returns null
            // without touching the map.
            string cleanMacAddress = MACAdress?.Replace(":", "")?.Replace("-", "")?.Replace(" ", "")?.Trim();
            if (cleanMacAddress != null && cleanMacAddress.Length > 6)
            {
                cleanMacAddress = cleanMacAddress.Substring(0, 6).ToUpper();

                Dictionary<string, string> map1 = GetMap();
                if (map1 != null)
                {
                    string vendor = null;
                    if (map1.TryGetValue(cleanMacAddress, out vendor))
                        return vendor;
                }
            }
            return null;
        }

        public static void Init()
        {
            //using asynch to prevent this to be thread lock
            lock (_syncObject)
            {
                // Starts a load only if no map is set and none is running, and returns at once
                // without waiting.
                if (map == null && !_loadStarted)
                {
                    RunLoadTask();
                }
            }
        }

        /// <summary>
        /// Polls once a second until the map is set, starting a load itself if needed, so the
        /// caller blocks for as long as reading the file takes.
        /// </summary>
        private static Dictionary<string, string> GetMap()
        {
            Dictionary<string, string> map1 = null;

            while (true)
            {
                lock (_syncObject)
                {
                    map1 = map;
                    if (map == null && !_loadStarted)
                    {
                        RunLoadTask();
                    }
                }
                if (map1 != null)
                    break;
                Thread.Sleep(1000);
            }
            return map1;
        }

        private static void RunLoadTask()
        {
            _loadStarted = true;
            Task.Run(() =>
            {
                var map1 = new Dictionary<string, string>();
                try
                {
                    foreach (var line in File.ReadAllLines(Path.Combine(Discovery.ResourcesDir, "oui.txt")))
                    {
                        //24-DA-9B   (hex)		Huawei Technologies Co.,Ltd
                        Regex r = new Regex(@"(?<prefix>([A-F0-9]){6,6})(     \(base 16\)){1,1}(?<vendor>.+)");
                        // Matches only lines with six uppercase hex digits, exactly five spaces
                        // and "(base 16)"; the vendor is the trimmed rest of the line. Lines in
                        // the dashed (hex) form shown above do not match.
                        var match = r.Match(line);
                        if (match.Success && match.Groups != null)
                        {
                            string prefix = match.Groups["prefix"].Value;
                            string vendor = match.Groups["vendor"].Value?.Trim();

                            // A repeated prefix keeps its first vendor.
                            if (!string.IsNullOrEmpty(prefix) && !map1.ContainsKey(prefix))
                                map1[prefix.ToUpper()] = vendor;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log?.Error(ex.ToString());
                }

                // The flag is cleared and the map published in one locked step, so a waiting
                // GetMap sees the map on its next poll and no second load starts.
                lock (_syncObject)
                {
                    _loadStarted = false;
                    map = map1;
                }
            });
        }

        //parsing from https://standards-oui.ieee.org/oui/oui.txt
       private static object _syncObject = new object();
       /// <summary>
       /// True only while a load task is running; it stops Init and GetMap from starting a second
       /// one.
       /// </summary>
       private static bool _loadStarted = false;
    }
}
