/*
 * CLI state that runs the custom commands listed in the discovery configuration through
 * CliStateBase. It supplies only the command list, filtered by the base overload, and raises one
 * progress message per invoked command. No follow-up commands are added from responses.
 */
using NDCliClient;
using CSAWrapper.Cli;
using NDEngine.CLI;
using System.Collections.Generic;
using static NDEngine.General.Managers.DiscoveryManager;
using NDClientWrapper;

namespace NDEngine.General
{
    public class CliCustomState : CliStateBase
    {
        public override string DisplayText
        {
            get
            {
                return "Running Custom CLI...";
            }
        }

        public override string Name
        {
            get
            {
                return "CustomCli";
            }
        }

        protected override Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref CliRequestSession cliRequestSession)
        {
            var cliCommands = GetCLICommands();
            // With no manager, config or command list there is nothing to run, and null is
            // returned.
            if (cliCommands == null)
                return null;
            return GetFilteredCommands(device, null, cliCommands);
        }


        public static List<CliCommand> GetCLICommands()
        {
            return Inst?.DiscoveryConfig?.CliCommandsList;
        }

        /// <summary>
        /// Reports the command as a CLI info message in the IP area. The response text is not
        /// parsed and listOfCommands is left untouched.
        /// </summary>
        protected override void UpdateNextCallList(BaseRequest request, MultiCommandCallbackData result,
            LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands, string command, string resp)
        {
            string text = "Custom CLI Logic: '" + command + "' is invoked";
            Inst?.ProgressMessageEvent?.Invoke(text, request.DiscoveryNode?.KeyForLog, DiscoveryProgressMessageType.Info, 
                DiscoveryProgressAreaType.IPArea, DiscoveryProgressProtocolType.CLI);

        }

    }


}
