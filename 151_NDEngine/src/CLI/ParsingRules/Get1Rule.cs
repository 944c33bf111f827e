using System;
using System.Collections.Generic;
using System.Linq;
using CSAWrapper.Cli;
using NDEngine;
using NDEngine.General;
using static NDEngine.General.HierachicalInfo;
using NDEngine.Utils;

namespace NDEngine.CLI.ParsingRules
{
    /// <summary>
    /// The parsing rule for vendor Dell
    /// </summary>
    public class Get1Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser, ICLISysNameParser, ICLIUIVendorInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Get1Rule"/> class.
        /// </summary>
        public Get1Rule()
        {
            // Matches by Dell's enterprise OID prefix, or by the getsysinfo output when a MAC is
            // found and its vendor lookup starts with "Dell".
            this.matchFeatureCriteria = new CLISmartMatchCriteria
            {
                OIDs = new[] { "1.3.6.1.4.1.674.10892." },
                RuleMatchingCriteria = new CLIRuleMatchingCriteria
                {
                    CommandMatchingCriterias = new List<CLICommandMatchingCriteria>{
                    new CLICommandMatchingCriteria{
                        // The matching pattern accepts only uppercase hex and colons, so a MAC
                        // written as "18-66-DA-A1-DE-0E" does not satisfy it.
                        Command = "getsysinfo",
                        MatchingPatern = @"MAC Address(\s)+=(\s)*(?<mac>[A-F0-9:]+)",
                        VendorByMACPattern = @"^Dell"
                    }}
                }
            };
        }

        /// <summary>
        /// A new criteria object is built on each read, so callers can change it without affecting
        /// other callers.
        /// </summary>
        public CLISmartMatchCriteria SmartCriteriaForUI
        {
            get
            {
                return new CLISmartMatchCriteria()
                {
                    Vendors = new[] { "Dell Inc." }
                };
            }
        }

        /// <summary>
        /// Parsing the inventory.
        // BMC IP Address                             : 10.19.83.49
        // BMC Service Tag                            : ABCDEF
        // BMC Firmware Version                       : 2.41.40.40
        // RAC Slot Number                            : Not available
        // Country Code                               : Not available
        // Chassis Name                               : PE R740
        // Chassis Model                              : PowerEdge R740
        // Chassis Service Tag                        : ABCDEF
        // BIOS Version                               : 1.3.8
        // BIOS Rollback Version                      : 1.3.8
        // Dell Inc. PE R740 VM
        // CPLD Version                               : 1.1.4
        // Firmware Version                           : 4.1.3.1
        // NIC1 MAC Address                           : 18-66-DA-A1-DE-0E
        // NIC1 IP Address                            : 10.19.83.50
        // Embedded NIC1 MAC Address                  : 18-66-DA-A1-DE-0C
        // Embedded NIC1 IP Address                   : 10.19.83.51
        // Embedded NIC1 MAC Address                  : 18-66-DA-A1-DE-0E
        // Embedded NIC1 IP Address                   : 10.19.80.135
        // Embedded NIC1 MAC Address                  : 18-66-DA-A1-DE-10
        // Embedded NIC1 IP Address                   : 10.19.80.136
        // Embedded NIC1 MAC Address                  : 18-66-DA-A1-DE-12
        // Embedded NIC1 IP Address                   : 10.19.80.182
        // Embedded NIC1 MAC Address                  : 18-66-DA-A1-DE-14
        // Embedded NIC1 IP Address                   : 10.19.80.183
        /// </summary>
        /// <returns></returns>
        [InvetoryParsing("getsysinfo")]
        public INode ParseInventory(string[] results)
        {
            if (results == null || results.Count() < 1) return null;
            var inv = FromGetSysInfo(results[0]);
            // The null-conditional checks guard against a null inventory; an object with neither
            // PID nor SN is dropped.
            if (string.IsNullOrEmpty(inv?.PID) && string.IsNullOrEmpty(inv?.SN)) return null;
            return new HierachicalInfo
            {
                InventoryInfoPart = inv
            };
        }

        /// <summary>
        /// Parses the name of the system.
        /// getsysinfo         | grep "Chassis Name" |
        /// </summary>
        /// <returns></returns>
        [SystemNameParsing("getsysinfo")]
        public string ParseSysName(string[] results)
        {
            if (results == null || results.Count() < 1) return null;
            // Unlike the inventory path, a null results[0] is not checked here.
            return results[0].ExtractByKeyWordFromText("Chassis Name");
        }

        /// <summary>
        /// Froms the get system information.
        /// </summary>
        /// <param name="system">The system.</param>
        /// <returns></returns>
        public static InventoryInfo FromGetSysInfo(string system)
        {
            var inventory = new InventoryInfo();
            // RAC Slot Number                            : Not available
            // Country Code                               : Not available
            // Chassis Name                               : PE R740
            // Chassis Model                              : PowerEdge R740
            // Chassis Service Tag                        : ABCDEF
            foreach (var currentLine in system.Split('\r', '\n').Where(cur => !string.IsNullOrEmpty(cur)).Select(cur => cur.Trim()))
            {
                string retString = null;
                // Only "System Model" fills PID; the "Chassis Model" line in the sample does not
                // set it. SN is taken from the "Chassis Service Tag" line.
                retString = currentLine.ExtractFromLine("System Model");
                if (!string.IsNullOrEmpty(retString))
                {
                    inventory.PID = retString;
                    // continue stops a line from being checked against any later keyword once it
                    // has matched one.
                    continue;
                }
                retString = currentLine.ExtractFromLine("Chassis Service Tag");
                if (!string.IsNullOrEmpty(retString))
                {
                    inventory.SN = retString;
                    continue;
                }
                // Each matching line overwrites the previous value, so the last line containing
                // "MAC Address" wins, e.g. the final Embedded NIC1 entry in the sample.
                retString = currentLine.ExtractFromLine("MAC Address");
                if (!string.IsNullOrEmpty(retString))
                {
                    inventory.MACAddress = GeneralUtils.FixMacAddress(retString);
                    continue;
                }
            }
            return inventory;
        }
    }
}
