/*
 * Shared matching logic for CLI rules; a derived constructor fills matchFeatureCriteria. SNMP
 * matching reads the device's SNMP proxy, and command matching reads collected CLI output; both
 * defer to the same criteria object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSAWrapper.Cli;
using NDClientWrapper;
using NDEngine.General;

namespace NDEngine.CLI.ParsingRules
{
    public class CLIBruteForceMatchingBase
    {
        /// <summary>
        /// Derived classes must assign this in their constructor, because both matching methods
        /// dereference it without a null check.
        /// </summary>
        protected CLISmartMatchCriteria matchFeatureCriteria;


        public virtual bool IsInvokeBruteForce(Device device, NDClientWrapper.CLIServerVersionInfo cLIServerVersionInfo, ref bool IsMatchdeBySNMP)
        {
            // Brute force is skipped only when SNMP matching is active, the device fails the SNMP
            // match and full live discovery is off. For example, with matching active and no SNMP
            // proxy, IsMatchedBySNMP is false, so the result rests on FullLiveDiscovery.
            return !cLIServerVersionInfo.IsSNMPMatchingActive || IsMatchedBySNMP(device) || cLIServerVersionInfo.FullLiveDiscovery;
        }

        public virtual bool IsMatchedBySNMP(Device device)
        {
            bool ret = false;
            // Only the first SNMPProxy is consulted. A device with none returns false.
            var snmpData = device.EntityProxies.OfType<SNMPProxy>().FirstOrDefault();
            if (snmpData != null)
            {
                var syuObjId = snmpData.ReadObject(SnmpConsts.SysOid);
                var syuDescr = snmpData.ReadObject(SnmpConsts.SysDescr);
                ret = matchFeatureCriteria.IsMatch(syuObjId, syuDescr);
            }

            return ret;

        }

        public bool IsMatchCommands(Dictionary<string, string> results)
        {
            return matchFeatureCriteria.IsMatchCommands(results);
        }

        /// <summary>
        /// Defaults to true unless a rule sets it.
        /// </summary>
        public bool EnforceEnable { get; set; } = true;
        public CLISmartMatchCriteria MatchFeatureCriteria => matchFeatureCriteria;
        public bool CanBeUsedForSmartLogic
        {
            get
            {
                return true;
            }
        }
    }

    public class DelayedMatchingCommandInfo
    {
        public Func<string, bool> CommandPrefixMatching { get; set; } = null;
        public Func<string, Dictionary<string, string>, IEnumerable<string>> CommandFromResult { get; set; } = null;
    }



}
