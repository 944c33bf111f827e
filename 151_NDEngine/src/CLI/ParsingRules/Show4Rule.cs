/*
 * Recognises one vendor's firewalls by SNMP OID prefix, vendor name or a MAC line in "show system
 * info", then turns CLI output into addresses, ARP distribution data, inventory, software version,
 * host name and interface records. Each parser receives its results in the order of the commands
 * listed in its attribute, and most of them return null when their inputs are missing. For
 * configuration capture, GetInheritedMethodNode supplies staged commands: a vsys name query runs
 * first, its output drives a generated list of shared-policy and merged-config commands,
 * ClenupBatfishResult trims each result, and ParseBatfishFile then reads the merged config from a
 * dictionary keyed by command text. The ParseConfigFile node only sets up commands; the method
 * itself returns null.
 */
using NDEngine.General;
using static NDEngine.General.HierachicalInfo;
using NDEngine.General.Managers;
using NDEngine.Output;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NDCliClient;
using CSAWrapper.Cli;

namespace NDEngine.CLI.ParsingRules
{
    /// <summary>
    /// Palo Alto parser
    /// </summary>
    public class Show4Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser, ICLIAddressesParser, ICLIArpDistributionParser, ICLISWInfoParser, ICLISysNameParser, ICLIIntefacesParser, ICLIBruteForceMatching, ICLIConfigFileParserEx, ICLIInheritedMethodNodeGetter, ICLIBatfishFileEx, ICLIUIBasicInfo
    {
        /// <summary>
        /// The ParseBatfishFile node generates the plain, per-vsys and merged commands in that
        /// order; the merged command text is also the key that ParseBatfishFile looks up, so both
        /// uses must stay identical.
        /// </summary>
        private readonly string SHOW_CONFIG_PUSHED_SHARED_POLYCY = "show config pushed-shared-policy";
        /// <summary>
        /// The trailing space is required because a vsys name is appended directly, e.g. name "abc"
        /// gives "show config pushed-shared-policy vsys abc".
        /// </summary>
        private readonly string SHOW_CONFIG_PUSHED_SHARED_POLYCY_VSYS_PREFIX = "show config pushed-shared-policy vsys ";
        private readonly string SHOW_CONFIG_MEGRED = "show config merged";
        /// <summary>
        /// Sent first as a delayed command; its output lists the names that
        /// GenerateNextCommandMethods turns into per-vsys commands.
        /// </summary>
        private readonly string SHOW_CONFIG_PUSHED_SHARED_POLYCY_VSYS_Q = "show config pushed-shared-policy vsys ?";
        private static readonly string VendorName = "PALO ALTO NETWORKS";

        public Show4Rule()
        {
            // A device matches by an SNMP OID prefix, by the vendor name, or by "show system info"
            // output containing "mac-address:" followed by a colon-separated six-byte MAC.
            matchFeatureCriteria = new CLISmartMatchCriteria()
            {
                OIDs = new[] { "1.3.6.1.4.1.25461." },
                Vendors = new[] { VendorName },
                RuleMatchingCriteria = new CLIRuleMatchingCriteria()
                {
                    CommandMatchingCriterias = new List<CLICommandMatchingCriteria>()
                    {
                        new CLICommandMatchingCriteria()
                        {
                            Command = @"show system info",
                            MatchingPatern = @"mac-address:(\s)+(?<mac>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})",
                            VendorByMACPattern = "Palo"
                        }
                    }
                }
            };
        }

