/*
 * Defines a base discovery state that reads single SNMP values from the OIDs a subclass supplies
 * through GetCommands. DoNodeState pairs each command with its OID, sends one value request
 * covering all of them, and hands the response to SNMPCustomValueState's callback with that
 * pairing. ShouldSkip also skips the state when GetCommands yields nothing.
 */
using CSAWrapper.Cli;
using NDEngine.General.Managers;
using NDEngine.SNMP;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General
{
    public abstract class SNMPValueInfoBaseState : State
    {
        protected abstract IEnumerable<SNMPCommand> GetCommands(DiscoveryNode node);

        public override void DoState(Device device)
        {
            DoNodeState(device);
        }

        public override void DoNodeState(DiscoveryNode node)
        {
            var cmds = GetCommands(node);
            // Keys are the command objects and values are their OIDs, so the shared callback can
            // map each returned OID back to its command; a command object repeated in the sequence
            // would make ToDictionary throw.
            var dic = cmds.ToDictionary(cur => cur, cur => cur.OID);

            SnmpValueRequest req = new SnmpValueRequest(node, new SnmpAsyncValuesResponse((asyncResult, result, request, dummyResponse) => States.SNMPCustomValueState.Callback(dic, asyncResult, result, request, dummyResponse)));
            req.Command = new SnmpValCommParams() { Oids = dic.Values.ToList() };

            // If the node already finished this state successfully, nothing is sent: completion is
            // reported at once with a null result and the dummy flag set.
            if (node.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Custom SNMP SNMPValueInfoBaseState state completion...", node.KeyForLog);
                DiscoveryManager.Inst.OnRequestCompleted(req, null, true);
            }
            else
            {
                _log.InfoFormat("{0}: Custom SNMP Values state RequestQueue ", node.KeyForLog);
                DiscoveryManager.RequestQueue.Enqueue(req);
            }
        }

        public override bool ShouldSkip(Device device)
        {
            if (base.ShouldSkip(device))
                return true;
            var cmds = GetCommands(device);
            // A null or empty command set means there is nothing to query, so the state is
            // skipped.
            return cmds == null || !cmds.Any();
        }
    }
}
