/*
 * Turns the text output of Cisco CLI commands into inventory, host name, interface, address,
 * ARP-distribution, neighbour-link, wireless access point, wireless client and config data. Each
 * public parse method reads its results array by position, and the positions follow the order of
 * the commands in the attribute above it. The constructor sets the criteria that decide whether
 * this rule applies to a device. ExtractInterfaceName and ExtractMACAddress work on interface
 * header lines and are used by both ParseIntefaces and ParseConnectivityNodes.
 * GetInheritedMethodNode sets up a two-step collection in which "show client summary" output
 * produces the per-client "show client detail" commands whose outputs ParseWiFiClients later picks
 * out by prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using NDEngine.General;
using static NDEngine.General.HierachicalInfo;
using NDEngine.General.Managers;
using NDEngine.Output;
using NDEngine.Utils;
using Extensions = NDEngine.Utils.Extensions;

namespace NDEngine.CLI.ParsingRules
{
    class Show1Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser,
        ICLIArpDistributionParser, ICLIIntefacesParser, ICLIAddressesParser, ICLIConnectivityNodesParser, ICLISysNameParser
        , ICLIAPNeighboursParser, ICLIBruteForceMatching, ICLIConfigFileParser
    {
        public override bool EnforceEnable { get { return true; } }

        /// <summary>
        /// Tries the "show inventory" tree first and falls back to the serial and model from "show
        /// version" only when the inventory text is empty or gives no tree.
        /// </summary>
        [InvetoryParsing(new[] { "show inventory", "show version" })]
        public INode ParseInventory(string[] results)
        {
            // Both command outputs must be present as entries, so a one-element array returns null
            // even if it holds inventory text.
            if (results == null || results.Count() < 2)
            {
                return null;
            }
            var inventoryCommand = results[0];
            var versionCommand = results[1];

            if (!string.IsNullOrEmpty(inventoryCommand))
            {
                Dictionary<string, HierachicalInfo.InfoNode> dicNodes = new Dictionary<string, HierachicalInfo.InfoNode>();
                List<HierachicalInfo.InventoryInfo> curInventory = new List<HierachicalInfo.InventoryInfo>();
                HierachicalInfo.CollectInventoryInfo(inventoryCommand, dicNodes, curInventory);
                // Each item is handed to the logger when one is set, and no logging happens when
                // _log is null.
                var hierInfo = HierachicalInfo.ConvertToTree(curInventory, cur => { _log?.Info(cur); });
                if (hierInfo != null)
                {
                    // The burned-in MAC is set only on the root inventory part, and only when it
                    // passes IsValidMAC, so an invalid or missing value leaves MACAddress
                    // untouched.
                    var mac = Extensions.ExtractByKeyWordFromText(inventoryCommand, "Burned-in MAC Address");
                    if (!string.IsNullOrEmpty(mac) && mac.IsValidMAC() && hierInfo.InventoryInfoPart != null)
                    {
                        hierInfo.InventoryInfoPart.MACAddress = mac.FixMacAddress();
                    }
                    return hierInfo;
                }
            }
            // Reached when the inventory text is empty or when ConvertToTree returns null.
            if (!string.IsNullOrEmpty(versionCommand))
            {
                return FromVersion(versionCommand);
            }

            return null;
        }

        public Show1Rule()
        {
            // The rule matches on the OID prefix, the vendor name and an SSH version pattern. It
            // also matches on two command checks: "show version" output must begin with "Cisco"
            // plus whitespace, and "show inventory" must have a MAC after "Burned-in MAC Address",
            // written as six hex pairs split by '.' or ':'.
            this.matchFeatureCriteria = new CSAWrapper.Cli.CLISmartMatchCriteria()
            {
                OIDs = new string[] { "1.3.6.1.4.1.9." },
                Vendors = new[] { "Cisco" },
                RuleMatchingCriteria = new CSAWrapper.Cli.CLIRuleMatchingCriteria()
                {
                    SSHVersionMatchPatern = "Cisco",
                    CommandMatchingCriterias = new List<CSAWrapper.Cli.CLICommandMatchingCriteria>()
                    {
                        new CSAWrapper.Cli.CLICommandMatchingCriteria()
                        {
                            Command = "show version",
                            MatchingPatern = "^Cisco(\\s)+"
                        },
                        new CSAWrapper.Cli.CLICommandMatchingCriteria()
                        {
                            Command = "show inventory",
                            MatchingPatern = "Burned-in MAC Address(.)*(\\s)(?<mac>([0-9a-fA-F]{2}(\\.|:)){5}[0-9a-fA-F]{2})",
                            VendorByMACPattern = "Cisco"
                        }

                    }
                }
            };
        }

        /// <summary>
        /// Scans every trimmed, non-empty line for the "Processor board ID" and "Model number"
        /// keys, and a later match overwrites an earlier one. The result is null unless a serial
        /// number was found, so a model number on its own is discarded.
        /// </summary>
        public static HierachicalInfo FromVersion(string version)
        {
            // Splitting on '\r' and '\n' separately leaves an empty string between the two
            // characters of each CRLF pair, and the Where clause drops those empty strings.
            var rows = version.Split(new[] { '\r', '\n' }).Where(cur => !string.IsNullOrEmpty(cur)).Select(cur => cur.Trim());
            HierachicalInfo.InventoryInfo curInventory = new HierachicalInfo.InventoryInfo();
            foreach (var row in rows)
            {
                var ex = Utils.Extensions.ExtractFromLine(row, "Processor board ID");
                if (!string.IsNullOrEmpty(ex))
                {
                    curInventory.SN = ex;
                }

                var pidEx = Utils.Extensions.ExtractFromLine(row, "Model number");
                if (!string.IsNullOrEmpty(pidEx))
                {
                    curInventory.PID = pidEx;
                }
            }
            if(string.IsNullOrEmpty(curInventory.SN))
            {
                return null;
            }
            return new HierachicalInfo() { InventoryInfoPart = curInventory };
        }

        /// <summary>
        /// Takes the value after "hostname" in the running config, and uses the "System Name" key
        /// only when no hostname value is found.
        /// </summary>
        [SystemNameParsing(new[] { "show running-config" })]
        public string ParseSysName(string[] results)
        {
            if (results == null || results.Count() < 1)
            {
                return null;
            }
            var command = results[0];
            string result = Utils.Extensions.ExtractByKeyWordFromText(command, "hostname");
            if (string.IsNullOrEmpty(result))
            {
                result = Utils.Extensions.ExtractByKeyWordFromText(command, "System Name");
            }
            return result;
        }

        IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromShowArp(string displayArp)
        {
            var rows = displayArp.Split(new[] { '\r', '\n' });
            foreach (var r in rows)
            {
                var m = Regex.Match(r, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[ \t]+([0-9]*|-)[ \t]+(?<mac>[0-9a-fA-F]{4}\.[0-9a-fA-F]{4}\.[0-9a-fA-F]{4})");
                if (m.Success)
                {
                    string ip = m.Groups["ip"].Value;
                    string mac = m.Groups["mac"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(mac))
                    {
                        yield return new Tuple<string, string>(ip, mac.FixMacAddress());
                    }

                }
            }
        }
        /// <summary>
        /// Uses the same ARP line shape followed by a type word, and captures everything from the
        /// next non-space character to the end of the line as the interface. The tuple order is
        /// reversed to (normalized MAC, interface), so the ARP example line gives ("0011.2233.4455"
        /// normalized, "Vlan1").
        /// </summary>
        IEnumerable<Tuple<string, string>> GetMacToItfFromShowArp(string displayArp)
        {
            var rows = displayArp.Split(new[] { '\r', '\n' });
            foreach (var r in rows)
            {
                var m = Regex.Match(r, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[ \t]+([0-9]*|-)[ \t]+(?<mac>[0-9a-fA-F]{4}\.[0-9a-fA-F]{4}\.[0-9a-fA-F]{4})\s+\w+\s+(?<intf>[^\s]{1}.*)");
                if (m.Success)
                {
                    string mac = m.Groups["mac"].Value;
                    string intf = m.Groups["intf"].Value;
                    if (!string.IsNullOrEmpty(intf) && !string.IsNullOrEmpty(mac))
                    {
                        yield return new Tuple<string, string>(mac.FixMacAddress(), intf);
                    }

                }
            }
        }


        [ArpDistributionParsing(new[] { "show ip interface", "show ip arp" })]
        public ArpDistributionData ParseDistributionData(string[] results)
        {
            if (results == null || results.Count() < 2)
            {
                return null;
            }
            // results[0] is the "show ip interface" text, which supplies the addresses with masks,
            // and results[1] is the "show ip arp" text.
            var addressesWithMask = DiscoveryManager.GetIPAddressesFromCLIInterfaces(results[0]);
            var macmapping = GetIpAdressAndMacFromShowArp(results[1]);
            // macmapping is a lazy iterator, so this Any() call and every later enumeration by a
            // consumer run the regex over the ARP text again.
            if (addressesWithMask == null || !addressesWithMask.Any() || macmapping == null || !macmapping.Any())
            {
                return null;
            }
            return new ArpDistributionData { AddressesWithMask = addressesWithMask, AdressesWithMACToDistribue = macmapping };
        }

        [IPAddresessParsing(new[] { "show ip interface" })]
        public IEnumerable<Tuple<string, string>> ParseAddresses(string[] results)
        {
            // Returns whatever DiscoveryManager extracts from the first result, with no filtering
            // here.
            return DiscoveryManager.GetIPAddressesFromCLIInterfaces(results[0]);
        }

        /// <summary>
        /// A header line marks the start of each interface. A line counts as a header when it has
        /// "line protocol" after position 0 and ExtractInterfaceName finds a name in it. The lines
        /// after a header add a MAC address and bandwidth to that interface until the next header
        /// appears.
        /// </summary>
        [IterfacesParsing(new[] { "show interfaces", "show ip interface" })]
        public IEnumerable<InterfaceInfo> ParseIntefaces(string[] results)
        {
            var retVal = new List<InterfaceInfo>();
            InterfaceInfo curInterface = null;

            if (results == null || results.Count() < 1)
            {
                return null;
            }
            var specInterfaces2 = results[0].RemoveUnexpectedCLI();
            // IP addresses per interface come from the optional second result, keyed by the name
            // that ExtractInterfaceName finds on each "Internet Address is" block line. Without
            // that second result itf2IP stays null and no interface gets addresses.
            var itf2IP = results.Count() >= 2 && results[1] != null ? DiscoveryManager.GetIPAddressesFromCLIInterfacesExPerIntf(results[1], "(Internet Address is)",
                l =>
                {
                    var words = l.Split(new[] { ' ', '\t' });
                    return ExtractInterfaceName(words);
                }) : null;

            var rows2 = specInterfaces2.Split(new[] { '\r', '\n' }).Select(cur => cur.Trim());

            foreach (var row in rows2)
            {
                string inds = null;
                var words = row.Split(new[] { ' ', '\t' });
                // The check is for a position greater than 0, so a line that starts with "line
                // protocol" is never taken as a header.
                inds = row.IndexOf("line protocol", StringComparison.InvariantCultureIgnoreCase) > 0 ? ExtractInterfaceName(words) : null;
                if (!string.IsNullOrEmpty(inds))
                {
                    curInterface = new InterfaceInfo { InterfaceName = inds };
                    // Operational status comes from "line protocol is up/down". Any other protocol
                    // state leaves portStatus unset.
                    if (row.IndexOf("line protocol is up", StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        curInterface.portStatus = "up";
                    }
                    else if (row.IndexOf("line protocol is down", StringComparison.InvariantCultureIgnoreCase) > 0)
                    {
                        curInterface.portStatus = "down";
                    }

                    // Admin status comes from the text before "line protocol". For example, "Gi0/1
                    // is administratively down, line protocol is down" gives "down", and "Gi0/1 is
                    // up, line protocol is up" gives "up".
                    if (row.IndexOf("is administratively down,", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        curInterface.portAdmintStatus = "down";
                    }
                    if (row.IndexOf("is up,", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        curInterface.portAdmintStatus = "up";
                    }

                    List<string> vals = null;
                    // The lookup needs an exact match between the name built from "show
                    // interfaces" and the name built from "show ip interface". Both names come
                    // from ExtractInterfaceName.
                    if (itf2IP != null && itf2IP.TryGetValue(inds, out vals))
                    {
                        curInterface.ipAddresses = vals?.ToArray();
                    }
                    retVal.Add(curInterface);
                }

                string mac = null;
                // Every row is checked for a MAC. Only the first one found after a header is kept,
                // so a later "address is" line cannot overwrite it.
                mac = ExtractMACAddress(words);
                if (curInterface != null && string.IsNullOrEmpty(curInterface.MACAddress) && !string.IsNullOrEmpty(mac))
                {
                    curInterface.MACAddress = mac;
                }

                // For a row such as "MTU 1500 bytes, BW 1000000 Kbit/sec" the speed group is
                // "1000000", and it is passed along with the factor 1000. The row and curInterface
                // are passed even when no header has been seen yet.
                var regExpression = @"BW\s+(?<speed>\d+)\s+Kbit";
                var speedToMegabit = 1000;
                DiscoveryManager.UpdatedSpeedToIntefaceFromCLI(curInterface, row, regExpression, speedToMegabit);
            }
            return retVal;
        }

        /// <summary>
        /// Expects results[0] to be CDP detail, results[1] the MAC address table, results[2] "show
        /// interfaces" and results[3] "show ip arp". CDP neighbours are added first and
        /// bridge-table candidates are appended after them.
        /// </summary>
        [ConnectivityParsing(new string[] { "show cdp neighbors detail", "show mac address-table", "show interfaces", "show ip arp" })]
        public IEnumerable<ConnetivitySearchNode> ParseConnectivityNodes(string[] results)
        {
            List<ConnetivitySearchNode> retVals = new List<ConnetivitySearchNode>();
            ConnetivitySearchNode curNode = null;
            if (results == null || results.Count() < 1)
            {
                return null;
            }
            // Collects local interfaces that already have a CDP neighbour, so that a MAC-table
            // entry on the same port does not add a second, BRIDGE node.
            HashSet<string> cdpUsedSourceInterface = new HashSet<string>();
            if (results[0] != null)
            {
                var neighboursDetailCDP1 = results[0].RemoveUnexpectedCLI().Split(new[] { '\r', '\n' }).Select(cur => cur.Trim());

                foreach (var row in neighboursDetailCDP1)
                {
                    // Each "Device ID" line starts a new node. When the ID itself is a valid MAC,
                    // the node also gets it as its MAC.
                    var rowItfID = Extensions.ExtractFromLine(row, "Device ID");
                    if (!string.IsNullOrEmpty(rowItfID))
                    {
                        curNode = new ConnetivitySearchNode() { DeviceID = rowItfID, Method = "CDP" };
                        if (rowItfID.IsValidMAC())
                        {
                            curNode.MAC = rowItfID.ToSyncMACAddress();
                        }
                        retVals.Add(curNode);
                    }
                    if (curNode != null)
                    {
                        var curIP = Extensions.ExtractFromLine(row.Trim(), "IP address");
                        // Only the first IP address listed for a neighbour is kept, even if CDP
                        // lists several.
                        if (!string.IsNullOrEmpty(curIP) && string.IsNullOrEmpty(curNode.IP))
                        {
                            curNode.IP = curIP;
                        }

                        var curIntef = Extensions.ExtractFromLine(row.Trim(), "Interface");
                        if (!string.IsNullOrEmpty(curIntef))
                        {
                            var outGoingDelim = "Port ID (outgoing port):";
                            // For "GigabitEthernet0/1,  Port ID (outgoing port):
                            // GigabitEthernet0/2" the source becomes "GigabitEthernet0/1" with the
                            // comma removed, and the destination becomes "GigabitEthernet0/2". If
                            // the delimiter is at index 0 or missing, neither interface is set.
                            int index = curIntef.IndexOf(outGoingDelim, StringComparison.InvariantCultureIgnoreCase);
                            if (index > 0)
                            {
                                var sourceItf = curIntef.Substring(0, index)?.Trim()?.Replace(",", "");
                                // The destination is null unless at least two characters follow
                                // the delimiter.
                                var dstItf = outGoingDelim.Length + index < curIntef.Length - 1 ? curIntef.Substring(index + outGoingDelim.Length)?.Trim(): null;
                                curNode.SourceIntefaceName = sourceItf;
                                if (!cdpUsedSourceInterface.Contains(sourceItf))
                                {
                                    cdpUsedSourceInterface.Add(sourceItf);
                                }
                                curNode.DestIntefaceName = dstItf;
                            }
                        }
                    }
                }
            }
            Dictionary<string, string> mac2Intf = null;
            // When ARP-bridge logic is on, MAC-table entries are kept only for MACs that appear in
            // the ARP table, and the first interface is taken for each normalized MAC. If any of
            // the four results is missing, the dictionary is left empty, and every MAC-table row
            // is then skipped below.
            if (NDSerializeHelper.UseARPBridgeLogicForLink())
            {
                if (results.Count() >= 4 && results[1] != null && results[2] != null && results[3] != null)
                {
                    var DBMac = GetMacToItfFromShowArp(results[3]);

                    mac2Intf = DBMac?.GroupBy(c => c.Item1.ToSyncMACAddress()).ToDictionary(c => c.Key, c => c.FirstOrDefault().Item2);
                }
                if (mac2Intf == null)
                {
                    mac2Intf = new Dictionary<string, string>();
                }
            }
            // When ARP-bridge logic is off, mac2Intf stays null and no MAC is filtered out.
            if (NDSerializeHelper.UseBridgeLinks() && results.Count() >= 3 && results[1] != null && results[2] != null)
            {
                var itf2Specs = results[2].RemoveUnexpectedCLI().Split(new[] { '\r', '\n' }).Select(cur => cur.Trim());
                HashSet<string> portInUp = new HashSet<string>();
                // The set gets every interface named on a header line of "show interfaces",
                // whatever its up or down state.
                foreach (var row in itf2Specs)
                {
                    string inds = null;
                    var words = row.Split(new[] { ' ', '\t' });
                    inds = row.IndexOf("line protocol", StringComparison.InvariantCultureIgnoreCase) > 0 ? ExtractInterfaceName(words) : null;
                    if (!string.IsNullOrEmpty(inds) && !portInUp.Contains(inds))
                    {
                        portInUp.Add(inds);
                    }
                }

                var mac2Inds = results[1].RemoveUnexpectedCLI();
                var itfs = new List<ConnetivitySearchNode>();
                foreach (var row in mac2Inds.Split(new[] { '\r', '\n' }).Select(cur => cur.Trim())?.ToList())
                {
                    // Matches MAC-table rows such as "1  0011.2233.4455  DYNAMIC  Fa0/1". Here the
                    // mac group is "0011.2233.4455" and intf is "Fa0/1", which is the rest of the
                    // line after the type word.
                    var m = Regex.Match(row, @"(?<mac>[0-9a-fA-F]{4}\.[0-9a-fA-F]{4}\.[0-9a-fA-F]{4})\s+\w+\s+(?<intf>[^\s]{1}.*)");
                    if (m.Success)
                    {
                        var intef = m.Groups["intf"].Value;
                        var syncMAC = m.Groups["mac"].Value.ToSyncMACAddress();
                        var checkToMacs = mac2Intf == null || mac2Intf.ContainsKey(syncMAC);
                        if (!checkToMacs)
                        {
                            continue;
                        }
                        if (!string.IsNullOrEmpty(intef))
                        {
                            var cand = intef;
                            // Expands the short forms used in the MAC table so they match the full
                            // names from "show interfaces". For example, "Fa0/1" becomes
                            // "FastEthernet0/1" and "Gi1/0/2" becomes "GigabitEthernet1/0/2".
                            if (Regex.IsMatch(cand, "Fa\\d+.*\\d{1}") && cand.Length > 2)
                            {
                                cand = "FastEthernet" + cand.Substring(2);
                            }
                            else if (Regex.IsMatch(cand, "Gi\\d+.*\\d{1}") && cand.Length > 2)
                            {
                                cand = "GigabitEthernet" + cand.Substring(2);
                            }
                            if (portInUp.Contains(cand) && !cdpUsedSourceInterface.Contains(cand))
                            {
                                itfs.Add(new ConnetivitySearchNode() { MAC = m.Groups["mac"].Value.ToSyncMACAddress(), SourceIntefaceName = cand, Method = "BRIDGE" });
                            }
                        }
                    }
                }
                // The BRIDGE candidates go through NDSerializeHelper.FilterSearchNodes before they
                // are appended after the CDP nodes.
                retVals.AddRange(NDSerializeHelper.FilterSearchNodes(itfs));
            }
            return retVals;
        }

        /// <summary>
        /// Finds the first word equal to "address" in any case, as long as it is not the first or
        /// the last word. Then it finds the next word that is exactly "is" and returns the word
        /// after it, normalized. For "Hardware is Gigabit Ethernet, address is 0011.2233.4455 (bia
        /// ...)" this returns "0011.2233.4455" normalized. Any line without this shape returns
        /// null.
        /// </summary>
        public static string ExtractMACAddress(string[] words)
        {
            var ind = words.IndexOf((cur) => cur.Equals("address", StringComparison.InvariantCultureIgnoreCase));
            if (ind > 0 && ind < words.Length - 1)
            {
                var candWords = words.Skip(ind);
                var indto = candWords.IndexOf((cur) => cur.Equals("is"));
                if (indto >= 0 && candWords.Count() - 1 > indto)
                {
                    return candWords.ElementAt(indto + 1).ToSyncMACAddress();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the words before the first "is" joined without spaces, but only when "up" or
        /// "down" appears from that "is" onward; for "GigabitEthernet0/1 is up, line protocol is
        /// up" this gives "GigabitEthernet0/1".
        /// </summary>
        public static string ExtractInterfaceName(string[] words)
        {
            // Returns null when "is" is missing, is the first word, or is the last word.
            var ind = words.IndexOf((cur) => cur.Equals("is", StringComparison.InvariantCultureIgnoreCase));
            if (ind > 0 && ind < words.Length - 1)
            {
                var cand = words.Skip(ind);
                // Words are compared whole, so "up," and "down," do not count. In the summary
                // example, the match is the final "up" of "line protocol is up".
                var indt = cand.IndexOf((h) => h.Equals("up", StringComparison.InvariantCultureIgnoreCase)
                || h.Equals("down", StringComparison.InvariantCultureIgnoreCase));
                if (indt >= 0)
                {
                    // The words are joined without spaces, so "Port-channel 1 is up" gives
                    // "Port-channel1".
                    return string.Join("", words.Take(ind)).Trim();
                }
            }
            return null;
        }
        /// <summary>
        /// Builds one record per distinct "Cisco AP Identifier" line in the output. Each later line
        /// tries every known key and sets the matching field of the current record through
        /// GeneralUtils.Setter.
        /// </summary>
        [ApNeighboursParsing(new string[] { "show running-config" })]
        public IEnumerable<HierachicalInfo.InventoryInfoEx> ParseAPNeighbours(string[] results)
        {
            if (results == null || results.Count() < 1 || string.IsNullOrEmpty(results[0]))
            {
                return null;
            }
            List<HierachicalInfo.InventoryInfoEx> retVal = new List<HierachicalInfo.InventoryInfoEx>();

            var rows = results[0].Split(new[] { '\r', '\n' }).Where(cur => !string.IsNullOrEmpty(cur)).Select(cur => cur.Trim());
            Dictionary<string, HierachicalInfo.InventoryInfoEx> id2Info = new Dictionary<string, HierachicalInfo.InventoryInfoEx>();
            HierachicalInfo.InventoryInfoEx curInfo = null;
            foreach (var row in rows)
            {
                var apIDEx = Utils.Extensions.ExtractFromLine(row, "Cisco AP Identifier");
                // A repeated identifier does not start a new record. The lines after it keep
                // updating whichever record is current.
                if (!string.IsNullOrEmpty(apIDEx) && !id2Info.ContainsKey(apIDEx))
                {
                    curInfo = new HierachicalInfo.InventoryInfoEx();
                    retVal.Add(curInfo);
                    id2Info[apIDEx] = curInfo;
                }
                if (curInfo != null)
                {
                    new Action(() =>
                    {
                        // Each Setter call is given a getter, a setter, the extracted value and an
                        // optional validator, and each wrapping Action is invoked immediately.
                        GeneralUtils.Setter(() => curInfo.Name, (v) => curInfo.Name = v, Utils.Extensions.ExtractFromLine(row, "Cisco AP Name"), null);
                    })();
                    new Action(() =>
                    {
                        // MAC values are normalized with ToSyncMACAddress and then FixMacAddress
                        // before they are stored.
                        GeneralUtils.Setter(() => curInfo.MACAddress, (v) => curInfo.MACAddress = v.ToSyncMACAddress().FixMacAddress(), Utils.Extensions.ExtractFromLine(row, "MAC Address"), null);
                    })();
                    new Action(() =>
                    {
                        // The extracted IP text is passed with a validator built on
                        // IPAddress.TryParse.
                        GeneralUtils.Setter(() => curInfo.IPAddress, (v) => curInfo.IPAddress = v, Utils.Extensions.ExtractFromLine(row, "IP Address"), (v) =>
                        {
                            IPAddress parsed = null;
                            return IPAddress.TryParse(v, out parsed);
                        });
                    })();
                    new Action(() =>
                    {
                        // The extracted mask text is passed with a validator built on
                        // IpUtils.IsValidMask.
                        GeneralUtils.Setter(() => curInfo.IPMask, (v) => curInfo.IPMask = v, Utils.Extensions.ExtractFromLine(row, "IP NetMask"), (v) =>
                        {
                            return IpUtils.IsValidMask(v);
                        });
                    })();
                    new Action(() =>
                    {
                        GeneralUtils.Setter(() => curInfo.PID, (v) => curInfo.PID = v, Utils.Extensions.ExtractFromLine(row, "AP Model"), null);
                    })();
                    new Action(() =>
                    {
                        GeneralUtils.Setter(() => curInfo.SWVersion, (v) => curInfo.SWVersion = v, Utils.Extensions.ExtractFromLine(row, "AP Image"), null);
                    })();
                    new Action(() =>
                    {
                        GeneralUtils.Setter(() => curInfo.IOSVersion, (v) => curInfo.IOSVersion = v, Utils.Extensions.ExtractFromLine(row, "IOS Version"), null);
                    })();
                    new Action(() =>
                    {
                        GeneralUtils.Setter(() => curInfo.SN, (v) => curInfo.SN = v, Utils.Extensions.ExtractFromLine(row, "AP Serial Number"), null);
                    })();
                }
            }
            return retVal;
        }

        public IEnumerable<string> ParseWiFiClients(Dictionary<string, string> results)
        {
            // Returns the outputs whose command key has the same "show client detail " prefix used
            // by GetInheritedMethodNode. The sequence is lazy and its order follows the
            // dictionary's enumeration order.
            return results.Where(pair => pair.Key.StartsWith("show client detail ")).Select(pair => pair.Value);
        }

        public InheritedMethodNode[] GetInheritedMethodNode(string methodName)
        {
            // Only ParseWiFiClients gets a follow-up node. Every other method name returns null.
            if(methodName == "ParseWiFiClients")
            {
                return new InheritedMethodNode[]
                {
                    new InheritedMethodNode()
                    {
                        BasicCommands = new string[]{"show client summary"},
                        Prefix = "show client detail ",
                        GenerateNextCommandMethods = (arr, discoveryConfiguration) => {
                            if(arr == null || !arr.Any())
                            {
                                return null;
                            }
                            var words = arr[0];
                            var rows = words.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            HashSet<string> retVal = new HashSet<string>();
                            foreach(var row in rows)
                            {
                                // Splits the row on runs of spaces or runs of tabs. Empty pieces,
                                // such as those from a space next to a tab, are dropped.
                                var entries = Regex.Split(row, @"[ ]+|[\t]+")?.Select(cur => cur.Trim())?.Where(cur => !string.IsNullOrEmpty(cur))?.ToArray();
                                // A row needs more than two tokens and a first token in
                                // xx:xx:xx:xx:xx:xx or xx-xx-xx-xx-xx-xx form. For example,
                                // "00:11:22:33:44:55 AP1 Associated" gives "show client detail
                                // 00:11:22:33:44:55".
                                if(entries.Length > 2 )
                                {
                                    var clientMAC = entries[0];
                                    if(Regex.IsMatch(clientMAC, "^([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})$"))
                                    {
                                        var dispCommand = "show client detail " + clientMAC;
                                        if (!retVal.Contains(dispCommand))
                                        {
                                            retVal.Add(dispCommand);
                                        }
                                    }
                                }
                            }
                            // Returns one parameter set with InvokeEnable true even when no client
                            // rows matched. In that case the Commands array is empty.
                            return new[]
                            {
                                new ExtendedRequedParam
                                {
                                    Commands = retVal.ToArray(),
                                    InvokeEnable = true
                                }
                            };
                        }
                    }
                };
            }
            return null;
        }

        [ConfigFileParsing(new string[] { "show running-config" })]
        public string ParseConfigFile(string[] results)
        {
            // Passes the whole results array unchanged to BaseStringParserLogic.Parse.
            return BaseStringParserLogic.Parse(results);
        }
    }
}
