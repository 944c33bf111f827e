using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CSAWrapper.Cli;
using NDEngine;
using NDEngine.General;
using static NDEngine.General.HierachicalInfo;
using NDEngine.Output;
using NDEngine.Utils;

namespace NDEngine.CLI.ParsingRules
{
    /// <summary>
    /// The parsing rule for vendor ESXI (Sphere 5) HOST
    /// </summary>
    public class Esxcli1Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser, ICLISysNameParser, ICLISWInfoParser, ICLIIntefacesParser, ICLIArpDistributionParser, ICLIBruteForceMatching, ICLIUIBasicInfo
    {
        private static readonly string VendorName = "VMware Inc.";

        /// <summary>
        /// Initializes a new instance of the <see cref="Esxcli1Rule"/> class.
        /// </summary>
        public Esxcli1Rule()
        {
            this.matchFeatureCriteria = new CLISmartMatchCriteria
            {
                OIDs = new[] { "1.3.6.1.4.1.6876." },
                Vendors = new[] { VendorName },
                RuleMatchingCriteria =
                  new CLIRuleMatchingCriteria
                  {
                      BannerMatchPattern = "\\s+ESXi shell\\s+(.|\\n|\\r)+www\\.vmware\\.com\\/go\\/sysadmintools"
                  }
            };
        }

        /// <summary>
        /// Builds a map from interface name to its (address, mask) pairs. Returns null only for
        /// null input; text with no matching rows gives an empty map, which callers must treat like
        /// null.
        /// </summary>
        private Dictionary<string, List<Tuple<string, string>>> GetIntfToAddrresesMap(string iplist)
        {
            var vrfToAddreses = new Dictionary<string, List<Tuple<string, string>>>();
            if (iplist == null) return null;
            var lines = iplist.RemoveUnexpectedCLI().Split('\r', '\n')?.Select(cur => cur.Trim());
            foreach (var currentLine in lines)
            {
                var curVRFMatch = Regex.Match(currentLine, @"(?<name>[^\s]+)\s+(?<ip>([0-9]{1,3}\.){3}[0-9]{1,3})\s+(?<mask>([0-9]{1,3}\.){3}[0-9]{1,3})");
                if (curVRFMatch.Success)
                {
                    var intfName = curVRFMatch.Groups["name"].Value;
                    var addr = curVRFMatch.Groups["ip"].Value;
                    var mask = curVRFMatch.Groups["mask"].Value;
                    List<Tuple<string, string>> addresses = null;
                    if (!vrfToAddreses.TryGetValue(intfName, out addresses))
                    {
                        addresses = new List<Tuple<string, string>>();
                        vrfToAddreses[intfName] = addresses;
                    }
                    addresses.Add(new Tuple<string, string>(addr, mask));
                }
            }
            return vrfToAddreses;
        }

        /// <summary>
        /// Parses the intefaces.
        /// </summary>
        /// <param name="results">
        /// The results. too commands:
        /// esxcli network ip interface list
        /// esxcli network ip interface ipv4 address list
        /// </param>
        /// <returns></returns>
        [IterfacesParsing("esxcli network ip interface list", "esxcli network ip interface ipv4 address list")]
        public IEnumerable<InterfaceInfo> ParseIntefaces(string[] results)
        {
            // esxcli network ip interface ipv4 address list
            if (results == null || results.Count() < 1 || results[0] == null) return null;
            // The address list is optional; without a second result, interfaces are still
            // returned, just with no addresses.
            var intfToAddr = results.Count() > 1 ? GetIntfToAddrresesMap(results[1]) : null;
            var intfInfos = new List<InterfaceInfo>();
            InterfaceInfo currentIntf = null;
            foreach (var currentLine in results[0].RemoveUnexpectedCLI().Split('\r', '\n')?.Select(cur => cur.Trim()))
            {
                string curLineVal = null;
                // A "Name" line opens a new interface block, and every later line belongs to it
                // until the next "Name" line.
                curLineVal = currentLine.ExtractFromLine("Name");
                if (!string.IsNullOrEmpty(curLineVal))
                {
                    currentIntf = new InterfaceInfo();
                    currentIntf.InterfaceName = curLineVal;
                    intfInfos.Add(currentIntf);
                    List<Tuple<string, string>> addrWithMask = null;
                    // The key is the exact "Name" value, so addresses attach only when both
                    // outputs spell the interface the same way.
                    if ((intfToAddr != null) && intfToAddr.TryGetValue(curLineVal, out addrWithMask) && addrWithMask.Any())
                    {
                        currentIntf.ipAddresses = addrWithMask?.Select(c => c.Item1 + "/" + c.Item2).Distinct().ToArray();
                    }
                }
                curLineVal = null;
                // MAC lines seen before any "Name" line are ignored because currentIntf is still
                // null.
                curLineVal = currentLine.ExtractFromLine("MAC Address")?.ToSyncMACAddress();
                // The first MAC within a block wins; any later "MAC Address" line in the same
                // block is skipped.
                if ((currentIntf != null) && string.IsNullOrEmpty(currentIntf.MACAddress))
                {
                    if (!string.IsNullOrEmpty(curLineVal))
                    {
                        currentIntf.MACAddress = curLineVal;
                    }
                }
            }

            return intfInfos;
        }

