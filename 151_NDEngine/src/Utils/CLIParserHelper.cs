/*
 * Static bridge between collected CLI output and the shared parsing and discovery singletons. It
 * fills a device name, extracts interfaces and connectivity search nodes, and tags collected
 * commands with feature prefixes from the current smart state. A missing singleton makes each
 * method do nothing or return null.
 */
using CSAWrapper.Cli;
using NDCliClient;
using NDEngine.CLI;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Output;
using Device = NDEngine.General.Device;
using System.Collections.Generic;

namespace NDEngine.Utils
{
    public class CLIParserHelper
    {
        /// <summary>
        /// Fills only an empty device name, and returns true only when a non-empty name was parsed
        /// and assigned. It returns false when no parser instance exists; cliFeatureCriteria is
        /// passed by ref so the parser may update it.
        /// </summary>
        public static bool UpdateNameFromCLI(List<CliCommandResult> cliData, Device device, ref CLISmartMatchCriteria cliFeatureCriteria)
        {
            if (string.IsNullOrEmpty(device.Name))
            {
                string name = ParsingCompound.Inst?.ParseSystemName(cliData, ref cliFeatureCriteria);
                if (! string.IsNullOrEmpty(name))
                {
                    device.Name = name;
                    return true;
                }
            }

            return false;
        }

        public static IEnumerable<ConnetivitySearchNode> GetConnetivitySearchNodes(Dictionary<string, string> clis)
        {
            // Returns null, not an empty sequence, when no parser instance exists.
            return ParsingCompound.Inst?.ParseConnetivitySearchNodes(clis);
        }

        public static IEnumerable<InterfaceInfo> GetInterfaces(Dictionary<string, string> clis)
        {
            return ParsingCompound.Inst?.ParseInterfaces(clis);
        }

        public static void UpdateCLICommands(CliRequest request, List<CliCommandResult> cliData, Device device, CLISmartMatchCriteria cliFeatureCriteria)
        {
            CliSmartState state = DiscoveryManager.Inst?.GetSmartSate();
            // Without a smart state nothing is changed, including the request session.
            if (state != null)
            {
                if (request != null)
                {
                    if (request.RequestSession == null)
                        request.RequestSession = new CliRequestSession();
                    request.RequestSession.SystemAndCustomInvoked = true;
                }

                // add prefixes for collected commands
                foreach (CliCommandResult cliCommand in cliData)
                {
                    IEnumerable<NDCliClient.CliAttrNode> prefixes = state.GetNodesForCommand(device, cliFeatureCriteria, cliCommand.Command);
                    if (prefixes != null)
                    {
                        if (cliCommand.FeaturesPrefixes == null)
                            cliCommand.FeaturesPrefixes = new List<NDCliClient.CliAttrNode>();
                        // Prefixes are appended, so running this twice over the same results adds
                        // them twice.
                        cliCommand.FeaturesPrefixes.AddRange(prefixes);
                    }
                }
            }
        }
    }
}
