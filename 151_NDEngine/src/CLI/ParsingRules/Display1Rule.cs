/*
 * Parses the output of "display" CLI commands into inventory, system name, interface addresses,
 * ARP distribution data, interfaces, LLDP neighbors and the software version. The constructor
 * fills matchFeatureCriteria with vendor strings, OID prefixes and a command check. That check
 * runs "display device manuinfo" and tests the MAC it captures against a vendor-by-MAC pattern.
 * Each attributed Parse method uses results in the order of the commands in its attribute.
 * Line-based parsers walk trimmed lines and keep a current record: a header line (a slot line, an
 * interface state line or an LLDP port line) opens it, and later key lines fill it.
 * ExtractInterfaceName serves both the interface walk and DiscoveryManager, so addresses from the
 * second output are keyed by the same names.
 */
#region Using Directives

using CSAWrapper.Cli;
using NDEngine.Output;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

#endregion


namespace NDEngine.CLI.ParsingRules
{
    using CSAWrapper.Cli;

    using NDEngine.General;
    using static NDEngine.General.HierachicalInfo;
    using NDEngine.General.Managers;
    using NDEngine.Output;
    using NDEngine.Utils;

    public class Display1Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser, ICLISysNameParser, ICLIAddressesParser, ICLIArpDistributionParser, ICLIIntefacesParser, ICLIConnectivityNodesParser, ICLISWInfoParser
    {
        public Display1Rule()
        {
            // In the command check, the named group mac takes upper-case hex digits and hyphens
            // after "MAC_ADDRESS" and a colon. For "MAC_ADDRESS : 085108-08285B" it captures
            // "085108-08285B". VendorByMACPattern is an alternation of the same two vendor names
            // listed above.
            this.matchFeatureCriteria = new CLISmartMatchCriteria()
            {
                Vendors = new string[] { "3Com", "H3C" },
                OIDs = new string[] { "1.3.6.1.4.1.43.", "1.3.6.1.4.1.25506." },
                RuleMatchingCriteria = new CLIRuleMatchingCriteria()
                {
                    CommandMatchingCriterias = new List<CLICommandMatchingCriteria>()
                    {
                        new CLICommandMatchingCriteria() 
                        { 
                            Command="display device manuinfo", 
                            MatchingPatern = @"MAC_ADDRESS(\s)*:(\s)*(?<mac>[A-F0-9-]+)", 
                            VendorByMACPattern="3Com|H3C"
                        }
                    }
                }
            };
        }

        /// <summary>
        /// This method will handle the specific parsing of inventory for CLI
        /// </summary>
        /// <returns></returns>
        [InvetoryParsing(new[] { "display device manuinfo" })]
        public INode ParseInventory(string[] results)
        {
            if (results != null && results.Count() >= 1)
            {
                // The first entry becomes the root node. With the sample in FromDispayManuInfo,
                // the device block is the root and "slot 1" becomes its one child.
                var manuInfo = FromDispayManuInfo(results[0]);

                var inventory = manuInfo?.FirstOrDefault();
                if (inventory == null)
                {
                    // Null covers empty output and output that gives no block.
                    return null;
                }

                var res = new HierachicalInfo { InventoryInfoPart = inventory };

                // Each entry after the first becomes a flat child of the root. Slots are not
                // nested under one another.
                if (manuInfo.Count > 1)
                {
                    var others = manuInfo.Skip(1);
                    res.SetChildren(others.Select(cur => new HierachicalInfo { InventoryInfoPart = cur }).ToList());
                }

                return res;
            }

            return null;
        }

