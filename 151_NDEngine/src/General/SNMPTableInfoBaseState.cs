/*
 * A base class for states that fetch SNMP tables. Subclasses supply the commands through
 * GetCommands, and the class builds one multi-table request and hands it to TblResponse. DoState
 * forwards a device to DoNodeState. ShouldSkip calls GetCommands too, so a run calls it twice and
 * skips when it returns null or an empty dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public abstract class SNMPTableInfoBaseState : State
	{
		public abstract Dictionary<string, SnmpTblCommandsParams> GetCommands(DiscoveryNode node);

		public override void DoNodeState(DiscoveryNode node)
		{
			var dic = GetCommands(node);
			// The lambda captures this dictionary, so the response is matched against the same
			// commands that were sent.
			SnmpMultiTblRequest request = new SnmpMultiTblRequest(node, (result, dataTableResultMap, baseRequest) => SnmpResponse.TblResponse(dic, result, dataTableResultMap, baseRequest));
			request.Commands = dic.Values?.ToList();

			// A stored success completes the request without queuing it.
			if (node.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: Simulating Inteface table state completion...", node.KeyForLog);
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			DiscoveryManager.RequestQueue.Enqueue(request);
		}

		public override void DoState(Device device)
		{
			DoNodeState(device);
		}

		public override bool ShouldSkip(Device device)
		{
			if (base.ShouldSkip(device))
			{
				return true;
			}
			Dictionary<string, SnmpTblCommandsParams> dic = GetCommands(device);

			// Null or empty commands mean there is nothing to fetch.
			return dic == null || !dic.Any();
		}
	}
}