        /// <summary>
        /// Parses the inventory.
        /// </summary>
        /// Vendor								: VMware, Inc.
        // Product								: VMware Virtual Platform
        // Serial Number						: No Serial Number
        // IdentifyingNumber					: No Asset Tag
        // Enclosure Serial Number				: No Enclosure Serial Number
        // Enclosure IdentifyingNumber			: No Enclosure Asset Tag
        // System UUID							: 36392842-3c3d-9f6f-da8a-baddb2349462
        // Hardware Version						: None
        // BIOS Asset Tag						: None
        // Platform UUID						: 4228f9b7-56db-08a1-c2f3-599a9dfe0b49
        // Bios Vendor							: Phoenix Technologies LTD
        // Bios Version							: 6.00
        // Bios Release Date					: 11/12/2020
        // BIOS ROM Size (KB)					: 19456
        // Other Identifying Info				: Intel(R) Xeon(R) CPU E7-8880 v4 @ 2.20GHz
        // Hardware Serial Number				: VMware-42 28 f9 b7 56 db 08 a1-c2 f3 59 9a 9d fe 0b 49
        // CPU Family ID						: 6
        // CPU Model ID							: 79
        // CPU Stepping							: 1
        // CPU Microcode Version				: 0xb000040
        // CPU Core Speed (MHz)					: 2195
        // CPU Bus Speed (MHz)					: 0
        // CPU Is HT Capable					: true
        // CPU HT Enabled						: true
        // CPU Packages							: 1
        // CPU Packages Used for Boot			: 1
        // CPU Cores							: 24
        // CPU Threads							: 48
        // NUMA Nodes							: 1
        // CPU Core Speed (Max) MHz				: 204800
        // CPU Core Speed (Min) MHz				: 51200
        // Memory Size (MB)						: 131027
        // Memory Modules						: 1
        // Memory Max Modules					: 16
        // PCI Slots							: 15
        // PCI Slots Used						: 0
        // PCI Slots Available					: 15
        // IOMMU Supported						: true
        // IOMMU Enabled						: false
        // Assigned VM Partition ID				: 2684354580121024132
        // CPU Cores Per Package				: 24
        // CPU Threads Per Core					: 2
        // NUMA Node ID							: 0
        [InvetoryParsing("esxcli hardware platform get")]
        public INode ParseInventory(string[] results)
        {
            // The keys read here are "Serial Number" and "Product Name". Which line "Serial
            // Number" picks when several lines contain that text depends on
            // ExtractByKeyWordFromText.
            if (results == null || results.Count() < 1) return null;
            var inv = new InventoryInfo()
            {
                SN = results[0]?.ExtractByKeyWordFromText("Serial Number"),
                PID = results[0]?.ExtractByKeyWordFromText("Product Name")
            };
            // If neither value is found, the result is null rather than an empty inventory node.
            if (string.IsNullOrEmpty(inv.SN) && string.IsNullOrEmpty(inv.PID)) return null;
            return new HierachicalInfo()
            {
                InventoryInfoPart = inv
            };
        }

