/*
 * Collects wireless client details from controllers over CLI in two rounds. The first request runs
 * the client summary commands. Its callback pulls MAC addresses out of the show client summary
 * output and enqueues a second request with one show client detail command per distinct MAC. That
 * second request is handled by the standard multi-command callback. ShouldSkip limits the state to
 * devices whose sysObjectID falls under 1.3.6.1.4.1.9.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NDClientWrapper;
using NDCliClient;
using NDEngine.CLI;
using NDEngine.General.Managers;
using NDEngine.Utils;

namespace NDEngine.General.States
{
    public class WiFiCliState : State
    {
        public override string DisplayText => "Running WiFi CLI calls...";
        public override string Name => "WiFi CLI";

        public override void DoState(Device device)
        {
            var request = new CliRequest(device, CliMultiCmdCallbackFirstRun)
            {
                Command = new CliParams
                {
                    CliCommands = GetWifiCommands(device)
                }
            };

            // After an earlier Success or PartialResult the commands are not run again; completion
            // is reported with a dummy response.
            if (device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.Success) || device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.PartialResult))
            {
                _log.InfoFormat("{0}: Simulating CLI state completion...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
            }
            else
            {
                DiscoveryManager.RequestQueue.Enqueue(request);
            }
        }

        private Dictionary<string, List<CliAttrNode>> GetWifiCommands(Device device)
        {
            var cliCommands = new Dictionary<string, List<CliAttrNode>>
            {
                { "show client summary", null }
                
                // special commands for 9800
                ,{"show client summary ip ssid username devicetype", null }
            };
            return cliCommands;
        }

        /// <summary>
        /// Only the show client summary output is captured. The lambda returns an action that
        /// enqueues the second round once that output is set, and null before then. EnqueueNextCall
        /// also runs after CliMultiCmdCallbackEx returns, and does nothing if no summary was
        /// captured.
        /// </summary>
        public static void CliMultiCmdCallbackFirstRun(AsyncResult asyncResult, MultiCommandCallbackData result, BaseRequest request)
        {
            // check if there are results 
            string clisummaryResponse = null;
            CliResponse.CliMultiCmdCallbackEx(asyncResult, result, request, (command, resp) =>
            {
                if (command == "show client summary")
                {
                    clisummaryResponse = resp;
                }
                if (!string.IsNullOrEmpty(clisummaryResponse))
                {
                    return () => EnqueueNextCall(asyncResult, request, clisummaryResponse);
                }
                return null;
            }, null);
            EnqueueNextCall(asyncResult, request, clisummaryResponse);
        }

        private static void EnqueueNextCall(AsyncResult asyncResult, BaseRequest request, string clisummaryResponse)
        {
            if (string.IsNullOrEmpty(clisummaryResponse))
            {
                return;
            }

            var device = request?.DiscoveryNode as Device;
            
            var cliCommands = new Dictionary<string, List<CliAttrNode>>();
            // Each line is split on runs of spaces or tabs. A line qualifies when it has more than
            // two tokens and its first token is shaped like aa:bb:cc:dd:ee:ff or
            // aa-bb-cc-dd-ee-ff. A line starting 00:11:22:33:44:55 with further columns yields
            // show client detail 00:11:22:33:44:55, added once however often that MAC appears.
            var split = clisummaryResponse.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in split)
            {
                // skipping the "number of clients" line - should skip report of "total" macs
                var arr = Regex.Split(line, "[ ]+|[\t]+")?.Select(cur => cur.Trim()).Where(cur => !string.IsNullOrEmpty(cur)).ToArray();
                if (arr?.Length > 2)
                {
                    var macAddr = arr[0];
                    // should not catch spaces used for aligning the other values - only the "CC:CC:CC:CC:CC:CC" string
                    if (Regex.IsMatch(macAddr, "^([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})$"))
                    {
                        var clientDetailCmd = "show client detail " + macAddr;
                        if (!cliCommands.ContainsKey(clientDetailCmd))
                        {
                            cliCommands.Add(clientDetailCmd, null);
                        }
                    }
                }
            }

            // With no MAC found there is no second round, so the first request is completed here.
            if (!cliCommands.Any())
            {
                DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
                return;
            }

            var requestNext = new CliRequest(device, CliResponse.CliMultiCmdCallback)
            {
                Command = new CliParams
                {
                    CliCommands = cliCommands
                }
            };
            device.CliCredentialsData?.MoveToBeginIfEndIsReached();
            DiscoveryManager.RequestQueue.Enqueue(requestNext);
        }

        /// <summary>
        /// Runs only for sysOIDs under 1.3.6.1.4.1.9. A 9800 sysOID qualifies directly; other
        /// devices qualify only when their description contains controller, in any letter case. All
        /// other devices, including those without a sysOID, are skipped.
        /// </summary>
        public override bool ShouldSkip(Device device)
        {
            var sysOID = device.SysOID;
            if (sysOID != null && sysOID.StartsWith("1.3.6.1.4.1.9."))
            {
                if (sysOID.StartsWith("1.3.6.1.4.1.9.1.1279"))
                {
                    // wlc 9800
                    return false;
                }
                if (device.Description != null && device.Description.IndexOf("controller", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    return false;
                }
            }
            return true;
        }

        public override ConnectionType Protocol => ConnectionType.CLI;
    }
}