        /// <summary>
        /// results[0] is the interface output and results[1] the system info output, following the
        /// attribute's command order.
        /// </summary>
        [IPAddresessParsing(new string[]
        {
            "show interface all",
            "show system info"
        })]
        public IEnumerable<Tuple<string, string>> ParseAddresses(string[] results)
        {
            IEnumerable<Tuple<string, string>> res = null;
            if (results != null && results.Count() >= 1 && results[0] != null)
            {
                // The second interface parser is tried only when the first yields null or an empty
                // sequence.
                res = DiscoveryManager.GetIPAddressesFromCLIInterfacesEx(results[0], string.Empty);
                if(res == null || !res.Any())
                {
                    res = DiscoveryManager.GetIPAddressesFromCLIInterfacesEx1(results[0], string.Empty);
                }
            }
            if (results != null && results.Count() >= 2 && results[1] != null)
            {
                var address = results[1].ExtractByKeyWordFromText("ip-address");
                var mask = results[1].ExtractByKeyWordFromText("netmask");
                // The management address from system info is used only when both ip-address and
                // netmask were found.
                if (!string.IsNullOrEmpty(mask) && !string.IsNullOrEmpty(address))
                {
                    var union = new[] { new Tuple<string, string>(address, mask) };
                    // The management pair is added unless an entry with the same address already
                    // exists; if res is null it becomes just that pair. Example: if the interface
                    // list already holds address A and system info also reports A, nothing is
                    // added.
                    if(res != null && !res.Any(c => c.Item1 == address))
                        res = res.Union(union);
                    else if(res == null || !res.Any())
                        res = union;
                }
            }
            // Null when neither result produced any address.
            return res;
        }

