/*
 * Plain data holders that carry CLI command steps and their settings between discovery stages.
 * ExtendedRequedParam bundles commands to send, attribute lists to set, an enable flag, a cleanup
 * callback and client parameters, and its static helper merges the attribute maps of many bundles
 * into one. InheritedMethodNode describes one step: the commands it sends, the commands whose
 * output is parsed (ForceParseCommands overrides BasicCommands), and where its delayed commands
 * come from. Delayed commands come either from the fixed DelayedBasicCommands bundle or from
 * calling GenerateNextCommandMethods with no input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDCliClient;
using NDEngine;
using CSAWrapper;
using log4net;
using NDEngine.General;
using static NDEngine.Discovery;
using NDEngine.Utils;
using Newtonsoft.Json.Linq;
using NDEngine.CLI;
using static NDEngine.CLI.ParsingCompound;

namespace NDEngine.CLI
{
    public class DelayedMatchingCommandInfo
    {
        public string DelayedMatchingCommand { get; set; }
        public Func<string, bool> CheckResponseForMatching { get; set; }
    }

    public class UICLICommandInfo
    {
        public string Command { get; set; }
        public string Vendor { get; set; }
        public string OID { get; set; }
        public string Area { get; set; }
    }

    public class ArpDistributionData
    {
        public IEnumerable<Tuple<string, string>> AddressesWithMask { get; set; }
        public IEnumerable<Tuple<string, string>> AdressesWithMACToDistribue { get; set; }
    }

    public class ExtendedRequedParam
    {
        public IEnumerable<string> Commands { get; set; }
        public Dictionary<string, IEnumerable<CliAttrNode>> AttrToSet { get; set; }
        public bool InvokeEnable { get; set; }
        public Action<CliCommandResult> CleanupMethod { get; set; }
        public global::NDClientWrapper.ExtendedCLParams CLIParams { get; set; }

        /// <summary>
        /// Merges attribute maps by key. Bundles whose AttrToSet is null, and entries whose list is
        /// null or empty, are skipped, and lists under the same key are concatenated instead of
        /// clashing. Example: {"a":[x]} and {"a":[y],"b":[]} give {"a":[x,y]}, and "b" is dropped.
        /// A null argument returns null.
        /// </summary>
        public static Dictionary<string, IEnumerable<CliAttrNode>> GetAttrMapFromList(IEnumerable<ExtendedRequedParam> extendedRequedtParams)
        {
            if (extendedRequedtParams == null)
            {
                return null;
            }

            var attrMapClr = extendedRequedtParams.Where(c => c.AttrToSet != null);

            if (attrMapClr == null)
            {
                return null;
            }

            var res = attrMapClr.SelectMany(c => c.AttrToSet.Where(p => p.Value != null && p.Value.Any()));

            if (res == null)
            {
                return null;
            }

            // ToList makes each merged list concrete, so later enumeration does not re-run the
            // grouping query.
            return res.GroupBy(p => p.Key).ToDictionary(p => p.Key, p => p.SelectMany(c1 => c1.Value).ToList().AsEnumerable());
        }
    }

    public class InheritedMethodNode
    {
        public string[] BasicCommands { get; set; }
        public string Prefix { get; set; }
        public string[] ForceParseCommands { get; set; }
        /// <summary>
        /// Falls back to BasicCommands when ForceParseCommands is null or has no entries, so output
        /// is parsed for the same commands that were sent unless an override is set.
        /// </summary>
        public string[] ParseCommands
        {
            get
            {
                if (ForceParseCommands == null || (!ForceParseCommands.Any()))
                {
                    return BasicCommands;
                }

                return ForceParseCommands;
            }
        }
        public ExtendedRequedParam DelayedBasicCommands { get; set; }
        public Func<General.DiscoveryNode, bool> ApplyMethodNodeCriteriaForDiscoveryNode { get; set; }
        /// <summary>
        /// arg1 - all result from current command
        /// arg2 - Discovery configuation
        /// results - all result from curreent commad
        /// </summary>
        public Func<string[], General.DiscoveryConfiguration, IEnumerable<ExtendedRequedParam>> GenerateNextCommandMethods { get; set; }
        public bool IsDelayed { get; set; }

        /// <summary>
        /// Checks sources in a fixed order. A fixed DelayedBasicCommands with at least one command
        /// wins. Otherwise, if IsDelayed is set, the generator is called with both arguments null,
        /// so a generator used this way must handle null results and configuration. If neither
        /// source applies, or the generator returns null, the result is null, not an empty
        /// sequence.
        /// </summary>
        public IEnumerable<ExtendedRequedParam> GetDelayedCommands()
        {
            if (DelayedBasicCommands?.Commands != null && DelayedBasicCommands.Commands.Any())
            {
                return new ExtendedRequedParam[] { DelayedBasicCommands };
            }

            if (IsDelayed && GenerateNextCommandMethods != null)
            {
                var commands = GenerateNextCommandMethods(null, null);
                if (commands != null)
                {
                    // ToArray runs the generator's sequence once, so callers do not trigger lazy
                    // work again.
                    return commands.ToArray();
                }
            }

            return null;
        }
    }
}
