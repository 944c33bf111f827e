/*
 * Parses stored CLI command output for one device into Wi-Fi client nodes, one per MAC address.
 * CreateFromCLI first reads a tabular summary whose header row gives the column positions. It then
 * reads a plainer summary whose first two tokens are MAC and AP name, adding only MACs not yet
 * found and taking each client's IP from that client's detail output. HandleAttrValue and
 * HandleAttrValueEx copy a column into the attribute dictionary when its index is known and
 * present in the row. The MAC serves as instance id and display name; most other INode members
 * return null or constants.
 */
using static NDEngine.Discovery;
using log4net;
using Microsoft.Win32;
using NDEngine.Output;
using NDEngine.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace NDEngine.General
{
    public class WiFiClientNode : INode
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private Dictionary<string, string> _Attributes = new Dictionary<string, string>();
        /// <summary>
        /// Kept out of JSON output; the AP name is also stored as an attribute whenever it is
        /// found.
        /// </summary>
        [JsonIgnore]
        public string APName { get; private set; }
        
        private string _MACAddress;

        public string InstanceId { get { return _MACAddress; } }
        public bool IsRoot { get { return false; } }
        public IList<INode> Children { get { return null; } }
        public string DisplayNameEx { get { return _MACAddress; } }
        public string DisplayName { get { return _MACAddress; } }
        public Dictionary<string, string> Attributes { get { return _Attributes; } }
        public string ModelName { get { return null; } }
        public string InstanceName { get { return null; } }
        public string SerialNumber { get { return null; } }
        public string GetNodeType() { return null; }
        public string Description { get { return null; } }
        public string Position { get { return string.Empty; } }
        public bool IsCompound { get { return false; } }

        public Dictionary<string, string> GetDisplayAttributes()
        {
            return _Attributes;
        }

        public static IEnumerable<WiFiClientNode> CreateFromCLI(int Id)
        {
            Dictionary<string, string> map = Discovery.DbDal.GetCliData(Id, -1);
            string rawData = null;

            // Stays null, and is returned as null, when neither summary command's output is
            // stored.
            List<WiFiClientNode> ret = null;
            int? indexMacAddress = null, indexIpAddress = null, indexSSID = null, indexAPName = null, indexStatus = null; 
            if (map.TryGetValue("show client summary ip ssid username devicetype", out rawData))
            {
                ret = new List<WiFiClientNode>();
                foreach (string cur in rawData.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Lines before the header are ignored. The header is the first line whose
                    // cells, split on runs of two or more spaces or on tabs, include "MAC
                    // Address".
                    if (!indexMacAddress.HasValue)
                    {
                        var curSplit = Regex.Split(cur, "[ ]{2,}|[\t]+");
                        if (curSplit.Any(cur2 => (cur2 != null && cur2.Equals("MAC Address", StringComparison.InvariantCultureIgnoreCase))))
                        {
                            _log.Info($"Caption string for {Id} is {cur}");
                            // Indices count only non-empty trimmed cells. E.g. the header "MAC
                            // Address  AP Name  Status" gives MAC 0, AP Name 1 and Status 2, and
                            // the SSID and IP indices stay null.
                            int i = 0;
                            foreach (string curTrimmed in curSplit.Select(cur2 => cur2?.Trim()).Where(cur2 => !string.IsNullOrEmpty(cur2)))
                            {
                                if (curTrimmed.Equals("MAC Address", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    indexMacAddress = i;
                                }
                                else if (curTrimmed.Equals("AP Name", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    indexAPName = i;
                                }
                                else if (curTrimmed.Equals("Status", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    indexStatus = i;
                                }
                                else if (curTrimmed.Equals("SSID", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    indexSSID = i;
                                }
                                else if (curTrimmed.Equals("IP Address", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    indexIpAddress = i;
                                }
                                ++i;
                            }
                        }
                    }
                    else
                    {
                        // Data rows split on any run of spaces or tabs. A row is used only if it
                        // has a token at the MAC index and that token is six hex pairs joined by
                        // ':' or '-'.
                        var testSplit = Regex.Split(cur, "[ ]+|[\t]+")?.Select(cur2 => cur2.Trim())?.Where(cur2 => !string.IsNullOrEmpty(cur2))?.ToArray();
                        if (testSplit != null && (indexMacAddress.Value < testSplit.Length))
                        {
                            var macAddr = testSplit[indexMacAddress.Value];
                            if (Regex.IsMatch(macAddr, @"^([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})$"))
                            {
                                WiFiClientNode curRes = new WiFiClientNode()
                                {
                                    _MACAddress = macAddr,
                                };

                                curRes._Attributes["Vendor"] = NDEngine.Utils.VendorFromMACHelper.GetVendor(macAddr);
                                HandleAttrValue(testSplit, curRes, indexIpAddress, "IP Address");
                                HandleAttrValue(testSplit, curRes, indexSSID, "SSID");
                                string apName = null;
                                // The AP name goes through the Ex variant so it can also fill
                                // APName; the other columns only set attributes, and only when the
                                // header named them.
                                HandleAttrValueEx(testSplit, curRes, indexAPName, "AP Name", ref apName);
                                curRes.APName = apName;
                                HandleAttrValue(testSplit, curRes, indexStatus, "Status");
                                ret.Add(curRes);
                            }
                        }
                    }
                }
            }

            // Adds only MACs not already collected, taking the MAC from token 0 and the AP name
            // from token 1 of any line with more than two tokens.
            if (map.TryGetValue("show client summary", out rawData))
            {
                if (ret == null)
                {
                    ret = new List<WiFiClientNode>();
                }

                foreach (string cur in rawData.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var testSplit = Regex.Split(cur, "[ ]+|[\t]+")?.Select(cur2 => cur2.Trim())?.Where(cur2 => !string.IsNullOrEmpty(cur2))?.ToArray();
                    if (testSplit.Length > 2)
                    {
                        var macAddr = testSplit[0];
                        if (Regex.IsMatch(macAddr, @"^([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})$") && !ret.Any(cur2 => cur2._MACAddress != null && cur2._MACAddress == macAddr))
                        {
                            WiFiClientNode curRes = new WiFiClientNode()
                            {
                                _MACAddress = macAddr,
                            };

                            curRes._Attributes["Vendor"] = NDEngine.Utils.VendorFromMACHelper.GetVendor(macAddr);
                            curRes._Attributes["AP Name"] = testSplit[1];
                            curRes.APName = testSplit[1];
                            string showClientDetail = null;
                            // The detail output, when stored under a command string containing
                            // this MAC, is split on runs of two or more dots. A line captioned "IP
                            // Address" supplies the IP attribute when its value is non-empty.
                            if (map.TryGetValue($"show client detail {macAddr}", out showClientDetail) && !string.IsNullOrEmpty(showClientDetail))
                            {
                                foreach(var curDetail in showClientDetail.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    var detailSplit = Regex.Split(curDetail, "[.]{2,}")?.Select(cur2 => cur2.Trim())?.Where(cur2 => !string.IsNullOrEmpty(cur2))?.ToArray();
                                    if (detailSplit.Length >= 2)
                                    {
                                        if (detailSplit[0] == "IP Address")
                                        {
                                            var val = detailSplit[1]?.Trim();
                                            if (!string.IsNullOrEmpty(val))
                                            {
                                                curRes._Attributes["IP Address"] = val;
                                            }
                                        }
                                    }
                                }
                            }
                            ret.Add(curRes);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sets the attribute without returning the value.
        /// </summary>
        private static void HandleAttrValue(string[] testSplit, WiFiClientNode node, int? index, string key)
        {
            string _discard = null;
            HandleAttrValueEx(testSplit, node, index, key, ref _discard);
        }

        /// <summary>
        /// When index is null or past the end of the row, the attribute stays unset and retVal is
        /// null. Otherwise the token is stored under key and, when non-empty, also returned through
        /// retVal.
        /// </summary>
        private static void HandleAttrValueEx(string[] testSplit, WiFiClientNode node, int? index, string key, ref string retVal)
        {
            retVal = null;
            var val = (index.HasValue && (index.Value < testSplit.Length)) ? node._Attributes[key] = testSplit[index.Value] : null;
            if (!string.IsNullOrEmpty(val))
            {
                node._Attributes[key] = val;
                retVal = val;
            }
        }

        public IEnumerable<string> GetMACAddresses(bool bTrimAndMakeLow)
        {
            return null;
        }

        /// <summary>
        /// Client IPs live only in the attribute dictionary; this member returns null.
        /// </summary>
        public IEnumerable<string> GetIPAddresses()
        {
            return null;
        }

        public string GetSyncKey()
        {
            return null;
        }

        public Dictionary<string, string> GetInternalAttributes()
        {
            return null;
        }
    }
}
