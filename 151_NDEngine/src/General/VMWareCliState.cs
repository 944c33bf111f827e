/*
 * Chooses CLI commands only for devices whose sysObjectID starts with "1.3.6.1.4.1.6876.". For
 * those it returns two esxcli commands, each keyed by its own text and given a node list from
 * CliSmartState.GenerateNodeList. Any other device, or one with a null or empty SysOID, gets null.
 */
using System.Collections.Generic;
using NDCliClient;
using NDEngine.CLI;

namespace NDEngine.General
{
    public class VMWareCliState : CliStateBase
    {
        public override string DisplayText => "Collecting VMWare CLI Information...";
        public override string Name => "VMWareCliState";

        protected override Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref CliRequestSession cliRequestSession)
        {
            if (!string.IsNullOrEmpty(device?.SysOID) && device.SysOID.StartsWith("1.3.6.1.4.1.6876."))
            {
                var dict = new Dictionary<string, List<CliAttrNode>>
                {
                    {"esxcli network ip neighbor list", CliSmartState.GenerateNodeList("esxcli network ip neighbor list")},
                    {"esxcli network ip interface ipv4 address list", CliSmartState.GenerateNodeList("esxcli network ip interface ipv4 address list")}
                };

                return dict;
            }

            return null;
        }
    }
}
