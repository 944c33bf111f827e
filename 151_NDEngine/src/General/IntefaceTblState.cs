/*
 * Walks one SNMP table as two commands, columns 1–11 and 12–22. The response handler receives the
 * same dictionary so it can match the results back to the commands.
 */
using System.Collections.Generic;
using System.Linq;
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class IntefaceTblState : State
	{
		public override string DisplayText	{ get { return "Inteface Table: Running Snmp"; } }
		public override string Name			{ get { return "IntefaceTableSnmp"; } }

		public override void DoState(Device device)
		{

			// Both commands share one table OID, so the keys carry "_1" and "_2" suffixes; a bare
			// OID key would make the second Add throw.
			Dictionary<string, SnmpTblCommandsParams> dic = new Dictionary<string, SnmpTblCommandsParams>();

			dic.Add("1.3.6.1.2.1.2.2.1_1", new SnmpTblCommandsParams("1.3.6.1.2.1.2.2.1", new[]
			{
					1,
					2,
					3,
					4,
					5,
					6,
					7,
					8,
					9,
					10,
					11,
				}));
			
			dic.Add("1.3.6.1.2.1.2.2.1_2", new SnmpTblCommandsParams("1.3.6.1.2.1.2.2.1", new[]
			{
					12,
					13,
					14,
					15,
					16,
					17,
					18,
					19,
					20,
					21,
					22,
				}));
			

			// The lambda captures dic, so TblResponse sees exactly the commands that were sent.
			SnmpMultiTblRequest request = new SnmpMultiTblRequest(device, (result, dataTableResultMap, baseRequest) => SnmpResponse.TblResponse(dic, result, dataTableResultMap, baseRequest));
			request.Commands = dic.Values.ToList();

			// After a stored success the request is completed directly and nothing is queued.
			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: Simulating Inteface table state completion...", device.IP);
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			DiscoveryManager.RequestQueue.Enqueue(request);
		}

		public override bool ShouldSkip(Device device)
		{
			// Devices without a SysOID are skipped.
			return string.IsNullOrEmpty(device.SysOID);
		}
	}
}
