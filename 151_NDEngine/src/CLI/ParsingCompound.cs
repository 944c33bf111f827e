/*
 * Declares attributes that tag parser members with the CLI commands they handle, one attribute
 * type per data category, plus a marker attribute and a trivial first-result parser.
 * CLIBruteForceMatchingBase decides whether a parser applies to a device, using criteria held in
 * matchFeatureCriteria. The checks run in order: the device's SNMP sysOID against known OID
 * prefixes, then the server's SSH version string, then its login banner. IsMatchCommands can then
 * test command outputs against regex patterns, optionally narrowed by the vendor found from a MAC
 * address. ParsingNode and ParsingNodeEx pair an invoker object with either raw commands or
 * inherited method nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDCliClient;
using NDEngine;
using CSAWrapper;
using CSAWrapper.Cli;
using System.Text.RegularExpressions;
using log4net;
using System.Reflection;
using NDEngine.General;
using static NDEngine.Discovery;
using NDEngine.Utils;
using Newtonsoft.Json.Linq;

namespace NDEngine.CLI
{
    public class ParsingAttribute: Attribute
    {
        private string[] commands;

        /// <summary>
        /// With params, tagging a member with no arguments stores an empty array. Passing an
        /// explicit null stores null.
        /// </summary>
        public ParsingAttribute(params string[] commands)
        {
            this.commands = commands;
        }

        public string[] Commands
        {
            get
            {
                // Returns a copy, so callers cannot change the array stored in the attribute.
                // Returns null when null was stored.
                return commands?.ToArray();
            }
        }
    }

    public class InvetoryParsingAttribute : ParsingAttribute
    {
        public InvetoryParsingAttribute(params string[] commands): base(commands)
        {

        }
    }

    public class SystemNameParsingAttribute : ParsingAttribute
    {
        public SystemNameParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class ApNeighboursParsingAttribute : ParsingAttribute
    {
        public ApNeighboursParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class ArpDistributionParsingAttribute : ParsingAttribute
    {
        public ArpDistributionParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class IPAddresesFromIntfParsingAttribute : ParsingAttribute
    {
        public IPAddresesFromIntfParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class IPAddresessParsingAttribute : ParsingAttribute
    {
        public IPAddresessParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class IterfacesParsingAttribute : ParsingAttribute
    {
        public IterfacesParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class ConnectivityParsingAttribute : ParsingAttribute
    {
        public ConnectivityParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class SwInfoParsingAttribute : ParsingAttribute
    {
        public SwInfoParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class ConfigFileParsingAttribute : ParsingAttribute
    {
        public ConfigFileParsingAttribute(params string[] commands) : base(commands)
        {

        }
    }

    public class CLIBasedBySNMPAttribute : Attribute
    {
        public CLIBasedBySNMPAttribute()
        {

        }
    }


    public class BaseStringParserLogic
    {
        /// <summary>
        /// Only the first entry is considered. A null array, an empty array, or a first entry that
        /// is null or empty all give null.
        /// </summary>
        public static string Parse(string[] results)
        {
            var res = results?.FirstOrDefault();

            if (string.IsNullOrEmpty(res))
            {
                return null;
            }

            return res;
        }
    }

    /// <summary>
    /// Derived classes supply matchFeatureCriteria. While it is null, every matching method returns
    /// false and TemplateName is null.
    /// </summary>
    public abstract class CLIBruteForceMatchingBase: ICLIBruteForceMatching, ICLIPasrser
    {
        /// <summary>
        /// Static on the base class, so every derived parser shares this one logger, named after
        /// CLIBruteForceMatchingBase.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected CLISmartMatchCriteria matchFeatureCriteria;

        public CLISmartMatchCriteria MatchFeatureCriteria
        {
            get
            {
                return matchFeatureCriteria;
            }
        }
        public virtual bool CanBeUsedForSmartLogic
        {
            get
            {
                return false;
            }
        }
        public virtual bool EnforceEnable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a display label from each OID in the criteria: the OID as reformatted by
        /// UpdateOIDForUI, then " - " and the vendor name looked up from the OID's vendor number.
        /// Labels are joined with ", or ", so two OIDs A and B give "A' - V1, or B' - V2".
        /// </summary>
        public string TemplateName
        {
            get
            {
                if (matchFeatureCriteria?.OIDs == null || !matchFeatureCriteria.OIDs.Any())
                {
                    return null;
                }
                
                return string.Join(", or ", matchFeatureCriteria?.OIDs?.Select(c => ParsingCompound.UpdateOIDForUI(c) 
                + " - " + NddbDal.GetVendorName(Device.GetVendorNumberFromSysOID(c))));
            }
        }

        /// <summary>
        /// The ref flag is reset first, so it is true only when the sysOID check decided the
        /// result. An SNMP match returns true even if no RuleMatchingCriteria exist. The SSH
        /// version pattern is tried only when ProtocolType equals "SSH" exactly, and the banner
        /// pattern is tried for any protocol. A regex error, such as an invalid pattern, is logged
        /// and gives false.
        /// </summary>
        public virtual bool IsInvokeBruteForce(Device device, global::NDClientWrapper.CLIServerVersionInfo cLIServerVersionInfo, ref bool isMatchdeBySNMP)
        {
            isMatchdeBySNMP = false;
            if (IsMatchedBySNMP(device))
            {
                isMatchdeBySNMP = true;
                return true;
            }

            if (matchFeatureCriteria?.RuleMatchingCriteria == null)
            {
                return false;
            }

            try
            {
                if (cLIServerVersionInfo?.ProtocolType == "SSH")
                {
                    if (!string.IsNullOrEmpty(cLIServerVersionInfo?.Version) && !string.IsNullOrEmpty(matchFeatureCriteria.RuleMatchingCriteria.SSHVersionMatchPatern))
                    {
                        if (Regex.IsMatch(cLIServerVersionInfo?.Version, matchFeatureCriteria.RuleMatchingCriteria.SSHVersionMatchPatern))
                        {
                            return true;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(cLIServerVersionInfo?.IntialBuffer) && !string.IsNullOrEmpty(matchFeatureCriteria.RuleMatchingCriteria.BannerMatchPattern))
                {
                    if (Regex.IsMatch(cLIServerVersionInfo?.IntialBuffer, matchFeatureCriteria.RuleMatchingCriteria.BannerMatchPattern))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                return false;
            }

            return false;
        }

        public bool IsMatchedBySNMP(Device device)
        {
            if(!string.IsNullOrEmpty(device.SysOID))
            {
                if (matchFeatureCriteria?.OIDs != null && matchFeatureCriteria.OIDs.Any(c => device.SysOID.StartsWith(c)))
                {
                    return true;
                }
            }

            return false;
        }

        public virtual bool IsIgnoreRule
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as any single criterion passes. Output is looked up by the
        /// criterion's command text, so results must be keyed by the same command strings. A
        /// criterion that throws is logged and counted as a miss, and the remaining criteria are
        /// still tried.
        /// </summary>
        public bool IsMatchCommands(Dictionary<string, string> results)
        {
            if (matchFeatureCriteria?.RuleMatchingCriteria?.CommandMatchingCriterias == null || results == null)
            {
                return false;
            }

            return matchFeatureCriteria.RuleMatchingCriteria.CommandMatchingCriterias.Any(cr =>
            {
                try
                {
                    string resultPerCommand = null;
                    // A command with no captured output makes this criterion fail, not throw.
                    if (results.TryGetValue(cr.Command, out resultPerCommand))
                    {
                        var mr = Regex.Match(resultPerCommand, cr.MatchingPatern);
                        if (mr.Success)
                        {
                            //No extra criteria
                            if (string.IsNullOrEmpty(cr.VendorByMACPattern))
                            {
                                return true;
                            }

                            // Needs a named group "mac" in MatchingPatern. If that group is
                            // missing or did not capture, Value is empty and the criterion fails
                            // whenever a vendor pattern is set.
                            string mac = mr.Groups["mac"].Value;

                            if (!string.IsNullOrEmpty(mac))
                            {
                                string macConvert = mac.ToSyncMACAddress();

                                var vendor = VendorFromMACHelper.GetVendor(macConvert);

                                if (!string.IsNullOrEmpty(vendor))
                                {
                                    //due to 00-03-6B <> 00:03:6B
                                    return
                                        Regex.IsMatch(vendor, cr.VendorByMACPattern, RegexOptions.IgnoreCase);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex.ToString());
                    return false;
                }

                return false;
            });
        }
    }


    public class ParsingNode<T>
    {
        /// <summary>
        /// Public fields tie the object whose members do the parsing to the command strings whose
        /// output it receives.
        /// </summary>
        public T InvokerObject;
        public string[] Commands;
    }

    public class ParsingNodeEx<T>
    {
        public T InvokerObject;
        /// <summary>
        /// Same pairing as ParsingNode, but each node carries its own send, parse and follow-up
        /// command logic.
        /// </summary>
        public InheritedMethodNode[] InheritedMethodNodes;
    }
}
