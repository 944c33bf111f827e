/*
 * Turns the output of shell and CLI commands from one vendor's appliances into engine models: the
 * text of the config file, hardware inventory, the software version and interface MACs. The
 * constructor fills matchFeatureCriteria (an OID prefix, a vendor string and a banner pattern) for
 * the brute-force matching base. Each attributed Parse method reads results[0] as the output of
 * the command named in its attribute. Each returns null when results is null or empty, or when
 * nothing usable is found. The methods share no state besides that criteria object.
 */
#region Using Directives

using CSAWrapper.Cli;
using NDEngine.General;
using static NDEngine.General.HierachicalInfo;
using NDEngine.Output;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

#endregion


namespace NDEngine.CLI.ParsingRules
{
    using static NDEngine.General.HierachicalInfo;
    using NDEngine.Output;
    using NDEngine.Utils;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Parsing "show run" and "show ver"
    /// </summary>
    public class ConfigTMSH : CLIBruteForceMatchingBase, ICLIConfigFileParser, ICLIPasrser,
        ICLIIntefacesParser, ICLIInvetoryParser, ICLISWInfoParser, ICLIBruteForceMatching
    {
        /// <summary>
        /// The results array is passed whole to BaseStringParserLogic.Parse, with no null or length
        /// check here.
        /// </summary>
        [ConfigFileParsing(new[] { "cat *.conf" })]
        public string ParseConfigFile(string[] results)
        {
            return BaseStringParserLogic.Parse(results);
        }

        /// <summary>
        /// This override returns true on every call, whatever the output or the criteria set in the
        /// constructor.
        /// </summary>
        public override bool IsIgnoreRule
        {
            get
            {
                // It would be just too expensive to set custom match rule just for this.
                return true;
            }
        }

        public ConfigTMSH()
        {
            // The OID prefix ends with a dot, so it only covers OIDs under that subtree. The
            // banner pattern needs optional leading whitespace, a fixed product word, a space,
            // then a run of word, dot, space or hyphen characters, and finally a fixed dotted
            // hostname segment.
            this.matchFeatureCriteria = new CLISmartMatchCriteria()
            {
                OIDs = new string[] { "1.3.6.1.4.1.3375." },
                Vendors = new string[] { "F5 Labs, Inc." },
                RuleMatchingCriteria = new CLIRuleMatchingCriteria()
                {
                    // Banner:
                    BannerMatchPattern = @"[\s\r\n]*(BIG-IP)\s[\w\.\s-]*(\.f5\.)",
                }
            };
        }

        [InvetoryParsing(new[] { "tmsh show sys hardware" })]
        public INode ParseInventory(string[] results)
        {
            // Null or empty results give null, and no inventory object is built.
            if (results != null && results.Count() >= 1)
            {
                // Splitting on '\r' and '\n' separately leaves empty strings between CRLF pairs.
                // They trim to empty and match no key.
                var sysInfoLines = results[0]?.Split(new[] { '\r', '\n' });
                if (sysInfoLines != null)
                {
                    var inventory = new InventoryInfoEx();
                    // Once the "System Information" header is seen, this stays true for the rest
                    // of the output. So only "Type" lines at or after that header set PID, and the
                    // last such line wins.
                    bool inSystemInfoBlock = false;
                    foreach (var curLine in sysInfoLines.Select(cur => cur.Trim()))
                    {
                        // Serial and MAC are taken from any line in the output. A later matching
                        // line overwrites an earlier one.
                        var extractedVal = curLine.ExtractFromLine("Chassis Serial");
                        if (!string.IsNullOrEmpty(extractedVal))
                        {
                            inventory.SN = extractedVal;
                        }

                        extractedVal = curLine.ExtractFromLine("Base MAC")?.ToSyncMACAddress();
                        if (!string.IsNullOrEmpty(extractedVal))
                        {
                            inventory.MACAddress = extractedVal;
                        }

                        if (curLine != null && curLine.Equals("System Information", StringComparison.InvariantCultureIgnoreCase))
                        {
                            inSystemInfoBlock = true;
                        }

                        if (inSystemInfoBlock)
                        {
                            extractedVal = curLine.ExtractFromLine("Type");
                            if (!string.IsNullOrEmpty(extractedVal))
                            {
                                inventory.PID = extractedVal;
                            }
                        }
                    }
                    // A result needs a serial or a MAC. A PID found on its own is dropped and null
                    // is returned.
                    if (!string.IsNullOrEmpty(inventory.SN) || !string.IsNullOrEmpty(inventory.MACAddress))
                    {
                        return new HierachicalInfo() { InventoryInfoPart = inventory };
                    }
                }
            }

            return null;
        }

        [IterfacesParsing(new[] { "tmsh show net interface all" })]
        public IEnumerable<InterfaceInfo> ParseIntefaces(string[] results)
        {
            var lstIterfaces = new List<InterfaceInfo>();
            if (results != null && results.Count() >= 1)
            {
                // The regex wants the MAC, the words "net interface", the name and "mac-address"
                // all on one line. For "00:0a:dc:e2:7a:f3 net interface 1.1 mac-address", mac is
                // the colon form and name is "1.1".
                var sysInfoLines = results[0].RemoveUnexpectedCLI().Split(new[] { '\r', '\n' });
                var lines = sysInfoLines?.Select(cur => cur.Trim());
                foreach (string curLine in lines)
                {
                    //tmsh show net interface 1.1
                    //    Net::Interface: 1.1
                    //    MAC Address	:	00:0a:dc:e2:7a:f3
                    //tmsh show net interface host.1 
                    //Net::Interface: host.1
                    //    MAC Address:   D4:94:A1:A0:C7:9F

                    var matchRes = Regex.Match(curLine, @"(?<mac>([0-9a-fA-F]{2}(\.|:)){5}[0-9a-fA-F]{2})\s+(net interface)\s+(?<name>.*)\s+(mac-address)");
                    if (matchRes.Success)
                    {
                        string mac = matchRes.Groups["mac"].Value?.ToSyncMACAddress();
                        string name = matchRes.Groups["name"].Value?.Trim();
                        // Lines whose mac or name comes out empty after conversion are skipped.
                        // When results are present but no line matches, the list is empty, not
                        // null.
                        if (!string.IsNullOrEmpty(mac) && !string.IsNullOrEmpty(name))
                        {
                            lstIterfaces.Add(new InterfaceInfo() { InterfaceName = name, MACAddress = mac });
                        }
                    }
                }
            }
            else
            {
                // Only null or empty results give null here. This is unlike an output with no
                // matches, which gives an empty list.
                return null;
            }

            return lstIterfaces;
        }

        [SwInfoParsing(new[] { "tmsh show sys version" })]
        public SWInfo ParseSWInfo(string[] results)
        {
            if (results != null && results.Count() >= 1)
            {
                // Version and Product are pulled by keyword from the same text, and semicolons are
                // stripped from both. Only the version is required, so OsType may be null.
                var version = results[0]?.ExtractByKeyWordFromText("Version")?.Replace(";","");
                var product = results[0]?.ExtractByKeyWordFromText("Product")?.Replace(";", "");
                if (!string.IsNullOrEmpty(version))
                {
                    return new SWInfo() { Version = version, OsType = product };
                }
            }
            return null;
        }

        /// <summary>
        /// Lazily yields (ip, mac) pairs, one per line that holds an IPv4 address with a % or /
        /// suffix of one or two digits, followed by whitespace and a MAC.
        /// </summary>
        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromShowArp(string displayArp)
        {
            var allInterfaces = displayArp.Split(new[] { '\r', '\n' });

            foreach (var curLine in allInterfaces)
            {
                // For:
                // 10.10.103.8%/24         fe:16:3e:00:0b:7c    /Common VE-M4-VRF013103.8  static  disabled
                // 10.10.103.254%/24       fe:16:3e:00:0b:7c    /Common VE-M4-VRF013103.8  static  disabled
                // 10.10.104.8%/24         fe:16:3e:00:0b:81    /Common VE-M4-VRF013104.8  static  disabled
                // 10.10.104.254%/24       fe:16:3e:00:0b:81    /Common VE-M4-VRF013104.8  static  disabled

                var match = Regex.Match(curLine, @"(?<ip>([\d]{1,3}\.){3}[\d]{1,3}(\%|\/)[\d]{1,2})\s+(?<mac>([0-9a-fA-F]{1,2}(\.|:)){5}[0-9a-fA-F]{1,2})");
                if (match.Success)
                {
                    string ipAddress = match.Groups["ip"].Value;
                    string mac = match.Groups["mac"].Value;

                    if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(mac))
                    {
                        yield return new Tuple<string, string>(ipAddress.Replace("%", "/"), mac.FixMacAddress());
                    }
                }
            }
        }
    }
}
