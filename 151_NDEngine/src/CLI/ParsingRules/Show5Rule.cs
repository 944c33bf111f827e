/*
 * Parses CLI output from one network OS, matched by SNMP OID prefix or by a "Hardware MAC address"
 * line in "show version", and returns inventory, host name, addresses, ARP distribution data,
 * configuration text, software version and interface records. Each parser takes its results in the
 * order of the commands in its attribute. Interface parsing combines two outputs: "show ip
 * interface" first becomes a per-interface address map, then each "show interfaces" header line
 * starts a record that picks up status, addresses and the first MAC found beneath it.
 * ExtractInterfaceName serves both the header lines and the address-map callback, so both sides
 * produce names the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Utils;
using static NDEngine.General.HierachicalInfo;
using NDCliClient;
using CSAWrapper.Cli;
using NDEngine.Output;

namespace NDEngine.CLI.ParsingRules
{
    /// <summary>
    /// Arista original str format.
    /// </summary>
    public class Show5Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser, ICLISysNameParser, ICLIAddressesParser, ICLIArpDistributionParser, ICLIConfigFileParser, ICLISWInfoParser, ICLIIntefacesParser
    {
        public override bool EnforceEnable { get { return true; } }

        public override bool IsIgnoreRule { get { return true; } }

        public Show5Rule()
        {
            // The MAC pattern accepts only lowercase hex in three dotted groups of four.
            matchFeatureCriteria = new CLISmartMatchCriteria()
            {
                OIDs = new[] { "1.3.6.1.4.1.30065." },
                RuleMatchingCriteria = new CLIRuleMatchingCriteria()
                {
                    CommandMatchingCriterias = new List<CLICommandMatchingCriteria>()
                    {
                        new CLICommandMatchingCriteria()
                        {
                            Command = @"show version",
                            MatchingPatern = @"Hardware MAC address:(\s)*(?<mac>([0-9a-f]{4}\.){2}[0-9a-f]{4})"
                        }
                    }
                }
            };
        }

        [InvetoryParsing(new[] { "show inventory", "show version" })]
        public INode ParseInventory(string[] results)
        {
            // Both results must be non-null; the inventory fields are read from the version output
            // in results[1].
            if (results == null || results.Length < 2 || results[0] == null || results[1] == null)
                return null;
            var info = FromVersion(results[1]);
            // When no hardware version line was found and the version output starts with the fixed
            // prefix (ignoring case), that prefix becomes the PID.
            if (string.IsNullOrEmpty(info.PID))
            {
                if (results[1].Trim().StartsWith("vEOS", StringComparison.InvariantCultureIgnoreCase))
                    info.PID = "vEOS";
            }
            return new HierachicalInfo()
            {
                InventoryInfoPart = info
            };
        }

        /// <summary>
        /// Never returns null: a line that is absent leaves its field unset, and a later matching
        /// line overwrites an earlier one.
        /// </summary>
        public static InventoryInfo FromVersion(string system)
        {
            InventoryInfo res = new InventoryInfo();
            var lines = system.Split('\r', '\n').Where(cur => !string.IsNullOrEmpty(cur))
                                                .Select(cur => cur.Trim());
            foreach (var c in lines)
            {
                var str = c.ExtractFromLine("Hardware version");
                if (!string.IsNullOrEmpty(str))
                {
                    res.PID = str.Trim();
                    continue;
                }
                str = c.ExtractFromLine("Hardware MAC address");
                if (!string.IsNullOrEmpty(str))
                {
                    res.MACAddress = str.FixMacAddress();
                    continue;
                }
                str = c.ExtractFromLine("Serial number");
                if (!string.IsNullOrEmpty(str))
                    res.SN = str.Trim();
            }
            return res;
        }

        [SystemNameParsing(new[] { "show running-config" })]
        public string ParseSysName(string[] results)
        {
            if (results == null || results.Count() < 1)
                return null;
            var res = results[0];
            // "System Name" is tried only when "hostname" yields nothing.
            var name = res.ExtractByKeyWordFromText("hostname");
            if(string.IsNullOrEmpty(name))
                name = res.ExtractByKeyWordFromText("System Name");
            return name;
        }

        /// <summary>
        /// show ip interface
        /// 
        ///  Management1 is up, line protocol is up (connected)
        ///  Internet address is 10.218.202.149/23, interface index 5
        ///  Directed broadcast forwarding is disabled
        /// Ethernet1 is up, line protocol is up (connected)
        ///  Internet address is 172.22.22.1/30, interface index 26   
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        [IPAddresessParsing(new [] { "show ip interface" })]
        public IEnumerable<Tuple<string, string>> ParseAddresses(string[] results)
        {
            return DiscoveryManager.GetIPAddressesFromCLIInterfaces(results[0]);
        }

        /// <summary>
        /// show ip arp:
        ///  Address         Age (gmt  Hardware Addr   Interface
        /// 127.0.0.1                0 00:00:38  8183.a7a8.b3df  Vlan11      
        /// 10.218.202.6            30 00:00:54  f03e.60c6.1124  Management1  
        /// show interface ip:
        /// Management1 is up, line protocol is up (connected)  
        ///  Internet address is 10.218.202.149/23, interface index 5   
        ///  Directed broadcast forwarding is disabled  
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        [ArpDistributionParsing(new[] { "show ip interface", "show ip arp" })]
        public ArpDistributionData ParseDistributionData(string[] results)
        {
            // results[0] is the interface output and results[1] the ARP output.
            if (results == null || results.Count() < 2)
                return null;
            var addressesWithMask = DiscoveryManager.GetIPAddressesFromCLIInterfaces(results[0]);
            IEnumerable<Tuple<string, string>> adressesWithMACToDistribue = GetIpAdressAndMacFromShowArp(results[1]);
            // Null unless both addresses and ARP rows were found; Any() enumerates the lazy ARP
            // sequence, which is parsed again whenever the stored sequence is read.
            if (addressesWithMask == null || !addressesWithMask.Any() ||
                adressesWithMACToDistribue == null || !adressesWithMACToDistribue.Any())
                return null;            
            return new ArpDistributionData() { AddressesWithMask = addressesWithMask, AdressesWithMACToDistribue = adressesWithMACToDistribue };
        }

        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromShowArp(string displayArp)
        {
            string[] lines = displayArp.Split('\r', '\n');
            foreach (var cur in lines)
            {
                // The pattern needs whitespace after the IP, then any number of non-space fields
                // such as the age and time, before the dotted MAC.
                var match = Regex.Match(cur, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})(\s)+([^\s]+(\s)+)*(?<mac>[0-9a-fA-F]{4}\.[0-9a-fA-F]{4}\.[0-9a-fA-F]{4})");
                if (match.Success)
                {
                    var ip = match.Groups["ip"].Value;
                    var mac = match.Groups["mac"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(mac))
                        yield return new Tuple<string, string>(ip, mac.FixMacAddress());
                }
            }
        }

        [IterfacesParsing(new[] { "show interfaces", "show ip interface" })]
        public IEnumerable<InterfaceInfo> ParseIntefaces(string[] results)
        {
            // curFind is the interface whose header line was seen most recently; lines before the
            // first header have no interface to attach to.
            List<InterfaceInfo> resList = new List<InterfaceInfo>();
            InterfaceInfo curFind = null;
            if (results == null || results.Count() < 1)
                return null;
            string res = results[0].RemoveUnexpectedCLI();
            // The address map is built only when a second result is present, with names taken
            // through ExtractInterfaceName just as for header lines.
            var ipAddresses = results.Count() >= 2 && results[1] != null ? DiscoveryManager.GetIPAddressesFromCLIInterfacesExPerIntf(results[1], "(Internet Address is)", (string l) =>
            {
                return ExtractInterfaceName(l.Split(' ', '\t'));
            }) : null;
            foreach (var cur in res.Split('\r', '\n')?.Select(cur => cur.Trim()))
            {
                string interfaceName = null;
                var curWords = cur.Split(' ', '\t');
                // A header line contains "line protocol" after its first character. Example:
                // "Ethernet1 is up, line protocol is up (connected)" gives name "Ethernet1",
                // portStatus "up" and portAdmintStatus "up".
                interfaceName = cur.IndexOf("line protocol", StringComparison.InvariantCultureIgnoreCase) > 0 ? ExtractInterfaceName(curWords) : null;
                if (!string.IsNullOrEmpty(interfaceName))
                {
                    curFind = new InterfaceInfo()
                    {
                        InterfaceName = interfaceName
                    };
                    if (cur.IndexOf("line protocol is up", StringComparison.InvariantCultureIgnoreCase) > 0)
                        curFind.portStatus = "up";
                    else if (cur.IndexOf("line protocol is down", StringComparison.InvariantCultureIgnoreCase) > 0)
                        curFind.portStatus = "down";
                    // The two admin checks are independent; "is up," is tested last, so it wins if
                    // both phrases appear.
                    if (cur.IndexOf("is administratively down,", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        curFind.portAdmintStatus = "down";
                    if (cur.IndexOf("is up,", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        curFind.portAdmintStatus = "up";
                    List<string> intfIps = null;
                    // Interfaces absent from the address map keep ipAddresses unset.
                    if (ipAddresses != null && ipAddresses.TryGetValue(interfaceName, out intfIps))
                        curFind.ipAddresses = intfIps?.ToArray();
                    resList.Add(curFind);
                }
                // The MAC check runs on every line, header included; only the first MAC after a
                // header is kept for that interface.
                var mac = ExtractMACAddress(cur);
                if (curFind != null && string.IsNullOrEmpty(curFind.MACAddress) && !string.IsNullOrEmpty(mac))
                    curFind.MACAddress = mac;
            }
            return resList;
        }

        public static string ExtractInterfaceName(string[] words)
        {
            // The first token equal to "is" must be neither the first nor the last word.
            var isIdx = words.IndexOf(cur => cur.Equals("is", StringComparison.InvariantCultureIgnoreCase));
            if(isIdx > 0 && isIdx < words.Length - 1)
            {
                // "up" or "down" must appear as a whole token at or after "is"; in "Ethernet1 is
                // up, line protocol is up" the "up," fails because of the comma, but the later
                // "up" matches.
                int idx = words.Skip(isIdx).IndexOf(cur => cur.Equals("up", StringComparison.InvariantCultureIgnoreCase) || 
                                                           cur.Equals("down", StringComparison.InvariantCultureIgnoreCase));
                if (idx >= 0)
                    return string.Join("", words.Take(isIdx)).Trim();
            }
            return null;
        }

        private string ExtractMACAddress(string line)
        {
            // Matches "address is" followed by a dotted MAC in any case; the result is converted
            // with ToSyncMACAddress.
            var match = Regex.Match(line, @"address(\s)+is(\s)+(?<mac>([0-9a-fA-F]{4}\.[0-9a-fA-F]{4}\.[0-9a-fA-F]{4}))");
            if (!match.Success)
                return null;
            var mac = match.Groups["mac"].Value;
            return mac?.ToSyncMACAddress();
        }

        [ConfigFileParsing(new[] { "show running-config" })]
        public string ParseConfigFile(string[] results)
        {
            // Delegates to BaseStringParserLogic.Parse.
            return BaseStringParserLogic.Parse(results);
        }

        [SwInfoParsing(new[] { "show version" })]
        public SWInfo ParseSWInfo(string[] results)
        {
            if (results == null || results.Count() < 1)
                return null;
            // Semicolons are stripped from the extracted version.
            string version = results[0]?.ExtractByKeyWordFromText("Software image version")?.Replace(";", "");
            // OsType is set only when a second result is passed and contains the fixed string
            // anywhere, ignoring case.
            string osType = results.Count() >= 2 && results[1] != null && results[1].IndexOf("vEOS", StringComparison.InvariantCultureIgnoreCase) >= 0 ? "vEOS" : null;
            // Without a version the result is null, even if OsType was found.
            if (!string.IsNullOrEmpty(version))
                return new SWInfo() { Version = version, OsType = osType };
            return null;
        }
    }
}
