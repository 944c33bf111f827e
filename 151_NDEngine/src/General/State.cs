/*
 * Defines the abstract discovery State and StatesManager, which builds the ordered list of states
 * for a run. InitAllStates registers states from the discovery configuration, and registration
 * order becomes the order the flow follows. GetNextState steps through that list, and each state's
 * ShouldSkip decides whether it runs for a given device. A type-to-instance map also serves
 * lookups by type. That map holds states kept out of the main flow, and it still holds states
 * after RemoveExpansionStates drops them from the list.
 */
using CSAWrapper.Cli;
using log4net;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General
{
    /// <summary>
    /// Represent discovery state.
    /// States are defined in StatesManager and discovery process flows from one state to
    /// the other (until end of the last one or until error).
    /// </summary>
    public abstract class State
    {
        /// <summary>
        /// One logger shared by every State subclass, named after the State type.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Human readable text.
        /// </summary>
        public abstract string DisplayText { get; }
        /// <summary>
        /// Will be used in discovery to skip state.
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// Called when current state starts.
        /// </summary>
        /// <param name="device"></param>
        public abstract void DoState(Device device);

        /// <summary>
        /// Marks states that RemoveExpansionStates takes out of the flow.
        /// </summary>
        public virtual bool IsExpansionState { get { return false; } }
        /// <summary>
        /// Chooses which credential check ShouldSkip applies; SNMP unless a subclass overrides it.
        /// </summary>
        public virtual ConnectionType Protocol { get { return ConnectionType.SNMP; } }

        /// <summary>
        /// as default, we handle here only type of Device as an alternative to DiscoveryNode. all others will do DoState
        /// </summary>
        /// <param name="node"></param>
        public virtual void DoNodeState(DiscoveryNode node)
        {
            // Nodes that are not Devices are ignored here; subclasses handling other node types
            // override this method.
            var device = node as Device;

            if (device != null)
            {
                DoState(device);
            }
        }

        /// <summary>
        /// Returns an human readble error mssage when state fails.
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public virtual string GetErrorString(AsyncResult asyncResult)
        {
            // Example: Name "SpecificVendorAttr" with description "timeout" gives "Error in state:
            // SpecificVendorAttr (timeout)".
            var result = "Error in state: " + Name;
            if (!string.IsNullOrEmpty(asyncResult.Description))
                result += " (" + asyncResult.Description + ")";
            return result;
        }

        /// <summary>
        /// Specific logic to decide if this state should be discovered.
        /// Should skip if empty credentials or empty sysOID.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public virtual bool ShouldSkip(Device device)
        {
            // Both SNMP checks run, so a device missing both credentials and SysOID is skipped
            // with only the credentials message logged.
            bool skip = false;
            switch (Protocol)
            {
                case ConnectionType.SNMP:
                    if (device.SnmpCredentialsData.GetCurrent() == null)
                    {
                        _log.InfoFormat("{0}: No current SNMP credentials - skipping state. <StateName = {1}>", device.IP, Name);
                        skip = true;
                    }
                    // Every SNMP state except BaseInfoState also needs a non-empty SysOID on the
                    // device.
                    if (!(this is BaseInfoState) && string.IsNullOrEmpty(device.SysOID))
                    {
                        skip = true;
                    }
                    break;
                case ConnectionType.CLI:
                    if (device.CliCredentialsData.GetCurrent() == null)
                    {
                        _log.InfoFormat("{0}: No current CLI credentials - skipping state. <StateName = {1}>", device.IP, Name);
                        skip = true;
                    }
                    break;
                // Protocols other than SNMP and CLI never cause a skip here.
                default:
                    break;
            }

            return skip;
        }

        /// <summary>
        /// Default for states that do not override this decision.
        /// </summary>
        public virtual bool AvoidStoreDeviceForFail()
        {
            return false;
        }

        /// <summary>
        /// Default of null for states that do not override it.
        /// </summary>
        public virtual State GetNextStateSimple(DiscoveryNode discoveryNode)
        {
            return null;
        }
    }

    /// <summary>
    /// Holder for all states. This is the data structure for states database.
    /// </summary>
    public class StatesManager
    {
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created on first access to Instance; the public constructor still allows separate
        /// instances.
        /// </summary>
        private static StatesManager _instance = null;
        public static StatesManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new StatesManager();
                return _instance;
            }
        }

        /// <summary>
        /// The Meraki states are created with the manager and reached only through their getters;
        /// InitAllStates neither registers nor clears them.
        /// </summary>
        private State _merakiControllerState = new MerakiControllerState();
        private State _merakiValueControllerState = new MerakiControllerValuesState();
        private State _merakiRestAPIState = new MerakiCloudAPIState();


        public StatesManager()
        {
            _states = new List<State>();
            _statesMap = new Dictionary<Type, State>();
        }

        /// <summary>
        /// Builds the state through its parameterless constructor and records it by type. A type
        /// that is already registered is ignored, so each type appears at most once. With
        /// bAddToMainList false, the state can only be found through GetState and is never reached
        /// by GetNextState.
        /// </summary>
        private void RegisterState(Type type, bool bAddToMainList = true)
        {
            State state = null;

            if (!_statesMap.TryGetValue(type, out state))
            {
                state = type.GetConstructor(new Type[] { })?.Invoke(new object[] { }) as State;

                _statesMap.Add(type, state);

                if (bAddToMainList)
                {
                    AddState(state);
                }
            }
        }

        /// <summary>
        /// Returns null for types not registered since the last InitAllStates.
        /// </summary>
        public State GetState(Type type)
        {
            State state = null;
            if (!_statesMap.TryGetValue(type, out state))
            {
                return null;
            }
            return state;
        }

        public State GetMerakiControllerState()
        {
            return _merakiControllerState;
        }

        public State GetMerakiValueControllerState()
        {
            return _merakiValueControllerState;
        }

        public State GetMerakiRestAPIState()
        {
            return _merakiRestAPIState;
        }

        /// <summary>
        /// Ordered flow walked by GetNextState.
        /// </summary>
        List<State> _states;
        /// <summary>
        /// Every registered state by type, including ones kept out of _states.
        /// </summary>
        Dictionary<Type, State> _statesMap;

        /// <summary>
        /// Rebuilds both collections from scratch, so a previous run's states do not carry over.
        /// Example: with ping enabled, SNMP credentials only, profile Shallow and no custom SNMP
        /// commands, the flow is Ping, BaseInfo, AddressTblSnmp, CDPExpansion, RouteTbExpansion,
        /// ArpExpansion, PrivateMIBValue, BNSAPTblSnmp.
        /// </summary>
        public void InitAllStates(DiscoveryConfiguration discoveryConfig)
        {
            _states.Clear();
            _statesMap.Clear();
            bool bSNMPCredExist = discoveryConfig?.SnmpCredentials != null && discoveryConfig.SnmpCredentials.Any();
            bool bCLICredExist = discoveryConfig?.CliCredentials != null && discoveryConfig.CliCredentials.Any();
            if (!discoveryConfig.DisablePing)
            {
                RegisterState(typeof(PingState));
            }
            if (bSNMPCredExist)
            {
                RegisterState(typeof(BaseInfoState));
                if (discoveryConfig.Profile != Profiles.Shallow)
                {
                    RegisterState(typeof(SerialNumberState));
                }

                RegisterState(typeof(AddressTblSnmpState));
                
                RegisterState(typeof(CDPExpansionState));
                RegisterState(typeof(RouteTbExpansionState));
                RegisterState(typeof(ArpExpansionState));

                // Custom SNMP states are added when custom commands exist, or for any profile
                // other than Shallow.
                if ((discoveryConfig.SNMPCommandsList != null && discoveryConfig.SNMPCommandsList.Any()) || discoveryConfig.Profile != Profiles.Shallow)
                {
                    RegisterState(typeof(General.States.SNMPCustomValueState));
                    RegisterState(typeof(General.States.SNMPCustomState));
                }
                if (discoveryConfig.Profile == Profiles.Custom && discoveryConfig.CollectConfiguration)
                {
                    RegisterState(typeof(General.States.EntityState));
                }
                RegisterState(typeof(PrivateMIBValueState));
                if (discoveryConfig.Profile == Profiles.Custom && discoveryConfig.CollectConfiguration)
                {
                    RegisterState(typeof(StackingInfoState));
                    RegisterState(typeof(UCSInfoState));
                    RegisterState(typeof(PrivateMIBCardsState));
                }
                
                RegisterState(typeof(BNSAPTblSnmpState));
                if (discoveryConfig.Profile == Profiles.Custom)
                {
                    RegisterState(typeof(IntefaceTblState));
                }
                if (discoveryConfig.Profile == Profiles.Custom)
                {
                    RegisterState(typeof(VLANState));
                }
                if (discoveryConfig.Profile == Profiles.Custom)
                {
                    RegisterState(typeof(PortsState));
                }
                if (discoveryConfig.Profile == Profiles.Custom)
                {
                    RegisterState(typeof(LLDPState));
                }

                if (discoveryConfig.Profile != Profiles.Shallow)
                {
                    RegisterState(typeof(NDEngine.General.States.PhysicalInfoState));
                    RegisterState(typeof(SpecificVendorAttrState));
                }
            }

            if (bCLICredExist)
            {
                if (discoveryConfig.Profile != Profiles.Shallow)
                {
                    // CLISmartSpecialState is registered in both branches; only the first CLI
                    // state differs with ForceCLI.
                    if (discoveryConfig.ForceCLI)
                    {
                        RegisterState(typeof(CliSmartState));
                        RegisterState(typeof(CLISmartSpecialState));
                    }
                    else
                    {
                        RegisterState(typeof(General.States.CliPerSNMPState));
                        RegisterState(typeof(CLISmartSpecialState));
                    }

                }

                if (discoveryConfig.Profile == Profiles.Custom)
                {
                    if (discoveryConfig.CollectWiFiInfo)
                    {
                        RegisterState(typeof(General.States.WiFiCliState));
                    }
                }
            }

            if (discoveryConfig.CollectHttp)
            {
                // HTTP state is registered for lookup by type only, outside the sequential flow.
                RegisterState(typeof(HttpState), false);
            }
        }

        /// <summary>
        /// First CLI state that should not be skipped for the device.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public State GetRurunState(Device device)
        {
            // Starts from the first CLI state in the flow, or null when none is registered.
            var cliState = _states.FirstOrDefault(c => c is CliStateBase || c is CLISmartSpecialState);

            // Walks forward through the main list from the first CLI state, so the result is the
            // first later state of any kind that does not skip the device, or null.
            while (cliState != null && cliState.ShouldSkip(device))
            {
                cliState = GetNextState(cliState);
            }
            return cliState;
        }
        /// <summary>
        /// A null current state gives the first state in the list. Otherwise the state right after
        /// it is returned, and a state that is last or not in the list gives null. Example: with
        /// [Ping, BaseInfo], BaseInfo has index 1 and 2 &lt; 2 fails, so the result is null.
        /// </summary>
        public State GetNextState(State curState)
        {
            if (curState == null)
            {
                if (_states.Any())
                    return _states[0];

                _log.Error("No states in the list - returning null.");
            }
            else
            {
                var curStateTyped = curState as State;
                int curStateIndex = _states.IndexOf(curStateTyped);
                if ((curStateIndex >= 0) && (curStateIndex + 1 < _states.Count))
                {
                    return _states[curStateIndex + 1];
                }

            }
            return null;
        }

        public int RunkCLIStateSuccess(DiscoveryNode discoveryNode)
        {
            // Counts the CLI states in the flow that this node has already completed successfully.
            return _states.Count(c => ((c is CliStateBase || c is CLISmartSpecialState) && discoveryNode.IsStateCompletedSuccessfully(c)));
        }

        public void AddState(State state)
        {
            // Appends to the end of the flow without any duplicate check.
            _states.Add(state);
        }

        public void RemoveExpansionStates(Profiles profile)
        {
            // Builds a new list and swaps it in, so the removal does not change any list obtained
            // before this call.
            var states = _states.Where(state =>
            {
                return !state.IsExpansionState;
            }
            ).ToList();
            if(profile == Profiles.Shallow)
            {
                // For Shallow, the address table state is also dropped; _statesMap still holds the
                // removed states, so GetState keeps returning them.
                states.RemoveAll(state => state is AddressTblSnmpState); 
            }
            _states = states;
        }
    }
}
