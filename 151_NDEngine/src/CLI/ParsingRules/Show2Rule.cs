/*
 * Matches a device to this rule by an SNMP OID prefix and by a MAC pattern in the 'show version'
 * output. It then reads inventory and the system name from the 'show system' and 'show system id'
 * outputs. The constructor fills the inherited matchFeatureCriteria. ParseInventory passes both
 * outputs, in the attribute's order, to FromSystem, which scans the first output line by line and
 * takes the serial number from the second.
 */
using CSAWrapper.Cli;
using NDEngine.General;
using NDEngine.Utils;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.CLI.ParsingRules
{
    public class Show2Rule : CLIBruteForceMatchingBase, ICLIInvetoryParser, ICLIPasrser, ICLISysNameParser, ICLIUIVendorInfo
    {
        public Show2Rule()
        {
            matchFeatureCriteria = new CLISmartMatchCriteria()
            {
                OIDs = new string[] { "1.3.6.1.4.1.674.10895." },

                RuleMatchingCriteria = new CLIRuleMatchingCriteria()
                {
                    CommandMatchingCriterias = new List<CLICommandMatchingCriteria>()
                     {
                         new CLICommandMatchingCriteria()
                         {
                             Command = "show version",
                             MatchingPatern = @"Burned In MAC Address(.)*(\s)(?<mac>[A-F0-9(.)]+)",
                             VendorByMACPattern = "^Dell",
                         }
                     }
                }
            };
        }
        public CLISmartMatchCriteria SmartCriteriaForUI
        {
            get
            {
                return new CLISmartMatchCriteria()
                {
                    Vendors = new string[] { "Dell Inc." },
                };
            }
        }
        [InvetoryParsing("show system", "show system id")]
        public INode ParseInventory(string[] results)
        {
            // Both outputs are required: results[0] is the 'show system' output and results[1] is
            // the 'show system id' output, matching the attribute's order.
            if (results == null || results.Count() < 2)
                return null;
            var rez = FromSystem(results[0], results[1]);
            // An entry without both a model ID and a serial number is dropped, so the caller gets
            // null instead of a partial node.
            if (string.IsNullOrEmpty(rez?.PID) || string.IsNullOrEmpty(rez?.SN))
                return null;
            return new HierachicalInfo() { InventoryInfoPart = rez };
        }

        public static HierachicalInfo.InventoryInfoEx FromSystem(string system, string id)
        {
            var rez = new HierachicalInfo.InventoryInfoEx();
            // Splitting on both '\r' and '\n' leaves empty strings between CRLF pairs, which are
            // filtered out. The keys are tested in order, so a line that yields a model ID is
            // never checked for the other keys. A later matching line overwrites an earlier value.
            foreach (var line in system.Split('\r', '\n').Where(cur => !string.IsNullOrEmpty(cur)).Select(cur => cur.Trim()))
            {
                var oL = line.ExtractFromLine("System Model ID");
                if (!string.IsNullOrEmpty(oL))
                {
                    rez.PID = oL;
                }
                else if (!string.IsNullOrEmpty(oL = line.ExtractFromLine("Burned In MAC Address")))
                {
                    rez.MACAddress = GeneralUtils.FixMacAddress(oL);
                }
                else if (!string.IsNullOrEmpty(oL = line.ExtractFromLine("Machine Type")))
                {
                    rez.Description = oL;
                }

            }

            // The serial number comes only from the second output; ParseInventory rejects the
            // result when it is null or empty.
            rez.SN = id.ExtractByKeyWordFromText("Serial Number");
            return rez;
        }

        [SystemNameParsing("show system")]
        public string ParseSysName(string[] results)
        {
            if (results == null || results.Count() < 1)
                return null;
            return results[0].ExtractByKeyWordFromText("System Name");
        }
    }
}
