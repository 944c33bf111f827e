using System.Collections.Generic;
using System.Linq;
using NDEngine.General.Managers;
using NDEngine.General.PrivateMIBMapping;
using NDEngine.SNMP;

namespace NDEngine.General
{
	/// <summary>
	/// Builds one multi-table SNMP request for port data. An optional table comes from the device's
	/// private MIB mapping, and a default ports table is used when the mapping does not supply that
	/// OID. Two more fixed tables are always added, each with one column read as hex.
	/// </summary>
	public class PortsState : State
	{
		public override string DisplayText	{ get { return "Ports Table: Running Snmp"; } }
		public override string Name			{ get { return "PortsTableSNMP"; } }

		public override void DoState(Device device)
		{
			Dictionary<string, SnmpTblCommandsParams> dic = new Dictionary<string, SnmpTblCommandsParams>();

			PrivateMIBMappingNode privateMibNode = PrivateMIBStateHelper.GetPrivateMIBNode(device);
			if (privateMibNode != null)
			{
				// A mapping with no ports request adds nothing here.
				SnmpTableMappingRequest portsRequest = PrivateMIBStateHelper.GetPortsRequest(privateMibNode, device);
				if (portsRequest != null)
					dic.Add("PORTS_TBL_" + portsRequest.OID, new SnmpTblCommandsParams(portsRequest.OID, portsRequest.ColumnNames));
			}

			// Without this check, a mapping that returns the default OID would make the Add below
			// throw on a duplicate key.
			if (!dic.ContainsKey("PORTS_TBL_1.3.6.1.2.1.17.1.4.1"))
				dic.Add("PORTS_TBL_1.3.6.1.2.1.17.1.4.1", new SnmpTblCommandsParams("1.3.6.1.2.1.17.1.4.1", new[] { 1, 2 }));

			// Column 6 of this table and column 1 of the next are read as hex rather than plain
			// values. Their keys have no "PORTS_TBL_" prefix, so they cannot clash with the
			// entries above.
			dic.Add("1.3.6.1.2.1.17.7.1.4.5.1", new SnmpTblCommandsParams("1.3.6.1.2.1.17.7.1.4.5.1", new[] { 1, 2, 3, 4, 5, 6, 7 }, new Dictionary<int, SnmpValueType>() { { 6, SnmpValueType.Hex } }));
			dic.Add("1.3.6.1.2.1.17.4.3.1", new SnmpTblCommandsParams("1.3.6.1.2.1.17.4.3.1", new[] { 1, 2, 3 }, new Dictionary<int, SnmpValueType>() { { 1, SnmpValueType.Hex } }));

			// The captured dictionary lets TblResponse match results to the keys built here.
			SnmpMultiTblRequest request = new SnmpMultiTblRequest(device, (result, dataTableResultMap, baseRequest) => SnmpResponse.TblResponse(dic, result, dataTableResultMap, baseRequest));
			request.Commands = dic.Values.ToList();

			// After a stored success the request completes without querying.
			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: Simulating ports table state completion...", device.IP);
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