        [SwInfoParsing("esxcli system version get")]
        public SWInfo ParseSWInfo(string[] results)
        {
            //Product                  VMware ESXi
            //Version                  6.7.0
            //Build                    Releasebuild - 13006603
            //Update                   3
            //Patch                    63
            //Upgraded                 False
            //Install Date							: None
            if (results == null || results.Count() < 1 || results[0] == null) return null;
            var version = results[0].ExtractByKeyWordFromText("Version")?.Trim();
            // A missing Version means the output is not usable, so null is returned even if
            // Product is present.
            if (string.IsNullOrEmpty(version)) return null;
            return new SWInfo()
            {
                Version = version,
                OsType = results[0].ExtractByKeyWordFromText("Product")?.Trim()
            };
        }

        // Host Name
        // Domain Name                local
        // Fully Qualified Domain Name
        // Alias Host Name            None

        /// <summary>
        /// Parses the name of the system.
        /// esxcli system hostname get         | grep "Host Name" |
        /// </summary>
        /// <returns></returns>
        [SystemNameParsing("esxcli system hostname get")]
        public string ParseSysName(string[] results)
        {
            // Returns whatever follows "Host Name". In the sample above that value is blank, so
            // the result depends on how ExtractByKeyWordFromText handles an empty value.
            if (results == null || results.Count() < 1) return null;
            return results[0]?.ExtractByKeyWordFromText("Host Name");
        }

        /// <summary>
        /// Parses the distribution data.
        /// </summary>
        /// <param name="results">
        /// The results[0] - output of ' esxcli network ip neighbor list '
        /// The results[1] - output of ' esxcli network ip interface ipv4 address list'
        /// </param>
        /// <returns></returns>
        [CLIBasedBySNMP]
        [ArpDistributionParsingAttribute("esxcli network ip neighbor list", "esxcli network ip interface ipv4 address list")]
        public ArpDistributionData ParseDistributionData(string[] results)
        {
            // esxcli network ip interface ipv4 address list
            var intfToAddr = results.Count() > 1 ? GetIntfToAddrresesMap(results[1]) : null;
            // The address map is checked before the neighbour output because distribution needs
            // local subnets. An empty map returns null just like a missing one.
            if ((intfToAddr == null) || (!intfToAddr.Any())) return null;
            if (results[0] == null) return null;
            // esxcli network ip neighbor list
            List<Tuple<string, string>> addressesWithMACs = new List<Tuple<string, string>>();

            string neighboureds = results[0].RemoveUnexpectedCLI();
            foreach (var currentLine in neighboureds.Split('\r', '\n')?.Select(cur => cur.Trim()))
            {
                // The MAC may use '.' or ':' separators and mixed case. Dash-separated MACs are
                // not matched here.
                var addrToMacMatch = Regex.Match(currentLine, @"(?<ip>([0-9]{1,3}\.){3}[0-9]{1,3})\s+(?<mac>([0-9a-fA-F]{2}(\.|:)){5}[0-9a-fA-F]{2})");
                if (addrToMacMatch.Success)
                {
                    var addr = addrToMacMatch.Groups["ip"].Value;
                    var mac = addrToMacMatch.Groups["mac"].Value?.ToSyncMACAddress();
                    addressesWithMACs.Add(new Tuple<string, string>(addr, mac));
                }
            }
            // No neighbour rows means there is nothing to distribute, so null is returned instead
            // of an empty result.
            if (!addressesWithMACs.Any()) return null;
            return new ArpDistributionData()
            {
                AdressesWithMACToDistribue = addressesWithMACs,
                AddressesWithMask = intfToAddr.Values.Where(c => c != null)?.SelectMany(c => c)
            };
        }

        /// <summary>
        /// Suggests to an operator the two commands that feed ParseDistributionData, in the same
        /// order as its results array.
        /// </summary>
        public IEnumerable<UICLICommandInfo> GetBasicCommands()
        {
            return new[]{
                new UICLICommandInfo() {
                    Vendor = VendorName,
                    Command ="esxcli network ip neighbor list"
                },
                new UICLICommandInfo() {
                    Vendor = VendorName,
                    Command = "esxcli network ip interface ipv4 address list"
                }
            };
        }
    }
}
