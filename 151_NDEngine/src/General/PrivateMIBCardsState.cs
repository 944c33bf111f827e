/*
 * Reads the card table that the device's private MIB mapping defines. Only the columns the mapping
 * sets are requested. The request and its callback are created first, so every early exit can
 * complete the state through OnRequestCompleted. ShouldSkip builds the same mapping request to
 * decide whether the state applies.
 */
using System.Collections.Generic;
using System.Linq;
using NDEngine.General.Managers;
using NDEngine.General.PrivateMIBMapping;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class PrivateMIBCardsState : State
	{
		public override string DisplayText	{ get { return "Collecting Private MIB Cards..."; } }
		public override string Name			{ get { return "PrivateMIBCardsState"; } }


		public override void DoState(Device device)
		{
			PrivateMIBMappingNode privateMibNode = null;
			SnmpMappinCardsRequest snmpCardsReq = PrivateMIBStateHelper.GetSnmpMappinCardsRequest(device, ref privateMibNode);

			// Built before the null check so that even the no-mapping path has a request to
			// complete.
			SnmpTblRequest request = new SnmpTblRequest(device, (c1, c2, c3, c4) => PrivateMIBStateHelper.CardsTblResponse(snmpCardsReq, c1, c2, c3, c4));
			if (snmpCardsReq == null)
			{
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			List<int> colList = new List<int>();
			// Columns are added in the order SKU, position, description, serial number, and only
			// those with values. With SKU = 2 and serial = 5 set, the columns are [2, 5].
			if (snmpCardsReq.SKUTypeSnmpTblIndex.HasValue)
			{
				colList.Add(snmpCardsReq.SKUTypeSnmpTblIndex.Value);
			}

			if (snmpCardsReq.PositionSnmpTblIndex.HasValue)
			{
				colList.Add(snmpCardsReq.PositionSnmpTblIndex.Value);
			}

			if (snmpCardsReq.DescriptionSnmpTblIndex.HasValue)
			{
				colList.Add(snmpCardsReq.DescriptionSnmpTblIndex.Value);
			}

			if (snmpCardsReq.SNSnmpTblIndex.HasValue)
			{
				colList.Add(snmpCardsReq.SNSnmpTblIndex.Value);
			}

			// A mapping that sets no column completes at once without querying.
			if (colList.Count == 0)
			{
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}


			// Checked only after the mapping is known to yield columns; on a stored success
			// nothing is sent.
			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: PrivateMIBCardsState state completion...", device.IP);
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			request.Command = new SnmpTblCommandsParams(snmpCardsReq.OID, colList.ToArray());

			DiscoveryManager.RequestQueue.Enqueue(request);
		}

		public override bool ShouldSkip(Device device)
		{
			if (base.ShouldSkip(device))
			{
				return true;
			}

			PrivateMIBMappingNode privateMibNode = null;
			// Recomputed here, so the mapping lookup runs in both ShouldSkip and DoState.
			SnmpMappinCardsRequest snmpCardsReq = PrivateMIBStateHelper.GetSnmpMappinCardsRequest(device, ref privateMibNode);

			return snmpCardsReq == null;
		}
	}
}
