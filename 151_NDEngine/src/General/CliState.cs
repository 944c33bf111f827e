/*
 * Chooses which CLI commands to run against a discovered device and sends them as a chain of
 * queued requests. The static constructor of CliState loads the command catalogue once into shared
 * static collections. Each instance snapshots a subset chosen by the discovery configuration.
 * CliStateBase.DoState filters that subset per device into a dictionary of command text to
 * attribute nodes and splits it into ordered batches. It queues the first batch, and each response
 * callback queues the next batch until the list is empty or discovery is stopping.
 */
using CSAWrapper.Cli;
using NDCliClient;
using NDClientWrapper;
using NDEngine.CLI;
using NDEngine.General.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NDEngine.General
{
    /// <summary>
    /// Concrete CLI state whose command set comes from the static catalogue, narrowed by the
    /// discovery configuration in force when the instance is built.
    /// </summary>
    public class CliState : CliStateBase
    {
        /// <summary>
        /// Filled once by the static constructor and shared by every instance and static helper.
        /// </summary>
        public static List<CliCommand> AllSystemCommands { get; private set; }
        /// <summary>
        /// The same catalogue grouped by exact command text, so several entries with one command
        /// share a key.
        /// </summary>
        public static Dictionary<string, List<CliCommand>> AllSystemCommandsDictinary { get; private set; }
        public static List<CliCommand> RunningConfigCommand { get; private set; }

        public override string DisplayText { get { return "Running System CLI commands..."; } }
        public override string Name { get { return "CsaCli"; } }
        /// <summary>
        /// Snapshot taken at construction; later configuration changes do not alter an existing
        /// instance.
        /// </summary>
        protected List<CliCommand> filteredAllCommands;

        public CliState()
            : base()
        {
            filteredAllCommands = GetCLICommands();
        }

        public static List<CliCommand> GetCLICommands()
        {
            // When no manager instance exists, the configuration is null and the result is an
            // empty list.
            var configuration = DiscoveryManager.Inst?.DiscoveryConfig;
            return GetFilteredAllCommandsByConfiguration(configuration);
        }

        public static IEnumerable<CliAttrNode> GetNodesForCommand(string command)
        {
            // Returns null rather than an empty sequence when the catalogue is missing or the
            // command is unknown.
            if (AllSystemCommandsDictinary == null || !AllSystemCommandsDictinary.TryGetValue(command, out var cliCommands) || cliCommands == null)
                return null;
            var nonNullCliCommand = cliCommands.Where(cur => cur.FeaturesCriteria != null);
            // Yields one node per feature criterion, using the command's attribute name; a command
            // with two features gives two nodes, and repeats are not removed here.
            return nonNullCliCommand?.SelectMany(cur => cur.FeaturesCriteria.Select(c1 => new CliAttrNode { Pref = c1.FeaturePrefix, Name = cur.AttributeName }));
        }
        public static IEnumerable<string> GetCommandsByPrefix(string prefix)
        {
            // Prefix comparison ignores case and skips null prefixes; Distinct is needed because
            // several catalogue entries can share one command text.
            return AllSystemCommands.Where(cur => cur.FeaturesCriteria != null && cur.FeaturesCriteria.Any(cur1 => cur1.FeaturePrefix != null && cur1.FeaturePrefix.Equals(prefix, StringComparison.InvariantCultureIgnoreCase)))
                .Select(c => c.Command).Distinct();
        }

        /// <summary>
        /// The running-config commands are added when config download is enabled. Collecting CSA
        /// takes every command; otherwise collecting configuration takes only commands with a
        /// feature whose prefix is empty or "Solbetia". A null configuration gives an empty list.
        /// </summary>
        public static List<CliCommand> GetFilteredAllCommandsByConfiguration(DiscoveryConfiguration condiguration)
        {
            var commands = new List<CliCommand>();
            if (condiguration != null)
            {
                // Running-config commands are added even when neither collection flag is set.
                if (condiguration.DownloadConfigFiles && RunningConfigCommand != null)
                    commands.AddRange(RunningConfigCommand);
                // CollectCsa takes precedence: with it set, CollectConfiguration is never
                // consulted.
                if (condiguration.CollectCsa)
                {
                    if (AllSystemCommands != null)
                        commands.AddRange(AllSystemCommands);
                }
                else if (condiguration.CollectConfiguration && AllSystemCommands != null)
                {
                    // A command is taken whole if any one of its features passes, e.g. features
                    // with prefixes "X" and null give a match through the null one.
                    commands.AddRange(AllSystemCommands.Where(cur => cur.FeaturesCriteria != null && cur.FeaturesCriteria.Any(cur1 => string.IsNullOrEmpty(cur1.FeaturePrefix) || cur1.FeaturePrefix.Equals("Solbetia", StringComparison.InvariantCultureIgnoreCase))));
                }
            }
            return commands;
        }

        /// <summary>
        /// Runs once before first use; AllSystemCommands must be assigned before it is grouped into
        /// the dictionary.
        /// </summary>
        static CliState()
        {
            AllSystemCommands = CliFilesReader.Init(true);
            if (AllSystemCommands.Count == 0)
                State._log.Error("Unable to initialize CLI files");
            // Grouping uses the default string comparer, so lookups through GetNodesForCommand are
            // case-sensitive.
            AllSystemCommandsDictinary = AllSystemCommands.GroupBy(cur => cur.Command).ToDictionary(cur => cur.Key, cur => cur.ToList());
            RunningConfigCommand = CliFilesReader.InitRuningConfig();

        }

        public static bool HasCLIDiData
        {
            get { return CliFilesReader.HasCLIDiData; }
        }
        /// <summary>
        /// The session argument is left untouched, and null match criteria means IsCoveredByFeature
        /// never tries the smart-match step.
        /// </summary>
        protected override Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref CliRequestSession cliRequestSession)
        {
            var commands = filteredAllCommands;
            return commands == null ? new Dictionary<string, List<CliAttrNode>>() : GetFilteredCommands(device, null, commands);
        }


    }
    /// <summary>
    /// Carries extra commands returned by the per-version or additional-command loaders, together
    /// with the ToInvokeEnable flag.
    /// </summary>
    public class AdditinalCommansData
    {
        public Dictionary<string, List<CliAttrNode>> CommandsData { get; set; }
        public bool ToInvokeEnable { get; set; }
    }

    /// <summary>
    /// Base for CLI states: builds the per-device command batches and chains their requests through
    /// the callback.
    /// </summary>
    public abstract class CliStateBase : State
    {
        protected abstract Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref CliRequestSession cliRequestSession);
        public override ConnectionType Protocol { get { return ConnectionType.CLI; } }

        /// <summary>
        /// The first batch is sent from here, and the rest are chained one at a time from the
        /// response callback.
        /// </summary>
        public override void DoState(Device device)
        {
            CliRequestSession cliRequestSession = null;
            var filteredCommand = GetFilteredCommands(device, ref cliRequestSession);
            var listOfCommands = SplitToSessions(filteredCommand);

            var loadCommandsPerVesionMethod = GetLoadCommandsPerVesionMethod();
            var additinalCommandsMethod = GetAdditinalCommandsMethod();
            // Both loader delegates are wired only when both overrides return non-null; otherwise
            // the request carries only the callback.
            CliRequest dr = loadCommandsPerVesionMethod == null || additinalCommandsMethod == null ? new CliRequest(device, (c1, c2, c3) => CliMultiCmdCallback(c1, c2, c3, listOfCommands), null, null)
                : new CliRequest(device, (c1, c2, c3) => CliMultiCmdCallback(c1, c2, c3, listOfCommands), c1 => loadCommandsPerVesionMethod(device, c1), c1 => additinalCommandsMethod(device, c1));

            dr.Command = new CliParams
            {
                CliCommands = listOfCommands.FirstOrDefault()
            };
            // Smart mode depends only on the per-version loader being present.
            dr.IsSmart = loadCommandsPerVesionMethod != null;
            dr.RequestSession = cliRequestSession;
            // An empty first batch is reported as completed at once, and nothing is queued.
            if (dr.Command?.CliCommands == null || !dr.Command.CliCommands.Any())
            {
                _log.InfoFormat("{0}: Simulating CLI state completion, empty list...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(dr, null, true, null);
                return;
            }
            // Removal happens only after the emptiness check, so the list is known to hold this
            // batch.
            listOfCommands.RemoveFirst();
            // True when any node in this batch is privileged; a null node list or node counts as
            // not privileged.
            dr.EnPassworsNeeded = dr.Command?.CliCommands?.Values?.Any(cur => cur?.Any(cur1 => cur1.IsPrivileged) == true) == true;
            // A state already finished with Success or PartialResult is reported complete again
            // instead of resending commands.
            if (device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.Success) || device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.PartialResult))
            {
                _log.InfoFormat("{0}: Simulating CLI state completion...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(dr, null, true, null);
                return;
            }
            device.CliCredentialsData?.MoveToBeginIfEndIsReached();
            DiscoveryManager.RequestQueue.Enqueue(dr);
        }
        /// <summary>
        /// Orders batches: the bare "?" key alone first, then each key containing "?" in its own
        /// batch, then all other keys together. Example: {"?", "a ?", "b", "c"} gives [{?}], [{a
        /// ?}], [{b, c}]. The input dictionary is modified, losing its "?" key; that removal keeps
        /// "?" from being batched twice, since it also contains "?".
        /// </summary>
        public static LinkedList<Dictionary<string, List<CliAttrNode>>> SplitToSessions(Dictionary<string, List<CliAttrNode>> filteredCommand)
        {
            LinkedList<Dictionary<string, List<CliAttrNode>>> retVal = new LinkedList<Dictionary<string, List<CliAttrNode>>>();
            var attrStartTok = new List<CliAttrNode>();
            if (filteredCommand.TryGetValue("?", out attrStartTok))
            {
                retVal.AddLast(new Dictionary<string, List<CliAttrNode>> { { "?", attrStartTok } });
                filteredCommand.Remove("?");
            }
            foreach (var cur in filteredCommand.Where(cur => cur.Key.Contains("?")))
                retVal.AddLast(new Dictionary<string, List<CliAttrNode>> { { cur.Key, cur.Value } });
            if (filteredCommand.Any(cur => !cur.Key.Contains("?")))
                retVal.AddLast(filteredCommand.Where(cur => !cur.Key.Contains("?")).ToDictionary(cur => cur.Key, cur => cur.Value));
            return retVal;
        }

        /// <summary>
        /// Returning null here, or from GetAdditinalCommandsMethod, keeps DoState on the plain path
        /// without loaders.
        /// </summary>
        public virtual Func<Device,CLIServerVersionInfo,AdditinalCommansData> GetLoadCommandsPerVesionMethod()
        {
            return null;
        }
        public virtual Func<Device, Dictionary<string, string>, AdditinalCommansData> GetAdditinalCommandsMethod()
        {
            return null;
        }

        /// <summary>
        /// Each command response is routed through the lambda, and the returned action, if any,
        /// queues the following batch.
        /// </summary>
        public virtual void CliMultiCmdCallback(AsyncResult asyncResult, MultiCommandCallbackData result, BaseRequest request, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands) 
        {
            CliResponse.CliMultiCmdCallbackEx(
                asyncResult,
                result,
                request,
                (command, resp) =>
                {
                    // Runs before the next action is built, so an override that edits
                    // listOfCommands changes what gets queued.
                    UpdateNextCallList(request, result, listOfCommands, command, resp);
                    return GenerateNewActionForList(request, listOfCommands);
                },
                null
            );

        }

        protected virtual Tuple<Func<string,bool>,Func<Dictionary<string, string>,Action>> GetDelayeHandler()
        {
            return null;
        }
        /// <summary>
        /// A null action means no batches remain and the chain ends.
        /// </summary>
        protected Action GenerateNewActionForList(BaseRequest request, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands)
        {
            if (listOfCommands.Any())
            {
                return () => EnqueueNextCall(request, listOfCommands);
            }
            return null;
        }

        /// <summary>
        /// The base version only posts a progress message naming the invoked command.
        /// </summary>
        protected virtual void UpdateNextCallList(BaseRequest request, MultiCommandCallbackData result, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands, string command, string resp)
        {
            string message = $"CLI Logic: '{command}' is invoked";
            DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(message, request.DiscoveryNode?.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);

        }
        private void EnqueueNextCall(BaseRequest request, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands)
        {
            var device = request?.DiscoveryNode as Device;
            // Stops the chain when no batches are left or the manager is stopping.
            if (!listOfCommands.Any() || (DiscoveryManager.Inst != null && DiscoveryManager.Inst.IsStopping))
                return;

            CliAsyncResponseCallback callBack = (c1, c2, c3) => CliMultiCmdCallback(c1, c2, c3, listOfCommands);
            Func<Dictionary<string, string>, AdditinalCommansData> loadCommandsMethod = null;
            var additinalCommandsMethod = GetAdditinalCommandsMethod();
            if (additinalCommandsMethod != null)
                loadCommandsMethod = c1 => additinalCommandsMethod(device, c1);
            // Copies start time, parameters and smart flag from the previous request so the chain
            // shares them. The password flag stays true once set and also turns on for a
            // privileged node in the next batch. Only the additional-command loader is passed; the
            // per-version slot is null.
            var dr = new CliRequest(device, callBack, null, loadCommandsMethod) { _startTime = (request as CliRequest)._startTime, _cliParam = (request as CliRequest)._cliParam, EnPassworsNeeded = (request as CliRequest).EnPassworsNeeded || listOfCommands.FirstOrDefault()?.Values?.Any(cur => cur?.Any(cur1 => cur1.IsPrivileged) == true) == true, IsSmart = (request as CliRequest).IsSmart };
            dr.Command = new CliParams
            {
                CliCommands = listOfCommands.FirstOrDefault()
            };
            dr.RequestSession = (request as CliRequest)?.RequestSession;
            // The batch is removed only after it has been attached to the new request.
            listOfCommands.RemoveFirst();
            device.CliCredentialsData?.MoveToBeginIfEndIsReached();
            DiscoveryManager.RequestQueue.Enqueue(dr);
        }

        public override string GetErrorString(AsyncResult asyncResult)
        {
            // Any result other than Fail gives an empty string.
            return asyncResult.Result == AsyncResult.ResultValue.Fail ? "Fail to get CLI data (" + asyncResult.Description + ")" : "";
        }

        /// <summary>
        /// Returns true early on a smart match. Otherwise SysOID, OS type and vendor filters each
        /// may reject, so a feature with none of them set always covers the device.
        /// </summary>
        public static Boolean IsCoveredByFeature(Device device, CLISmartMatchCriteria matchCriteria, CliFeatureCriteria feature)
        {
            if (matchCriteria != null)
            {
                // Features with the "CDS" prefix skip smart matching and go straight to the
                // filters.
                if (feature.FeaturePrefix == null || !feature.FeaturePrefix.Equals("CDS", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The second argument is true when the device has no SysOID.
                    if (matchCriteria.IsMatch(feature, string.IsNullOrEmpty(device.SysOID)))
                        return true;
                }
            }
            if (feature.SysObjIdsList.Count > 0 && !feature.IsMatchSysOidsCriteria(device.SysOID))
                return false;

            if (!string.IsNullOrWhiteSpace(feature.OsType))
            {
                // The comparison ignores case; an empty description yields "", so any feature with
                // an OS type rejects such a device.
                if (string.Compare(feature.OsType, ExtractOsTypeFromSysDesc(device.Description), true) != 0)
                    return false;

            }

            if (!string.IsNullOrWhiteSpace(feature.Vendor))
            {
                // A match on any one of the three vendor sources is enough.
                var isVendoMatch = (!string.IsNullOrEmpty(device.Vendor) && feature.Vendor.Equals(device.Vendor, StringComparison.InvariantCultureIgnoreCase)) ||
                    (!string.IsNullOrEmpty(device.VendorByMAC) && feature.Vendor.Equals(device.VendorByMAC, StringComparison.InvariantCultureIgnoreCase)) ||
                    (!string.IsNullOrEmpty(device.VendorByCDP) && feature.Vendor.Equals(device.VendorByCDP, StringComparison.InvariantCultureIgnoreCase));
                // A MAC-derived vendor that only begins with the fixed name checked here still
                // matches a feature whose vendor is exactly that name.
                if(!isVendoMatch && !string.IsNullOrEmpty(device.VendorByMAC) && device.VendorByMAC.StartsWith("Cisco", StringComparison.InvariantCultureIgnoreCase)
                    && feature.Vendor.Equals("Cisco", StringComparison.InvariantCultureIgnoreCase))
                    isVendoMatch = true;
                if (!isVendoMatch)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Builds command text mapped to distinct (prefix, attribute) nodes from active commands
        /// only. Example: two active entries for "show x" with attributes A and B, both under
        /// prefix P, give "show x" → [P/A, P/B].
        /// </summary>
        public static Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, CLISmartMatchCriteria matchCriteria, List<CliCommand> commands)
        {
            Dictionary<string, List<CliAttrNode>> retVal = new Dictionary<string, List<CliAttrNode>>();
            // This returns false, so every feature goes through IsCoveredByFeature.
            bool allCommands = ApplyAllCLICommands(device);

            foreach (CliCommand cliCommand in commands.Where(cur=>cur.IsActive))
            {
                foreach (CliFeatureCriteria feature in cliCommand.FeaturesCriteria)
                {
                    if (allCommands || IsCoveredByFeature(device, matchCriteria, feature))
                    {
                        List<CliAttrNode> existingCommand = null;
                        if (retVal.TryGetValue(cliCommand.Command, out existingCommand))
                        {
                            // A repeated prefix and attribute pair is skipped, so the first node's
                            // IsPrivileged value is kept.
                            if (!existingCommand.Any(cur => cur.Pref == feature.FeaturePrefix && cur.Name == cliCommand.AttributeName))
                            {
                                existingCommand.Add(new CliAttrNode { Pref = feature.FeaturePrefix, Name = cliCommand.AttributeName, IsPrivileged=cliCommand.IsPrivileged });
                            }
                        }
                        else
                        {
                            retVal.Add(cliCommand.Command, new List<CliAttrNode> { new CliAttrNode { Pref = feature.FeaturePrefix, Name = cliCommand.AttributeName, IsPrivileged = cliCommand.IsPrivileged } });
                        }
                    }
                }
            }
            return retVal;
        }

        public static bool ApplyAllCLICommands(Device device)
        {
            return false;
        }
        /// <summary>
        /// Uses the same filtering as DoState with a fresh null session and skips the state when
        /// nothing would be sent.
        /// </summary>
        public override bool ShouldSkip(Device device)
        {
            CliRequestSession cliRequestSession = null;
            var filteredCommand = GetFilteredCommands(device, ref cliRequestSession);
            return !(filteredCommand != null && filteredCommand.Any());
        }

        public static string ExtractOsTypeFromSysDesc(string desc)
        {
            if (string.IsNullOrEmpty(desc))
                return string.Empty;
            // Matches are case-sensitive, and "IOS XR" is tested before "IOS" because any
            // description containing it also contains "IOS"; "… IOS XR …" gives "IOX", not "IOS".
            string PATTERN_FOR_IOX = "IOS XR";
            string PATTERN_FOR_IOS = "IOS";
            // Needs whitespace before a token starting with "WS-", e.g. "Switch WS-ABC" gives
            // "CATOS" when no earlier pattern matched.
            string PATTERN_FOR_CATOS = @"\s(WS-[^\s]+)";
            string PATTERN_FOR_NXOS = "NX-OS";
            string PATTERN_FOR_JUNOS = "JUNOS";

            string os = string.Empty;

            if (Regex.IsMatch(desc, PATTERN_FOR_IOX))
            {
                os = "IOX";
            }
            // Cisco IOS-based switches and routers (including catalyst)
            else if (Regex.IsMatch(desc, PATTERN_FOR_IOS))
            {
                os = "IOS";
            }
            // Cisco CAT OS switches (old stuff)
            else if (Regex.IsMatch(desc, PATTERN_FOR_CATOS))
            {
                os = "CATOS";
            }
            // Cisco/NX-OS
            else if (Regex.IsMatch(desc, PATTERN_FOR_NXOS))
            {
                os = "NXOS";
            }
            // Juniper JUNOS
            else if (Regex.IsMatch(desc, PATTERN_FOR_JUNOS))
            {
                os = "JUNOS";
            }
            // Returns an empty string when no pattern matches.
            return os;
        }



    }
}
