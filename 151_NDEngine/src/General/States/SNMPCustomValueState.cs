/*
 * Queries a device for all custom SNMP commands without columns in one SNMP value request and
 * hands the answers to the device node. The command-to-OID dictionary built in DoState reaches
 * Callback through the closure, so results can be matched back to their commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSAWrapper.Cli;
using log4net;
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General.States
{
    public class SNMPCustomValueState : State
    {
        public override string DisplayText => "Getting Custom SNMP Values...";

        public override string Name => "Custom SNMP Values";

        public override void DoState(Device device)
        {
            var filteredCommands = GetFilteredCommands(device);
            // ToDictionary throws if two commands are equal; the Union in GetFilteredCommands
            // already yields each command once.
            var dic = filteredCommands.ToDictionary(cur => cur, cur => cur.OID);
            var request = new SnmpValueRequest(device, 
                    (asyncResult, result, request1, dummyResponse) => Callback(dic, asyncResult, result, request1, dummyResponse))
            {
                Command = new SnmpValCommParams
                {
                    Oids = dic.Values.ToList()
                }
            };

            // A state that already completed successfully is not queried again; the request is
            // reported complete with a dummy response.
            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Custom SNMP Values state completion...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
            }
            else
            {
                _log.InfoFormat("{0}: Custom SNMP Values state RequestQueue ", device.IP);
                DiscoveryManager.RequestQueue.Enqueue(request);
            }
        }

        /// <summary>
        /// Records the result on the node first. Success or partial results go to
        /// HandleSNMPResponse, but only when the node is an SNMPSupportingDiscoveryNode; other
        /// results go to HandleFailedSNMPResult. Exceptions are logged, and OnRequestCompleted runs
        /// in every case so discovery can move on.
        /// </summary>
        public static void Callback(Dictionary<SNMPCommand, string> dic, AsyncResult asyncResult, Dictionary<string, object> result, BaseRequest request, bool dummyResponse = false)
        {
            try
            {
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
                if (asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    _log.InfoFormat("{0}: SNMP ResultValue = {1}. <rows = {1}> <value count = {2}> <tables: {3}>", request.DiscoveryNode?.KeyForLog, asyncResult.Result,result.Count, string.Join(", ", result.Keys.ToArray()));
                    (request.DiscoveryNode as SNMPSupportingDiscoveryNode)?.HandleSNMPResponse(dic, result);
                }
                else
                {
                    request.DiscoveryNode.HandleFailedSNMPResult(asyncResult);
                    _log.ErrorFormat("{0}:  SNMP Value response Failed. <Result = {1}> <Description = {2}>", request.DiscoveryNode.KeyForLog,
                        asyncResult.Result, asyncResult.Description);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("{0}: Exception while trying to save SNMP Value. <Exception = {1}>", request.DiscoveryNode.KeyForLog,
                    e);
            }

            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse);
        }

        /// <summary>
        /// Skips when the base rule says so or when no value command applies to the device.
        /// </summary>
        public override bool ShouldSkip(Device device)
        {
            if (base.ShouldSkip(device))
            {
                return true;
            }
            var customCommandsByFeature = GetFilteredCommands(device);
            return customCommandsByFeature == null || !customCommandsByFeature.Any();
        }

        /// <summary>
        /// Table commands, those with columns, are left out here.
        /// </summary>
        private static IEnumerable<SNMPCommand> GetFilteredCommands(Device device)
        {
            return SNMPCustomStateHelper.GetFilteredCommands(device)?.Where(cur => cur.Columns == null || !cur.Columns.Any());
        }
    }
}
