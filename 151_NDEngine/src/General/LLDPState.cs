/*
 * Collects six LLDP SNMP tables in one multi-table request. Each table is keyed by its own OID,
 * and the set is handed to LLDPResponse through a captured dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class LLDPState : State
	{
		public override string DisplayText	{ get { return "Collect LLDP SNMP Info..."; } }
		public override string Name			{ get { return "LLDPState"; } }

		public override void DoState(Device device)
		{

			// Each key equals its command's table OID, so the six keys stay distinct.
			Dictionary<string, SnmpTblCommandsParams> dic = new Dictionary<string, SnmpTblCommandsParams>();

			dic.Add("1.0.8802.1.1.2.1.3.7.1", new SnmpTblCommandsParams("1.0.8802.1.1.2.1.3.7.1", new[]
			{
					1,
					2,
					3,
					4,
				}));

			dic.Add("1.0.8802.1.1.2.1.4.1.1", new SnmpTblCommandsParams("1.0.8802.1.1.2.1.4.1.1", new[]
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
				}));

			dic.Add("1.0.8802.1.1.2.1.4.2.1", new SnmpTblCommandsParams("1.0.8802.1.1.2.1.4.2.1", new[]
			{
					1,
					2,
					3,
					4,
				}));

			// This table and the next two request only their leading columns: 1, then 1–3, then
			// 1–2.
			dic.Add("1.0.8802.1.1.2.1.5.32962.1.3.1.1", new SnmpTblCommandsParams("1.0.8802.1.1.2.1.5.32962.1.3.1.1", new[]
			{
					1,
				}));

			dic.Add("1.0.8802.1.1.2.1.5.32962.1.3.2.1", new SnmpTblCommandsParams("1.0.8802.1.1.2.1.5.32962.1.3.2.1", new[]
			{
					1,
					2,
					3,
				}));

			dic.Add("1.0.8802.1.1.2.1.5.32962.1.3.3.1", new SnmpTblCommandsParams("1.0.8802.1.1.2.1.5.32962.1.3.3.1", new[]
			{
					1,
					2,
				}));

			// LLDPResponse receives the command dictionary to map each result table back to its
			// request.
			SnmpMultiTblRequest request = new SnmpMultiTblRequest(device, (result, dataTableResultMap, baseRequest) => SnmpResponse.LLDPResponse(dic, result, dataTableResultMap, baseRequest));
			request.Commands = dic.Values.ToList();

			// A stored success completes the request without sending anything.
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
