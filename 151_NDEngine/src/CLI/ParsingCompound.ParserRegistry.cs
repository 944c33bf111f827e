/*
 * Builds a single registry of CLI output parsers, found by reflection in this assembly, and
 * answers parse and command-list queries against it. The static constructor loads the shared
 * instance once. Load creates an instance of each concrete ICLIPasrser class and files it into
 * per-interface lists. Each ParsingNode entry holds command ids taken from parsing attributes;
 * each ParsingNodeEx entry holds inherited method nodes. Load also records brute-force matchers,
 * delayed matchers and per-SysOID command lists. The Parse methods pass command-to-output maps
 * through the FindMatching helpers, which try nodes in registration order and return the first
 * usable result with the matcher's criteria. Other members collect command lists for the UI,
 * choose brute-force or delayed commands for a device, and build a parent-to-children command
 * tree.
 */
using CSAWrapper.Cli;
using static NDEngine.Discovery;
using NDCliClient;
using NDClientWrapper;
using static NDEngine.Discovery;
using NDEngine.General;
using static NDEngine.General.HierachicalInfo;
using NDEngine.General.Managers;
using NDEngine.Output;
using Device = NDEngine.General.Device;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NDEngine.CLI
{
    /// <summary>
    /// The registries are instance fields, but Load is private and is called only from the static
    /// constructor on s_ParsingCompond. An object made with the public constructor therefore keeps
    /// every list empty.
    /// </summary>
    public class ParsingCompound
    {
        #region private members
        /// <summary>
        /// Shared instance returned by Inst and used by GetCommandsDefenition; the static
        /// constructor fills it before any static member is reached.
        /// </summary>
        static ParsingCompound s_ParsingCompond = new ParsingCompound();
        /// <summary>
        /// Every list keeps the order in which Load met the types. The FindMatching helpers stop at
        /// the first node that yields a result, so this order decides which parser wins when
        /// several could parse the same output.
        /// </summary>
        private List<ParsingNode<ICLIInvetoryParser>> inventoryParsers = new List<ParsingNode<ICLIInvetoryParser>>();
        private List<ParsingNode<ICLISysNameParser>> sysNameParsers = new List<ParsingNode<ICLISysNameParser>>();
        private List<ParsingNode<ICLIArpDistributionParser>> arpDistributerParsers = new List<ParsingNode<ICLIArpDistributionParser>>();
        private List<ParsingNode<ICLIAddressesParser>> addresessParsesr = new List<ParsingNode<ICLIAddressesParser>>();
        private List<ParsingNode<ICLIIntefacesParser>> ineterfacesParsers = new List<ParsingNode<ICLIIntefacesParser>>();
        /// <summary>
        /// Ex lists hold inherited method nodes instead of command arrays; FindMatchingEx and
        /// FindMatchingColEx hand each of their parsers the whole results dictionary, without
        /// picking outputs by command.
        /// </summary>
        private List<ParsingNodeEx<ICLIIntefacesParserEx>> ineterfacesParserExs = new List<ParsingNodeEx<ICLIIntefacesParserEx>>();
        private List<ParsingNode<ICLIConnectivityNodesParser>> connectivityNodeParsers = new List<ParsingNode<ICLIConnectivityNodesParser>>();
        private List<ParsingNode<ICLISWInfoParser>> swParsers = new List<ParsingNode<ICLISWInfoParser>>();
        private List<ParsingNode<ICLIAPNeighboursParser>> apNeighboursParser = new List<ParsingNode<ICLIAPNeighboursParser>>();
        private List<ParsingNodeEx<ICLIWifiClientParser>> wifiClientParsers = new List<ParsingNodeEx<ICLIWifiClientParser>>();
        /// <summary>
        /// Each entry's Commands merges the parsing-attribute ids of all public methods of the type
        /// with the basic commands of its inherited method nodes.
        /// </summary>
        private List<ParsingNode<ICLIBruteForceMatching>> bruteForceMatchingParsers = new List<ParsingNode<ICLIBruteForceMatching>>();
        /// <summary>
        /// Keyed by a matcher's delayed matching command. The first type that registers a command
        /// keeps it, because Load skips keys that are already present.
        /// </summary>
        private Dictionary<string, ParsingNode<ICLIBruteForceMatchingDelayed>> delayedBurteForceMatching = new Dictionary<string, ParsingNode<ICLIBruteForceMatchingDelayed>>();
        /// <summary>
        /// Matchers whose inherited nodes carry delayed basic commands or are flagged IsDelayed;
        /// GetDelayedCommands picks from these.
        /// </summary>
        private List<ParsingNodeEx<ICLIBruteForceMatching>> delayedbruteForceMatchingParsers = new List<ParsingNodeEx<ICLIBruteForceMatching>>();
        private List<ParsingNode<ICLIConfigFileParser>> configFileParsers = new List<ParsingNode<ICLIConfigFileParser>>();
        private List<ParsingNodeEx<ICLIConfigFileParserEx>> configFileParserExs = new List<ParsingNodeEx<ICLIConfigFileParserEx>>();
        private List<ParsingNodeEx<ICLIBatfishFileEx>> batfishParserExs = new List<ParsingNodeEx<ICLIBatfishFileEx>>();
        /// <summary>
        /// Filled in Load from each parser that implements ICLIUIBasicInfo.
        /// </summary>
        private List<UICLICommandInfo> basicCLCommandInfo = new List<UICLICommandInfo>();
        /// <summary>
        /// Maps an OID to the commands of a parser method marked with CLIBasedBySNMPAttribute;
        /// HandleType fills it and GetCLCommandsPerSysOID() returns it as is.
        /// </summary>
        private Dictionary<string, List<string>> perSysOidCommand = new Dictionary<string, List<string>>();
        public ParsingCompound()
        {
        }

        /// <summary>
        /// Each matching type is instantiated through its parameterless constructor.
        /// Activator.CreateInstance throws when a type has none, and since this runs inside the
        /// static constructor, the exception would leave ParsingCompound unusable.
        /// </summary>
        private void Load()
        {
            Assembly assembly = GetType()?.Assembly;
            if (assembly != null)
            {
                // Only non-abstract classes that list ICLIPasrser among their interfaces are
                // considered; interface inheritance counts, since GetInterfaces returns all
                // implemented interfaces.
                foreach (Type cur in assembly.GetTypes().Where(c => c.IsClass && !c.IsAbstract && c.GetInterfaces().Contains(typeof(ICLIPasrser))))
                {
                    object obj = Activator.CreateInstance(cur);

                    ICLIBruteForceMatching cLIBruteForceMatching = obj as ICLIBruteForceMatching;
                    if (cLIBruteForceMatching != null)
                    {
                        // The continue skips the rest of the loop body for an ignored rule, so
                        // that object also misses the per-interface HandleType calls and the UI
                        // command collection below.
                        if (cLIBruteForceMatching is CLIBruteForceMatchingBase &&
                            (cLIBruteForceMatching as CLIBruteForceMatchingBase).IsIgnoreRule)
                        {
                            continue;
                        }

                        // Takes, for each public method, the first constructor argument of its
                        // first parsing attribute. That argument is read as a string array, and
                        // the arrays are flattened and de-duplicated. For example, methods tagged
                        // {"show version"} and {"show version", "show inventory"} give ["show
                        // version", "show inventory"].
                        string[] ids = cur.GetMethods()?.Select(m => m.CustomAttributes?.FirstOrDefault(cur => IsOfParsingAttribute(cur))?.ConstructorArguments?.FirstOrDefault()).Where(cur2 => cur2 != null).Select(arg => (arg.Value.Value as System.Collections.ObjectModel.ReadOnlyCollection<System.Reflection.CustomAttributeTypedArgument>)?.Select(cur => cur.Value as string)).Where(cur => cur != null).SelectMany(cur => cur).Distinct()?.ToArray();

                        if (cLIBruteForceMatching is ICLIInheritedMethodNodeGetter)
                        {
                            // Asks the matcher for the inherited method nodes of every public
                            // method name, keeping the BasicCommands of each node that has them.
                            IEnumerable<string> ids1 = cur.GetMethods()?.Select(c => (cLIBruteForceMatching as ICLIInheritedMethodNodeGetter).GetInheritedMethodNode(c.Name))?.Where(c => c != null)?.SelectMany(c => c?.Where(c1 => c1.BasicCommands != null)?.SelectMany(c1 => c1.BasicCommands))?.Where(c => c != null);
                            // When the attribute scan found nothing, the inherited commands are
                            // used alone. Otherwise the two sets are unioned, so a command listed
                            // in both places appears once.
                            ids = ids == null ? ids1?.ToArray() : (ids1 != null ? ids.Union(ids1).Distinct().ToArray() : ids);

                            // Keeps only inherited nodes that are delayed, either through a
                            // non-empty DelayedBasicCommands list or the IsDelayed flag. A type
                            // with at least one such node is added to
                            // delayedbruteForceMatchingParsers.
                            IEnumerable<InheritedMethodNode> oidInheritedNodes = cur?.GetMethods()?.Select(c => (cLIBruteForceMatching as ICLIInheritedMethodNodeGetter).GetInheritedMethodNode(c.Name))?.Where(c => c != null)?.SelectMany(c => c?.Where(c1 => (c1.DelayedBasicCommands?.Commands != null && c1.DelayedBasicCommands.Commands.Any()) || c1.IsDelayed));
                            if (oidInheritedNodes != null && oidInheritedNodes.Any())
                            {
                                delayedbruteForceMatchingParsers.Add(
                                    new ParsingNodeEx<ICLIBruteForceMatching>
                                    {
                                        InheritedMethodNodes = oidInheritedNodes.ToArray(),
                                        InvokerObject = cLIBruteForceMatching
                                    });
                            }
                        }


                        // A matcher with no command ids is not registered as a brute-force parser,
                        // and it cannot appear in delayedBurteForceMatching either.
                        if (ids != null && ids.Any())
                        {
                            ParsingNode<ICLIBruteForceMatching> parsingNode = new ParsingNode<ICLIBruteForceMatching>
                            {
                                Commands = ids,
                                InvokerObject = cLIBruteForceMatching
                            };
                            bruteForceMatchingParsers.Add(parsingNode);

                            // Only matchers implementing ICLIBruteForceMatchingDelayed with a
                            // non-empty delayed command are also indexed by that command.
                            string delayedBruteForceMatchingCommand = (cLIBruteForceMatching as ICLIBruteForceMatchingDelayed)?.DelayedMatchingInfo?.DelayedMatchingCommand;
                            if (!string.IsNullOrEmpty(delayedBruteForceMatchingCommand) && !delayedBurteForceMatching.ContainsKey(delayedBruteForceMatchingCommand))
                            {
                                delayedBurteForceMatching.Add(delayedBruteForceMatchingCommand, new ParsingNode<ICLIBruteForceMatchingDelayed>
                                {
                                    Commands = ids,
                                    InvokerObject = cLIBruteForceMatching as ICLIBruteForceMatchingDelayed
                                });
                            }
                        }
                    }

                    // One object can implement several parser interfaces and is then added to each
                    // matching list. The as-cast yields null for an interface the object lacks,
                    // and HandleType returns at once. The method-name strings must equal the
                    // interface method names, because HandleType looks them up by name.
                    HandleType(obj as ICLIInvetoryParser, "ParseInventory", inventoryParsers);
                    HandleType(obj as ICLISysNameParser, "ParseSysName", sysNameParsers);
                    HandleType(obj as ICLIArpDistributionParser, "ParseDistributionData", arpDistributerParsers);
                    HandleType(obj as ICLISWInfoParser, "ParseSWInfo", swParsers);
                    HandleType(obj as ICLIIntefacesParser, "ParseIntefaces", ineterfacesParsers);
                    HandleType(obj as ICLIAddressesParser, "ParseAddresses", addresessParsesr);
                    HandleType(obj as ICLIConnectivityNodesParser, "ParseConnectivityNodes", connectivityNodeParsers);
                    HandleType(obj as ICLIAPNeighboursParser, "ParseAPNeighbours", apNeighboursParser);
                    HandleTypeEx(obj as ICLIWifiClientParser, "ParseWiFiClients", wifiClientParsers);
                    // The Ex registrations go through HandleTypeEx, which uses the object's
                    // ICLIInheritedMethodNodeGetter instead of parsing attributes.
                    HandleTypeEx(obj as ICLIIntefacesParserEx, "ParseIntefaces", ineterfacesParserExs);
                    HandleType(obj as ICLIConfigFileParser, "ParseConfigFile", configFileParsers);
                    HandleTypeEx(obj as ICLIBatfishFileEx, "ParseBatfishFile", batfishParserExs);
                    HandleTypeEx(obj as ICLIConfigFileParserEx, "ParseConfigFile", configFileParserExs);
                    // UI command info is collected from any loaded parser, whether or not it was
                    // registered in a parsing list above.
                    IEnumerable<UICLICommandInfo> uIBasicCommands = (obj as ICLIUIBasicInfo)?.GetBasicCommands();
                    if (uIBasicCommands != null)
                    {
                        basicCLCommandInfo.AddRange(uIBasicCommands);
                    }
                }
            }
        }

        #endregion

        #region Parsers:

        #region Parse system name:
        /// <summary>
        /// FindMatching over a dictionary never returns null. With no match, Item2 is null, so
        /// cliFeatureCriteria is reset to null rather than keeping its incoming value.
        /// </summary>
        public string ParseSystemName(Dictionary<string, string> results, ref CLISmartMatchCriteria cliFeatureCriteria)
        {
            Tuple<string, CLISmartMatchCriteria> parsed = FindMatching(sysNameParsers, results, (c1, c2) => c1.ParseSysName(c2));
            cliFeatureCriteria = parsed?.Item2;
            return parsed?.Item1;
        }

        /// <summary>
        /// Duplicate commands in results are collapsed to their first result before matching; see
        /// the list overload of FindMatching.
        /// </summary>
        public string ParseSystemName(IEnumerable<CliCommandResult> results, ref CLISmartMatchCriteria cliFeatureCriteria)
        {
            cliFeatureCriteria = null;
            Tuple<string, CLISmartMatchCriteria> parsed = FindMatching(sysNameParsers, results, (c1, c2) => c1.ParseSysName(c2));
            cliFeatureCriteria = parsed?.Item2;
            return parsed?.Item1;
        }
        #endregion

        #region Parse Inventory:
        /// <summary>
        /// Returns null when no inventory parser with captured output produces a non-null node.
        /// </summary>
        public INode ParseInventory(Dictionary<string, string> results)
        {
            return FindMatching(inventoryParsers, results, (c1, c2) => c1.ParseInventory(c2))?.Item1;
        }
        #endregion

        #region Parse Arp-Distribution:
        public ArpDistributionData ParsingArpDistributionData(Dictionary<string, string> results)
        {
            return FindMatching(arpDistributerParsers, results, (c1, c2) => c1.ParseDistributionData(c2))?.Item1;
        }
        #endregion

        #region Parse AP-Neighbours:
        /// <summary>
        /// FindMatchingCol returns null when nothing matched, and the null-conditional turns that
        /// into a null result instead of an exception.
        /// </summary>
        public IEnumerable<InventoryInfoEx> ParseAPNeighbours(Dictionary<string, string> results)
        {
            return FindMatchingCol(apNeighboursParser, results, (c1, c2) => c1.ParseAPNeighbours(c2))?.Item1;
        }
        #endregion

        #region Parse Configuration Files:
        public string ParseConfigFiles(Dictionary<string, string> results)
        {
            return FindMatching(configFileParsers, results, (c1, c2) => c1.ParseConfigFile(c2))?.Item1;
        }
        #endregion

        #region Parse Batfish Files:
        /// <summary>
        /// Batfish parsers receive the full results dictionary. Each registered one is called in
        /// order until one returns non-null, whatever commands were captured.
        /// </summary>
        public string ParseBatfishFiles(Dictionary<string, string> results)
        {
            return FindMatchingEx(batfishParserExs, results, (c1, c2) => c1.ParseBatfishFile(c2))?.Item1;
        }
        #endregion

        #region Parse ConnetivitySearchNode:
        public IEnumerable<ConnetivitySearchNode> ParseConnetivitySearchNodes(Dictionary<string, string> results)
        {
            return FindMatchingCol(connectivityNodeParsers, results, (c1, c2) => c1.ParseConnectivityNodes(c2))?.Item1;
        }
        #endregion

        #region Parse SWInfo:
        public SWInfo ParseSWInfo(Dictionary<string, string> results)
        {
            return FindMatching(swParsers, results, (c1, c2) => c1.ParseSWInfo(c2))?.Item1;
        }
        #endregion

        #region Supported Command for inventory:
        /// <summary>
        /// True as soon as any inventory parser lists a command whose output in cliRes is
        /// non-empty. For example, a parser on ["show inventory"] with cliRes {"show inventory":
        /// ""} does not count, while a non-empty output does. A null cliRes gives false.
        /// </summary>
        public bool CommandSupportedForInventory(Dictionary<string, string> cliRes)
        {
            bool bRet = false;
            if (!bRet && cliRes != null)
            {
                foreach (ParsingNode<ICLIInvetoryParser> cur in inventoryParsers)
                {
                    bRet = bRet || (cur.Commands != null && cur.Commands.Any(c1 => { return cliRes.TryGetValue(c1, out string value) && !string.IsNullOrEmpty(value); }));
                    if (bRet)
                    {
                        break;
                    }
                }
            }

            return bRet;
        }

        #endregion

        #region PArse Interfaces:
        /// <summary>
        /// Attribute-based interface parsers are tried first. The Ex parsers, which get the whole
        /// dictionary, are used only when the first pass yields null or an empty sequence.
        /// </summary>
        public IEnumerable<InterfaceInfo> ParseInterfaces(Dictionary<string, string> results)
        {
            var temp = FindMatchingCol(ineterfacesParsers, results, (c1, c2) => c1.ParseIntefaces(c2));
            if (temp?.Item1 == null || !temp.Item1.Any())
            {
                temp = FindMatchingColEx(ineterfacesParserExs, results, (c1, c2) => c1.ParseIntefaces(c2));
            }

            return temp?.Item1;
        }

        /// <summary>
        /// The criteria come from whichever pass produced the result; when neither pass matches,
        /// both outputs are null.
        /// </summary>
        public IEnumerable<InterfaceInfo> ParseInterfaces(IEnumerable<CliCommandResult> results, ref CLISmartMatchCriteria cLISmartMatchCriteria)
        {
            cLISmartMatchCriteria = null;
            var temp = FindMatchingCol(ineterfacesParsers, results, (c1, c2) => c1.ParseIntefaces(c2));
            if (temp?.Item1 == null || !temp.Item1.Any())
            {
                temp = FindMatchingColEx(ineterfacesParserExs, results, (c1, c2) => c1.ParseIntefaces(c2));
            }

            cLISmartMatchCriteria = temp?.Item2;
            return temp?.Item1;
        }

        #endregion

        #region Parse Addresses:
        /// <summary>
        /// Duplicates in the parsed address pairs are removed with ToDistinctByFirst before
        /// returning.
        /// </summary>
        public IEnumerable<Tuple<string, string>> ParseAddresses(Dictionary<string, string> results)
        {
            var temp = FindMatchingCol(addresessParsesr, results, (c1, c2) => c1.ParseAddresses(c2))?.Item1;
            return temp?.ToDistinctByFirst();
        }

        /// <summary>
        /// The criteria are taken from the matching address parser before its result is filtered
        /// with ToDistinctByFirst.
        /// </summary>
        public IEnumerable<Tuple<string, string>> ParseAddresses(IEnumerable<CliCommandResult> results, ref CLISmartMatchCriteria cLISmartMatchCriteria)
        {
            cLISmartMatchCriteria = null;
            var temp = FindMatchingCol(addresessParsesr, results, (c1, c2) => c1.ParseAddresses(c2));
            cLISmartMatchCriteria = temp?.Item2;
            return temp?.Item1?.ToDistinctByFirst();
        }

        #endregion

        #endregion

        #region Find Matching:
        /// <summary>
        /// Turns the result list into a command-to-output map. When a command occurs more than
        /// once, GroupBy keeps source order, so the first result in the sequence wins.
        /// </summary>
        public static Tuple<R, CLISmartMatchCriteria> FindMatching<T, R>(List<ParsingNode<T>> list, IEnumerable<CliCommandResult> results, Func<T, string[], R> method)
        {
            var temp = results.GroupBy(cur => cur.Command).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault().Result);
            return FindMatching<T, R>(list, temp, method);
        }

        /// <summary>
        /// Same duplicate rule as the other list overloads: the first result per command is the one
        /// the Ex parsers see.
        /// </summary>
        public static Tuple<IEnumerable<R>, CLISmartMatchCriteria> FindMatchingColEx<T, R>(List<ParsingNodeEx<T>> list, IEnumerable<CliCommandResult> results, Func<T, Dictionary<string, string>, IEnumerable<R>> method)
        {
            var temp = results.GroupBy(cur => cur.Command).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault().Result);
            return FindMatchingColEx(list, temp, method);
        }

        /// <summary>
        /// Each node's parser gets the whole dictionary. The first non-empty sequence wins; when
        /// nothing matches, the return is null rather than an empty tuple.
        /// </summary>
        public static Tuple<IEnumerable<R>, CLISmartMatchCriteria> FindMatchingColEx<T, R>(List<ParsingNodeEx<T>> list, Dictionary<string, string> results, Func<T, Dictionary<string, string>, IEnumerable<R>> method)
        {
            foreach (ParsingNodeEx<T> cur in list)
            {
                IEnumerable<R> inv = method.Invoke(cur.InvokerObject, results);
                if (inv != null && inv.Any())
                {
                    return new Tuple<IEnumerable<R>, CLISmartMatchCriteria>(inv, (cur.InvokerObject as ICLIBruteForceMatching)?.MatchFeatureCriteria);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds an array with one slot per registered command, in the order of Commands. For
        /// Commands ["a","b"] and results {"b": "out"}, cliStrs is [null, cleaned "out"]. A node
        /// whose slots are all null or empty is skipped without calling its parser. A null result
        /// from a parser moves on to the next node.
        /// </summary>
        public static Tuple<R, CLISmartMatchCriteria> FindMatching<T, R>(List<ParsingNode<T>> list, Dictionary<string, string> results, Func<T, string[], R> method)
        {
            foreach (ParsingNode<T> cur in list)
            {
                if (cur.Commands != null && cur.Commands.Any())
                {
                    string[] cliStrs = new string[cur.Commands.Length];
                    for (int i = 0; i < cur.Commands.Length; i++)
                    {
                        cliStrs[i] = null;
                        string temp = null;
                        if (results.TryGetValue(cur.Commands[i], out temp))
                        {
                            // Each captured output passes through RemoveUnexpectedCLI before the
                            // parser sees it.
                            cliStrs[i] = temp.RemoveUnexpectedCLI();
                        }
                    }

                    if (!cliStrs.All(c => string.IsNullOrEmpty(c)))
                    {
                        R r = method(cur.InvokerObject, cliStrs);
                        if (r != null)
                        {
                            // The criteria are non-null only when the winning parser is also an
                            // ICLIBruteForceMatching.
                            return new Tuple<R, CLISmartMatchCriteria>(r, (cur.InvokerObject as ICLIBruteForceMatching)?.MatchFeatureCriteria);
                        }
                    }
                }
            }

            // Never returns null: with no match the tuple carries default(R) and null criteria, so
            // callers may read Item1 through a null-conditional or directly.
            return new Tuple<R, CLISmartMatchCriteria>(default(R), null);
        }

        /// <summary>
        /// Gathers outputs the same way as FindMatching, but returns the parser object itself, and
        /// only when verifyMethod accepts its non-null result. With no match it returns default(T),
        /// which is null for the interface types used here.
        /// </summary>
        public static T FindMatchingObj<T, R>(List<ParsingNode<T>> list, Dictionary<string, string> results, Func<T, string[], R> method, Func<R, bool> verifyMethod)
        {
            foreach (ParsingNode<T> cur in list)
            {
                if (cur.Commands != null && cur.Commands.Any())
                {
                    string[] cliStrs = new string[cur.Commands.Length];
                    for (int i = 0; i < cur.Commands.Length; i++)
                    {
                        cliStrs[i] = null;
                        string temp = null;
                        if (results.TryGetValue(cur.Commands[i], out temp))
                        {
                            cliStrs[i] = temp.RemoveUnexpectedCLI();
                        }
                    }

                    if (!cliStrs.All(c => string.IsNullOrEmpty(c)))
                    {
                        R r = method(cur.InvokerObject, cliStrs);
                        if (r != null && verifyMethod(r))
                        {
                            return cur.InvokerObject;
                        }
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// No command filtering: each node's parser is called with the full results dictionary
        /// until one returns non-null.
        /// </summary>
        public static Tuple<R, CLISmartMatchCriteria> FindMatchingEx<T, R>(List<ParsingNodeEx<T>> list, Dictionary<string, string> results, Func<T, Dictionary<string, string>, R> method)
        {
            foreach (ParsingNodeEx<T> cur in list)
            {
                R r = method(cur.InvokerObject, results);
                if (r != null)
                {
                    return new Tuple<R, CLISmartMatchCriteria>(r, (cur.InvokerObject as ICLIBruteForceMatching)?.MatchFeatureCriteria);
                }
            }

            return new Tuple<R, CLISmartMatchCriteria>(default(R), null);
        }

        /// <summary>
        /// Collapses duplicate commands to their first result, then delegates to the dictionary
        /// overload.
        /// </summary>
        public static Tuple<IEnumerable<R>, CLISmartMatchCriteria> FindMatchingCol<T, R>(List<ParsingNode<T>> list, IEnumerable<CliCommandResult> results, Func<T, string[], IEnumerable<R>> method)
        {
            var temp = results.GroupBy(cur => cur.Command).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault().Result);
            return FindMatchingCol<T, R>(list, temp, method);
        }

        /// <summary>
        /// Like FindMatching, except that a result counts only as a non-null, non-empty sequence,
        /// and with no match the return is null rather than a tuple.
        /// </summary>
        public static Tuple<IEnumerable<R>, CLISmartMatchCriteria> FindMatchingCol<T, R>(List<ParsingNode<T>> list, Dictionary<string, string> results, Func<T, string[], IEnumerable<R>> method)
        {
            foreach (ParsingNode<T> cur in list)
            {
                if (cur.Commands != null && cur.Commands.Any())
                {
                    string[] cliStrs = new string[cur.Commands.Length];
                    for (int i = 0; i < cur.Commands.Length; i++)
                    {
                        cliStrs[i] = null;
                        string temp = null;
                        if (results.TryGetValue(cur.Commands[i], out temp))
                        {
                            cliStrs[i] = temp.RemoveUnexpectedCLI();
                        }
                    }

                    if (!cliStrs.All(c => string.IsNullOrEmpty(c)))
                    {
                        IEnumerable<R> r = method(cur.InvokerObject, cliStrs);
                        if (r != null && r.Any())
                        {
                            return new Tuple<IEnumerable<R>, CLISmartMatchCriteria>(r, (cur.InvokerObject as ICLIBruteForceMatching)?.MatchFeatureCriteria);
                        }
                    }
                }
            }

            return null;
        }
        #endregion

        #region Commands list:
        /// <summary>
        /// Returns false for every node, so the command loops that AddToList and AddToListEx guard
        /// with it add nothing. Those lists are then filled only from matching criteria and
        /// inherited nodes.
        /// </summary>
        public static bool CanBeUsedForSmart(object node)
        {
            return false;
        }

        /// <summary>
        /// Pairs each OID of the matcher's criteria with a vendor name found from the vendor number
        /// in that OID. Returns null when the node is not a CLIBruteForceMatchingBase or has no
        /// criteria or OIDs. The vendor lookups run lazily, as the result is enumerated.
        /// </summary>
        public static IEnumerable<Tuple<string, string>> GetOIDAndVendor(object node)
        {
            CLIBruteForceMatchingBase cLIBruteForceMatchingBase = node as CLIBruteForceMatchingBase;
            if (!(node is CLIBruteForceMatchingBase))
            {
                return null;
            }

            CLISmartMatchCriteria cLISmartMatchCriteria = cLIBruteForceMatchingBase.MatchFeatureCriteria;
            if (cLISmartMatchCriteria == null)
            {
                return null;
            }

            IEnumerable<string> oIDs = cLISmartMatchCriteria.OIDs;
            if (oIDs == null)
            {
                return null;
            }

            return oIDs.Select(c => new Tuple<string, string>(c, NddbDal.GetVendorName(Device.GetVendorNumberFromSysOID(c))));
        }

        /// <summary>
        /// Adds to ret the non-empty commands in each node's rule-matching criteria. When uiRet is
        /// non-null, it also adds one UI entry per OID and command. For example, a node with OIDs
        /// ["1.2.", "1.3"] and Commands ["x","y"] yields four entries, their OIDs shown as "1.2.*"
        /// and "1.3".
        /// </summary>
        private static void AddToList<I>(List<ParsingNode<I>> list, List<string> ret, List<UICLICommandInfo> uiRet)
        {
            foreach (ParsingNode<I> cur in list.Where(cur => CanBeUsedForSmart(cur.InvokerObject)))
            {
                if (cur.Commands != null)
                {
                    ret.AddRange(cur.Commands);
                }
            }

            IEnumerable<string> temp = list.Select(c => (c.InvokerObject as CLIBruteForceMatchingBase)?.MatchFeatureCriteria?.RuleMatchingCriteria?.CommandMatchingCriterias)?.Where(c => c != null).SelectMany(c => c?.Where(c1 => !string.IsNullOrEmpty(c1.Command)))?.Select(c => c.Command);
            if (temp != null)
            {
                ret.AddRange(temp);
            }

            if (uiRet != null)
            {
                foreach (ParsingNode<I> cur in list)
                {
                    IEnumerable<Tuple<string, string>> oidAndVendors = GetOIDAndVendor(cur.InvokerObject);
                    if (oidAndVendors != null)
                    {
                        foreach (var ven in oidAndVendors)
                        {
                            cur.Commands?.ForEach(c => uiRet.Add(new UICLICommandInfo { Vendor = ven.Item2, Command = c, OID = UpdateOIDForUI(ven.Item1), Area = "CLI Template" }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends "*" to an OID ending in a dot, so "1.3.6." is shown as "1.3.6.*". Any other
        /// value, null included, comes back unchanged.
        /// </summary>
        public static string UpdateOIDForUI(string oid)
        {
            return (oid != null && oid.EndsWith(".")) ? (oid + "*") : oid;
        }

        /// <summary>
        /// Each node's inherited method nodes go into ret1 whether or not CanBeUsedForSmart accepts
        /// it. UI entries pair each OID with the basic commands of the inherited nodes.
        /// </summary>
        private static void AddToListEx<I>(List<ParsingNodeEx<I>> list, List<string> ret, List<InheritedMethodNode> ret1, List<UICLICommandInfo> uiRet)
        {
            foreach (ParsingNodeEx<I> cur in list)
            {
                if (CanBeUsedForSmart(cur.InvokerObject))
                {
                    IEnumerable<string> temp = cur.InheritedMethodNodes?.Where(c => c.BasicCommands != null)?.SelectMany(c => c.BasicCommands);
                    if (temp != null)
                    {
                        ret.AddRange(temp);
                    }
                }
                if (cur.InheritedMethodNodes != null)
                {
                    ret1.AddRange(cur.InheritedMethodNodes);
                }
            }

            // Here only null commands are dropped; an empty-string command from the criteria is
            // added to ret.
            IEnumerable<string> temp2 = list.Select(c => (c.InvokerObject as CLIBruteForceMatchingBase)?.MatchFeatureCriteria?.RuleMatchingCriteria?.CommandMatchingCriterias)?.Where(c => c != null).SelectMany(c => c)?.Where(c => c?.Command != null)?.Select(c => c.Command);
            if (temp2 != null)
            {
                ret.AddRange(temp2);
            }

            if (uiRet != null)
            {
                foreach (ParsingNodeEx<I> cur in list)
                {
                    IEnumerable<Tuple<string, string>> oidAndVendors = GetOIDAndVendor(cur.InvokerObject);
                    if (oidAndVendors != null)
                    {
                        foreach (var ven in oidAndVendors)
                        {
                            cur.InheritedMethodNodes?.Where(c => c.BasicCommands != null)?.SelectMany(c => c.BasicCommands)?.ForEach(c => uiRet.Add(new UICLICommandInfo { Vendor = ven.Item2, Command = c, OID = UpdateOIDForUI(ven.Item1), Area = "CLI Template" }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the distinct collected commands, and a map from each basic command to the
        /// distinct inherited nodes listing it. With node A on ["x","y"] and node B on ["x"], the
        /// map is {"x": [A, B], "y": [A]}. No UI list is passed, so no UI entries are built.
        /// </summary>
        private Tuple<IEnumerable<string>, Dictionary<string, IEnumerable<InheritedMethodNode>>> GetAddCommands(bool loadExtraCommands)
        {
            List<string> ret = new List<string>();
            List<InheritedMethodNode> ret1 = new List<InheritedMethodNode>();
            List<UICLICommandInfo> uiList = null;
            AddToLists(ret, ret1, uiList);
            return new Tuple<IEnumerable<string>, Dictionary<string, IEnumerable<InheritedMethodNode>>>(ret.Distinct(), ret1.Where(c => c.BasicCommands != null)
                        .SelectMany(node => node.BasicCommands.Select(command => new { command, node })).GroupBy(cur => cur.command, n => n.node).ToDictionary(cur => cur.Key, cur => cur.Distinct()));
        }

        /// <summary>
        /// Returns the registry's own dictionary rather than a copy, so changes made by a caller
        /// change what later callers see.
        /// </summary>
        public Dictionary<string, List<string>> GetCLCommandsPerSysOID()
        {
            return perSysOidCommand;
        }

        /// <summary>
        /// Picks the first brute-force node whose matcher reports a match by SNMP for the device.
        /// When that matcher has a template name, the message is stored on the session, which is
        /// created first if the caller passed null. Returns null when no node matches.
        /// </summary>
        public IEnumerable<string> GetCLCommandsPerSysOID(Device device, ref CliRequestSession cliRequestSession)
        {
            ParsingNode<ICLIBruteForceMatching> parsingNode = bruteForceMatchingParsers?.FirstOrDefault(c => c.InvokerObject != null && c.InvokerObject.IsMatchedBySNMP(device));
            if (parsingNode?.InvokerObject != null && parsingNode?.Commands != null)
            {
                string name = (parsingNode.InvokerObject as CLIBruteForceMatchingBase)?.TemplateName;
                if (!string.IsNullOrEmpty(name))
                {
                    string msg = "Matching is found for " + name + " template by system object ID " + device.SysOID + ".";
                    if (cliRequestSession == null)
                    {
                        cliRequestSession = new CliRequestSession();
                    }

                    cliRequestSession.MatchingMessage = msg;
                }
            }

            return parsingNode?.Commands;
        }

        /// <summary>
        /// Runs the same collection walk as GetAddCommands, but with a UI list, and returns only
        /// that list; the plain command and node lists are discarded.
        /// </summary>
        public List<UICLICommandInfo> GetUILists(bool bEnforeCLI)
        {
            List<string> ret = new List<string>();
            List<InheritedMethodNode> ret1 = new List<InheritedMethodNode>();
            List<UICLICommandInfo> ret2 = new List<UICLICommandInfo>();
            AddToLists(ret, ret1, ret2);
            return ret2;
        }

        /// <summary>
        /// Visits the lists in a fixed order, so ret and uiList keep that grouping. Duplicates
        /// across lists are left in place; GetAddCommands removes them with Distinct.
        /// </summary>
        private void AddToLists(List<string> ret, List<InheritedMethodNode> ret1, List<UICLICommandInfo> uiList)
        {
            AddToList(inventoryParsers, ret, uiList);
            AddToList(sysNameParsers, ret, uiList);
            AddToList(arpDistributerParsers, ret, uiList);
            AddToList(addresessParsesr, ret, uiList);
            AddToList(ineterfacesParsers, ret, uiList);
            AddToList(connectivityNodeParsers, ret, uiList);
            AddToList(swParsers, ret, uiList);
            AddToList(apNeighboursParser, ret, uiList);
            AddToListEx(wifiClientParsers, ret, ret1, uiList);
            AddToListEx(ineterfacesParserExs, ret, ret1, uiList);
            AddToList(configFileParsers, ret, uiList);
            AddToListEx(batfishParserExs, ret, ret1, uiList);
        }
        #endregion

        #region Handlers:
        /// <summary>
        /// Registers obj only when the named method carries a parsing attribute whose first
        /// argument is a non-empty string array. The interface check is against the object's
        /// runtime type.
        /// </summary>
        private void HandleType<I>(I obj, string methodName, List<ParsingNode<I>> list)
        {
            if (obj == null)
            {
                return;
            }

            Type type = obj.GetType();
            Type interfaceType = typeof(I);
            if (type.GetInterfaces().Contains(interfaceType))
            {
                MethodInfo method = type.GetMethod(methodName);
                if (method != null)
                {
                    // When no parsing attribute is present, FirstOrDefault returns null and the
                    // method is not registered.
                    var temp = method.CustomAttributes?.FirstOrDefault(cur => IsOfParsingAttribute(cur))?.ConstructorArguments?.FirstOrDefault();
                    if (temp != null)
                    {
                        // A first argument that is not an array gives null here, so the method is
                        // not registered.
                        string[] ids = (temp.Value.Value as System.Collections.ObjectModel.ReadOnlyCollection<System.Reflection.CustomAttributeTypedArgument>)?.Select(cur => cur.Value as string)?.ToArray();
                        if (ids != null && ids.Any())
                        {
                            list.Add(new ParsingNode<I> { InvokerObject = obj, Commands = ids });
                            // Methods also marked with CLIBasedBySNMPAttribute, or a subclass of
                            // it, have their commands indexed by each OID of the matcher's
                            // criteria.
                            if (method.CustomAttributes.Any(cur => cur.AttributeType != null && (cur.AttributeType.IsSubclassOf(typeof(CLIBasedBySNMPAttribute)) || cur.AttributeType == typeof(CLIBasedBySNMPAttribute))))
                            {
                                IEnumerable<string> OIDs = (obj as ICLIBruteForceMatching)?.MatchFeatureCriteria?.OIDs;
                                if (OIDs != null)
                                {
                                    foreach (string oid in OIDs)
                                    {
                                        List<string> curPerSysOidCommand = null;
                                        // Only an OID seen for the first time gets this method's
                                        // ids, with duplicates within ids dropped. When a later
                                        // parser lists the same OID, its commands are not added to
                                        // the existing list.
                                        if (!perSysOidCommand.TryGetValue(oid, out curPerSysOidCommand))
                                        {
                                            curPerSysOidCommand = new List<string>();
                                            perSysOidCommand.Add(oid, curPerSysOidCommand);
                                            foreach (string cur in ids)
                                            {
                                                if (!curPerSysOidCommand.Contains(cur))
                                                {
                                                    curPerSysOidCommand.Add(cur);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts ParsingAttribute itself or any attribute class derived from it.
        /// </summary>
        private static bool IsOfParsingAttribute(CustomAttributeData cur)
        {
            return cur.AttributeType != null && (cur.AttributeType.IsSubclassOf(typeof(ParsingAttribute)) || cur.AttributeType == typeof(ParsingAttribute));
        }

        /// <summary>
        /// Registers obj when it can supply inherited method nodes for methodName, even an empty
        /// array; a null obj or a null answer leaves the list unchanged.
        /// </summary>
        private void HandleTypeEx<I>(I obj, string methodName, List<ParsingNodeEx<I>> list)
        {
            InheritedMethodNode[] ret = (obj as ICLIInheritedMethodNodeGetter)?.GetInheritedMethodNode(methodName);
            if (ret != null)
            {
                list.Add(new ParsingNodeEx<I> { InvokerObject = obj, InheritedMethodNodes = ret });
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// Builds a command tree keyed by prefix plus " ?". For ["show ip route", "show ip"], the
        /// keys are "show ip ?" with ["route"], "show ?" with ["ip", "ip ?"], and "?" with ["show
        /// ?"]. A child is listed bare when it is itself a collected command, and with " ?" when it
        /// has children. The inherited-node map is returned unchanged.
        /// </summary>
        public static Tuple<Dictionary<string, List<string>>, Dictionary<string, IEnumerable<InheritedMethodNode>>> GetCommandsDefenition(bool loadExtraCommands)
        {
            var commands = s_ParsingCompond.GetAddCommands(loadExtraCommands);
            Dictionary<string, string> childParent = new Dictionary<string, string>();
            IEnumerable<string> commandsEnumerable = commands.Item1;
            foreach (string command in commandsEnumerable)
            {
                AddToMap(childParent, command);
            }

            Dictionary<string, List<string>> parentToChildren = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, string> cur in childParent)
            {
                List<string> children = null;
                if (!parentToChildren.TryGetValue(cur.Value, out children))
                {
                    children = new List<string>();
                    parentToChildren[cur.Value] = children;
                }

                children.Add(cur.Key);
            }

            return new Tuple<Dictionary<string, List<string>>, Dictionary<string, IEnumerable<InheritedMethodNode>>>(parentToChildren.ToDictionary(cur => (cur.Key + " ?").Trim(), cur => cur.Value.SelectMany(c1 =>
            {
                List<string> ret = new List<string>();
                // Strips the parent prefix, so for parent "show" and child "show ip" the label is
                // "ip"; the root key "" leaves the child whole.
                string curTemp = c1.Substring(cur.Key.Length)?.Trim();
                if (commands.Item1.Contains(c1))
                {
                    ret.Add(curTemp);
                }

                if (parentToChildren.ContainsKey(c1))
                {
                    ret.Add(curTemp + " ?");
                }

                return ret;
            }).ToList()), commands.Item2);
        }

        /// <summary>
        /// Records, for a command, its parent: the same words minus the last one. It then walks up
        /// the prefixes until it reaches an entry that is already present or a single word. A
        /// single-word command gets the empty string as parent. "a b c" adds c→"a b", "a b"→"a",
        /// and "a"→"".
        /// </summary>
        private static void AddToMap(Dictionary<string, string> childParent, string command)
        {
            string[] temp = command.Split(' ');
            if (temp.Length > 1)
            {
                string commandTemp = string.Join(" ", temp.Take(temp.Length - 1));
                if (!childParent.ContainsKey(command))
                {
                    childParent[command] = commandTemp;
                    AddToMap(childParent, commandTemp);
                }
            }
            else
            {
                childParent[command] = string.Empty;
            }
        }

        /// <summary>
        /// Shared, loaded registry; reading it triggers the static constructor on first use.
        /// </summary>
        public static ParsingCompound Inst
        {
            get
            {
                return s_ParsingCompond;
            }
        }


        /// <summary>
        /// Runs once, before the first access to any static member or instance creation, and loads
        /// the shared instance. An exception here surfaces as TypeInitializationException on every
        /// later use of the type.
        /// </summary>
        static ParsingCompound()
        {
            s_ParsingCompond.Load();
        }

        /// <summary>
        /// A null matcher counts as no match, and isMatchdeBySNMP is then left as it was passed in.
        /// </summary>
        private bool IsInvokeBruteForce(Device device, ICLIBruteForceMatching cLIBruteForceMatching, CLIServerVersionInfo cLIServerVersionInfo, ref bool isMatchdeBySNMP)
        {
            return cLIBruteForceMatching != null && cLIBruteForceMatching.IsInvokeBruteForce(device, cLIServerVersionInfo, ref isMatchdeBySNMP);
        }

        /// <summary>
        /// Returns null when no server version info is given. Otherwise the first brute-force node
        /// whose matcher agrees to run brute force for this device and version is chosen, and its
        /// commands are returned.
        /// </summary>
        public Tuple<IEnumerable<string>, Dictionary<string, List<CliAttrNode>>, bool> GetBruteForceCommands(Device device, CLIServerVersionInfo cLIServerVersionInfo, List<CliCommand> cliCommands)
        {
            if (cLIServerVersionInfo == null)
            {
                return null;
            }

            bool enableMode = false;
            Dictionary<string, List<CliAttrNode>> cliAttrNodeRet = CliStateBase.GetFilteredCommands(device, null, cliCommands);
            if (cliAttrNodeRet != null)
            {
                enableMode = enableMode || cliAttrNodeRet.Values.Any(c => c.Any(c1 => c1.IsPrivileged));
            }

            bool bMatchMessageSent = false;
            // bMatchMessageSent is captured by the filter. Since FirstOrDefault stops at the first
            // true result, the match message is posted at most once per call.
            return GetAdditinalCommands(device, cliCommands, cur =>
            {
                bool isMatchedBySNMP = false;
                bool ret = IsInvokeBruteForce(device, cur.InvokerObject, cLIServerVersionInfo, ref isMatchedBySNMP);
                HandleMatchingMessager(device, cur, ref bMatchMessageSent, ret, isMatchedBySNMP);
                return ret;
            });
        }

        /// <summary>
        /// Posts a progress message for the first node that matched, mentioning the SysOID when the
        /// match came from SNMP. The flag is set even when the template has no name, so later
        /// matches in the same call stay silent.
        /// </summary>
        private static bool HandleMatchingMessager(Device device, ParsingNode<ICLIBruteForceMatching> cur, ref bool bMatchMessageSent, bool ret, bool isMatchedBySNMP)
        {
            if (!bMatchMessageSent && ret)
            {
                string name = (cur.InvokerObject as CLIBruteForceMatchingBase)?.TemplateName;
                bMatchMessageSent = true;
                if (!string.IsNullOrEmpty(name))
                {
                    string msg = isMatchedBySNMP ? "Matching is found for " + name + " template by system object ID " + device.SysOID + "." : "Matching is found for " + name + " template.";
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(msg, device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);
                }
            }

            return bMatchMessageSent;
        }

        /// <summary>
        /// Returns the distinct commands of the first node accepted by filterMethod, or null when
        /// none is; the map of filtered command nodes; and the enable-mode flag. Enable mode is set
        /// when any filtered command node is privileged, or when the chosen matcher enforces enable
        /// and has commands.
        /// </summary>
        private Tuple<IEnumerable<string>, Dictionary<string, List<CliAttrNode>>, bool> GetAdditinalCommands(Device device, List<CliCommand> cliCommands, Func<ParsingNode<ICLIBruteForceMatching>, bool> filterMethod)
        {
            bool enableMode = false;
            Dictionary<string, List<CliAttrNode>> cliAttrNodeRet = CliStateBase.GetFilteredCommands(device, null, cliCommands);
            if (cliAttrNodeRet != null)
            {
                enableMode = enableMode || cliAttrNodeRet.Values.Any(c => c.Any(c1 => c1.IsPrivileged));
            }

            ParsingNode<ICLIBruteForceMatching> cur1 = bruteForceMatchingParsers.FirstOrDefault(cur1 => filterMethod(cur1));
            List<string> commands1 = null;
            if (cur1 != null)
            {
                enableMode = enableMode || (cur1.Commands != null && cur1.Commands.Any() && cur1.InvokerObject.EnforceEnable);
                if (cur1.InvokerObject.MatchFeatureCriteria != null)
                {
                    var cliAttrNodeRet1 = CliStateBase.GetFilteredCommands(device, cur1.InvokerObject.MatchFeatureCriteria, cliCommands);
                    if (cliAttrNodeRet1 != null)
                    {
                        enableMode = enableMode || (cur1.InvokerObject.EnforceEnable && cliAttrNodeRet1.Values.Any(c => c.Any(c1 => c1.IsPrivileged)));
                        if (cliAttrNodeRet == null)
                        {
                            cliAttrNodeRet = cliAttrNodeRet1;
                        }
                        else
                        {
                            // When both maps hold a key, the entry from the general filter is
                            // kept; criteria-specific entries only fill keys that are missing.
                            foreach (KeyValuePair<string, List<CliAttrNode>> cur in cliAttrNodeRet1)
                            {
                                if (!cliAttrNodeRet.ContainsKey(cur.Key))
                                {
                                    cliAttrNodeRet[cur.Key] = cur.Value;
                                }
                            }
                        }
                    }
                }

                commands1 = cur1.Commands?.ToList();
            }
            var ret = commands1?.Distinct()?.ToList();
            return new Tuple<IEnumerable<string>, Dictionary<string, List<CliAttrNode>>, bool>(ret, cliAttrNodeRet, enableMode);
        }

        /// <summary>
        /// Chooses the first matcher whose IsMatchCommands accepts the given command outputs. Its
        /// match message never mentions a SysOID.
        /// </summary>
        public Tuple<IEnumerable<string>, Dictionary<string, List<CliAttrNode>>, bool> GetAdditinalCommands(Device device, Dictionary<string, string> results, List<CliCommand> cliCommands)
        {
            bool bMatchMessageSent = false;
            return GetAdditinalCommands(device, cliCommands, cur =>
            {
                CLIBruteForceMatchingBase curTemp = cur.InvokerObject as CLIBruteForceMatchingBase;
                bool ret = curTemp != null && curTemp.IsMatchCommands(results);
                HandleMatchingMessager(device, cur, ref bMatchMessageSent, ret, false);
                return ret;
            });
        }

        /// <summary>
        /// Works from the CLI data stored for the device and returns null when there is none. The
        /// criteria come from the first matcher that accepts one of the cached service infos, or
        /// failing that from the first matcher whose commands match the stored data. The inherited
        /// nodes of the selected delayed matchers are then filtered by each node's own device
        /// check.
        /// </summary>
        public List<InheritedMethodNode> GetDelayedCommands(Device device)
        {
            var clis = Discovery.DbDal?.GetCliData(device.Id);
            if (clis != null && clis.Any())
            {
                var verInfos = device?.CachedCLIServiceInfos?.ToArray();
                Func<ParsingNode<ICLIBruteForceMatching>, bool> filterMethod = (c => c.InvokerObject != null && c.InvokerObject.IsMatchCommands(clis));
                CLISmartMatchCriteria cLISmartMatchCriteria = null;
                if (verInfos != null && verInfos.Any())
                {

                    cLISmartMatchCriteria = bruteForceMatchingParsers?.Where(c => c.InvokerObject != null && verInfos.Any(c1 =>
                        {
                            bool isMatchedBySNMP = false;
                            return c.InvokerObject.IsInvokeBruteForce(device, c1.Value, ref isMatchedBySNMP);
                        }))?.Select(c => c.InvokerObject.MatchFeatureCriteria)?.FirstOrDefault();
                }

                if (cLISmartMatchCriteria == null)
                {
                    cLISmartMatchCriteria =
                            bruteForceMatchingParsers?.Where(c => filterMethod(c))?.Select(c => c.InvokerObject.MatchFeatureCriteria)?.FirstOrDefault();
                }

                IEnumerable<InheritedMethodNode> nodes = delayedbruteForceMatchingParsers?.Where(cur =>
                {
                    // Matchers whose criteria match the chosen one pass. When no criteria were
                    // found, matchers that also have null criteria pass here.
                    if (cur.InvokerObject?.MatchFeatureCriteria != cLISmartMatchCriteria)
                    {
                        // Other matchers pass when one of their OIDs is a prefix of the device
                        // SysOID and they have inherited nodes; for example, OID "1.3.6.1.4.1.9."
                        // matches SysOID "1.3.6.1.4.1.9.1.1".
                        if (!string.IsNullOrEmpty(device.SysOID) && cur.InvokerObject?.MatchFeatureCriteria?.OIDs != null && cur.InvokerObject.MatchFeatureCriteria.OIDs.Any(c => device.SysOID.StartsWith(c)) && cur.InheritedMethodNodes != null)
                        {
                            return cur.InheritedMethodNodes.Any();
                        }

                        return false;
                    }

                    return true;
                })?.SelectMany(cur =>
                {
                    // A node without ApplyMethodNodeCriteriaForDiscoveryNode is always kept;
                    // otherwise the device must satisfy it.
                    return cur.InheritedMethodNodes.Where(n1 => n1.ApplyMethodNodeCriteriaForDiscoveryNode == null || n1.ApplyMethodNodeCriteriaForDiscoveryNode(device));
                });
                return nodes?.ToList();
            }

            return null;
        }
        
        /// <summary>
        /// Null when no parser matches or when the matching parser is not a brute-force matcher.
        /// </summary>
        public CLISmartMatchCriteria GetMatchingCriteria(IEnumerable<CliCommandResult> results)
        {
            return (GetMatchingParser(results) as ICLIBruteForceMatching)?.MatchFeatureCriteria;
        }

        /// <summary>
        /// Delayed matchers are checked first. Each one whose registered command appears in the
        /// results is asked to accept that command's output, in the dictionary's enumeration order,
        /// and the first acceptance wins. Otherwise the first system-name parser that yields a
        /// non-empty name is returned, or null.
        /// </summary>
        public ICLIPasrser GetMatchingParser(IEnumerable<CliCommandResult> results)
        {
            var temp = results.GroupBy(cur => cur.Command).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault().Result);

            foreach (KeyValuePair<string, ParsingNode<ICLIBruteForceMatchingDelayed>> curDelayedMatching in delayedBurteForceMatching)
            {
                string curRes = null;
                // Duplicate commands in results were collapsed to their first output, so that
                // output is the one checked.
                if (!string.IsNullOrEmpty(curDelayedMatching.Key) && temp.TryGetValue(curDelayedMatching.Key, out curRes))
                {
                    if (curDelayedMatching.Value?.InvokerObject?.DelayedMatchingInfo?.CheckResponseForMatching != null && curDelayedMatching.Value.InvokerObject.DelayedMatchingInfo.CheckResponseForMatching(curRes))
                    {
                        return curDelayedMatching.Value?.InvokerObject;
                    }
                }
            }

            //Syst Name should be matched always from all locations and it's the best best way for matching,
            //since that command is nearly the same in most devices
            //and the risk from not-matching correct configured devices is much more!
            return FindMatchingObj(sysNameParsers, temp, (c1, c2) => c1.ParseSysName(c2), c => !string.IsNullOrEmpty(c));
        }

        /// <summary>
        /// Returns the delayed matcher registered for this exact command, or null for a null, empty
        /// or unknown command.
        /// </summary>
        public ParsingNode<ICLIBruteForceMatchingDelayed> GetBruteForceMatchingDelayed(string command)
        {
            ParsingNode<ICLIBruteForceMatchingDelayed> ret = null;
            return (!string.IsNullOrEmpty(command) && delayedBurteForceMatching.TryGetValue(command, out ret)) ? ret : null;
        }
        #endregion
    }
}
