namespace BribeTia
{
    using BeldeTia;
    using BeldeTia.Contract;
    using NreAPI;
    using Solbetia.CiscoCORE.Translator.Implementation;

    public partial class ParamsExplorer
    {
        /// <summary>
        /// The CCW parameters SetCCWParamsToEngine last put into the engine's shared variable map;
        /// null while the host has set none (or there is no rule engine).
        /// </summary>
        public static ConfigSetRequestParam GetDefaultConfigSetRequestParam()
        {
            Variable engineVariable = NreAPI.Device.EngineVariable;
            if (engineVariable == null)
            {
                return null;
            }
            return engineVariable[".CCWParams"] as ConfigSetRequestParam;
        }

        /// <summary>
        /// Both values SetCCWParamsToEngine last put into the engine's map; each stays as given
        /// when the engine holds none.
        /// </summary>
        public static void GetCCWParamsFromEngine(ref ConfigSetRequestParam param, ref ICommunicator communicator)
        {
            Variable engineVariable = NreAPI.Device.EngineVariable;
            if (engineVariable == null)
            {
                return;
            }
            param = engineVariable[".CCWParams"] as ConfigSetRequestParam ?? param;
            communicator = engineVariable[".CORECommunicator"] as ICommunicator ?? communicator;
        }

        /// <summary>
        /// The CCW locations of the project the engine works on: the ".CCWLocationSet" entry of the
        /// engine's map, with the host's global location (SetCCWLocationMethod) merged in over a
        /// location of the same type. Null when neither is known.
        /// </summary>
        public static CCWLocationSet GetLocationSetForProject(int projectId)
        {
            Variable engineVariable = NreAPI.Device.EngineVariable;
            CCWLocationSet ret = engineVariable == null ? null : engineVariable[".CCWLocationSet"] as CCWLocationSet;
            if (s_GetGlobalCCWLocationMethod != null)
            {
                ret = BeldeTia.Contract.Extensions.MergeLocationSet(ret, s_GetGlobalCCWLocationMethod());
            }
            return ret;
        }

        /// <summary>
        /// Gives the project the engine works on a new location set: the one given when bOverride
        /// is set, else the given locations merged over its own ones of the same type.
        /// </summary>
        public static void UpdateLocationSetForProject(int projectId, CCWLocationSet locationSet, bool bOverride)
        {
            Variable engineVariable = NreAPI.Device.EngineVariable;
            if (engineVariable == null)
            {
                return;
            }
            CCWLocationSet ret = bOverride ? null : engineVariable[".CCWLocationSet"] as CCWLocationSet;
            if (ret == null || locationSet == null || locationSet.Locations == null)
            {
                ret = locationSet;
            }
            else
            {
                foreach (CCWLocation location in locationSet.Locations)
                {
                    ret = BeldeTia.Contract.Extensions.MergeLocationSet(ret, location);
                }
            }
            engineVariable[".CCWLocationSet"] = ret;
        }
    }
}
