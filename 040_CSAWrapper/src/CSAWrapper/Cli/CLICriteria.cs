using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CSAWrapper.Cli
{
    /// <summary>
    /// Shows the matching fields while debugging; SysObjIdsList is never null after either
    /// constructor.
    /// </summary>
    [DebuggerDisplay(@"FeaturePrefix <{FeaturePrefix}> OsType <{OsType}> Vendor <{Vendor}> SysObjIds.Count <{SysObjIdsList.Count}>")]
    public class CliFeatureCriteria
    {
        public string FeaturePrefix { get; set; }
        public List<string> SysObjIdsList { get; set; }

        public string OsType { get; set; }

        public string Vendor { get; set; }

        public bool IsActive { get; set; }

        #region .ctor

        public CliFeatureCriteria()
        {
            SysObjIdsList = new List<string>();
        }

        public CliFeatureCriteria(string featurePrefix, string osType, string vendor, List<string> lstSysObjIds)
        {
            FeaturePrefix = featurePrefix;
            // OsType and Vendor are stored upper-cased so they compare consistently; null stays
            // null.
            OsType = osType?.ToUpper();
            Vendor = vendor?.ToUpper();
            SysObjIdsList = new List<string>();
            if (lstSysObjIds != null)
            {
                SysObjIdsList.AddRange(lstSysObjIds);
            }
        }
        #endregion
        /// <summary>
        /// An entry matches on exact equality, or as a prefix once trailing '*' characters are
        /// removed; without a '*' the prefix must end at a dot, so "1.3.6.1.4.1.9.*" and
        /// "1.3.6.1.4.1.9" match "1.3.6.1.4.1.9.1.516", but "1.3.6.1.4.1.9.1.51" does not. A null
        /// device OID only equals a null entry.
        /// </summary>
        public bool IsMatchSysOidsCriteria(string deviceSysOID)
        {
            return SysObjIdsList.Any(oid => oid == deviceSysOID || (deviceSysOID != null && deviceSysOID.StartsWith(oid.TrimEnd(new char[] { '*' }))
                && (oid.Length == 0 || oid.EndsWith("*") || oid.EndsWith(".") || deviceSysOID[oid.Length] == '.')));
        }
    }

    public class CLISmartMatchCriteria
    {
        public IEnumerable<string> OIDs { get; set; }
        public IEnumerable<string> Vendors { get; set; }
        /// <summary>
        /// Matches when, with checkOIDs set, any known OID satisfies the criteria's OID list, or
        /// when a vendor equals the criteria vendor ignoring case. Any two vendors that both start
        /// with "Cisco" also count as equal.
        /// </summary>
        public bool IsMatch(CliFeatureCriteria cliFeatureCriteria, bool checkOIDs)
        {
            if (checkOIDs)
            {
                if (cliFeatureCriteria?.SysObjIdsList != null &&
                    this.OIDs != null &&
                    this.OIDs.Any(c => cliFeatureCriteria.IsMatchSysOidsCriteria(c)))
                {
                    return true;
                }
            }

            // Unlike the OID branch, this dereferences cliFeatureCriteria without a null check, so
            // callers must pass a non-null criteria.
            if (!string.IsNullOrEmpty(cliFeatureCriteria.Vendor)
                && this.Vendors != null
                && this.Vendors.Any(c => c.Equals(cliFeatureCriteria.Vendor, StringComparison.InvariantCultureIgnoreCase) ||
                         (c.StartsWith("Cisco", StringComparison.InvariantCultureIgnoreCase) &&
                          cliFeatureCriteria.Vendor.StartsWith("Cisco", StringComparison.InvariantCultureIgnoreCase))))
            {
                return true;
            }


            return false;
        }
        public CLIRuleMatchingCriteria RuleMatchingCriteria { get; set; }
    }

    public class CLICommandMatchingCriteria
    {
        /// <summary>
        /// The command to run if not banner or ssh match
        /// </summary>
        public string Command { get; set; }
        /// <summary>
        /// Pattern to found in command result <br/>
        /// like CSA.*$<br/>
        /// if match out put GUESS_VENDOR/VendorByMACPattern
        /// </summary>
        public string MatchingPatern { get; set; }

        /// <summary>
        /// When matching success, if not set will use the Guess Vendor else use the set vendor
        /// <remarks>Must be equals to NodeDAO VendorKey</remarks>
        /// </summary>
        public string VendorByMACPattern { get; set; }
    }

    public class CLIRuleMatchingCriteria
    {
        public string SSHVersionMatchPatern { get; set; }

        public string BannerMatchPattern { get; set; }

        public List<CLICommandMatchingCriteria> CommandMatchingCriterias { get; set; }

    }
}