        /// <summary>
        /// Returns null for null or empty text; otherwise gives one entry for a device-level block
        /// before any "slot" line and one per "slot" line, which may be an empty list.
        /// </summary>
        public static List<InventoryInfoEx> FromDispayManuInfo(string manuInfo)
        {
            // Null or empty text gives null, not an empty list. ParseInventory handles both
            // through the null-conditional FirstOrDefault.
            if (string.IsNullOrEmpty(manuInfo))
            {
                return null;
            }

            var result = new List<InventoryInfoEx>();
            //  Example
            // 
            //     display device  manuinfo
            //     DEVICE_NAME             :    S5120-28P-SI
            //     DEVICE_SERIAL_NUMBER    :    210235A08HC102000946
            //     MAC_ADDRESS             :    085108-08285B
            //     MANUFACTURING_DATE      :    2010-08-19
            //     VENDOR_NAME             :    H3C
            //************************************************************************
            // slot 1
            //     DEVICE_NAME             :    LSW7M24GP1
            //     DEVICE_SERIAL_NUMBER    :    210235A13FH107000006
            //     MAC_ADDRESS             :    0011CC-111107
            //     MANUFACTURING_DATE      :    2010-09-15
            //     VENDOR_NAME             :    3Com

            var allLines = manuInfo.Split(new[] { '\r', '\n' }).Where(cur => !string.IsNullOrEmpty(cur)).Select(cur => cur.Trim());
            // Holds the entry that key lines write into. It is replaced each time a slot line
            // appears.
            InventoryInfoEx curInventory = null;
            foreach (var curLine in allLines)
            {
                // Each "slot" line opens a new entry tagged with that line. Key lines above the
                // first slot open an untagged device-level entry, as at the top of the sample.
                if (curLine.StartsWith("slot", StringComparison.InvariantCultureIgnoreCase))
                {
                    curInventory = new InventoryInfoEx() { Tag = curLine };
                    result.Add(curInventory);
                    continue;
                }
                else
                {
                    // Lines with no colon before any entry, such as a command echo, are ignored.
                    // The star separator line has no colon and never changes anything. Lines made
                    // only of spaces survive the empty filter but trim to empty, so they are
                    // skipped too.
                    if (curInventory == null && curLine.Contains(":"))
                    {
                        curInventory = new InventoryInfoEx();
                        result.Add(curInventory);
                    }

                    if (curInventory != null)
                    {
                        var splitLine = curLine.Split(new[] { ':' });
                        if (splitLine.Count() >= 2)
                        {
                            var valueHolder = splitLine[0].Trim();
                            // Everything after the first colon is joined back, so values that
                            // contain colons stay whole. "MAC_ADDRESS : 085108-08285B" gives the
                            // key "MAC_ADDRESS" and the value "085108-08285B".
                            var valueVal = string.Join(":", splitLine.Skip(1)).Trim();
                            // Keys are compared exactly and with case. Other keys, such as
                            // MANUFACTURING_DATE, are dropped, and a repeated key overwrites the
                            // earlier value. A slot with no key lines stays in the list with only
                            // its Tag.
                            if (valueHolder == "DEVICE_NAME")
                            {
                                curInventory.PID = valueVal;
                            }
                            else if (valueHolder == "DEVICE_SERIAL_NUMBER")
                            {
                                curInventory.SN = valueVal;
                            }
                            else if (valueHolder == "MAC_ADDRESS")
                            {
                                curInventory.MACAddress = valueVal.FixMacAddress();
                            }
                            else if (valueHolder == "VENDOR_NAME")
                            {
                                curInventory.Vendor = valueVal;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one entry from two separate texts. Model, MAC and description come from system,
        /// and the serial comes from id.
        /// </summary>
        public static InventoryInfoEx FromSystem(string system, string id)
        {
            var res = new InventoryInfoEx();
            var allLines = system.Split(new[] { '\r', '\n' }).Where(cur => !string.IsNullOrEmpty(cur)).Select(cur => cur.Trim());
            foreach (var curLine in allLines)
            {
                // Each line is tested against the three keys in this order, and the first key that
                // yields a value is the only one applied to that line. A later line with the same
                // key overwrites the earlier one.
                string value = curLine.ExtractFromLine("System Model ID");
                if (!string.IsNullOrEmpty(value))
                {
                    res.PID = value;
                }
                else
                {
                    value = curLine.ExtractFromLine("Burned In MAC Address");
                    if (!string.IsNullOrEmpty(value))
                    {
                        res.MACAddress = value.FixMacAddress();
                    }
                    else
                    {
                        value = curLine.ExtractFromLine("Machine Type");
                        if (!string.IsNullOrEmpty(value))
                        {
                            res.Description = value;
                        }
                    }
                }
            }

            // The serial is set from id even when system gave nothing, so the entry is never null.
            res.SN = id.ExtractByKeyWordFromText("Serial Number");

            return res;
        }

        [SystemNameParsing(new[] { "display current-configuration" })]
        public string ParseSysName(string[] results)
        {
            if (results != null && results.Count() >= 1)
            {
                // The value is whatever ExtractByKeyWordFromText returns for the "sysname" keyword
                // in the current configuration. Missing results give null.
                return results[0].ExtractByKeyWordFromText("sysname");
            }

            return null;
        }

        // Extracts IP and MAC pairs from:
        // 
        //     [CPE-Router-1]dis  arp
        //     Type: S-Static D-Dynamic O-Openflow M-Multiport I-Invalid
        //          IP ADDRESS      MAC ADDRESS     EXPIRE(M) TYPE INTERFACE   VPN INSTANCE                 VLAN ID
        //     192.168.0.101      0003-e31a-f3f5      25      SD 0/0.1                                           N/A
        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromDisplayArp(string displayArp)
        {
            // Lazily yields one (ip, mac) pair per line. Header lines fail the regex and are
            // skipped.
            var allInterfaces = displayArp.Split(new[] { '\r', '\n' });

            foreach (var curLine in allInterfaces)
            {
                //    192.168.0.101      0003-e31a-f3f5      25      SD 0/0.1                                           N/A
                var match = Regex.Match(curLine, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[ \t]+(?<mac>[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4})");
                if (match.Success)
                {
                    string ipAddress = match.Groups["ip"].Value;
                    string mac = match.Groups["mac"].Value;

                    if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(mac))
                    {
                        yield return new Tuple<string, string>(ipAddress, mac.FixMacAddress());
                    }
                }
            }
        }

        [IPAddresessParsing(new[] { "display ip interface" })]
        public IEnumerable<Tuple<string, string>> ParseAddresses(string[] results)
        {
            // The "display ip interface" output in results[0] goes straight to DiscoveryManager,
            // with no check here on results.
            return DiscoveryManager.GetIPAddressesFromCLIInterfaces(results[0]);
        }

        [ArpDistributionParsing(new[] { "display ip interface", "display arp" })]
        public ArpDistributionData ParseDistributionData(string[] results)
        {
            // Both outputs are needed: interface addresses in results[0] and the ARP table in
            // results[1]. Fewer than two results give null.
            if (results != null && results.Count() >= 2)
            {
                var addresses = DiscoveryManager.GetIPAddressesFromCLIInterfaces(results[0]);

                // The sequence is lazy, so Any() parses up to the first match. Each later
                // enumeration by a consumer parses the ARP text again.
                var names = GetIpAdressAndMacFromDisplayArp(results[1]);

                // Null is returned unless both the address list and the ARP pairs hold at least
                // one item.
                if (addresses != null && addresses.Any() && names != null && names.Any())
                {
                    return new ArpDistributionData()
                    {
                        AddressesWithMask = addresses,
                        AdressesWithMACToDistribue = names
                    };
                }
            }
            return null;
        }

        [IterfacesParsing(new[] { "display interface", "display ip interface" })]
        public IEnumerable<InterfaceInfo> ParseIntefaces(string[] results)
        {
            if (results != null && results.Count() >= 1)
            {
                Dictionary<string, List<string>> ipAddressesToIfName = null;
                // The second output is optional. Without it, interfaces are still built but get no
                // ipAddresses.
                if (results.Count() >= 2 && results[1] != null)
                {
                    // Addresses come from "Internet Address is" lines. They are grouped under
                    // names found by ExtractInterfaceName, the same function used below, so the
                    // dictionary keys line up with intfName.
                    ipAddressesToIfName = DiscoveryManager
                                .GetIPAddressesFromCLIInterfacesExPerIntf(results[1], "Internet Address is", (line) => ExtractInterfaceName(line));
                }

                var listOfIntefaces = new List<InterfaceInfo>();
                InterfaceInfo curIntf = null;

                var allLines = results[0].RemoveUnexpectedCLI().Split(new[] { '\r', '\n' });
                var allTrimmedLines = allLines?.Select(cur => cur.Trim());

                foreach (var line in allTrimmedLines)
                {
                    // Only a state line such as "GigabitEthernet0/0 current state: UP" opens a new
                    // interface. The lines that follow are credited to it until the next state
                    // line.
                    var intfName = ExtractInterfaceName(line);
                    if (!string.IsNullOrEmpty(intfName))
                    {
                        curIntf = new InterfaceInfo() { InterfaceName = intfName };
                        listOfIntefaces.Add(curIntf);

                        List<string> addresses = null;
                        if (ipAddressesToIfName != null)
                        {
                            // The name lookup uses the dictionary's own key comparison. An
                            // interface with no entry keeps ipAddresses unset.
                            if (ipAddressesToIfName.TryGetValue(intfName, out addresses))
                            {
                                curIntf.ipAddresses = addresses?.ToArray();
                            }
                        }

                        // GigabitEthernet0/0 current state: UP

                        if (line.IndexOf("current state: UP", StringComparison.InvariantCultureIgnoreCase) > 0)
                        {
                            curIntf.portStatus = "up";
                        }
                        else if (line.IndexOf("current state: DOWN", StringComparison.InvariantCultureIgnoreCase) > 0)
                        {
                            curIntf.portStatus = "down";
                        }

                        // The trailing comma is part of the searched phrase, so the line must have
                        // a comma straight after "DOWN".
                        if (line.IndexOf("current state: Administratively DOWN,", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        {
                            curIntf.portAdmintStatus = "down";
                        }
                    }
                    // Only the first MAC seen under an interface is kept. MAC lines before any
                    // state line are dropped, since curIntf is still null.
                    var macAddress = ExtractMACAddress(line);
                    if (curIntf != null && string.IsNullOrEmpty(curIntf.MACAddress) && !string.IsNullOrEmpty(macAddress))
                    {
                        curIntf.MACAddress = macAddress;
                    }

                    // Current BW 100000, max BW is 100000 Mbps
                    // GigabitEthernet0/0 is up, line protocol is up 
                    // 
                    // GigabitEthernet0/0 is down, line protocol is down 
                    // 
                    // Vlan-interface1 is up, line protocol is up , Vlan ID is 1
                    // The Maximum Transmit Unit is 1500
                    // 
                    // Current BW 10000, max BW is 10000 Mbps 
                    // GigabitEthernet0/0 current state: DOWN 

                    var mbpsSpeedPattern = @"(?<speed>\d+)\s*Mbps-speed";
                    // 10 to the power 6, that is 1,000,000, is passed as the multiplier for speeds
                    // matched as "<n> Mbps-speed".
                    var mbpsMultiplier = (int)Math.Pow(10, 6);

                    // This runs for every line, including lines before the first state line, when
                    // curIntf is still null.
                    DiscoveryManager.UpdatedSpeedToIntefaceFromCLI(curIntf, line, mbpsSpeedPattern, mbpsMultiplier);
                }

                return listOfIntefaces;
            }
            return null;
        }

        public static string ExtractMACAddress(string line)
        {
            var IntfSpecialMarker = "Hardware Address:";
            var intfNameIdx = line.IndexOf(IntfSpecialMarker, StringComparison.InvariantCultureIgnoreCase);

            // The marker must not start the line, and at least two characters must follow it. For
            // "Hardware Address: 0023-8912-3456" the text after the marker is trimmed and
            // converted with ToSyncMACAddress.
            if (intfNameIdx > 0 && intfNameIdx + IntfSpecialMarker.Length < line.Length - 1)
            {
                var macAsStr = line.Substring(intfNameIdx + IntfSpecialMarker.Length);

                return macAsStr?.Trim()?.ToSyncMACAddress();
            }

            return null;
        }

        public static string ExtractInterfaceName(string line)
        {
            // These lines hold "current state" but describe the protocol, not an interface, so
            // they must not open a new interface.
            if (line.StartsWith("Line protocol current state", StringComparison.InvariantCultureIgnoreCase))
            {
                // Line protocol current state: UP
                return null;
            }

            var IntfSpecialMarker = "current state";
            var intfNameIdx = line.IndexOf(IntfSpecialMarker, StringComparison.InvariantCultureIgnoreCase);

            // The marker must have text before it. "GigabitEthernet0/0 current state: UP" gives
            // "GigabitEthernet0/0", and a line that starts with the marker gives null.
            if (intfNameIdx > 0)
            {
                // GigabitEthernet0/0 current state: UP
                return line.Substring(0, intfNameIdx)?.Trim();
            }

            return null;
        }

        [ConnectivityParsing(new[] { "display lldp neighbor-information" })]
        public IEnumerable<ConnetivitySearchNode> ParseConnectivityNodes(string[] results)
        {
            // Each "LLDP neighbor-information of port" header opens a node. Lines before the first
            // header are ignored, and missing results give null.
            if (results != null && results.Count() >= 1)
            {
                var result = new List<ConnetivitySearchNode>();
                ConnetivitySearchNode curNodeInfo = null;
                var allLines = results[0].RemoveUnexpectedCLI().RemoveUnexpectedCLI().Split(new[] { '\r', '\n' });
                var allTrimmedLines = allLines?.Select(cur => cur.Trim());

                foreach (var line in allTrimmedLines)
                {
                    // LLDP neighbor-information of port 3[GigabitEthernet0/0  ]:
                    string intfName = null;
                    intfName = ExtractSourceIntfName(line);
                    if (!string.IsNullOrEmpty(intfName))
                    {
                        curNodeInfo = new ConnetivitySearchNode() { SourceIntefaceName = intfName, Method = "LLDP" };
                        result.Add(curNodeInfo);
                    }
                    if (curNodeInfo != null)
                    {
                        // Management address type     : ipv4
                        // Management address          : 192.168.0.253
                        string ip = (line != null &&
                                     !line.StartsWith(@"Management address type", StringComparison.InvariantCulture)) 
                                     ? line.Trim().ExtractFromLine("Management address") : null;
                        // Type lines are excluded above so that "Management address type" is not
                        // read as the address. Only the first address under each neighbor is kept.
                        if (!string.IsNullOrEmpty(ip) && string.IsNullOrEmpty(curNodeInfo.IP))
                        {
                            curNodeInfo.IP = ip;
                        }

#region Additional info from LLDP Interfaces
                        // Chassis ID                  : 0022-3a34-dec8
                        // Port ID type                : Interface name
                        // Port ID                     : GigabitEthernet0/0
                        // Port description            : GigabitEthernet0/0 Interface

                        var chassisID = line.Trim().ExtractFromLine("Chassis ID");
                        var portID = line.Trim().ExtractFromLine("Port ID");
                        // Unlike the IP, DeviceID and DestIntefaceName are overwritten by every
                        // later line that yields a value under the same neighbor.
                        if (!string.IsNullOrEmpty(chassisID))
                        {
                            curNodeInfo.DeviceID = chassisID;
                        }
                        if (!string.IsNullOrEmpty(portID))
                        {
                            curNodeInfo.DestIntefaceName = portID;
                        }
#endregion
                    }
                }
                return result;
            }
            return null;
        }

        // "LLDP neighbor-information of port 1[XGigabitEthernet1/0/1]:"
        private static string ExtractSourceIntfName(string line)
        {
            string intfName = null;

            // A non-null extraction after the header phrase marks the line as a port header. The
            // name is then taken between the first '[' and the first ']'.
            if (line.ExtractFromLine("LLDP neighbor-information of port")?.Trim() != null)
            {
                int intfNameStart = line.IndexOf('[');
                int intfNameEnd = line.IndexOf(']');
                // At least one character must sit between the brackets. For "port
                // 1[XGigabitEthernet1/0/1]:" the name is "XGigabitEthernet1/0/1", and an empty
                // "[]" gives null.
                if (intfNameEnd > intfNameStart + 1)
                {
                    intfName = line.Substring(intfNameStart + 1, intfNameEnd - intfNameStart - 1);
                }
            }

            return intfName;
        }

        /// <summary>
        /// This method will handle the specific parsing of software info for CLI
        /// </summary>
        /// <returns></returns>
        [SwInfoParsing(new[] { "display version" })]
        public SWInfo ParseSWInfo(string[] results)
        {
            if (results == null || results.Length < 1)
            {
                return null;
            }

            // The regex needs one character before "Version", then spaces or tabs. The version
            // stops at a comma, space, tab, line break or '^', so "Software, Version 5.20, Release
            // 1808" gives "5.20".
            var matchRes = Regex.Match(results[0], @"(.)Version[ \t]+(?<version>[^,^\t^\r^\n^ ]+)", RegexOptions.Singleline);
            if (matchRes.Success)
            {
                return new SWInfo() { Version = matchRes.Groups["version"].Value };
            }
            return null;
        }
    }
}
