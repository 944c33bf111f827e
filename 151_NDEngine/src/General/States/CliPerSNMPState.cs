/*
 * A CLI collection state that merges two sources of commands for a device. The first is commands
 * looked up by the device's SysOID through ParsingCompound. The second is the combined CliState
 * and CliCustomState lists, filtered by the base class. The constructor gathers those static lists
 * once per instance. GetFilteredCommands returns one dictionary from command to node list, or null
 * when both sources are empty.
 */
using CSAWrapper.Cli;
using NDCliClient;
using NDEngine.CLI;

using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General.States
{
    public class CliPerSNMPState : CliStateBase
    {
        private List<CliCommand> cliCommands;
        public CliPerSNMPState()
        {
            // A source that returns null is skipped, so the list may end up empty.
            cliCommands = new List<CliCommand>();
            List<CliCommand> cliCommandsPerState = CliState.GetCLICommands();
            if (cliCommandsPerState != null)
                cliCommands.AddRange(cliCommandsPerState);

            cliCommandsPerState = CliCustomState.GetCLICommands();
            if (cliCommandsPerState != null)
                cliCommands.AddRange(cliCommandsPerState);
        }
        public override string DisplayText => "Collecting CLI output per SNMP response";

        public override string Name => "CliPerSNMPState";

        protected override Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref NDEngine.CLI.CliRequestSession cliRequestSession)
        {
            Dictionary<string, List<CliAttrNode>> commandsPerPID = null;
            if (string.IsNullOrEmpty(device.SysOID) == false)
            {
                // Distinct removes repeated command strings, which would otherwise make
                // ToDictionary throw on a duplicate key. Each command gets its node list from
                // GenerateNodeList. The whole chain yields null if ParsingCompound.Inst or its
                // lookup is null.
                commandsPerPID = ParsingCompound.Inst?.GetCLCommandsPerSysOID(device, ref cliRequestSession)?.Distinct()?.ToDictionary(c => c, c => CliSmartState.GenerateNodeList(c, null, null));
            }

            Dictionary<string, List<CliAttrNode>> b = CliStateBase.GetFilteredCommands(device, null, cliCommands);
            // If the SysOID lookup produced nothing, the filtered commands are returned alone, and
            // an empty result becomes null.
            if (commandsPerPID?.Any() != true)
            {
                if (b?.Any() != true)
                    return null;
                else
                    return b;
            }
            else
            {
                if (b != null)
                {
                    // Entries with null or empty node lists are not merged. A command found in
                    // both sources gets the filtered nodes appended to its SysOID nodes, so [a]
                    // and [b] become [a, b]. A command found only in the filtered set is added as
                    // it is.
                    foreach (var kvp in b.Where(c => c.Value != null && c.Value.Any()))
                    {
                        List<CliAttrNode> nodesInDictionary = null;
                        if (commandsPerPID.TryGetValue(kvp.Key, out nodesInDictionary))
                        {
                            if (nodesInDictionary == null)
                                nodesInDictionary = new List<CliAttrNode>();

                            nodesInDictionary.AddRange(kvp.Value);

                            commandsPerPID[kvp.Key] = nodesInDictionary;
                        }
                        else
                            commandsPerPID[kvp.Key] = kvp.Value;
                    }
                }
                return commandsPerPID;
            }
        }
    }
}
