/*
 * Publishes the config-set request parameters and the communicator as named engine variables on
 * NreAPI.Device, and keeps a replaceable static delegate that supplies the global CCW location.
 */
namespace BribeTia
{
    using BeldeTia;
    using BeldeTia.Contract;
    using Solbetia.CiscoCORE.Translator.Implementation;

    public partial class ParamsExplorer
    {
        /// <summary>
        /// Null until SetCCWLocationMethod is called; each later call overwrites the stored
        /// delegate.
        /// </summary>
        internal static GetGlobalCCWLocationMethod s_GetGlobalCCWLocationMethod = null;
        public delegate CCWLocation GetGlobalCCWLocationMethod();

        public static void SetCCWParamsToEngine(ConfigSetRequestParam param, ICommunicator communicator)
        {
            NreAPI.Device.EngineVariable[".CCWParams"] = param;
            NreAPI.Device.EngineVariable[".CORECommunicator"] = communicator;
        }

        public static void SetCCWLocationMethod(GetGlobalCCWLocationMethod method) { s_GetGlobalCCWLocationMethod = method; }
    }
}
