/*
 * Parses command-line output from one network OS family; the constructor sets matching by an SNMP
 * OID prefix, the vendor name or a banner pattern. Each public Parse method gets its commands'
 * outputs in its results array, in the order listed in its attribute. Neighbors come from LLDP
 * lines and, when bridge links are enabled, from the MAC table. Interfaces and addresses come from
 * interface listings. Inventory comes from chassis hardware XML, which NDJuniperParserCLI turns
 * into a tree; ConvertNode then maps that tree to HierachicalInfo nodes with unique serial
 * numbers. Several methods return null when nothing usable is found.
 */
using CSAWrapper.Cli;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Juniper;
using NDEngine.Output;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NDEngine.CLI.ParsingRules
{
    public class Show3Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser, ICLIAddressesParser, ICLIArpDistributionParser, ICLIIntefacesParser, ICLIConnectivityNodesParser, ICLISWInfoParser, ICLISysNameParser, ICLIConfigFileParser, ICLIUIBasicInfo
    {
        /// <summary>
        /// Shared by the matching criteria and by the UI command list, so both report the same
        /// vendor.
        /// </summary>
        private static readonly string VendorName = "Juniper Networks, Inc.";
        [ConnectivityParsing("show lldp neighbors", "show ethernet-switching table brief")]
        public IEnumerable<ConnetivitySearchNode> ParseConnectivityNodes(string[] results)
        {
            List<ConnetivitySearchNode> rez = new List<ConnetivitySearchNode>();
            // results[0] is the LLDP output; the bridge section below is checked on its own, so a
            // missing LLDP output does not stop MAC table parsing.
            if (results != null && results.Count() >= 1 && results[0] != null)
            {
                //get lldp neighbor
                var tempLines12 = results[0].RemoveUnexpectedCLI().Split('\r', '\n')?.Select(cur => cur.Trim());
                if (tempLines12 != null)
                {
                    foreach (var s in tempLines12)
                    {
                        // intf takes the text up to the last non-space character before one
                        // skipped column and two MACs in a row. The first MAC becomes the device
                        // ID; the port ID is matched but not stored. For example, 'ge-0/0/1  -
                        // 00:11:22:33:44:55  66:77:88:99:aa:bb' gives intf 'ge-0/0/1'.
                        var match = Regex.Match(s, @"(?<intf>.*[^\s]{1})\s+[^\s]+\s+(?<chassisId>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})\s+(?<portId>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})");
                        if (match.Success)
                        {
                            rez.Add(new ConnetivitySearchNode()
                            {
                                DeviceID = match.Groups["chassisId"].Value,
                                SourceIntefaceName = match.Groups["intf"].Value,
                                Method = "LLDP"
                            });
                        }
                    }
                }
            }
            //get bridge
            if (results != null &&
                NDSerializeHelper.UseBridgeLinks() &&
                results.Count() >= 2 && results[1] != null)
            {
                string notReady = results[1].RemoveUnexpectedCLI();
                List<ConnetivitySearchNode> temp = new List<ConnetivitySearchNode>();
                var tempLines = notReady.Split('\r', '\n')?.Select(cur => cur.Trim());
                if (tempLines != null)
                {
                    foreach (var s in tempLines)
                    {
                        // The regex expects a MAC, a word column, one more non-space column and
                        // then the interface as the rest of the trimmed line. For example,
                        // 'default 00:11:22:33:44:55 D - ge-0/0/2.0' gives intf 'ge-0/0/2.0'.
                        var match = Regex.Match(s, @"(?<mac>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})\s+\w+\s+[^\s]+\s+(?<intf>[^\s]{1}.*)");
                        if (match.Success)
                        {
                            temp.Add(new ConnetivitySearchNode()
                            {
                                MAC = match.Groups["mac"].Value.ToSyncMACAddress(),
                                SourceIntefaceName = match.Groups["intf"].Value,
                                Method = "BRIDGE"
                            });
                        }
                    }
                }
                //here nodes whith same mac may appear. Such situation must be corrected
                rez.AddRange(NDSerializeHelper.FilterSearchNodes(temp));
            }
            // Null, not an empty list, signals that neither source produced a neighbor.
            if (!rez.Any())
                return null;
            return rez;
        }
        [IPAddresessParsing("show interfaces brief")]
        public IEnumerable<Tuple<string, string>> ParseAddresses(string[] results)
        {
            return DiscoveryManager.GetIPAddressesFromCLIInterfaces(results[0]);
        }
        [ArpDistributionParsingAttribute("show interfaces brief", "show arp")]
        public ArpDistributionData ParseDistributionData(string[] results)
        {
            if (results == null || results.Count() < 2)
                return null;
            // results[0] is the interface listing, read for 'inet' entries with masks; results[1]
            // is the ARP table.
            var temp1 = NDEngine.General.Managers.DiscoveryManager.GetIPAddressesFromCLIInterfacesEx(results[0], "inet");
            var temp2 = GetIpAdressAndMacFromShowArp(results[1]);
            // temp2 is a lazy iterator, so Any() runs the ARP scan here, and the scan runs again
            // each time a consumer enumerates it.
            if (temp1 == null || !temp1.Any() || temp2 == null || !temp2.Any())
                return null;
            return new ArpDistributionData()
            {
                AddressesWithMask = temp1,
                AdressesWithMACToDistribue = temp2,
            };
        }

        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromShowArp(string displayArp)
        {
            string[] lines = displayArp.Split('\r', '\n');
            foreach (var cur in lines)
            {
                var match = Regex.Match(cur, @"(?<mac>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})(\s)+(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})");
                if (match.Success)
                {
                    var ip = match.Groups["ip"].Value;
                    var mac = match.Groups["mac"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(mac))
                        yield return new Tuple<string, string>(ip, GeneralUtils.FixMacAddress(mac));
                }
            }
        }

        public Show3Rule()
        {
            matchFeatureCriteria = new CLISmartMatchCriteria()
            {
                OIDs = new string[] { "1.3.6.1.4.1.2636." },
                Vendors = new string[] { VendorName },

                RuleMatchingCriteria = new CLIRuleMatchingCriteria()
                {
                    BannerMatchPattern = @"(\s)+JUNOS(\s)+",
                }
            };
        }
        #region ICLIIntefacesParser
        [IterfacesParsing("show interfaces", "show interfaces brief")]
        public IEnumerable<InterfaceInfo> ParseIntefaces(string[] results)
        {
            List<InterfaceInfo> rez = new List<InterfaceInfo>();
            InterfaceInfo temp = null;
            if (results == null || results.Count() < 1)
                return null;
            // The optional second output gives a per-interface IP map. It uses
            // ExtractInterfaceName for its keys, the same method that finds names below, so the
            // lookups line up.
            var dictWithIps = (results.Count() >= 2 && results[1] != null) ? DiscoveryManager.GetIPAddressesFromCLIInterfacesExPerIntf(results[1], "inet", ExtractInterfaceName) : null;
            // temp carries the current interface across lines. A MAC or speed line after a header
            // therefore belongs to the interface from the most recent header.
            var tempLines11 = results[0].RemoveUnexpectedCLI().Split('\r', '\n')?.Select(cur => cur.Trim());
            if (tempLines11 != null)
                foreach (var s in tempLines11)
                {
                    //1. Find new interface
                    var intName = ExtractInterfaceName(s);
                    if (!string.IsNullOrEmpty(intName))
                    {
                        temp = new InterfaceInfo()
                        {
                            InterfaceName = intName,
                        };
                        rez.Add(temp);
                        List<string> ips = null;
                        if (dictWithIps != null && dictWithIps.TryGetValue(intName, out ips))
                        {
                            temp.ipAddresses = ips?.ToArray();
                        }

                        // Link and admin status are read only from the header line. The check is
                        // '> 0', so a phrase at the very start of the line is not counted.
                        if (s.IndexOf("Physical link is Down", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                        {
                            temp.portStatus = "down";
                        }
                        else if (s.IndexOf("Physical link is Up", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                        {
                            temp.portStatus = "up";
                        }

                        // Neither phrase present leaves portAdmintStatus unset.
                        if (s.IndexOf("Enabled,", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                        {
                            temp.portAdmintStatus = "up";
                        }
                        else if (s.IndexOf("Disabled,", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                        {
                            temp.portAdmintStatus = "down";
                        }
                    }
                    // Only the first 'Current address' after a header is kept. Lines before the
                    // first header store nothing because temp is still null.
                    var mac = ExtractMACAddress(s);
                    if (temp != null && string.IsNullOrEmpty(temp.MACAddress) && !string.IsNullOrEmpty(mac))
                    {
                        temp.MACAddress = mac;
                    }
                    // The pattern captures the number before 'mbps'. It runs on every line,
                    // including lines before the first header, where temp is still null.
                    var pattern = @"Speed:\s+(?<speed>\d+)mbps";
                    // The scale for the mbps unit is 1,000,000.
                    int scale = 1000 * 1000;
                    DiscoveryManager.UpdatedSpeedToIntefaceFromCLI(temp, s, pattern, scale);

                }
            return rez;
        }
        private string ExtractMACAddress(string line)
        {
            // Accepts dots or colons between the octets and an optional colon after the label;
            // ToSyncMACAddress normalizes the result.
            var match = Regex.Match(line, @"Current address(:){0,1}(\s)+(?<mac>([0-9a-fA-F]{2}(\.|:)){5}[0-9a-fA-F]{2})");
            if (!match.Success)
                return null;
            var rez = match.Groups["mac"].Value;
            if (rez == null)
                return null;

            return rez.ToSyncMACAddress();
        }
        private string ExtractInterfaceName(string line)
        {
            // The name stops at whitespace, a comma or a parenthesis. For example, 'Physical
            // interface: ge-0/0/0, Enabled, Physical link is Up' gives 'ge-0/0/0'.
            var match = Regex.Match(line, @"(Physical interface|Logical interface)(:){0,1}(\s)+(?<intfName>[^(\s,)]+)");
            if (!match.Success)
                return null;
            return match.Groups["intfName"].Value;
        }
        #endregion

        [CLIBasedBySNMP]
        [InvetoryParsing("show chassis hardware | display xml")]
        public INode ParseInventory(string[] results)
        {
            if (results == null || results.Count() < 1)
                return null;
            return ExtendedParse(results[0]);
        }


        public static INode ExtendedParse(string xml)
        {
            INode rez = null;
            var deserializer = new NDJuniperParserCLI();
            // Only the XML text is given; the first argument is null.
            JuniperTree inv = deserializer.ParseDeviceConfigruation(null, xml);

            rez = Convert(inv);
            return rez;
        }

        /// <summary>
        /// All root devices share one serial-number set, so a serial seen under one root is not
        /// repeated under another. A single result is returned as is. Several results are wrapped
        /// in a parent that is forced to be a stack.
        /// </summary>
        private static HierachicalInfo Convert(JuniperTree tree)
        {
            if (tree?.RootDevices == null)
                return null;
            List<HierachicalInfo> rez = new List<HierachicalInfo>();
            HashSet<string> existingSNs = new HashSet<string>();
            foreach (var cur in tree?.RootDevices)
            {
                var converted = ConvertNode(cur, existingSNs, null);
                if (converted != null)
                {
                    rez.Add(converted);
                }
            }
            if (!rez.Any())
                return null;
            if (rez.Count == 1)
                return rez.FirstOrDefault();
            var tempRez = new HierachicalInfo();
            tempRez.SetForceIsStack();

            foreach (var cur in rez)
            {
                tempRez.AddToChildren(cur);
            }
            return tempRez;
        }

        /// <summary>
        /// Depth-first conversion of the hardware tree. Only nodes with a new, non-BUILTIN serial
        /// number get an entry. Nodes without one are skipped, but their children are still
        /// attached to the nearest converted ancestor. The return value is null for a skipped node,
        /// unless it has no converted ancestor, in which case its converted descendants are returned.
        /// </summary>
        private static HierachicalInfo ConvertNode(INode node, HashSet<string> sns, HierachicalInfo parent)
        {
            string sn = node.SerialNumber;
            // 'BUILTIN', in any letter case, counts as no serial number.
            if (sn != null && string.Equals(sn, "BUILTIN", System.StringComparison.InvariantCultureIgnoreCase))
                sn = null;
            // Starts as the parent, so children of a skipped node attach to the nearest converted
            // ancestor.
            HierachicalInfo curLevelInfo = parent;
            HierachicalInfo returnedNode = null;
            if (!string.IsNullOrEmpty(sn) && !sns.Contains(sn))
            {
                sns.Add(sn);
                var pn = node.ModelName;
                // The PID falls back from the model name to the part number and then to the
                // description.
                if (string.IsNullOrEmpty(pn))
                    pn = (node as BaseModule)?.PartNumber;
                if (string.IsNullOrEmpty(pn))
                    pn = (node as BaseModule)?.Description;
                curLevelInfo = new HierachicalInfo()
                {
                    InventoryInfoPart = new HierachicalInfo.InventoryInfoEx()
                    {
                        SN = sn,
                        PID = pn,
                        Description = (node as BaseModule)?.Description,
                        Name = (node as BaseModule)?.Name,
                    }
                };
                if (parent != null)
                {
                    parent.AddToChildren(curLevelInfo);
                }
                returnedNode = curLevelInfo;
            }
            var children = (node as BaseModule)?.Children;
            List<HierachicalInfo> orphans = new List<HierachicalInfo>();
            if (children != null)
            {
                foreach (var cur in children)
                {
                    var converted = ConvertNode(cur, sns, curLevelInfo);
                    // Children are collected only when there is no ancestor; otherwise the
                    // recursive call has already attached them.
                    if (curLevelInfo == null && converted != null)
                        orphans.Add(converted);
                }
            }
            // For example, a serial-less root with one converted child returns that child. With
            // two converted children, it returns a new empty node holding both.
            if (returnedNode == null && orphans.Count == 1)
                return orphans[0];
            if (returnedNode == null && orphans.Count > 1)
            {
                returnedNode = new HierachicalInfo();
                foreach (var cur in orphans)
                    returnedNode.AddToChildren(cur);
            }
            return returnedNode;
        }
        [SwInfoParsing("show configuration", "show version")]
        public SWInfo ParseSWInfo(string[] results)
        {
            if (results == null)
                return null;
            if (results.Count() < 2)
            {
                return null;
            }
            // results[0] is the configuration; semicolons are stripped from the value taken after
            // 'version'.
            var version = results[0]?.ExtractByKeyWordFromText("version")?.Replace(";", "");
            // OsType is set only when the second output contains the word in any case. The version
            // alone decides whether a result is returned.
            var osType = (results[1] != null && results[1].IndexOf("JUNOS", System.StringComparison.InvariantCultureIgnoreCase) >= 0) ? "JUNOS" : null;
            if (!string.IsNullOrEmpty(version))
            {
                return new SWInfo() { Version = version, OsType = osType };
            }
            return null;
        }

        [SystemNameParsing("show configuration")]
        public string ParseSysName(string[] results)
        {
            if (results == null || results.Count() < 1)
                return null;
            var result = results[0];
            if (result == null)
                return null;
            // The host-name value has its trailing ';' stripped, as with the version.
            return result.ExtractByKeyWordFromText("host-name")?.Replace(";", "");
        }

        [ConfigFileParsing("show configuration")]
        public string ParseConfigFile(string[] results)
        {
            return BaseStringParserLogic.Parse(results);
        }

        public IEnumerable<UICLICommandInfo> GetBasicCommands()
        {
            // The UI gets a single command, the same XML hardware query that ParseInventory
            // consumes.
            return new UICLICommandInfo[]
            {
                new UICLICommandInfo()
                {
                    Vendor = VendorName,
                    Command = "show chassis hardware | display xml",
                },
            };
        }
    }
}
