/*
 * Runs one network discovery pass as a single shared manager object. It walks the run through
 * phases: seed expansion, then IP ranges, then cloud sources, then an optional merge of cloud
 * data, then completion. Every node it starts bumps _activeDiscoveryNodes, and nodes report back
 * through OnRequestCompleted and OnDeviceCompleted. When the last node reports, OnRequestsFinish
 * picks the next seed, range pull, cloud key or controller, or finalizes the run. Shared
 * dictionaries under the static _lock hold IPs whose discovery is pending, attributes waiting for
 * a device to finish, and devices that may be dropped at the end. Init must set DiscoveryConfig
 * before StartDiscovery, because the mode branches read it directly. The file also holds static
 * helpers that parse CLI text for IPs, masks, MACs and speeds.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using NDEngine.CLI;
using NDEngine.Cloud.Meraki;
using NDEngine.DbDal;
using NDEngine.General.Ranges;
using NDEngine.Models;
using NDEngine.Output;
using NDEngine.Utils;
using NDEngine.Utils.EncryptDecrypt;
using NDEngine.ViewModels;
using System.Threading.Tasks;
using System.Reflection;
using System.Collections;
using log4net;
using ICSharpCode.SharpZipLib.Zip;
using NDCliClient;
using CSAWrapper;
using System.Diagnostics;
using static NDEngine.General.HierachicalInfo;

namespace NDEngine.General.Managers
{
    /// <summary>
    /// The private constructor means the only instance is Inst. Per-run state lives in instance
    /// fields, and StartDiscovery resets it, so the object is reused for every run.
    /// </summary>
    public class DiscoveryManager
    {
        /// <summary>
        /// The static logger is shared with the static ProgressMessageEvent lambda, which cannot
        /// reach instance members.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static DiscoveryManager Inst { get; } = new DiscoveryManager();
        /// <summary>
        /// This is the ceiling on queued requests while range addresses are being pulled.
        /// PullIpAddressesAndWait refills only below 4900 and stops adding at this value.
        /// </summary>
        private const int MAX_CONCURRENT_IPADDRESSES_IN_QUOUE = 5000;
        private const int DELAY_INSERT_BY_X_IPADDRESS = 100;

        /// <summary>
        /// A run moves through these phases in this order, skipping any that do not apply.
        /// PauseOrStopDisabled refuses pause and stop in Merge and Completed. The range pull loop
        /// also exits once the phase turns Completed or Cloud.
        /// </summary>
        public enum DiscoveryPhase
        {
            NotInitialized,
            Expansion,
            Range,
            Cloud,
            Merge,
            Completed
        }

        /// <summary>
        /// The values are bit patterns tested with HasFlag. Full (3) sets both the IP (1) and Cloud
        /// (2) bits, so both discovery parts run; IP alone gives bIP true and bCloud false.
        /// </summary>
        public enum DiscoveryMode
        {
            IP = 1,
            Cloud = 2,
            Full = 3
        }


        /// <summary>
        /// Change this only through UpdateDiscoveryPhase so that ChangeDiscoveryPhaseEvent
        /// listeners see every transition.
        /// </summary>
        private DiscoveryPhase _discoveryPhase = DiscoveryPhase.NotInitialized;
        /// <summary>
        /// This is an index into DiscoveryConfig.SeedInfos, resumed from the DB attribute
        /// "CurrentSeed". A value of -1 means the seeds are finished. It is also stamped onto
        /// devices by PrepareForRun and compared in IsDiscoveredInCurrentRun.
        /// </summary>
        private int _curSeedIndex;
        /// <summary>
        /// StopDiscovery sets this flag. StartDiscovery clears it, and so does the end of
        /// OnRequestsFinish. While it is set, no new device discovery starts and GetNextState
        /// returns null.
        /// </summary>
        private bool _stopping;
        /// <summary>
        /// This static lock guards _pendingResponseIps, _delayedData, the suspect set in
        /// OnDeviceCompleted, and the serial and id index updates that the static helpers make on
        /// DeviceList.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Holds devices created by StartSeedDeviceDiscovery that are not yet in DeviceList, keyed
        /// by IP. A second request for the same IP finds the entry and does not start another node.
        /// The entry leaves through GetOrCreateDevicePerIP, RemoveFromWaiting or
        /// AddToListAndRemoveFromWaiting.
        /// </summary>
        private readonly Dictionary<string, Device> _pendingResponseIps = new Dictionary<string, Device>();
        /// <summary>
        /// Keyed by IP. Item1 is the id of the device that completed for that IP, or -1 if none has
        /// yet. Item2 is an attribute map waiting to be applied to it. OnDeviceCompleted consumes
        /// the map, or SetDelayedInfo applies it when the id is already known.
        /// </summary>
        private readonly Dictionary<string, Tuple<int, Dictionary<string, string>>> _delayedData = new Dictionary<string, Tuple<int, Dictionary<string, string>>>();

        /// <summary>
        /// The controller and REST API indexes start at -1 so that the first RunNext call
        /// increments them to element 0.
        /// </summary>
        private int _curMerakiControlerIndex = -1;
        private int _curMerakiRestAPIIndex = -1;
        /// <summary>
        /// -1 is reused as a general sentinel. It marks finished seeds, a DB lookup with no node, a
        /// range address with no hop count, and a delayed-data entry with no device id yet.
        /// </summary>
        private const int INVALID_SEED_INDEX = -1;
        /// <summary>
        /// The count of started nodes that have not yet reported completion, changed only through
        /// Interlocked. A range pull also holds one count while it is queueing.
        /// </summary>
        private int _activeDiscoveryNodes = 0;

        /// <summary>
        /// Receives free-text progress strings during duplicate checking and cloud merge. These are
        /// separate from the structured progress messages.
        /// </summary>
        public System.Action<string> ProgessEvent;

        private bool _isUiStoped = true;
        /// <summary>
        /// UI subscribers get every structured progress message after ProgressMessageEvent has
        /// logged it.
        /// </summary>
        public System.Action<string, string, DiscoveryProgressMessageType, DiscoveryProgressAreaType, DiscoveryProgressProtocolType> ProgressMessageEventUI;
        public System.Action<DiscoveryPhase> ChangeDiscoveryPhaseEvent;

        /// <summary>
        /// Devices with CLI version data but no serial, SKU or name, whose smart CLI state did not
        /// succeed. At the end of the run each one is removed if another node already owns its IP
        /// in the address table.
        /// </summary>
        private HashSet<Device> _suspectedToDrop = new HashSet<Device>();

        // Discovery modes
        private DiscoveryMode _discoveryMode = DiscoveryMode.Full;

        // Progress message codes
        public System.Action<string, string, DiscoveryProgressMessageType, DiscoveryProgressAreaType, DiscoveryProgressProtocolType> ProgressMessageEvent = (message, key, messageType, area, protocol) =>
        {
            // Looks up a logger named "NDDashboard" in the first log4net repository, so progress
            // lines go both to that logger and to the class log.
            string repositoryName = LogManager.GetAllRepositories()?.FirstOrDefault().Name;
            ILog dashboardLog = repositoryName != null ? LogManager.GetLogger(repositoryName, "NDDashboard") : null;
            // The line is built as area, protocol, key and the message in double quotes, separated
            // by commas.
            string text = area.GetDisplayStr() + ", " + protocol.GetDisplayStr() + ", " + key + ", \"" + message + "\"";
            // The message type picks the log level. A type outside these three cases is not logged
            // but is still forwarded to the UI below.
            switch (messageType)
            {
                case DiscoveryProgressMessageType.Error:
                    dashboardLog?.Error(text);
                    _log.Error(text);
                    break;
                case DiscoveryProgressMessageType.Warning:
                    dashboardLog?.Warn(text);
                    _log?.Warn(text);
                    break;
                case DiscoveryProgressMessageType.Info:
                    dashboardLog?.Info(text);
                    _log?.Info(text);
                    break;
            }
            // The UI handler is invoked for every message, whatever its level.
            Inst?.ProgressMessageEventUI?.Invoke(message, key, messageType, area, protocol);
        };

        private DiscoveryManager()
        {
        }

        /// <summary>
        /// The setter is private, so this can only be assigned through Init. Init ignores a null
        /// configuration.
        /// </summary>
        public DiscoveryConfiguration DiscoveryConfig { get; private set; }
        /// <summary>
        /// This run number is passed to every DB call, so stored rows, attributes and completion
        /// marks are scoped to one run.
        /// </summary>
        public int CurrentRunId { get; set; }

        /// <summary>
        /// The queue is static and created once by InitRequestQueue, then reused by later runs. It
        /// stays null until the first start, which is why IsPaused, PauseDiscovery and
        /// ResumeDiscovery check for null.
        /// </summary>
        public static RequestQueueManager RequestQueue { get; private set; }

        /// <summary>
        /// Built at start from ExcludedRangeIps. Entries for which ScopeRangeMngr.CreateRange
        /// returns null are dropped, and StartSeedDeviceDiscovery refuses any IP covered by the
        /// rest.
        /// </summary>
        public IEnumerable<NDEngine.General.Ranges.IIpAddressRange> _excludedRanges;

        public bool IsStopping
        {
            get { return _stopping; }
        }

        /// <summary>
        /// OnRequestCompleted treats a paused queue like stopping for nodes that are not devices,
        /// so those nodes end instead of moving to a next state.
        /// </summary>
        public bool IsStoppingOrPaused
        {
            get { return _stopping || IsPaused(); }
        }

        /// <summary>
        /// When this event is set, the end of the run saves changes and signals it. Otherwise the
        /// view model's OnFinish is called.
        /// </summary>
        public ManualResetEvent ConsoleEvent { get; set; }

        /// <summary>
        /// Built at start from MerakiAPIDiscoveryNode.GenerateCommansToInvoke(null). While it is
        /// null, IsCommandSupported accepts every command.
        /// </summary>
        HashSet<SpecInfo> supportdedMerakiCommand;
        /// <summary>
        /// Maps each configured cloud API key to its shared-string id in the DB, filled by
        /// StartDiscovery.
        /// </summary>
        Dictionary<string, int> sharedStrings = new Dictionary<string, int>();


        /// <summary>
        /// The parameterless overload runs both IP and cloud discovery.
        /// </summary>
        public void StartDiscovery()
        {
            StartDiscovery(DiscoveryMode.Full);
        }

        /// <summary>
        /// Returns false before the queue has ever been created.
        /// </summary>
        public bool IsPaused()
        {
            if (RequestQueue == null)
                return false;
            return RequestQueue.IsPaused();
        }


        /// <summary>
        /// Resets the per-run state, starts the queue and state tables, then starts exactly one
        /// entry point. The seed path wins over the range path, and the range path over cloud-only.
        /// If no branch matches, nothing is started and the phase stays NotInitialized.
        /// </summary>
        public void StartDiscovery(DiscoveryMode discoveryMode)
        {
            _stopping = false;
            UpdateDiscoveryPhase(DiscoveryPhase.NotInitialized);
            DeviceList.Inst?.ClearCompletedList();
            // Cached data on every known device, completed or not, is cleared so the previous
            // run's responses do not leak into this one.
            DeviceList.Inst?.HandleDeviceMethodForAllList(c =>
           {
               c.CleanCachedData();
           });

            _discoveryMode = discoveryMode;
            _log.Info($"Discovery mode is {_discoveryMode}");
            InitRequestQueue();
            // Initilize the constatns tables
            StatesManager.Instance.InitAllStates(DiscoveryConfig);
            // Builds the excluded ranges before any address is tried, so even the first seed is
            // checked against them.
            _excludedRanges = DiscoveryConfig?.ExcludedRangeIps?.Select(cur => ScopeRangeMngr.CreateRange(cur)).Where(cur => cur != null)?.ToList();
            _pendingResponseIps.Clear();
            _suspectedToDrop.Clear();
            _delayedData.Clear();
            // Resumes at the seed index saved in the DB. An empty value or an error gives 0. A
            // stored -1 means the seeds already ran, so the seed branch below is skipped.
            _curSeedIndex = GetCurrentSeedIndexFromDb();
            _curMerakiControlerIndex = -1;
            _curMerakiRestAPIIndex = -1;
            supportdedMerakiCommand = MerakiAPIDiscoveryNode.GenerateCommansToInvoke(null);
            sharedStrings.Clear();
            bool bIP = discoveryMode.HasFlag(DiscoveryMode.IP); 
            bool bCloud = discoveryMode.HasFlag(DiscoveryMode.Cloud);
            // Each key is encrypted and registered as a shared string for this run. An id of 0 is
            // not stored, so GetSharedStringId also returns 0 for that key.
            if (DiscoveryConfig?.MerakiRestAPIKeys != null)
            {
                foreach (var s in DiscoveryConfig.MerakiRestAPIKeys.Select(cur=>cur.GetAPIKey()))
                {
                    int id = Discovery.DbDal.GetAndInsertIfNeedSharedStringId(s.EncryptString(""), CurrentRunId);
                    if (id != 0)
                        sharedStrings.Add(s, id);
                }
            }




            // Seed expansion needs IP mode, at least one seed and a resumable index. Its hop count
            // limits how far Distribute spreads from the seed.
            if (bIP && DiscoveryConfig.SeedInfos != null && DiscoveryConfig.SeedInfos.Any() && _curSeedIndex != INVALID_SEED_INDEX)
            {
                // Start discovery with the seed device
                UpdateDiscoveryPhase(DiscoveryPhase.Expansion);
                ScopeSeedModel seedInfo = DiscoveryConfig.SeedInfos[_curSeedIndex];
                // If the seed cannot start (stopping, excluded, already discovered, or no runnable
                // state), OnRequestsFinish runs on a task as if the seed had finished, which moves
                // on to the next seed, the ranges or the cloud step.
                if (!StartSeedDeviceDiscovery(seedInfo.Seed.ToString(), seedInfo.HopCount, null))
                {
                    Task t = new Task(OnRequestsFinish);
                    t.Start();
                }
            }
            else if (bIP && DiscoveryConfig.RangeIps != null && DiscoveryConfig.RangeIps.Any())
            {
                // Start discovery with Ranges
                UpdateDiscoveryPhase(DiscoveryPhase.Range);
                // The range pull sleeps and loops until the range is queued, so it runs on its own
                // task instead of blocking the caller.
                Task t = new Task(PullIpAddressesAndWait);
                t.Start();
            }
            else if(bCloud && DiscoveryConfig.HasCloudParams())
            {
                // In the cloud-only path the phase is not Expansion, so OnRequestsFinish goes
                // straight to starting the cloud key and controller nodes.
                UpdateDiscoveryPhase(DiscoveryPhase.Cloud);
                Task t = new Task(OnRequestsFinish);
                t.Start();
            }
        }

        private void UpdateDiscoveryPhase(DiscoveryPhase ph)
        {
            _discoveryPhase = ph;
            ChangeDiscoveryPhaseEvent?.Invoke(ph);
        }



        /// <summary>
        /// A null command set means no filter was built, so every command counts as supported.
        /// </summary>
        public bool IsCommandSupported(SpecInfo si)
        {
            if (supportdedMerakiCommand == null)
                return true;
            return supportdedMerakiCommand.Contains(si);

        }

        /// <summary>
        /// Returns 0 for a key that was never registered, the same value used when the DB gave no
        /// id.
        /// </summary>
        public int GetSharedStringId(string key)
        {
            int ret = 0;
            if (sharedStrings.TryGetValue(key, out ret))
                return ret;
            return 0;
        }

        /// <summary>
        /// Starts discovery of one IP and returns true only when a node was started and counted.
        /// Under the lock it rejects IPs already pending, already discovered in this run, or
        /// removed. It reuses a device found by IP in DeviceList, or one found through the DB node
        /// id. Otherwise it creates a new pending device. The state machine is started outside the
        /// lock.
        /// </summary>
        public bool StartSeedDeviceDiscovery(string ipAddr, int hopCount, string macAddress)
        {
            if (_stopping)
            {
                return false;
            }
            // The exclusion check runs before taking the lock, so excluded IPs cost no lookups.
            if (_excludedRanges != null && _excludedRanges.Any(cur => cur.IsCovered(ipAddr)))
            {
               _log.Info($"{ipAddr} is excluded.");
                return false;
            }
            Device device = null;
            lock (_lock)
            {
                // The IP is already being discovered. A MAC supplied by this caller is parked in
                // _delayedData so it can be applied when that device completes, and no second node
                // is started.
                if (_pendingResponseIps.ContainsKey(ipAddr))
                {
                    if (!string.IsNullOrEmpty(macAddress?.Trim()))
                    {
                        Tuple<int, Dictionary<string, string>> tup = null;
                        // An entry with a null map, such as one written by OnDeviceCompleted, is
                        // replaced here by one with id -1 and an empty map.
                        if (!_delayedData.TryGetValue(ipAddr, out tup) || tup?.Item2 == null)
                        {
                            tup = new Tuple<int, Dictionary<string, string>>(INVALID_SEED_INDEX, new Dictionary<string, string>());
                            _delayedData[ipAddr] = tup;
                        }
                        // The MAC is trimmed and normalized with FixMacAddress. A later MAC for
                        // the same pending IP overwrites the earlier one.
                        tup.Item2["MACAddress"] = macAddress.Trim().FixMacAddress();
                    }
                    return false;
                }
                device = DeviceList.Inst.FindByIp(ipAddr);
                if (IsDiscoveredInCurrentRun(device))
                {
                    _log.Info($"IP '{ipAddr}' already found in CURRENT run and seed ({CurrentRunId}). exiting DiscoverDevice...");
                    return false;
                }

                if (device != null && device.IsRemoved)
                {
                    _log.Info($"{ipAddr} is removed, then ignored 1");
                    return false;
                }

                if (device == null)
                {
                    // The DB may know this IP as an extra address of another node, in which case
                    // discovery is checked against that node instead of creating a second device.
                    int nodeId = Discovery.DbDal.GetNodeIdByIp(ipAddr);
                    if (nodeId != INVALID_SEED_INDEX)
                    {
                        device = DeviceList.Inst.FindById(nodeId);
                        // A DB node with no in-memory device is treated as an inconsistency: it is
                        // logged and the IP is skipped.
                        if (device == null)
                        {
                            _log.ErrorFormat("Node <id = {0}> found for <IP {1}>, but not exist in DeviceList!", nodeId, ipAddr);
                            return false;
                        }

                        if (IsDiscoveredInCurrentRun(device))
                        {
                            _log.Info($"<IP {ipAddr}> already saved in DB as part of <nodeId {device.Id}> <IP {device.IP}>. Not starting discovery for this IP.");
                            return false;
                        }

                        if (device != null && device.IsRemoved)
                        {
                            _log.Info($"{ipAddr} is removed, then ignored 2");
                            return false;
                        }
                    }
                }

                // Only brand-new devices go into the pending map. Existing ones are already in
                // DeviceList, and their run id is updated in memory and in the DB.
                if (device == null)
                {
                    device = new Device(IPAddress.Parse(ipAddr));
                    _pendingResponseIps.Add(ipAddr, device);
                }
                else
                {
                    // Stamping the run id is what makes IsDiscoveredInCurrentRun consider this
                    // device from now on.
                    device.RunId = CurrentRunId;
                    Discovery.DbDal.UpdateDeviceRunNumber(device.Id, Inst.CurrentRunId, ipAddr);
                }

                if (device != null && !string.IsNullOrEmpty(macAddress))
                {
                    device.Data[Device.AttributeType.MacAddres] = macAddress;
                }
            }
            // PrepareForRun records the hop count and the current seed index. For range addresses
            // the hop count is -1.
            device.PrepareForRun(hopCount, _curSeedIndex);
            // Gets the first state that the device does not skip. GetNextState returns null while
            // stopping or when every state is skipped, and then nothing is counted.
            device.CurState = GetNextState(device, true);
            if (device.CurState == null)
            {
                return false;
            }
            // The count goes up before DoNodeState, so a node that completes immediately cannot
            // bring the counter to zero before it was counted.
            Interlocked.Increment(ref _activeDiscoveryNodes);
            device.CurState.DoNodeState(device);

            return true;
        }

        /// <summary>
        /// Gets a device for an IP reported by another device, without starting its discovery. A
        /// pending device is promoted into DeviceList and leaves the pending map. Otherwise it is
        /// looked up by IP, then through the DB node id, and created and added if none is found.
        /// Returns null while stopping, or when the DB id has no in-memory device.
        /// </summary>
        public Device GetOrCreateDevicePerIP(string ipAddr)
        {
            if (this._stopping)
            {
                return null;
            }

            Device retVal = null;
            lock (_lock)
            {
                if (_pendingResponseIps.TryGetValue(ipAddr, out retVal))
                {
                    // We already have a pending discovery task on this IP. No need to start another one.
                    DeviceList.Inst.AddDevice(retVal, true);
                    _pendingResponseIps.Remove(ipAddr);
                    return retVal;
                }

                retVal = DeviceList.Inst.FindByIp(ipAddr);
                if (retVal == null)
                {
                    // Check if there is a known node with the requested IP.
                    int nodeId = Discovery.DbDal.GetNodeIdByIp(ipAddr);
                    if (nodeId != INVALID_SEED_INDEX)
                    {
                        retVal = DeviceList.Inst.FindById(nodeId);
                        if (retVal == null)
                        {
                            _log.ErrorFormat("Node <id = {0}> found for <IP {1}>, but not exist in DeviceList!", nodeId, ipAddr);
                            return null;
                        }
                    }
                }

                // The new device is added to DeviceList at once so later lookups by IP find it.
                if (retVal == null)
                {
                    retVal = new Device(IPAddress.Parse(ipAddr));
                    DeviceList.Inst.AddDevice(retVal, true);
                }

            }

            return retVal;
        }

        /// <summary>
        /// The phase is read once so the check and the log message agree. The queue's
        /// PauseCompletedEvent later reports when the pause has taken effect.
        /// </summary>
        public void PauseDiscovery()
        {
            DiscoveryPhase ph = _discoveryPhase;
            if (PauseOrStopDisabled(ph))
            {
                _log.Info($"Discovery phase is {ph}. Pause is ignored");
                return;
            }

            _log.Debug($"Pausing Discovery engine...");
            if (RequestQueue != null)
            {
                RequestQueue.Pause();
            }
            
        }
        /// <summary>
        /// Merge and Completed do work that pause and stop must not interrupt.
        /// </summary>
        static public bool PauseOrStopDisabled(DiscoveryPhase phase)
        {
            return phase == DiscoveryPhase.Merge || phase == DiscoveryPhase.Completed;
        }
        /// <summary>
        /// Resume does nothing unless the queue exists and is paused.
        /// </summary>
        public void ResumeDiscovery()
        {
            if (RequestQueue != null && RequestQueue.IsPaused())
            {
                RequestQueue.Resume();
            }
        }

        /// <summary>
        /// The flag is set before the queue is stopped, so nodes finishing during the stop see
        /// IsStopping and end as "Stopped" instead of moving on.
        /// </summary>
        public void StopDiscovery()
        {
            DiscoveryPhase ph = _discoveryPhase;
            if (PauseOrStopDisabled(ph))
            {
                _log.Info($"Discovery phase is {ph}. Stop is ignored");
                return;
            }
            _log.Debug($"Stopping Discovery engine...");
            _stopping = true;

            if (RequestQueue != null)
            {
                RequestQueue.Stop();
            }
        }

        /// <summary>
        /// Chooses a different state after a failure, checked in this order. A Ping failure with
        /// PingFailureContinue goes to BaseInfoState. A BaseInfoState failure with ForceCLI or a
        /// known MAC goes to CliSmartState, or CliState if that is missing. A BaseInfo or CLI
        /// failure on a suspected IP phone goes to HttpState. Null means the normal sequence; a
        /// state that would be skipped is not chosen.
        /// </summary>
        private State GetNextStateForFailure(State state, Device device)
        {
            if (DiscoveryConfig != null)
            {
                // Handle base info state failures
                if (state != null && state is PingState && DiscoveryConfig.PingFailureContinue)
                {
                    State baseState = StatesManager.Instance.GetState(typeof(BaseInfoState));
                    if (baseState != null)
                    {
                        return baseState;
                    }
                }

                // Handle SNMP states failures
                {
                    // Failure to collect system description or serial number... 
                    // If MAC Address was received from one of the nodes - run the CliSmartState, since we have credentials for it.
                    // Otherwise - Run CliState (and return failure there is no cli credentials)
                    if (state != null && state is BaseInfoState)
                    {
                        // CLI is only tried after a base info failure if it is forced or a MAC is
                        // known, because the MAC links the device to credentials from other nodes.
                        if (DiscoveryConfig.ForceCLI || !string.IsNullOrEmpty(device.MACAddress))
                        {
                            State nextState = StatesManager.Instance.GetState(typeof(CliSmartState));
                            if (nextState == null)
                            {
                                nextState = StatesManager.Instance.GetState(typeof(CliState));
                            }

                            if (nextState != null && !nextState.ShouldSkip(device))
                            {
                                return nextState;
                            }
                        }
                    }
                }

                // CLI or System Description failures
                if (state != null)
                {
                    // CliStateBase covers every CLI state, so smart and plain CLI failures both
                    // reach the IP phone check.
                    if ((state is BaseInfoState || state is CliStateBase) && device != null)
                    {
                        if (device.SuspectIPPhone())
                        {
                            // Device might be an IP phone
                            State nextState = StatesManager.Instance.GetState(typeof(HttpState));
                            if (nextState != null && !nextState.ShouldSkip(device))
                            {
                                return nextState;
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Decides that no further state should run after this one. HttpState is always final.
        /// After BaseInfoState with no SysOID it is final when there is no config. With CollectHttp
        /// off it is final unless ForceCLI is on and CLI credentials exist. For example, ForceCLI
        /// false gives final; ForceCLI true with an empty credential list also gives final.
        /// </summary>
        private bool IsFinalState(State state, Device device)
        {
            if(state != null && state is HttpState)
            {
                return true;
            }
            if (state is BaseInfoState)
            {
                if (string.IsNullOrEmpty(device?.SysOID))
                {
                    if (DiscoveryConfig == null)
                        return true;
                    if (!DiscoveryConfig.CollectHttp)
                    {
                        if (string.IsNullOrEmpty(device.MACAddress) && !DiscoveryConfig.ForceCLI)
                        {
                            return true;
                        }
                        if(DiscoveryConfig.CliCredentials == null || !DiscoveryConfig.CliCredentials.Any())
                        {
                            return true;
                        }
                        if (!DiscoveryConfig.ForceCLI)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns null when no CliSmartState is registered.
        /// </summary>
        public CliSmartState GetSmartSate()
        {
            return StatesManager.Instance?.GetState(typeof(CliSmartState)) as CliSmartState;
        }
        /// <summary>
        /// A state that finishes without sending its request (nothing to ask, or already completed) ends it as a
        /// dummy response.
        /// </summary>
        public void OnRequestCompleted(BaseRequest request) => OnRequestCompleted(request, null, true);

        /// <summary>
        /// Device nodes take the full device path. Other nodes, such as cloud nodes, just move to
        /// GetNextStateSimple unless stopping or paused. RaiseRequestCompleteEvent gets false when
        /// the node continues in another state and true when it ends here.
        /// </summary>
        public void OnRequestCompleted(BaseRequest request, AsyncResult asyncResult, bool dummyResponse = false, System.Action enqueueNextRequest = null)
        {

            var device = request.DiscoveryNode as Device;
            if (device != null)
            {
                OnRequestCompletedForDevice(request, asyncResult, dummyResponse, enqueueNextRequest, device);
                return;
            }
            // For these nodes device is null, so GetNextStateSimple receives null.
            State next = IsStoppingOrPaused ? null : request.DiscoveryNode?.CurState?.GetNextStateSimple(device);
            if (next != null)
            {
                request.RaiseRequestCompleteEvent(false);
                request.DiscoveryNode.CurState = next;
                request.DiscoveryNode.CurState.DoNodeState(request.DiscoveryNode);
                return;
            }
            request.RaiseRequestCompleteEvent(true);
        }


        /// <summary>
        /// Reports through test the other device that already holds this device's serial number, if
        /// any.
        /// </summary>
        private bool TestSNEXists(Device device, ref Device test)
        {
            test = DeviceList.Inst.IsSerialNumberExistsOnOtherDevice(device, device.SerialNumber, true);
            return test != null;
        }

        /// <summary>
        /// Handles one finished request of a device. Failures are sorted first: cancel ends as
        /// "Stopped", enforced completion stores the status and ends, and a failed Ping without
        /// PingFailureContinue ends the device. A failure with more credentials to try reruns the
        /// same request. Other failures save the device if it has a success this run, append the
        /// error text and pick a failure state. The device then continues via enqueueNextRequest, a
        /// failure state or the next state, or it completes.
        /// </summary>
        private void OnRequestCompletedForDevice(BaseRequest request, AsyncResult asyncResult, bool dummyResponse, System.Action enqueueNextRequest, Device device)
        {
            bool nextAllowed = true;
            State nextStateFailure = null;
            State curState = request.DiscoveryNode.CurState;
            // Dummy responses skip failure handling entirely. The single-argument overload passes
            // a null asyncResult, which is only safe because dummyResponse is checked first.
            if (!dummyResponse && asyncResult.Result != AsyncResult.ResultValue.Success)
            {
                if (asyncResult.Result == AsyncResult.ResultValue.Canceled)
                {
                    device.CurStateName = "Stopped";
                    request.RaiseRequestCompleteEvent(true);
                    return;
                }
                if (asyncResult.Result == AsyncResult.ResultValue.EnforcedCompleted)
                {
                    StoreCompletedStatus(device);
                    device.CurStateName = "Enforced Completed";
                    request.RaiseRequestCompleteEvent(true);
                    return;
                }
                // The Ping error is recorded only for a device already saved with an id and a
                // serial, and the device ends here as "Completed" or "Stopped".
                if (curState is PingState && !DiscoveryConfig.PingFailureContinue)
                {
                    // Ping state failed, no need to continue.
                    if (device != null && device.Id != 0 && !string.IsNullOrEmpty(device.SerialNumber) && asyncResult.Result != AsyncResult.ResultValue.Canceled && asyncResult.Result != AsyncResult.ResultValue.PartialResult)
                    {
                        // Errors accumulate one per line. The first has no leading newline, so ""
                        // plus A gives "A", then "A" plus B gives "A" newline "B".
                        device.Errors += String.IsNullOrEmpty(device.Errors) ? "" : System.Environment.NewLine;
                        device.Errors += curState.GetErrorString(asyncResult);
                    }
                    device.CurStateName = IsStopping ? "Stopped" : "Completed";
                    request.RaiseRequestCompleteEvent(true);
                    return;
                }

                
                // If failed, and there are another credentials, try them out.
                if (asyncResult.Result == AsyncResult.ResultValue.Fail && device.MoveToNextCredentials(asyncResult))
                {
                    // Run again with the next credentials
                    request.Invoke(IsStopping);
                    return;
                }

                // If this is ok save device now as we want to store also failures
                if (device.Id == 0 && !(curState is PingState) && device.HasSuccessState(CurrentRunId))
                {
                    // The device is saved here with failures too, once it has an id-less record
                    // and a successful state this run. This gives it a DB id so the error text and
                    // status can be stored against it.
                    SaveOrUpdateDevice(device);
                    if(device.Data.ContainsKey(Device.AttributeType.MacAddres))
                    {
                        // A MAC already waiting in Data is persisted now that the device has an
                        // id.
                        device.StoreFromData();
                    }
                }

                // Store error message
                if (asyncResult.Result != AsyncResult.ResultValue.Canceled && asyncResult.Result != AsyncResult.ResultValue.PartialResult)
                {
                    // Canceled and PartialResult add no error text.
                    device.Errors += String.IsNullOrEmpty(device.Errors) ? "" : System.Environment.NewLine;
                    device.Errors += curState.GetErrorString(asyncResult);
                }

                // Find next state due to failure
                if(asyncResult.Result != AsyncResult.ResultValue.PartialResult)
                {
                    // A partial result keeps the normal next state instead of a failure-specific
                    // one.
                    nextStateFailure = GetNextStateForFailure(curState, device);
                }
                if (nextStateFailure != null)
                {
                    nextAllowed = true;
                }
            }

            // A caller-supplied next step within the same state takes priority over the state
            // sequence. While stopping it is not run, and the device ends as "Stopped".
            if (enqueueNextRequest != null)
            {
                if (IsStopping)
                {
                    device.CurStateName = "Stopped";
                    request.RaiseRequestCompleteEvent(true);
                }
                else
                {
                    request.RaiseRequestCompleteEvent(false);
                    enqueueNextRequest();
                }

                return;
            }

            // A final state ends the device even when a failure state was chosen above.
            if(IsFinalState(curState, device))
            {
                nextAllowed = false;
            }
            // A failure state takes precedence over the normal sequence.
            State nextState = nextAllowed ? (nextStateFailure ?? GetNextState(device)) : null;
            if (nextState != null)
            {
                request.RaiseRequestCompleteEvent(false);
                device.CurState = nextState;
                // The displayed state reads "Paused" while the queue is paused, otherwise
                // "Pending" plus the next state's text.
                device.CurStateName = IsPaused() ? "Paused" : "Pending " + nextState.DisplayText;
                nextState.DoNodeState(device);
            }
            else
            {
                // Completion path. The device is first marked completed, then either removed as a
                // duplicate serial or stored as completed, and then its CLI data is mined for
                // addresses, neighbours and feature prefixes.
                DeviceList.Inst?.AddCompleted(device);
                Device origin = null;
                // A device whose serial already belongs to another node is a second address of
                // that node. Its CLI data is merged into the origin, and it is removed from the
                // list and, if saved, from the DB, instead of being stored as completed.
                if(DeviceList.Inst != null && !string.IsNullOrEmpty(device.SerialNumber) && TestSNEXists(device, ref origin))
                {
                    // SN of this node exists in origin node
                    ProgressMessageEvent?.Invoke("SN "+device.SerialNumber + " of "+ device.IP.ToString() + " found on other node "+ origin?.IP.ToString()+ ". "+ device.IP.ToString() + " is skipped", device.KeyForLog, DiscoveryProgressMessageType.Warning, DiscoveryProgressAreaType.IPArea, DiscoveryProgressProtocolType.NotIntililized);
                    CliResponse.MergeCLIDataIfNeed(device, null, origin);
                    DeviceList.Inst.Remove(device);
                    if(device.Id != 0)
                    {
                        Discovery.DbDal.DeleteDeviceByNodeId(device.Id);
                    }
                }
                else
                {
                    StoreCompletedStatus(device);
                    device.CurStateName = IsStopping ? "Stopped" : "Completed";
                }

                // This runs for both outcomes above, using the device's id and the current run.
                HandleCLIDistributionAndMAC(device);
                // Handle CLI Semantic, if a new command was found
                var smartSate = Inst?.GetSmartSate();
                if (smartSate != null)
                {
                    // For each stored CLI command, the smart state names feature nodes. Pairs
                    // whose Name and Pref are not yet on the entry are appended, and the list is
                    // saved once if anything was added.
                    var cliDataList = Discovery.DbDal.GetCliDataListEx(device.Id, CurrentRunId);

                    if (cliDataList != null)
                    {
                        bool hasChanges = false;
                        var crit = ParsingCompound.Inst?.GetMatchingCriteria(cliDataList);

                        foreach (var kvp in cliDataList)
                        {
                            var names = smartSate.GetNodesForCommand(device, crit, kvp.Command);
                            if (names != null)
                            {
                                if (kvp.FeaturesPrefixes == null)
                                {
                                    kvp.FeaturesPrefixes = new List<CliAttrNode>();
                                }
                                names = names.Where(c => !kvp.FeaturesPrefixes.Any(c1 => c1.Name == c.Name && c1.Pref == c.Pref));
                                if (names.Any())
                                {
                                    kvp.FeaturesPrefixes.AddRange(names);
                                    hasChanges = true;

                                }
                            }
                        }
                        if (hasChanges)
                        {
                            Discovery.DbDal.SaveCliData(device.Id, cliDataList, CurrentRunId);
                        }
                    }

                }


                request.RaiseRequestCompleteEvent(true);
            }
        }

        /// <summary>
        /// Saves only state statuses recorded in the current run (Item2 equal to CurrentRunId,
        /// Item1 as the status). It writes the "CompletedDevice" attribute that
        /// IsDiscoveredInCurrentRun reads, along with the error text and the credentials that
        /// answered.
        /// </summary>
        private void StoreCompletedStatus(Device device)
        {
            Discovery.DbDal.SaveStatesStatuses(device.Id, device.StateDictionary?.Where(cur => cur.Value.Item2 == CurrentRunId).ToDictionary(cur => cur.Key, cur => cur.Value.Item1), CurrentRunId);
            Discovery.DbDal.SaveDeviceAttributeToDb(device.Id, device.IP.ToString(), "CompletedDevice", "Completed", CurrentRunId);
            Discovery.DbDal.SaveDeviceAttributeToDb(device.Id, device.IP.ToString(), "ErrosWarnings", device.Errors, CurrentRunId);
            device.SaveRespondingCredentialsToDb();
        }

        /// <summary>
        /// Uses the device's CLI data for this run. It fills a missing MAC from the first parsed
        /// interface that has one, spreads discovery to ARP neighbours through Distribute, and
        /// creates devices for parsed AP neighbours. With no CLI data it does nothing.
        /// </summary>
        public void HandleCLIDistributionAndMAC(Device device)
        {
            Dictionary<string, string> cliData = Discovery.DbDal.GetCliData(device.Id, CurrentRunId);
            if(cliData == null)
            {
                return;
            }
            if(string.IsNullOrEmpty(device.MACAddress))
            {
                string s = ParsingCompound.Inst?.ParseInterfaces(cliData)?.Where(cur => !string.IsNullOrEmpty(cur.MACAddress))?.Select(cur => cur.MACAddress.FixMacAddress())?.FirstOrDefault();
                if (!string.IsNullOrEmpty(s))
                {
                    device.MACAddress = s;
                }
            }

            var addr = ParsingCompound.Inst?.ParsingArpDistributionData(cliData);
            if (addr?.AddressesWithMask != null)
            {
                if (addr?.AdressesWithMACToDistribue != null)
                {
                    Distribute(addr?.AddressesWithMask, addr?.AdressesWithMACToDistribue, device);
                }
            }
            var neighbours = ParsingCompound.Inst?.ParseAPNeighbours(cliData);
            if(neighbours != null)
            {
                foreach (var e in neighbours)
                {
                    GenerateDeviceFromInventoryInfo(device, true, null, e);
                }
            }

        }

        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromDisplayArp(string displayArp)
        {

            string[] lines = displayArp.Split(new[] { '\r', '\n' });
            foreach (var line in lines)
            {
                var match = Regex.Match(line, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[ \t]+(?<mac>[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4})");
                if (match.Success)
                {
                    string ip = match.Groups["ip"].Value;
                    string mac = match.Groups["mac"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(mac))
                    {
                        yield return new Tuple<string, string>(ip, mac.FixMacAddress());
                    }
                }
            }
        }

        private IEnumerable<Tuple<string, string>> GetIpAdressAndMacFromShowArp(string displayArp)
        {

            string[] lines = displayArp.Split(new[] { '\r', '\n' });
            foreach (var line in lines)
            {
                var match = Regex.Match(line, @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[ \t]+([0-9]*|-)[ \t]+(?<mac>[0-9a-fA-F]{4}\.[0-9a-fA-F]{4}\.[0-9a-fA-F]{4})");
                if (match.Success)
                {
                    string ip = match.Groups["ip"].Value;
                    string mac = match.Groups["mac"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(mac))
                    {
                        yield return new Tuple<string, string>(ip, mac.FixMacAddress());
                    }
                }
            }
        }

        /// <summary>
        /// Uses the default prefix. Matching lower-cases both the line and the pattern, so the
        /// prefix is matched without regard to case.
        /// </summary>
        public static IEnumerable<Tuple<string, string>> GetIPAddressesFromCLIInterfaces(string displayIpInterface)
        {
            return GetIPAddressesFromCLIInterfacesEx(displayIpInterface, "(Internet Address is)");
        }
        public static IEnumerable<Tuple<string, string>> GetIPAddressesFromCLIInterfacesEx(string displayIpInterface, string prefix)
        {
            if (displayIpInterface == null)
            {
                yield return null;
                yield break;
            }
            string oldExpr = @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[\/](?<cidr>[1-9]{1}[0-9]{0,1})";

            string expr = prefix + @"(\s)+" + oldExpr;


            string[] lines = displayIpInterface.Split(new[] { '\r', '\n' });
            foreach (var line in lines)
            {
                var match = Regex.Match(line.ToLower(), expr.ToLower());
                if (match.Success)
                {
                    string ip = match.Groups["ip"].Value;
                    string cidr = match.Groups["cidr"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(cidr))
                    {
                        Int32 ic = 0;
                        if (Int32.TryParse(cidr, out ic))
                        {
                            yield return new Tuple<string, string>(ip, IpUtils.CIDRToIPStr(ic));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same as the method above, except that nothing separates the prefix from the address, so
        /// any spacing must be part of the prefix passed in.
        /// </summary>
        public static IEnumerable<Tuple<string, string>> GetIPAddressesFromCLIInterfacesEx1(string displayIpInterface, string prefix)
        {
            if (displayIpInterface == null)
            {
                yield return null;
                yield break;
            }

            string expr = prefix + @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[\/](?<cidr>[1-9]{1}[0-9]{0,1})";


            string[] lines = displayIpInterface.Split(new[] { '\r', '\n' });
            foreach (var line in lines)
            {
                var match = Regex.Match(line.ToLower(), expr.ToLower());
                if (match.Success)
                {
                    string ip = match.Groups["ip"].Value;
                    string cidr = match.Groups["cidr"].Value;
                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(cidr))
                    {
                        Int32 ic = 0;
                        if (Int32.TryParse(cidr, out ic))
                        {
                            yield return new Tuple<string, string>(ip, IpUtils.CIDRToIPStr(ic));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a speed only while it is still 0, so the first matching line wins. The "speed"
        /// group is parsed as an int and multiplied by factor; for example "100" with factor 1000
        /// gives 100000. Unparsable text leaves the speed unchanged.
        /// </summary>
        public static void UpdatedSpeedToIntefaceFromCLI(InterfaceInfo curInterfaceInfo, string line, string sppedExpr, int factor)
        {
            if (curInterfaceInfo != null && curInterfaceInfo.speed == 0)
            {
                var speedMatch = Regex.Match(line, sppedExpr, RegexOptions.IgnoreCase);
                if (speedMatch.Success)
                {
                    string speedStr = speedMatch.Groups["speed"].Value;
                    int spInt = 0;
                    if (Int32.TryParse(speedStr, out spInt))
                    {
                        curInterfaceInfo.speed = spInt * factor;
                    }
                }
            }
        }

        /// <summary>
        /// Groups addresses by interface as "ip/mask" strings with no duplicates per interface. The
        /// callback names the current interface on lines that start one. A prefixed address line
        /// opens the address section, after which lines with only whitespace before an ip/length
        /// are also taken. Addresses seen before any interface name are dropped by
        /// HandleAddressLine.
        /// </summary>
        public static Dictionary<string, List<string>> GetIPAddressesFromCLIInterfacesExPerIntf(string displayIpInterface, string prefix, Func<string,string> extractInfnameMethod)
        {
            string oldExpr = @"(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[\/](?<cidr>[1-9]{1}[0-9]{0,1})";

            string expr = prefix + @"(\s)+" + oldExpr;


            string[] lines = displayIpInterface.Split(new[] { '\r', '\n' });
            Dictionary<string, List<string>> ret = new Dictionary<string, List<string>>();
            string curIntf = null;
            bool inaddressSection = false;
            foreach (var line in lines)
            {
                // The last non-empty interface name stays current until the callback returns
                // another one.
                var nameIntf = extractInfnameMethod.Invoke(line);
                if(!string.IsNullOrEmpty(nameIntf))
                {
                    curIntf = nameIntf;
                }
                var match = Regex.Match(line.ToLower(), expr.ToLower());
                if (match.Success)
                {
                    HandleAddressLine(ret, curIntf, ref inaddressSection, match);
                }
                else if (inaddressSection)
                {
                    match = Regex.Match(line.ToLower(), @"(\s)+(?<ip>[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})[\/](?<cidr>[1-9]{1}[0-9]{0,1})");
                    if (match.Success)
                    {
                        HandleAddressLine(ret, curIntf, ref inaddressSection, match);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A match with both groups opens the address section and stores the address under curIntf.
        /// A match missing either group closes the section. Nothing is stored while curIntf is
        /// empty.
        /// </summary>
        private static void HandleAddressLine(Dictionary<string, List<string>> ret, string curIntf, ref bool inaddressSection, Match match)
        {
            string ip = match.Groups["ip"].Value;
            string cidr = match.Groups["cidr"].Value;
            if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(cidr))
            {
                inaddressSection = true;
                Int32 ic = 0;
                if (Int32.TryParse(cidr, out ic) && !string.IsNullOrEmpty(curIntf))
                {
                    List<string> addreses = null;
                    if(!ret.TryGetValue(curIntf, out addreses))
                    {
                        addreses = new List<string>();
                        ret.Add(curIntf, addreses);
                    }
                    // The stored form is the IP, a slash, then the mask text from CIDRToIPStr.
                    // Contains keeps each address once per interface.
                    var sb = ip + "/" + IpUtils.CIDRToIPStr(ic);
                    if(!addreses.Contains(sb))
                    {
                        addreses.Add(sb);
                    }
                }
            } else
            {
                inaddressSection = false;
            }
        }

        public void Distribute(IEnumerable<Tuple<string, string>> myAdresses, IEnumerable<Tuple<string, string>> fromArp, Device device)
        {
            if (fromArp == null)
                return;
            if (string.IsNullOrEmpty(device.MACAddress))
            {
                string mac = fromArp.FirstOrDefault(cur => cur.Item1 == device.IP.ToString())?.Item2;
                if (string.IsNullOrEmpty(mac))
                {
                    if (myAdresses != null)
                    {
                        mac = fromArp.FirstOrDefault(cur => myAdresses.Any(cur1 => cur1.Item1 == cur.Item1))?.Item2;
                    }
                }
                if (!string.IsNullOrEmpty(mac))
                {
                    device.MACAddress = mac;
                }
            }
            if (device.IsDiscoveryLeaf || myAdresses == null)
                return;
            HashSet<string> target = new HashSet<string>();
            foreach (var arpItem in fromArp)
            {
                if (myAdresses.Any(c => IpUtils.IsInSameSubnet(arpItem.Item1, c.Item1, c.Item2) && c.Item1 != arpItem.Item1))
                {
                    if (!target.Contains(arpItem.Item1))
                    {
                        Inst.StartSeedDeviceDiscovery(arpItem.Item1, device.HopCount - 1, arpItem.Item2);
                        target.Add(arpItem.Item1);
                    }
                }
            }
        }

        /// <summary>
        /// Queues every address of the configured ranges through StartSeedDeviceDiscovery with hop
        /// -1. It refills the queue in rounds and sleeps 1 second between rounds until the range
        /// ends, the run stops, or the phase turns Completed or Cloud. It then releases its count
        /// and calls OnRequestsFinish itself if nothing was started, if stopping, or if it was the
        /// last count. Otherwise the last OnDeviceCompleted does.
        /// </summary>
        public void PullIpAddressesAndWait()
        {
            bool bFoundAddressInRange = false;
            // Held while addresses are being pulled, so the node counter cannot reach zero mid-range.
            Interlocked.Increment(ref _activeDiscoveryNodes);
            try
            {
                var _rangeMngr = new ScopeRangeMngr(DiscoveryConfig.RangeIps);
                // An empty range releases the count taken above and finishes the phase at once.
                // This return skips the release at the end of the method.
                if (!_rangeMngr.Any())
                {
                    _log.Warn("Could not find any addresses in range");
                    Interlocked.Decrement(ref _activeDiscoveryNodes);
                    OnRequestsFinish();
                    return;
                }

                _log.Info("starting to add all addresses from DeviceListMgr to queue");
                // No need to lock the query since nothing can change in ranges table while we are in queueing state.
                _rangeMngr.MoveFirst();
                bool hasMore = !_rangeMngr.IsEndOfRange();
                int queueSize = RequestQueue.GetQueueItemsCount();
                while (hasMore && _discoveryPhase != DiscoveryPhase.Completed && _discoveryPhase != DiscoveryPhase.Cloud)
                {
                    if (_stopping)
                    {
                        break;
                    }
                    if (!IsPaused())
                    {
                        // Refilling waits until fewer than 4900 requests are queued, then adds
                        // addresses until 5000. At 4950 queued this round only sleeps; at 4800
                        // about 200 addresses are added.
                        if (queueSize < 4900)
                        {
                        
                            while (hasMore && queueSize < MAX_CONCURRENT_IPADDRESSES_IN_QUOUE && !_stopping)
                            {
                                string ipAddress = _rangeMngr.GetCurrentAddress();
                                // Counts as found only when a node was actually started. IPs
                                // already discovered, excluded or pending do not count.
                                if(StartSeedDeviceDiscovery(ipAddress, INVALID_SEED_INDEX, null))
                                {
                                    bFoundAddressInRange = true;
                                }
                                _rangeMngr.MoveNext();
                                queueSize = RequestQueue.GetQueueItemsCount();
                                hasMore = !_rangeMngr.IsEndOfRange();
                            }
                        }
                    }
                    hasMore = !_rangeMngr.IsEndOfRange();
                    queueSize = RequestQueue.GetQueueItemsCount();
                    // If we did not finish yet, sleep 1 second and continue
                    if (hasMore)
                    {
                        Thread.Sleep(1000);
                    }
                }
                _log.Info("Done adding all addresses from DeviceListMgr to queue");
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to add range addresses to queue. <Exception = {0}>", e);
            }

            // The release happens after the loop whether it ended normally, by stop, or by
            // exception.
            bool lastNode = Interlocked.Decrement(ref _activeDiscoveryNodes) == 0;
            if (bFoundAddressInRange == false)
            {
                _log.InfoFormat("All the devices in the range were already discovered - no new requests were sent.");
                OnRequestsFinish();
                return;
            }

            if (_stopping)
            {
                _log.InfoFormat("Stopping discovery - no new requests were sent.");
                OnRequestsFinish();
            }
            else if (lastNode)
            {
                OnRequestsFinish();
            }
        }
        /// <summary>
        /// A null configuration is only logged, and the previous configuration is kept.
        /// </summary>
        public void Init(DiscoveryConfiguration discoveryConfig)
        {
            if (discoveryConfig == null)
            {
                _log.Fatal("discoveryConfig is null");
                return;
            }

            DiscoveryConfig = discoveryConfig;
        }


        /// <summary>
        /// Under the lock, the serial is changed and the DeviceList serial index is rekeyed from
        /// the old serial, so lookups by serial stay consistent. The return value is always true.
        /// </summary>
        public static bool TrySetSerial(Device device, string serialNumber)
        {
            lock (_lock)
            {
                string oldSerial = device.SerialNumber;
                device.SerialNumber = serialNumber;
                DeviceList.Inst.UpdateSerialNumberIndex(oldSerial, device);
                return true; 
            }
        }


        /// <summary>
        /// An Id of 0 means the device is not in the DB yet. A create result of -1 leaves it at 0.
        /// On success the DeviceList id index is rekeyed from 0 to the new id under the lock.
        /// Devices that already have an id are updated with this run's number.
        /// </summary>
        public static void SaveOrUpdateDevice(Device dev)
        {
            if (dev.Id == 0)
            {
                int nodeId = Discovery.DbDal.CreateDeviceInDb(dev.Id, dev.IP.ToString(), dev.Name, Inst.CurrentRunId);
                if ( nodeId != -1)
                {
                    dev.Id = nodeId;
                    lock (_lock)
                    {
                        DeviceList.Inst.UpdateIdIndex(0, dev);
                    }
                }
            }
            else
            {
                Discovery.DbDal.UpdateDeviceInDb(dev.Id, dev.IP.ToString(), dev.Name, Inst.CurrentRunId);
            }

        }



        /// <summary>
        /// An empty attribute means seeds start at index 0. An unparsable value is logged and also
        /// gives 0.
        /// </summary>
        private int GetCurrentSeedIndexFromDb()
        {
            try
            {
                string seedIndex = Discovery.DbDal.GetGlobalAttribute("CurrentSeed", CurrentRunId);
                return string.IsNullOrEmpty(seedIndex) ? 0 : Convert.ToInt32(seedIndex);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
                return 0;
            }
        }

        /// <summary>
        /// Only devices stamped with the current run id count. In Expansion, a device already
        /// reached by the current seed counts even if not completed, so one seed does not revisit
        /// it. Outside Expansion, only the "Completed" attribute counts. For example, in seed 1 a
        /// device from seed 0 that never completed is discovered again.
        /// </summary>
        private bool IsDiscoveredInCurrentRun(Device device)
        {
            if (device == null || device.RunId != CurrentRunId)
                return false;

            bool isDiscovered = Discovery.DbDal.GetAttrVal(device.Id, "CompletedDevice", CurrentRunId) == "Completed";
            if (_discoveryPhase == DiscoveryPhase.Expansion)
            {
                return (device.SeedSourceNum == _curSeedIndex) || isDiscovered;
            }

            return isDiscovered;
        }


        /// <summary>
        /// Handlers are attached only when the queue is first created, so repeated starts do not
        /// subscribe twice. Start is called on every run.
        /// </summary>
        private void InitRequestQueue()
        {
            if (RequestQueue == null)
            {
                RequestQueue = new RequestQueueManager();
                RequestQueue.OnFinish += RequestQueue_OnFinish;
                RequestQueue.PauseCompletedEvent += OnPauseCompleted;
                // A stop enforced by the queue goes through StopDiscovery, so the phase guard and
                // the stopping flag apply as for a user stop.
                RequestQueue.OnEnforceStop = () =>
                {
                    StopDiscovery();
                };
            }
            
            RequestQueue.Start();
        }

        private void OnPauseCompleted()
        {
            _log.Debug($"Pause completed");
            ViewModelContainerBase.BaseInstance?.OnPauseCompleted();
        }

        /// <summary>
        /// Only logs the event. Run completion is driven by the node counter reaching zero, not by
        /// this event.
        /// </summary>
        private void RequestQueue_OnFinish(object sender, EventArgs e)
        {
            _log.DebugFormat("Finish event received from the queue");
        }

        /// <summary>
        /// Advances the run each time the active count reaches zero. In Expansion it starts the
        /// next seed, or switches to the range pull with expansion states removed. Then the cloud
        /// keys run one per call at a concurrency of 3, followed by the controllers one per call.
        /// After that it drops suspected duplicates, merges cloud data if any exists, and
        /// finalizes. Each step that starts work returns, and the next zero count re-enters here.
        /// </summary>
        private void OnRequestsFinish()
        {
            if (_discoveryPhase == DiscoveryPhase.Expansion)
            {
                if (RunNextSeed())
                {
                    // After all seeds are run, run the ranges...
                    return;
                }

                if (DiscoveryConfig.RangeIps != null && DiscoveryConfig.RangeIps.Any())
                {
                    _log.Info($"All seeds completed, starting Range Discovery...");
                    UpdateDiscoveryPhase(DiscoveryPhase.Range);
                    StatesManager.Instance.RemoveExpansionStates(DiscoveryConfig.Profile);
                    Task.Factory.StartNew(PullIpAddressesAndWait);
                    return;
                }
            }
            // Recomputed on every call, so a stop skips the remaining cloud keys and controllers.
            bool bMerakiCloud = _discoveryMode.HasFlag(DiscoveryMode.Cloud) && DiscoveryConfig.HasCloudParams() && !_stopping;
            if (bMerakiCloud)
            {
                UpdateDiscoveryPhase(DiscoveryPhase.Cloud);
                if (_storedReqNum == null)
                {
                    // Only the first cloud call saves the original concurrency, so later calls do
                    // not overwrite it with 3.
                    _storedReqNum = RequestQueue.SetConcurrentRequests(3);
                }
                if (RunNextMerakiRestAPI())
                {
                    return;
                }
            }
            if(_storedReqNum != null)
            {
                // Restores the saved concurrency once the keys are exhausted, before the
                // controllers run.
                RequestQueue.SetConcurrentRequests((int)_storedReqNum);
                _storedReqNum = null;
            }
            if (bMerakiCloud && RunNextMerakiController())
            {
                return;
            }

            // if we did not start the next seed or next range, go to finish state
            // Perform here any post DB steps if needed

            if (_suspectedToDrop.Any())
            {
                // AddressExists gives the node that owns the IP in this run. A suspect is removed
                // from the list and DB only when that owner is a real node: not -1,
                // DEFAULT_NODE_ID or 0, and not the suspect itself. Progress is reported at counts
                // 0, 10, 20 and so on.
                int i = 0;
                foreach (var dev in _suspectedToDrop)
                {
                    int alreadyExistsNode = Discovery.DbDal.AddressExists(dev.IPStr, CurrentRunId);
                    if (alreadyExistsNode != INVALID_SEED_INDEX && alreadyExistsNode != NDCliClient.CliBase.DEFAULT_NODE_ID && alreadyExistsNode != 0 && alreadyExistsNode != dev.Id)
                    {
                        DeviceList.Inst.Remove(dev);
                        if (dev.Id != 0)
                        {
                            Discovery.DbDal.DeleteDeviceByNodeId(dev.Id);
                        }
                        string deviceWithSameIpr = DeviceList.Inst?.FindById(alreadyExistsNode)?.IPStr;
                        ProgressMessageEvent?.Invoke("IP address "+ dev.IPStr + " is found in address table of other node at "+ deviceWithSameIpr +". Node at "+ dev.IPStr + " is removed.", dev.IP.ToString(), DiscoveryProgressMessageType.Warning, DiscoveryProgressAreaType.MergeArea, DiscoveryProgressProtocolType.NotIntililized);

                    }
                    if (i++ % 10 == 0)
                    {
                        ProgessEvent?.Invoke("Checking duplications...");
                    }
                }
            }
            // The merge phase runs only when cloud data rows were stored in this run.
            if (Discovery.DbDal.GetDiscoveryEntityCount(DiscoveryEntityDataType.MERAKI_REST_API_DATA) > 0 ||
               Discovery.DbDal.GetDiscoveryEntityCount(DiscoveryEntityDataType.SNMP_MERAKI_CONTROLLER_DATA) > 0)
            {
                UpdateDiscoveryPhase(DiscoveryPhase.Merge);
                _log.Info("Update local discoverd data by cloud");
                int i = 0;
                List<Device> toHandle = new List<Device>();
                // Every device's MAC addresses go into a temporary table for the cloud update.
                // Devices needing post-discovery handling are collected so those still without a
                // serial afterwards can be warned about.
                DeviceList.Inst.HandleDeviceMethodForAllList(dev =>
               {
                   StoreTMPMACAddreses(dev);

                   if (dev.ShouldBePostDiscoveryHandled())
                       toHandle.Add(dev);

                   if (i++ % 10 == 0)
                   {
                       ProgessEvent?.Invoke("Prepareing results for update by cloud data...");
                   }
               });

                SNMPControllerNode.UpdateLocalDevices(ProgessEvent);
                // Update by meraki rest api
                MerakiAPIDiscoveryNode.UpdateLocalDevices(ProgessEvent);
                foreach (var dev in toHandle.Where(cur=>string.IsNullOrEmpty(cur.SerialNumber)))
                {
                    string message = string.Format("Serial nummber of node {0}, vendor {1} was not updated by cloud discovered data. Please check Cloud Discovery settings.", dev.IP, dev.CalculatedVendor);
                    _log.Warn(message);
                    ProgressMessageEvent?.Invoke(message, dev.IP.ToString(), DiscoveryProgressMessageType.Warning, DiscoveryProgressAreaType.MergeArea, DiscoveryProgressProtocolType.NotIntililized);
                }

            }

            _log.DebugFormat("Received discovery completed notification!");
            // Shuts down the queue and marks the run "Completed" in the DB and in the phase before
            // finalizing. The stopping flag is cleared last, so OnFinish still receives it.
            RequestQueue?.Shutdown();
            Discovery.DbDal.SaveGlobalAttribute("RunStatus", "Completed", CurrentRunId);
            UpdateDiscoveryPhase(DiscoveryPhase.Completed);

            Discovery.FinalizeDiscovery();
            if (ConsoleEvent != null)
            {
                Discovery.SaveChanges();
                ConsoleEvent.Set();
            }
            else
            {
                ViewModelContainerBase.BaseInstance?.OnFinish(_stopping);
            }

            _stopping = false;
        }

        /// <summary>
        /// Moves to the next seed and saves its index so an interrupted run can resume there.
        /// Returns true only when that seed started. Otherwise -1 is stored, which marks the seeds
        /// done for this run and lets OnRequestsFinish move on.
        /// </summary>
        private bool RunNextSeed()
        {
            if (HaveMoreSeeds())
            {
                // Going to next state - switch seed
                _curSeedIndex++;
                ScopeSeedModel seedInfo = DiscoveryConfig.SeedInfos[_curSeedIndex];
                _log.InfoFormat("Starting seed discovery: {0}", seedInfo.Seed);
                Discovery.DbDal.SaveGlobalAttribute("CurrentSeed", _curSeedIndex.ToString(), CurrentRunId);
                if (StartSeedDeviceDiscovery(seedInfo.Seed.ToString(), seedInfo.HopCount, null)) {
                    return true;
                }
            }
            Discovery.DbDal.SaveGlobalAttribute("CurrentSeed", (-1).ToString(), CurrentRunId);
            return false;
        }

        /// <summary>
        /// Returns false once the index is -1, so a finished seed list is never restarted.
        /// </summary>
        private bool HaveMoreSeeds()
        {
            return _curSeedIndex != INVALID_SEED_INDEX && DiscoveryConfig.SeedInfos != null && _curSeedIndex + 1 < DiscoveryConfig.SeedInfos.Count;
        }

        /// <summary>
        /// Holds the queue concurrency from before the cloud key phase. Null means it is not
        /// currently overridden.
        /// </summary>
        private int? _storedReqNum = null;

        /// <summary>
        /// Starts the next SNMP controller node and counts it. It returns false when no controllers
        /// remain, when stopping, or when the next entry is null.
        /// </summary>
        private bool RunNextMerakiController()
        {
            if (HaveMoreMerakiControllers() && !_stopping)
            {
                _curMerakiControlerIndex++;
                HostBasedSnmpCredentialModel model = DiscoveryConfig.SNMPMerakiControllers[_curMerakiControlerIndex];
                if (model != null)
                {
                    SNMPControllerNode node = new SNMPControllerNode(model);

                    node.CurState = StatesManager.Instance.GetMerakiValueControllerState();
                    Interlocked.Increment(ref _activeDiscoveryNodes);
                    node.CurState.DoNodeState(node);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts the node before running its state, so its completion can be matched against the
        /// counter.
        /// </summary>
        public void InvokeMerakiResAPINode(MerakiAPIDiscoveryNode node)
        {
            node.CurState = StatesManager.Instance.GetMerakiRestAPIState();
            Interlocked.Increment(ref _activeDiscoveryNodes);
            node.CurState.DoNodeState(node);
        }
        /// <summary>
        /// Starts a root node for the next configured API key and returns true, so OnRequestsFinish
        /// waits for it. Returns false when no keys remain, when stopping, or when the next entry
        /// is null.
        /// </summary>
        private bool RunNextMerakiRestAPI()
        {
            if (HaveMoreMerakAPIKeys() && !_stopping)
            {
                _curMerakiRestAPIIndex++;
                RestAPIKeyModel model = DiscoveryConfig.MerakiRestAPIKeys[_curMerakiRestAPIIndex];
                if (model != null)
                {
                    var node = MerakiAPIDiscoveryNode.GenerateRootNode(model);
                    if (model == null)
                    {
                        return false;
                    }

                    this.InvokeMerakiResAPINode(node);
                    return true;
                }
            }
            return false;
        }
        // Starts a new meraki controller, not done yet
        private bool HaveMoreMerakiControllers()
        {
            return DiscoveryConfig.SNMPMerakiControllers != null && _curMerakiControlerIndex + 1 < DiscoveryConfig.SNMPMerakiControllers.Count;
        }
        // Starts a new meraki rest api, not done yet
        private bool HaveMoreMerakAPIKeys()
        {
            return DiscoveryConfig.MerakiRestAPIKeys != null && _curMerakiRestAPIIndex + 1 < DiscoveryConfig.MerakiRestAPIKeys.Count;
        }
        /// <summary>
        /// True only when ipAddr is the text form of the seed at the current, valid index.
        /// </summary>
        public bool IsCurrentSeed(string ipAddr)
        {
            return _curSeedIndex != INVALID_SEED_INDEX && DiscoveryConfig.SeedInfos != null &&
                   (_curSeedIndex < DiscoveryConfig.SeedInfos.Count) &&
                   DiscoveryConfig.SeedInfos[_curSeedIndex].Seed.ToString() == ipAddr;
        }

        /// <summary>
        /// Walks the state sequence from the device's current state, or from the start when
        /// getFirst is true, and skips states that ShouldSkip rejects. Returns null while stopping
        /// or when no state is left.
        /// </summary>
        private State GetNextState(Device device, bool getFirst = false)
        {
            if (_stopping)
                return null;

            var state = StatesManager.Instance.GetNextState(getFirst ? null : device.CurState);
            while (state != null)
            {
                if (state.ShouldSkip(device))
                {
                    state = StatesManager.Instance.GetNextState(state);
                    continue;
                }
                break;
            }

            return state;
        }

        /// <summary>
        /// Drops a pending IP without adding its device to DeviceList.
        /// </summary>
        public void RemoveFromWaiting(string ip)
        {
            lock (_lock)
            {
                if (_pendingResponseIps.ContainsKey(ip))
                {
                    _pendingResponseIps.Remove(ip);
                }
            }
        }

        /// <summary>
        /// The device is added to DeviceList even if it was not pending. Its pending entry, if any,
        /// is removed under the same lock so no lookup sees it in neither place.
        /// </summary>
        public void AddToListAndRemoveFromWaiting(Device device)
        {
            if (device == null)
                return;
            string ip = device.IP?.ToString();
            lock (_lock)
            {
                DeviceList.Inst.AddDevice(device, true);
                if (ip != null && _pendingResponseIps.ContainsKey(ip))
                {
                    _pendingResponseIps.Remove(ip);
                }
            }
        }


        /// <summary>
        /// With no entry for the IP, the map is parked under id -1 until OnDeviceCompleted applies
        /// it. If the IP's device has already completed, the map is applied to that device at once.
        /// An existing entry with id -1 keeps its current map.
        /// </summary>
        public void SetDelayedInfo(string ip, Dictionary<string, string> map)
        {
            lock (_lock)
            {
                if (!string.IsNullOrEmpty(ip))
                {
                    Tuple<int, Dictionary<string, string>> tup = null;
                    if (!_delayedData.TryGetValue(ip, out tup))
                    {
                        tup = new Tuple<int, Dictionary<string, string>>(INVALID_SEED_INDEX, map);
                        _delayedData[ip] = tup;
                    }
                    else
                    {
                        if(tup.Item1 != INVALID_SEED_INDEX)
                        {
                            Device dev = DeviceList.Inst?.FindById(tup.Item1);
                            if(dev != null)
                            {
                                dev.StoreAttributesAndNotify(map);
                            }
                        }
                    }
                }

            }
        }


        /// <summary>
        /// On a device's first completion it records the device id under its IP and may mark it as
        /// a duplicate suspect. On a later completion it applies a waiting attribute map, and if
        /// the SysOID is still empty it reruns a state once and returns without releasing the
        /// count. Every other path releases the count.
        /// </summary>
        public void OnDeviceCompleted(DiscoveryNode discoveryNode)
        {
            var device = discoveryNode as Device;
            State cliSate = StatesManager.Instance?.GetState(typeof(CliSmartState));
            if (device != null && device.Id != INVALID_SEED_INDEX) {
                lock (_lock)
                {
                    string ip = device.IP?.ToString();
                    if (!string.IsNullOrEmpty(ip))
                    {
                        Tuple<int, Dictionary<string, string>> tup = null;
                        if (!_delayedData.TryGetValue(ip, out tup))
                        {
                            tup = new Tuple<int, Dictionary<string, string>>(device.Id, null);
                            _delayedData[ip] = tup;
                            // A device with CLI version data but no serial, SKU or name, whose
                            // smart CLI state did not succeed, is kept for the end-of-run
                            // duplicate check.
                            if (cliSate != null && !string.IsNullOrEmpty(device.CLIVersions) && string.IsNullOrEmpty(device.SerialNumber) && string.IsNullOrEmpty(device.SKU) && string.IsNullOrEmpty(device.Name) && !device.IsStateCompletedSuccessfully(cliSate) && !_suspectedToDrop.Contains(device))
                            {
                                _suspectedToDrop.Add(device);
                            }
                        }
                        else if (device.Id != INVALID_SEED_INDEX && device.Id != NDCliClient.CliBase.DEFAULT_NODE_ID)
                        {
                            // The waiting map is applied when the entry belongs to this device or
                            // was parked before any device completed (-1).
                            if (tup.Item1 == device.Id || tup.Item1 == INVALID_SEED_INDEX)
                            {
                                if (tup.Item2 != null)
                                {
                                    device.StoreAttributesAndNotify(tup.Item2);
                                    if (string.IsNullOrEmpty(device.SysOID))
                                    {
                                        State st = StatesManager.Instance?.GetRurunState(device);
                                        if (st != null && !device.IsStateCompleted(st))
                                        {
                                            // Removing the entry before the rerun means the next
                                            // completion records a fresh entry instead of
                                            // rerunning again.
                                            _delayedData.Remove(ip);
                                            _log.Info($" Rerun states for ip ={ip}, id= {device.Id}");
                                            device.CurState = st;
                                            device.CurState.DoNodeState(device);
                                            return;
                                        }
                                        
                                    }
                                }
                            }
                        }

                    }
                }

            }
            // Every started node increments _activeDiscoveryNodes and reports back here; the
            // decrement that reaches zero, here or where a range pull releases its own count,
            // advances the run to the next seed, range, cloud step or completion. A node that
            // returns early through the rerun branch above keeps its count, because it will come
            // back here again after the rerun.
            if (Interlocked.Decrement(ref _activeDiscoveryNodes) == 0)
            {
                OnRequestsFinish();
            }
        }

        /// <summary>
        /// Stores each distinct MAC of the device under its id and run number, for use by the cloud
        /// update steps.
        /// </summary>
        private void StoreTMPMACAddreses(Device dev)
        {
            var mac = dev.GetMACAddresses(true);
            if(mac != null)
            {
                Discovery.DbDal?.AddTempMacAddresses(dev.Id, mac.Distinct(), dev.RunId);
            }
        }


        /// <summary>
        /// CSA runs only under the Csa profile, or under Custom with CollectCsa set, and only for
        /// devices with a SysOID that matches the configured prefixes.
        /// </summary>
        static public bool ShouldRunCsaOnDevice(Device device)
        {
            if (Inst.DiscoveryConfig.Profile == Profiles.Csa || (Inst.DiscoveryConfig.Profile == Profiles.Custom && Inst.DiscoveryConfig.CollectCsa))
            {
                if (string.IsNullOrEmpty(device.SysOID))
                    return false;
                return IsCiscoSNMPDevice(device);
            }

            return false;
        }
        static public bool IsCiscoSNMPDevice(Device device)
        {
            if(device.SysOID == null)
            {
                return false;
            }
            // The prefixes come from a comma-separated global setting with a built-in default.
            // Empty items are removed, and a match means the SysOID starts with any prefix.
            return GlobalSettings.Instance.GetGlobalSetting("CiscoOids", "1.3.6.1.4.1.9.").Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries).Any(oid => device.SysOID.StartsWith(oid));
        }
        /// <summary>
        /// Keeps the first seven dot-separated components of the SysOID, so "1.3.6.1.4.1.5000.2.3"
        /// gives "1.3.6.1.4.1.5000". Fewer than seven components, or no SysOID, gives null.
        /// </summary>
        static public string GetVendorOID(Device device)
        {
            string[] oids = device?.SysOID?.Split(new char[]{ '.'}, StringSplitOptions.RemoveEmptyEntries);
            if (oids == null || oids.Length < 7)
            {
                return null;
            }
            return string.Join(".", oids.Take(7));
        }

        /// <summary>
        /// Gets or creates the device for an inventory entry's IP without starting its discovery.
        /// It copies every non-empty field: MAC, name, software and IOS versions, serial through
        /// TrySetSerial, and SKU from the PID or from the serial map. It then stores the data and
        /// the IP with its mask. A null entry or IP does nothing, and exceptions are logged and not
        /// rethrown.
        /// </summary>
        static public void GenerateDeviceFromInventoryInfo(Device mainDevice, bool bSetSKU, Dictionary<string, string> snToSKUMap, InventoryInfoEx node)
        {
            try
            {
                string ipAddress = node?.IPAddress;
                if (!string.IsNullOrEmpty(ipAddress))
                {
                    _log.DebugFormat("{0}: trying to add (via BNS AP) to <{1}>", mainDevice.IP, ipAddress);
                    Device device = Inst.GetOrCreateDevicePerIP(ipAddress);
                    if (device != null)
                    {
                        if(!string.IsNullOrEmpty(node.MACAddress))
                        {
                            device.Data[Device.AttributeType.MacAddres] = node.MACAddress;
                        }
                        if (!string.IsNullOrEmpty(node.Name)) { 
                          device.Name = node.Name;
                        }
                        if (!string.IsNullOrEmpty(node.SWVersion)) { 
                            device.Data[Device.AttributeType.SoftwareVersion] = node.SWVersion;
                        }
                        if (!string.IsNullOrEmpty(node.SN))
                        {
                            TrySetSerial(device, node.SN);
                            // The PID is used as SKU only when the caller allows it and no SKU is
                            // set. Otherwise the serial-to-SKU map fills a still empty SKU.
                            if (bSetSKU && string.IsNullOrEmpty(device.SKU) && !string.IsNullOrEmpty(node.PID))
                            {
                                device.SKU = node.PID;
                            }
                            if (string.IsNullOrEmpty(device.SKU))
                            {
                                string foundSku = null;
                                if(snToSKUMap != null && snToSKUMap.TryGetValue(node.SN, out foundSku))
                                {
                                    device.SKU = foundSku;
                                }
                            }


                        }
                        if (!string.IsNullOrEmpty(node.IOSVersion))
                        {
                            device.Data[Device.AttributeType.IOSVersion] = node.IOSVersion;
                        }
                        device.StoreFromData();
                        if (!string.IsNullOrEmpty(node.IPMask))
                        {
                            device.StoreAddress(ipAddress, node.IPMask);
                        }

                    }
                }

            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
            }

        }






        /// <summary>
        /// ProgressMessageEvent maps these to the Error, Warn and Info log levels.
        /// </summary>
        public enum DiscoveryProgressMessageType
        {
            Error,
            Warning,
            Info,
        };


        public enum DiscoveryProgressAreaType
        {
            IPArea = 0,         // Area for discovery IP Actions = 0,
            CloudArea = 1,      // Area for Cloud discovery actions
            MergeArea = 2,      // Area for Merging discovery actions
        }

        /// <summary>
        /// The protocol is written into each progress line next to the area.
        /// </summary>
        public enum DiscoveryProgressProtocolType
        {
            NotIntililized = 0,
            Ping = 1,
            SNMP = 2,
            CLI = 3,
            HTTP = 4,
            HTTPS = 5,
        };
    }
}