        [CLIBasedBySNMP]
        [ArpDistributionParsing(new[] { "show arp all", "show interface all" })]
        public ArpDistributionData ParseDistributionData(string[] results)
        {
            // Both the ARP output (results[0]) and the interface output (results[1]) are required.
            if (results == null || results.Count() < 2 || results[0] == null || results[1] == null)
                return null;
            var addressesWithMask = DiscoveryManager.GetIPAddressesFromCLIInterfacesEx(results[1], string.Empty);
            if(addressesWithMask == null || !addressesWithMask.Any())
                addressesWithMask = DiscoveryManager.GetIPAddressesFromCLIInterfacesEx1(results[1], string.Empty);
            // This is a lazy iterator, so the ARP text is parsed again each time the stored
            // sequence is enumerated.
            IEnumerable<Tuple<string, string>> adressesWithMACToDistribue = GetIpAdressAndMacFromDisplayArp(results[0]);
            return new ArpDistributionData() { AddressesWithMask = addressesWithMask, AdressesWithMACToDistribue = adressesWithMACToDistribue };
        }

        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromDisplayArp(string displayArp)
        {
            // Splitting on '\r' and '\n' separately leaves empty strings between CRLF pairs; they
            // simply fail the regex.
            string[] lines = displayArp.Split('\r', '\n');
            foreach (var cur in lines)
            {
                // A line counts only if an IPv4 address is followed by whitespace and then a
                // colon-separated MAC, e.g. "a.b.c.d   xx:xx:xx:xx:xx:xx"; other text on the line
                // is ignored.
                var match = Regex.Match(cur, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})(\s)+(?<mac>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})");
                if (match.Success)
                {
                    var ip = match.Groups["ip"].Value;
                    var mac = match.Groups["mac"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(mac))
                        yield return new Tuple<string, string>(ip, mac.FixMacAddress());
                }
            }
        }

        [InvetoryParsing(new[] { "show system info" })]
        public INode ParseInventory(string[] results)
        {
            if (results == null || results.Count() < 1 || results[0] == null)
                return null;
            return ParseInventoryInternal(results[0]);
        }
        private static INode ParseInventoryInternal(string res)
        {
            if (res == null)
                return null;
            var inventoryData = new InventoryInfo();
            // Lines are scanned in order; a later matching line overwrites an earlier value, and
            // because of the continue statements each line sets at most one field.
            foreach (var cur in res.Split('\r', '\n').Where(cur => !string.IsNullOrEmpty(cur))
                                                              .Select(cur => cur.Trim()))
            {
                var str = cur.ExtractFromLine("model");
                if (!string.IsNullOrEmpty(str))
                {
                    inventoryData.PID = str;
                    continue;
                }
                str = cur.ExtractFromLine("serial");
                if (!string.IsNullOrEmpty(str))
                {
                    inventoryData.SN = str;
                    continue;
                }
                str = cur.ExtractFromLine("mac-address");
                if (string.IsNullOrEmpty(str))
                    continue;
                else
                    inventoryData.MACAddress = str.ToSyncMACAddress();
            }
            // A MAC alone is not enough: without a serial or model the result is null.
            if (!string.IsNullOrEmpty(inventoryData.SN) || !string.IsNullOrEmpty(inventoryData.PID))
                return new HierachicalInfo() { InventoryInfoPart = inventoryData };
            return null;
        }

        [SwInfoParsing(new[] { "show system info" })]
        public SWInfo ParseSWInfo(string[] results)
        {
            if (results == null || results.Count() < 1 || results[0] == null)
                return null;
            // The extracted version is trimmed; a missing or empty value gives null rather than an
            // empty SWInfo.
            var version = results[0].ExtractByKeyWordFromText("sw-version")?.Trim();
            if (string.IsNullOrEmpty(version))
                return null;
            return new SWInfo() { Version = version };
        }
        [SystemNameParsing(new[] { "show system info" })]
        public string ParseSysName(string[] results)
        {
            if (results == null || results.Count() < 1 || results[0] == null)
                return null;
            // Returns whatever the "hostname" extraction yields, which may be null.
            return results[0].ExtractByKeyWordFromText("hostname");
        }
        [IterfacesParsing(new[] { "show interface all" })]
        public IEnumerable<InterfaceInfo> ParseIntefaces(string[] results)
        {
            if (results == null || results.Count() < 1 || results[0] == null)
                return null;
            string[] lines = results[0].Split('\r', '\n').Where(cur => !string.IsNullOrEmpty(cur))
                                                         .Select(cur => cur.Trim()).ToArray();
            // Keyed by interface name, so when a hardware row repeats a name the first record is
            // kept.
            Dictionary<string, InterfaceInfo> res = new Dictionary<string, InterfaceInfo>();
            // Holds the name from the most recent logical-table row so that following address
            // lines can be attached to it.
            string currentInterfaceName = null;
            foreach (var curLine in lines)
            {
                // Hardware-row pattern: name, numeric id, three slash-separated fields (each may
                // be "[n/a]") and a colon MAC. It is tried before the next pattern because a row
                // like "name 16 1000/full/up ..." also satisfies that looser pattern and would
                // then be treated as a logical row.
                var match = Regex.Match(curLine, @"(?<name>.*[^\s])(\s+)(?<id>\d+)\s+(?<set>(([^\/^\s]+|\[n\/a\])\/){2}[^\s]+)(\s)+(?<mac>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})");
                if (match.Success)
                {
                    string intName = match.Groups["name"]?.Value?.Trim();
                    string set = match.Groups["set"]?.Value?.Trim();
                    string mac = match.Groups["mac"]?.Value?.Trim();
                    InterfaceInfo info = null;
                    if(!string.IsNullOrEmpty(intName) && !res.TryGetValue(intName, out info))
                    {
                        info = new InterfaceInfo()
                        {
                            name = intName,
                            macAddress = mac != null ? mac.ToSyncMACAddress() : null
                        };
                        res[intName] = info;
                        if(!string.IsNullOrEmpty(set))
                        {
                            // Example: "1000/full/up" splits into ["1000","full","up"], giving
                            // speed 1000 and status "up". A last field of "[n/a]" splits into "[n"
                            // and "a]", so a final "a]" leaves portStatus unset, and "[n" as the
                            // first field fails TryParse and leaves speed unset.
                            var setArr = set.Split('/');
                            if(setArr.Count() >= 3)
                            {
                                int speed = 0;
                                if (int.TryParse(setArr[0], out speed))
                                    info.speed = speed;
                                if(setArr.LastOrDefault() != "a]")
                                    info.portStatus = setArr.LastOrDefault();                                
                            }
                        }
                    }
                    // A matched hardware row skips the other patterns, even when its name was
                    // already recorded.
                    continue;
                }
                // Logical-table row: name, id, then another number. Only the name is kept, and a
                // line matching here is not checked for an address.
                match = Regex.Match(curLine, @"^(?<name>.*[^\s])(\s+)(?<id>\d+)(\s+)\d+");
                if (match.Success)
                {
                    var name = match.Groups["name"]?.Value?.Trim();
                    if(!string.IsNullOrEmpty(name))
                        currentInterfaceName = name;
                    continue;
                }
                // Address line: an IPv4 address with a prefix length; the cidr group accepts 1 to
                // 99 with no leading zero.
                match = Regex.Match(curLine, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})\/(?<cidr>[1-9]{1}[0-9]{0,1})");
                if(match.Success)
                {
                    InterfaceInfo cur;
                    // Addresses attach only to interfaces already created from a hardware row; a
                    // later address for the same interface replaces the earlier one rather than
                    // adding to it.
                    if (currentInterfaceName != null && res.TryGetValue(currentInterfaceName, out cur))
                    {
                        var ip = match.Groups["ip"].Value;
                        var cidr = match.Groups["cidr"].Value;
                        if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(cidr))
                        {
                            int val = 0;
                            if (int.TryParse(cidr, out val))
                                cur.ipAddresses = new[] { ip + "/" + val.CIDRToIPStr() };
                        }
                    }
                }
            }
            // Interfaces that had no address line keep ipAddresses unset.
            return res.Values;
        }

        public void CleanupBatfishResults(List<CliCommandResult> cliCommandsResults)
        {
            if (cliCommandsResults == null)
                return;
            // Results with null or empty text are left unchanged.
            foreach (var curRes in cliCommandsResults.Where(c => !string.IsNullOrEmpty(c.Result)))
            {
                ClenupBatfishResult(curRes);
            }
        }

        private static void ClenupBatfishResult(CliCommandResult res)
        {
            string[] lines = res.Result.Split('\r', '\n');
            int startAt = 0;
            bool found = true;
            // Leading blank lines are skipped; after the first non-blank line the scan passes only
            // over lines starting with "show" or an escape character, and stops at the first other
            // line, whether blank or not.
            for (startAt = 0; startAt < lines.Length; ++startAt)
                if (found && string.IsNullOrEmpty(lines[startAt].Trim()))
                    continue;
                else
                {
                    found = false;
                    if (!lines[startAt].StartsWith("show") && !lines[startAt].StartsWith("\x1b"))
                        break;
                }
            // If every line was skipped, Result keeps its old text instead of becoming empty.
            if (startAt < lines.Length)
                res.Result = string.Join("\n", lines.Skip(startAt).Where(c => c != "\x1b[?1h\x1b="));
        }

        public string ParseBatfishFile(Dictionary<string, string> results)
        {
            if (results == null)
                return null;
            string res = null;
            // Only the merged-config output is used here; the other generated results are not read
            // by this method.
            if (results.TryGetValue(SHOW_CONFIG_MEGRED, out res) && !string.IsNullOrEmpty(res))
                return res.RemoveUnexpectedCLI().Trim();
            return null;
        }

        public InheritedMethodNode[] GetInheritedMethodNode(string methodName)
        {
            // Method names other than the two cases fall through and return null.
            switch(methodName)
            {
                case nameof(ParseBatfishFile):
                    return new InheritedMethodNode[]
                    {
                        new InheritedMethodNode()
                        {
                            DelayedBasicCommands = new ExtendedRequedParam()
                            {
                                Commands = new[] { SHOW_CONFIG_PUSHED_SHARED_POLYCY_VSYS_Q }
                            },
                            GenerateNextCommandMethods = (arr, discoveryConfig) =>
                            {
                                if(arr == null || !arr.Any())
                                    return null;
                                string res = arr[0]?.RemoveUnexpectedCLI() ?? string.Empty;
                                List<string> commands = new List<string>();
                                // arr[0] may be null, in which case res is empty and no vsys
                                // names are found; only a null or empty arr returns null earlier.
                                var lines = res.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> vsysNames = new List<string>();
                                foreach(var cur in lines)
                                {
                                    // Each line is split on runs of spaces or tabs; a line of
                                    // exactly two tokens supplies its second token as a vsys name
                                    // unless the first token is "<value>", contains "show" or
                                    // equals "invalid" ignoring case. Example: "  abc   def" adds
                                    // "def".
                                    var tokens = Regex.Split(cur, @"[ ]+|[\t]+")?.Select(cur1 => cur1.Trim())?.Where(cur1 => !string.IsNullOrEmpty(cur1))?.ToArray();
                                    if (tokens.Length == 2 && tokens[0] != "<value>" && !tokens[0].Contains("show") && !tokens[0].Equals("invalid", StringComparison.InvariantCultureIgnoreCase))
                                        vsysNames.Add(tokens[1]);
                                }
                                // The commands are returned in this order: the shared policy, one
                                // per discovered vsys, then the merged config that
                                // ParseBatfishFile reads.
                                commands.Add(SHOW_CONFIG_PUSHED_SHARED_POLYCY);
                                foreach (var cur in vsysNames)
                                    commands.Add(SHOW_CONFIG_PUSHED_SHARED_POLYCY_VSYS_PREFIX + cur);
                                commands.Add(SHOW_CONFIG_MEGRED);
                                 Dictionary < string, IEnumerable<CliAttrNode>> AttrToSet= null;
                                return new ExtendedRequedParam[]
                                {
                                    new ExtendedRequedParam()
                                    {
                                        // Each result of these commands is passed through
                                        // ClenupBatfishResult; InvokeEnable is off and no
                                        // attributes are set.
                                        Commands = commands.ToArray(),
                                        InvokeEnable = false,
                                        CleanupMethod = ClenupBatfishResult,
                                        AttrToSet = AttrToSet
                                    }
                                };
                            }
                        }
                    };
                // Before entering configure mode and running "show", output is switched to JSON
                // and paging is turned off; the "show" output is tagged with the
                // "DD_config-running" attribute.
                case nameof(ParseConfigFile):
                    return new[] { new InheritedMethodNode()
                    {
                        DelayedBasicCommands = new ExtendedRequedParam()
                        {
                            Commands = new [] { "set cli config-output-format json", "set cli pager off", "configure", "show" },
                            AttrToSet = new Dictionary<string, IEnumerable<CliAttrNode>>() { { "show" , new List<CliAttrNode>() { new CliAttrNode(){ Pref = "DD", Name = "DD_config-running"} } } },
                            CLIParams = new NDClientWrapper.ExtendedCLParams()
                            {
                                UseKBMethod = true,
                                ChangePromptCommand = "configure"
                            }
                        },
                        ApplyMethodNodeCriteriaForDiscoveryNode = (DiscoveryNode device) => 
                        {
                            // The node applies only when the device has a discovery configuration
                            // with CollectCsa set and CliState.HasCLIDiData is true.
                            var cfg = device.DiscoveryConfiguration;
                            return cfg != null && cfg.CollectCsa && CliState.HasCLIDiData;
                        }
                    } };                
            }
            return null;
        }

        /// <summary>
        /// Always returns null; the output of the "show" command prepared for this name is tagged
        /// by the node in GetInheritedMethodNode, not parsed here.
        /// </summary>
        public string ParseConfigFile(Dictionary<string, string> results)
        {
            return null;
        }

        /// <summary>
        /// Lists the ARP and interface commands, each tagged with the vendor name.
        /// </summary>
        public IEnumerable<UICLICommandInfo> GetBasicCommands()
        {
            return new UICLICommandInfo[] {
                new UICLICommandInfo() { Vendor = VendorName, Command = "show arp all" },
                new UICLICommandInfo() { Vendor = VendorName, Command = "show interface all" }
            };
        }        
    }
}
