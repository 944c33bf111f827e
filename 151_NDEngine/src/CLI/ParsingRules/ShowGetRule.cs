/*
 * Matches one device family and parses its CLI output into inventory, host name, software version,
 * addresses, interfaces, ARP data, configuration and a full "show" dump. The constructor fills the
 * criteria that the base class uses for its SNMP and command checks. The positional parsers expect
 * results in the order their attribute lists the commands. Interface parsing takes two rounds:
 * GetInheritedMethodNode first lists the NICs, then issues one "get hardware nic <name>" per NIC.
 * ParseIntefaces then joins those per-NIC outputs with the addresses from "get system interface"
 * by interface name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CSAWrapper.Cli;
using NDEngine.General;
using NDEngine.Output;
using NDEngine.Utils;

namespace NDEngine.CLI.ParsingRules
{
    public class ShowGetRule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIAddressesParser, ICLISysNameParser, ICLIIntefacesParserEx, ICLIInheritedMethodNodeGetter, ICLISWInfoParser, ICLIConfigFileParser, ICLIArpDistributionParser, ICLIBatfishFileEx, ICLIBruteForceMatching
    {
        public ShowGetRule()
        {
            // A device matches through its SNMP OID prefix or vendor, or through the "get system
            // status" output matching the version pattern.
            matchFeatureCriteria = new CLISmartMatchCriteria()
            {
                OIDs = new[] { "1.3.6.1.4.1.12356." },
                Vendors = new[] { "Fortinet, Inc." },
                RuleMatchingCriteria = new CLIRuleMatchingCriteria
                {
                    CommandMatchingCriterias = new List<CLICommandMatchingCriteria>
                        {
                            new CLICommandMatchingCriteria()
                            {
                                // The pattern needs at least one whitespace character between
                                // "Version:" and the text that follows it.
                                Command = "get system status",
                                MatchingPatern = @"Version:(\s)+Forti"
                            }
                       }
                },
            };
        }        

        /// <summary>
        /// Builds the command plans per parse method; the method name must match exactly.
        /// </summary>
        public InheritedMethodNode[] GetInheritedMethodNode(string methodName)
        {
            if (methodName == "ParseBatfishFile")
            {
                return new InheritedMethodNode[]
                {
                    new InheritedMethodNode()
                    {
                        // "show" is placed in DelayedBasicCommands, and ParseBatfishFile later
                        // reads its output under the key "show".
                        DelayedBasicCommands = new ExtendedRequedParam()
                        {
                            Commands = new string[]
                            {
                                "show"
                            }
                        }
                    }
                };
            }
            else if (methodName == "ParseIntefaces")
            {
                return new InheritedMethodNode[]
                {
                    new InheritedMethodNode()
                    {
                        BasicCommands = new[]
                        {
                            "get hardware nic",
                            "get system interface"
                        },
                        GenerateNextCommandMethods = (arr, dc) =>
                        {
                            // With no output there are no follow-up commands, so the lambda
                            // returns null.
                            if (arr == null || !arr.Any())
                            {
                                return null;
                            }

                            // Only the first result is read, and it is treated as the NIC list.
                            string hardwareNicSet = arr[0];

                            // Each non-blank trimmed line counts as a NIC name, so "port1" becomes
                            // the command "get hardware nic port1".
                            string[] HardwareNics = hardwareNicSet.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray();
                            HashSet<string> ret = new HashSet<string>();
                            foreach (string hardwareNic in HardwareNics)
                            {
                                // Skips the header line of the NIC listing so that it does not
                                // become a command.
                                if (hardwareNic.StartsWith("The following NICs are available"))
                                {
                                    continue;
                                }
                                string nextStr = $"get hardware nic {hardwareNic}";
                                // The set makes a repeated NIC name yield a single command.
                                if (!ret.Contains(nextStr))
                                {
                                    ret.Add(nextStr);
                                }
                            }
                            return new ExtendedRequedParam[]
                            {
                                new ExtendedRequedParam()
                                {
                                    Commands = ret.ToArray(),
                                    InvokeEnable = false
                                }
                            };
                        }
                    }
                };
            }

            // Any other method name needs no extra commands.
            return null;
        }

        [IPAddresessParsing("get system interface")]
        public IEnumerable<Tuple<string, string>> ParseAddresses(string[] results)
        {
            // Only the first result is parsed; null or empty results give an empty sequence.
            string sysInfo = results?.FirstOrDefault();
            return ParseAddresses(sysInfo);
        }

        private IEnumerable<Tuple<string, string>> ParseAddresses(string sysInfo)
        {
            if (sysInfo != null)
            {
                string[] interfaces = sysInfo.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var interfaceStr in interfaces.Select(c => c.Trim()))
                {
                    Match match = Regex.Match(interfaceStr, @"ip:\s*(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})\s+(?<mask>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})");
                    if (match.Success)
                    {
                        yield return new Tuple<string, string>(match.Groups["ip"].Value, match.Groups["mask"].Value);
                    }
                }
            }
        }

        /// <summary>
        /// results is read without a null check, so it must not be null. A missing "get system
        /// interface" entry just leaves every interface without IPs.
        /// </summary>
        public IEnumerable<InterfaceInfo> ParseIntefaces(Dictionary<string, string> results)
        {

            string getSystemInterfaceRes = null;
            Dictionary<string, string> nameToIP = new Dictionary<string, string>();

            if (results.TryGetValue("get system interface", out getSystemInterfaceRes))
            {
                // The current name carries across lines: a header such as "== [ port1 ]" sets it,
                // and the following "ip:" line is assigned to port1.
                string interfaceName = null;
                string[] interfaces = getSystemInterfaceRes.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray();
                foreach (string interfaceStr in interfaces)
                {
                    Match match = Regex.Match(interfaceStr, @"==\s+\[\s*(?<name>[^\]]+)\s*\]");
                    if (match.Success)
                    {
                        interfaceName = match.Groups["name"].Value.Trim();
                    }

                    match = Regex.Match(interfaceStr, @"ip:\s*(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})\s+(?<mask>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})");
                    // The first address seen for a name wins, and "ip:" lines before any header
                    // are ignored.
                    if (match.Success && !string.IsNullOrEmpty(interfaceName) && !nameToIP.ContainsKey(interfaceName))
                    {
                        nameToIP[interfaceName] = $"{match.Groups["ip"].Value}/{match.Groups["mask"].Value}";
                    }
                }
            }

            // Only per-NIC keys become interfaces, and the bare list command is excluded. The
            // sequence is lazy, so this body runs each time the caller enumerates it.
            return results
                .Where(pair => pair.Key.StartsWith("get hardware nic") && pair.Key != "get hardware nic")
                .Select(pair =>
                {
                    var resval = pair.Value;
                    // The name is the key's suffix, so "get hardware nic port1" gives "port1".
                    var interfaceName = pair.Key.Substring("get hardware nic".Length).Trim();
                    if (string.IsNullOrEmpty(interfaceName) && pair.Key.Length > "get hardware nic".Length)
                    {
                        interfaceName = pair.Key.Substring("get hardware nic".Length).Trim();
                    }
                    // Falls back to the "Current_HWaddr" field when "Hwaddr" yields nothing;
                    // either value is normalised by ToSyncMACAddress.
                    string macAddress = resval?.ExtractByKeyWordFromText("Hwaddr")?.ToSyncMACAddress();
                    if (string.IsNullOrEmpty(macAddress))
                    {
                        macAddress = resval?.ExtractByKeyWordFromText("Current_HWaddr")?.ToSyncMACAddress();
                    }

                    // Colons are stripped before parsing. A value such as "1000" gives 1000, while
                    // any non-numeric text leaves speed at 0.
                    string speedStr = resval?.ExtractByKeyWordFromText("Speed ")?.Replace(":", "")?.Trim();
                    int speed = 0;
                    if (!string.IsNullOrEmpty(speedStr) && !int.TryParse(speedStr, out speed))
                    {
                        speed = 0;
                    }

                    string[] ips = null;
                    if (!string.IsNullOrEmpty(interfaceName))
                    {
                        string ipAndMask = null;
                        if (nameToIP.TryGetValue(interfaceName, out ipAndMask))
                        {
                            ips = new[] { ipAndMask };
                        }
                    }
                    // An entry with neither a name nor a MAC becomes null and is filtered out
                    // below.
                    if (!string.IsNullOrEmpty(interfaceName) || !string.IsNullOrEmpty(macAddress))
                    {
                        return new InterfaceInfo()
                        {
                            InterfaceName = interfaceName,
                            MACAddress = macAddress,
                            portAdmintStatus = resval?.ExtractByKeyWordFromText("Admin")?.Replace(":", ""),
                            portStatus = resval?.ExtractByKeyWordFromText("netdev status")?.Replace(":", ""),
                            ipAddresses = ips,
                            speed = speed
                        };
                    }

                    return null;
                }).Where(cur => cur != null);
        }

        /// <summary>
        /// results[0] is the system status output and results[1] the hardware status output,
        /// matching the attribute's order.
        /// </summary>
        [InvetoryParsing("get system status", "get hardware status")]
        public INode ParseInventory(string[] results)
        {
            if (results == null || results.Count() < 2)
            {
                return null;
            }
            var getSystemStatus = results[0];
            var getHardwareStatus = results[1];
            var PID = getHardwareStatus?.ExtractByKeyWordFromText("Model name");
            var SN = getSystemStatus?.ExtractByKeyWordFromText("Serial-Number");

            // Returns null only when both values are empty, so either SN or PID may be null in the
            // result.
            if (string.IsNullOrEmpty(SN) && string.IsNullOrEmpty(PID))
            {
                return null;
            }

            return new HierachicalInfo()
            {
                InventoryInfoPart = new HierachicalInfo.InventoryInfoEx()
                {
                    SN = SN,
                    PID = PID
                }
            };
        }

        [SystemNameParsing("get system status")]
        public string ParseSysName(string[] results)
        {
            if (results == null || results.Count() < 1)
            {
                return null;
            }

            var getSystemStatus = results[0];
            var hostName = getSystemStatus.ExtractByKeyWordFromText("Hostname");
           

            return hostName;          
        }

        [SwInfoParsing("get system status")]
        public SWInfo ParseSWInfo(string[] results)
        {
            if (results == null || results.Length < 1)
            {
                return null;
            }
            var getSystemStatus = results[0];
            var version = getSystemStatus.ExtractByKeyWordFromText("Version");
            if (version == null)
            {
                return null;
            }

            // Splits off a leading image token of word characters and hyphens. For "ABC-100
            // v1.2.3,build5", the version is "v1.2.3,build5". Singleline lets the version run
            // across line breaks.
            Match match = Regex.Match(version, @"^(?<imagename>(\w)+((-)*(\w)*)*)\s+(?<version>.+)", RegexOptions.Singleline);
            if (match.Success)
            {
                return new SWInfo()
                {
                    Version = match.Groups["version"].Value
                };
            }

            return null;
        }
        /// <summary>
        /// Delegates entirely to the shared string parser.
        /// </summary>
        [ConfigFileParsing("show full-configuration")]
        public string ParseConfigFile(string[] results)
        {
            return BaseStringParserLogic.Parse(results);
        }

        /// <summary>
        /// results[0] is the interface output and results[1] the ARP table. Fewer than two results,
        /// no addresses or no ARP rows each return null.
        /// </summary>
        [ArpDistributionParsing("get system interface", "get system arp")]
        public ArpDistributionData ParseDistributionData(string[] results)
        {
            if (results == null || results.Count() < 2)
            {
                return null;
            }

            // The sequence is lazy, so the Any check below and each later consumer re-run the
            // parse.
            var addresses = ParseAddresses(results[0]);
            var displayArp = results[1];

            if (displayArp == null || addresses == null || !addresses.Any())
            {
                return null;
            }

            // Also lazy: the Any check and the consumer of AdressesWithMACToDistribue each parse
            // the ARP text again.
            var ipAdressAndMac = GetIpAdressAndMacFromShowArp(displayArp);
            if (ipAdressAndMac == null || !ipAdressAndMac.Any())
            {
                return null;
            }

            return new ArpDistributionData()
            {
                AddressesWithMask = addresses,
                AdressesWithMACToDistribue = ipAdressAndMac
            };
        }

        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromShowArp(string displayArp)
        {
            //Address           Age(min) Hardware Addr     Interface
            //10.1.64.1         6       00:99:0E:00:61:BE  port1
            //10.1.64.225       6       88:17:66:61:75:41  port1
            //10.1.68.1         6       00:99:0E:00:61:BE  port2
            //10.1.68.2         0       00:99:0E:00:70:BD  port2
            //10.1.68.8         5       00:50:56:9A:61:8F  port2
            //10.1.68.29        3       88:17:66:64:69:3B  port2
            //10.5.78.1         8       C8:94:BB:3F:88:81  internal6.78

            var lines = displayArp.Split(new char[] { '\r', '\n' });

            foreach (var line in lines)
            {
                Match match = Regex.Match(line, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})\s+\w+\s+(?<mac>([0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2})");
                if (match.Success)
                {
                    string ip = match.Groups["ip"].Value;
                    string mac = match.Groups["mac"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(mac))
                    {
                        yield return new Tuple<string, string>(ip, GeneralUtils.FixMacAddress(mac));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the "show" output after RemoveUnexpectedCLI and trimming. A null map, a missing
        /// key or an empty value each return null.
        /// </summary>
        public string ParseBatfishFile(Dictionary<string, string> results)
        {
            if (results == null)
            {
                return null;
            }
            string showRes = null;
            if (results.TryGetValue("show", out showRes))
            {
                if (!string.IsNullOrEmpty(showRes))
                {
                    return showRes.RemoveUnexpectedCLI().Trim();
                }
            }
            return null;
        }
    }
}
