/*
 * Explores a device's CLI by probing its help output. The first request sends "?", and each
 * response to a command that has a definition is parsed line by line. Recognised tokens become
 * either further "… ?" probes or concrete commands to run. The work queue is a linked list of
 * dictionaries that map command text to attribute-node lists, shared by CliMultiCmdCallback,
 * UpdateNextCallList and the inherited action builder. Question probes sit in their own
 * dictionaries, while concrete commands gather in one dictionary that UpdateNextCallList moves to
 * the tail, and a per-request session carries delayed-matching state, a backup of the queue and
 * flags across callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDEngine.CLI;
using NDEngine.Utils;
using NDClientWrapper;
using NDCliClient;
using NDEngine.General.Managers;
using CSAWrapper.Cli;

namespace NDEngine.General
{
    public class CliSmartState : CliStateBase
    {
        /// <summary>
        /// Command definitions from CliState followed by those from CliCustomState; passed to
        /// ParsingCompound whenever extra or brute-force commands are requested.
        /// </summary>
        private List<CliCommand> cliCommands;
        /// <summary>
        /// The same definitions grouped by Command text, one list per distinct command; read by
        /// both GetNodesForCommand overloads.
        /// </summary>
        private Dictionary<string, List<CliCommand>> cliCommandsDict;
        /// <summary>
        /// Only custom definitions whose feature criteria list the literal OID text with no OsType;
        /// null when CliCustomState returns null.
        /// </summary>
        private Dictionary<string, List<CliCommand>> cliAllRunCustomDict;

        /// <summary>
        /// Maps a question command such as "show ?" to the help tokens that are acted on: an entry
        /// "version" yields the command "show version", and an entry "interfaces ?" yields the
        /// probe "show interfaces ?".
        /// </summary>
        private readonly Dictionary<string, List<string>> commandsDefenition;
        /// <summary>
        /// Commands whose responses feed inherited methods, keyed by command text; each method node
        /// lists the basic commands it takes as parameters.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<InheritedMethodNode>> inheritedMethods;

        /// <summary>
        /// Prefix on the single node of a question probe; GenerateNodeList sets it for any command
        /// ending in "?".
        /// </summary>
        public static readonly string SMART_PREFIX = ".CLI_SMART_";
        public override string DisplayText
        {
            get
            {
                return "Invoking Full CLI Logic... ";
            }
        }
        public override string Name
        {
            get
            {
                return "CLISmartState";
            }
        }

        /// <summary>
        /// Seeds the queue with the bare "?" probe, whose help output starts the exploration in
        /// UpdateNextCallList.
        /// </summary>
        protected override Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref CliRequestSession cliRequestSession)
        {
            return new Dictionary<string, List<CliAttrNode>>() { { "?", CliSmartState.GenerateNodeList("?") } };
        }

        /// <summary>
        /// Both branches return false, so the ForceCLI setting does not change the result.
        /// </summary>
        public override bool ShouldSkip(Device device)
        {
            var config = DiscoveryManager.Inst?.DiscoveryConfig;
            if (config != null)
            {
                if (config.ForceCLI)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Concrete commands that bring extra commands with them: queuing "show cdp neighbors" also
        /// queues "show cdp neighbors detail".
        /// </summary>
        private readonly Dictionary<string, List<string>> uncoveredCommandsDedentions = new Dictionary<string, List<string>>()
        {
            {"show cdp neighbors", new List<string>() {{ "show cdp neighbors detail"} }}
        };

        public CliSmartState()
        {
            // The flag is true only when a discovery config exists and has CollectCsa set; Item1
            // and Item2 fill the two readonly fields.
            var res = ParsingCompound.GetCommandsDefenition(DiscoveryManager.Inst?.DiscoveryConfig != null && DiscoveryManager.Inst.DiscoveryConfig.CollectCsa);
            commandsDefenition = res.Item1;
            inheritedMethods = res.Item2;

            cliCommands = new List<CliCommand>();
            var commands = CliState.GetCLICommands();
            if (commands != null)
            {
                cliCommands.AddRange(commands);
            }
            // The commands variable is reused here, so from this line on it holds only the custom
            // definitions that cliAllRunCustomDict is built from.
            commands = CliCustomState.GetCLICommands();
            if (commands != null)
            {
                cliCommands.AddRange(commands);
            }
            // GroupBy stops repeated command texts from making ToDictionary throw; each key holds
            // every definition with that text, standard ones first.
            cliCommandsDict = cliCommands.GroupBy(cur => cur.Command).ToDictionary(cur => cur.Key, cur => cur.ToList());
            cliAllRunCustomDict = commands?.Where(c => c.FeaturesCriteria != null
            && c.FeaturesCriteria.Any(c1 => c1.SysObjIdsList != null && c1.SysObjIdsList.Contains("1.3.6.1.4.1.") && string.IsNullOrEmpty(c1.OsType) && string.IsNullOrEmpty(c1.OsType))).GroupBy(cur => cur.Command).ToDictionary(cur => cur.Key, cur => cur.ToList());
        }

        /// <summary>
        /// Treats a command as already queued when any non-null queued dictionary has it as a key,
        /// or when the concrete-command dictionary (which may not be queued yet) has it; callers
        /// use this to avoid queuing a command twice.
        /// </summary>
        private bool ConatainsCommand(string command, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands, Dictionary<string, List<CliAttrNode>> noQuestCommand)
        {
            return listOfCommands.Any(cur => cur != null && cur.ContainsKey(command)) || (noQuestCommand != null && noQuestCommand.ContainsKey(command));
        }

        /// <summary>
        /// The returned delegate yields null when ParsingCompound.Inst is null or returns null.
        /// </summary>
        public override Func<Device, CLIServerVersionInfo, AdditinalCommansData> GetLoadCommandsPerVesionMethod()
        {
            return (c1, c2) => FillAdditinalCommandData(ParsingCompound.Inst?.GetBruteForceCommands(c1, c2, cliCommands));
        }

        /// <summary>
        /// Merges ParsingCompound's tuple: Item1 command texts become default node lists, Item2
        /// adds explicit node lists and Item3 becomes ToInvokeEnable. Example: Item1 ["show
        /// version","show version"] with Item2 {"show version": [n1]} gives one key whose list is
        /// [CLI: show version, n1].
        /// </summary>
        private static AdditinalCommansData FillAdditinalCommandData(Tuple<IEnumerable<string>, Dictionary<string, List<CliAttrNode>>, bool> ret)
        {
            if (ret == null)
            {
                return null;
            }

            // Distinct is required because ToDictionary throws on a repeated key.
            var additionalCommands = ret.Item1?.Distinct()?.ToDictionary(c => c, c => CliSmartState.GenerateNodeList(c));
            if (additionalCommands == null)
            {
                // With no Item1, the Item2 dictionary itself is returned, not merged into a new
                // one.
                additionalCommands = ret.Item2;
            }
            else if (ret.Item2 != null)
            {
                foreach (var ls in ret.Item2)
                {
                    List<CliAttrNode> curList = null;
                    if (additionalCommands.TryGetValue(ls.Key, out curList) && curList != null)
                    {
                        // Existing lists are extended without checking for duplicate nodes.
                        curList.AddRange(ls.Value);
                    }
                    else
                    {
                        additionalCommands[ls.Key] = ls.Value;
                    }
                }
            }
            return new AdditinalCommansData() { CommandsData = additionalCommands, ToInvokeEnable = ret.Item3 };
        }

        /// <summary>
        /// Same shape as the brute-force delegate, but the second argument is a map of command text
        /// to response, passed to GetAdditinalCommands.
        /// </summary>
        public override Func<Device, Dictionary<string, string>, AdditinalCommansData> GetAdditinalCommandsMethod()
        {
            return (c1, c2) => FillAdditinalCommandData(ParsingCompound.Inst?.GetAdditinalCommands(c1, c2, cliCommands));
        }

        /// <summary>
        /// Merges the request's RestCommands into the shared queue, then hands the response to
        /// CliResponse with two callbacks. The first updates the queue after each plain command,
        /// and the second expands inherited-method commands from a batch of responses; both return
        /// the next action from GenerateNewActionForList.
        /// </summary>
        public override void CliMultiCmdCallback(AsyncResult asyncResult, MultiCommandCallbackData result, BaseRequest request, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands)
        {
            var restCommands = (request as CliRequest)?.RestCommands;
            if (restCommands != null && listOfCommands != null)
            {
                foreach(var responseCmdDictionary in restCommands)
                {
                    Dictionary<string, List<CliAttrNode>> dicToAdd = null;

                    foreach (var pair in responseCmdDictionary)
                    {
                        // A key already queued anywhere is merged into the first dictionary
                        // holding it; unknown keys from one RestCommands entry gather into one new
                        // dictionary appended at the tail.
                        var curList = listOfCommands.FirstOrDefault(c => c.ContainsKey(pair.Key));
                        if (curList == null)
                        {
                            if (dicToAdd == null)
                            {
                                dicToAdd = new Dictionary<string, List<CliAttrNode>>();
                            }
                            dicToAdd[pair.Key] = pair.Value;

                        }
                        else
                        {
                            var toAdd = curList[pair.Key];
                            if (toAdd == null)
                            {
                                curList[pair.Key] = new List<CliAttrNode>();
                                toAdd = curList[pair.Key];
                            }

                            // Nodes equal by Name and Pref to an existing node are dropped, so
                            // merging the same rest command again adds nothing.
                            var toAddNodeList = pair.Value.Where(c => !toAdd.Any(c1 => c1.Name == c.Name && c1.Pref == c.Pref));
                            toAdd.AddRange(toAddNodeList);
                        }
                    }

                    if (dicToAdd != null)
                    {
                        listOfCommands.AddLast(dicToAdd);
                    }
                }
            }

            CliResponse.CliMultiCmdCallbackEx(asyncResult, result, request, 
                (command, resp) =>
                {
                    UpdateNextCallList(request, result, listOfCommands, command, resp);
                    return GenerateNewActionForList(request, listOfCommands);
                },
                new Tuple<Func<string, bool>, Func<Dictionary<string, string>, Action>>(command =>
                {
                    // Selects which commands go to the inherited-method branch instead of
                    // UpdateNextCallList.
                    return inheritedMethods != null && inheritedMethods.ContainsKey(command);
                },
                dic =>
                {
                    // Holds the commands generated in this call, so later method nodes in the same
                    // batch do not queue them again.
                    var alreadySearched = new HashSet<string>();
                    foreach (var pair in dic)
                    {
                        if (inheritedMethods.TryGetValue(pair.Key, out var vals))
                        {
                            foreach (var val in vals)
                            {
                                var parameters = new List<string>();
                                // Parameters follow the order of BasicCommands; a basic command
                                // with no response in the batch contributes an empty string.
                                foreach (var basicCommand in val.BasicCommands)
                                {
                                    string value = string.Empty;
                                    if (!dic.TryGetValue(basicCommand, out value))
                                    {
                                        value = string.Empty;
                                    }
                                    else
                                    {
                                        value = value.RemoveUnexpectedCLI();
                                    }
                                    parameters.Add(value);
                                }

                                // Only the first generated method result is used, and any of its
                                // commands already produced earlier in this batch are filtered
                                // out.
                                var ret = val.GenerateNextCommandMethods(parameters.ToArray(), request?.DiscoveryConfiguration)?.FirstOrDefault()?.Commands?.Where(c => !alreadySearched.Contains(c))?.ToList();
                                if (ret != null)
                                {
                                    ret.ForEach(c => 
                                    { 
                                        if (!alreadySearched.Contains(c))
                                        {
                                            alreadySearched.Add(c);
                                        }
                                    });

                                    // Distinct guards ToDictionary against a command repeated
                                    // within one result, since the filter above ran before any of
                                    // them were recorded.
                                    var toAddDict = ret.Distinct().ToDictionary(c => c, c => GenerateNodeList(c));
                                    if (toAddDict.Any())
                                    {
                                        listOfCommands.AddLast(toAddDict);
                                    }
                                }
                            }
                        }
                    }
                    return GenerateNewActionForList(request, listOfCommands);
                })
            );
        }

        /// <summary>
        /// Reports progress, then updates the queue after one command and its response. It restores
        /// or replaces the queue for a pending delayed match, parses the help output of defined
        /// question commands into new probes and concrete commands, and may swap the queue for a
        /// delayed-matching command.
        /// </summary>
        protected override void UpdateNextCallList(BaseRequest request, MultiCommandCallbackData result, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands, string command, string resp)
        {
            var commandSet = default(List<string>);

            var startTime = (request as CliRequest)?._startTime;
            var mes = "Full CLI Logic: '" + command + "' is invoked";
            DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(mes, request.DiscoveryNode?.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);
            // An overridden command set leaves the queue untouched, though the progress message
            // has already been sent.
            if (result != null && result.IsCommandsOveriden)
            {
                return;
            }

            resp = resp.RemoveUnexpectedCLI();

            // Delayed Matching
            var reqSess = (request as CliRequest)?.RequestSession;
            if (reqSess != null)
            {
                // Delayed matching runs once per scheduled delay: DelayHandled is set before the
                // result is acted on, so a second response never re-enters this branch.
                if (reqSess.DelayedInfo?.InvokerObject?.DelayedMatchingInfo?.CheckResponseForMatching != null && !reqSess.DelayHandled)
                {
                    var checkRes = reqSess.DelayedInfo.InvokerObject.DelayedMatchingInfo.CheckResponseForMatching(resp);
                    reqSess.DelayHandled = true;
                    if (checkRes)
                    {
                        // A match with a non-empty command list replaces the whole queue with
                        // those commands and ends the update, so this response is not parsed
                        // further.
                        if (reqSess.DelayedInfo?.Commands != null && reqSess.DelayedInfo.Commands.Any())
                        {
                            listOfCommands.Clear();
                            listOfCommands.AddLast(reqSess.DelayedInfo.Commands.Distinct().ToDictionary(c => c, c => GenerateNodeList(c)));
                            return;
                        }
                    }
                    // A failed match, or a match without commands, restores the queue saved when
                    // the delay command was scheduled.
                    if (reqSess.BackupListOfCommands != null)
                    {
                        listOfCommands.Clear();
                        foreach (var command1 in reqSess.BackupListOfCommands)
                        {
                            listOfCommands.AddLast(command1);
                        }
                    }
                }
            }

            // The first queued dictionary with no "?" in any key collects concrete commands; if
            // there is none, one is created below when needed and appended afterwards.
            var resDict = listOfCommands.FirstOrDefault(cur => cur.All(pair => !pair.Key.Contains("?")));
            if (commandsDefenition.TryGetValue(command, out commandSet))
            {
                var retStrArr = resp?.Split(new char[] { '\r', '\n' });
                if (retStrArr != null)
                {
                    foreach (var tmpLine in retStrArr)
                    {
                        // Each line's first space- or tab-separated token is the candidate, and a
                        // leading ">" or "+" marker is skipped. Example: "+ version  Show version"
                        // gives "version"; an empty token, as left by repeated separators, skips
                        // the line.
                        var tmpStrArr = tmpLine.Trim()?.Split(new char[] { ' ', '\t' });
                        var tmpVal = tmpStrArr?.FirstOrDefault()?.Trim();
                        if (tmpVal != null)
                        {
                            if (tmpVal == ">" || tmpVal == "+")
                            {
                                if (tmpStrArr.Length > 1)
                                {
                                    tmpVal = tmpStrArr[1]?.Trim();
                                }
                            }
                        }
                        // A non-empty token drives three checks; before them, "enable" in the
                        // output of the bare "?" sets EnPassworsNeeded on the request.
                        if (tmpVal != null && !string.IsNullOrEmpty(tmpVal))
                        {
                            // slection for mode detection
                            if (command == "?" && tmpVal == "enable" && request != null && request is CliRequest)
                            {
                                (request as CliRequest).EnPassworsNeeded = true;
                            }

                            // Builds the next probe from the command without its "?": "show ?"
                            // with token "version" gives "show version ?", and "?" with "show"
                            // gives "show ?". The probe is queued only when a definition exists
                            // for it.
                            var tmpQuestCmd = command.Replace("?", "") + tmpVal + " ?";
                            if (commandsDefenition.ContainsKey(tmpQuestCmd))
                            {
                                // move to the front
                                var toMove = command == "show ?" && tmpQuestCmd == "show system ?";

                                // A probe is not queued twice; "show system ?" found under "show
                                // ?" goes to the head of the queue, and every other probe goes to
                                // the tail.
                                if (!ConatainsCommand(tmpQuestCmd, listOfCommands, resDict))
                                {
                                    var toAdd = new Dictionary<string, List<CliAttrNode>>() { { tmpQuestCmd, new List<CliAttrNode> { { new CliAttrNode { Pref = SMART_PREFIX } } } } };
                                    if (toMove)
                                    {
                                        listOfCommands.AddFirst(toAdd);
                                    }
                                    else
                                    {
                                        listOfCommands.AddLast(toAdd);

                                    }
                                }
                            }
                            // A token listed in the definition becomes a concrete command: "show
                            // ?" with "version" gives "show version", while under the bare "?" the
                            // token stands alone.
                            if (commandSet.Contains(tmpVal))
                            {
                                var newCommand = command != "?" ? command.Replace("?", "").Trim() + " " + tmpVal : tmpVal;
                                if (!ConatainsCommand(newCommand, listOfCommands, resDict))
                                {
                                    // Commands without "?" go into the concrete dictionary with a
                                    // "CLI: " named node, plus any extra commands mapped in
                                    // uncoveredCommandsDedentions; a token containing "?" is
                                    // queued as its own probe instead.
                                    if (!newCommand.Contains("?"))
                                    {
                                        if (resDict == null)
                                        {
                                            resDict = new Dictionary<string, List<CliAttrNode>>();
                                        }

                                        var correctedNodeList = GenerateNodeList(newCommand);
                                        resDict.Add(newCommand, correctedNodeList);

                                        // duplicate for possible return values related to CDP neighbors
                                        if (uncoveredCommandsDedentions.TryGetValue(newCommand, out var listOfUncovered))
                                        {
                                            foreach (var c in listOfUncovered)
                                            {
                                                resDict.Add(c, GenerateNodeList(c));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        listOfCommands.AddLast(new Dictionary<string, List<CliAttrNode>>() { { newCommand, new List<CliAttrNode> { { new CliAttrNode { Pref = SMART_PREFIX } } } } });
                                    }
                                }
                            }
                            // A definition entry of the form "token ?" queues the deeper probe,
                            // e.g. "show interfaces ?" for "interfaces" under "show ?", but only
                            // when that probe has its own definition.
                            if (commandSet.Contains(tmpVal + " ?") && commandsDefenition.ContainsKey(command.Replace("?", "").Trim() + " " + tmpVal + " ?"))
                            {
                                var tmpQuestComm = command.Replace("?", "").Trim() + " " + tmpVal + " ?";
                                if (!ConatainsCommand(tmpQuestComm, listOfCommands, resDict))
                                {
                                    listOfCommands.AddLast(new Dictionary<string, List<CliAttrNode>>() { { tmpQuestComm, new List<CliAttrNode> { { new CliAttrNode { Pref = SMART_PREFIX } } } } });
                                }
                            }
                        }
                    }
                }
            }
            // A newly created or not yet queued concrete dictionary is appended only when it has
            // entries.
            if (resDict != null && resDict.Any() && !listOfCommands.Contains(resDict))
            {
                listOfCommands.AddLast(resDict);
            }

            // Takes the first concrete command for which ParsingCompound reports delayed-matching
            // info, if any.
            var delayedMatchingCommandMatch = resDict?.Keys?.Select(c => ParsingCompound.Inst?.GetBruteForceMatchingDelayed(c)).Where(c => c != null).FirstOrDefault();
            var req = request as CliRequest;
            var isDelayed = req?.RequestSession?.DelayHandled;
            // A delay command is used when there is no session flag or the earlier delay is
            // already handled; while a delay is pending no new one is started, and the delay
            // already handled (found again in the restored queue) is not started again.
            var delayCommand = (!isDelayed.HasValue || isDelayed.Value) && delayedMatchingCommandMatch != req?.RequestSession?.DelayedInfo ? delayedMatchingCommandMatch?.InvokerObject?.DelayedMatchingInfo?.DelayedMatchingCommand : null;
            // Scheduling a delay saves a shallow copy of the queue that holds the same
            // dictionaries. It clears DelayHandled so the next response is checked, and leaves
            // only the delay command queued.
            if (!string.IsNullOrEmpty(delayCommand) && req != null)
            {
                if (req.RequestSession == null)
                {
                    req.RequestSession = new CliRequestSession();
                }
                req.RequestSession.DelayedInfo = delayedMatchingCommandMatch;
                req.RequestSession.DelayHandled = false;
                req.RequestSession.BackupListOfCommands = new LinkedList<Dictionary<string, List<CliAttrNode>>>(listOfCommands);

                listOfCommands.Clear();
                listOfCommands.AddLast(new Dictionary<string, List<CliAttrNode>>() { { delayCommand, GenerateNodeList(delayCommand) } });
            }
            else if (resDict != null && listOfCommands.Contains(resDict) && listOfCommands.LastOrDefault() != resDict)
            {
                // Without a new delay, the concrete dictionary is moved so it ends up last in the
                // queue.
                listOfCommands.Remove(resDict);
                listOfCommands.AddLast(resDict);
            }

            // An empty queue sets SystemAndCustomInvoked on the session, creating the session if
            // needed; nothing here clears the flag.
            if (!listOfCommands.Any() && req != null)
            {
                if (req.RequestSession == null || !req.RequestSession.SystemAndCustomInvoked)
                {
                    if (req.RequestSession == null)
                    {
                        req.RequestSession = new CliRequestSession();
                    }
                    req.RequestSession.SystemAndCustomInvoked = true;
                }
            }
        }

        /// <summary>
        /// Builds the node list for a command. A command ending in "?" gets one node with
        /// SMART_PREFIX and no name; any other gets a node with an empty prefix named "CLI: " plus
        /// the command, with no name if empty. Example: "show version" gives [{Pref "", Name "CLI:
        /// show version"}]. pref1 adds a node with that prefix, and mapOfAttr adds the nodes mapped
        /// to the command.
        /// </summary>
        public static List<CliAttrNode> GenerateNodeList(string newCommand1, string pref1 = null, Dictionary<string, IEnumerable<CliAttrNode>> mapOfAttr = null)
        {
            var isQuest = newCommand1 != null && newCommand1.EndsWith("?");
            var ret = new List<CliAttrNode>() { { new CliAttrNode { Pref = isQuest ? SMART_PREFIX : "", Name = !isQuest && !string.IsNullOrEmpty(newCommand1) ? "CLI: " + newCommand1 : null } } };
            if (pref1 != null)
            {
                ret.Add(new CliAttrNode { Pref = pref1 });
            }
            IEnumerable<CliAttrNode> ret1 = null;
            if (mapOfAttr != null && mapOfAttr.TryGetValue(newCommand1, out ret1))
            {
                ret.AddRange(ret1);
            }
            return ret;
        }
        /// <summary>
        /// Returns one node per feature criterion of every definition with this command text, with
        /// Pref from the criterion's FeaturePrefix and Name from the definition's AttributeName;
        /// null when the command is unknown. The sequence is lazy and recomputed on each
        /// enumeration.
        /// </summary>
        public IEnumerable<CliAttrNode> GetNodesForCommand(string command)
        {
            if (cliCommandsDict == null || !cliCommandsDict.TryGetValue(command, out var val))
            {
                return null;
            }
            if (val == null)
            {
                return null;
            }

            var coresToRemove = val.Where(cur => cur.FeaturesCriteria != null)?.SelectMany(cur => cur.FeaturesCriteria.Select(c1 => new CliAttrNode { Pref = c1.FeaturePrefix, Name = cur.AttributeName }));
            if (coresToRemove == null)
            {
                return null;
            }
            return coresToRemove;
        }
        /// <summary>
        /// Same as the other overload, but keeps only the criteria that IsCoveredByFeature accepts
        /// for the device and match criteria; the filter runs when the result is enumerated.
        /// </summary>
        public IEnumerable<CliAttrNode> GetNodesForCommand(Device device, CLISmartMatchCriteria cLISmartMatchCriteria, string command)
        {
            if (cliCommandsDict == null || !cliCommandsDict.TryGetValue(command, out var val))
            {
                return null;
            }
            if (val == null)
            {
                return null;
            }

            var coresToRemove = val.Where(cur => cur.FeaturesCriteria != null)?.SelectMany(cur => cur.FeaturesCriteria.Where(c1 => IsCoveredByFeature(device, cLISmartMatchCriteria, c1)).Select(c1 => new CliAttrNode { Pref = c1.FeaturePrefix, Name = cur.AttributeName }));
            if (coresToRemove == null)
            {
                return null;
            }
            return coresToRemove;
        }
    }
}
