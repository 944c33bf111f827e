/*
 * A CLI state that runs a single chassis hardware command with XML output. It does so only for
 * devices whose SysOID starts with one fixed enterprise prefix. Every other device, including a
 * null device or one with no SysOID, gets null and so receives no commands.
 */
using NDCliClient;
using System;
using System.Collections.Generic;

namespace NDEngine.General.States
{
    internal class JuniperConfigViaCliState : CliStateBase
    {
        public override string DisplayText => "Collecting Juniper data...";

        public override string Name => "JuniperConfig";

        protected override Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref NDEngine.CLI.CliRequestSession cliRequestSession)
        {
            if (string.IsNullOrEmpty(device?.SysOID) == false)
            {
                // The trailing dot makes the prefix match a whole arc. A SysOID of
                // "1.3.6.1.4.1.2636.1" matches, while "1.3.6.1.4.1.26360.1" does not.
                if (device.SysOID.StartsWith("1.3.6.1.4.1.2636.") == true)
                {
                    return GetJuniperCommands();
                }
            }
            return null;
        }

        /// <summary>
        /// A new dictionary is built on each call, so callers may change it without affecting later
        /// calls.
        /// </summary>
        private Dictionary<string, List<CliAttrNode>> GetJuniperCommands()
        {
            return new Dictionary<string, List<CliAttrNode>>()
            {
                { "show chassis hardware | display xml", CliSmartState.GenerateNodeList("show chassis hardware | display xml", null, null)},
            };
        }
    }
}
