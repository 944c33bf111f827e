/*
 * Gets single SNMP values chosen by the device's private MIB mapping. A SKU mapping entry is
 * resolved against the device's SysOID first, and that outcome decides which OIDs GetOIDsToInvoke
 * returns. If there is no mapping, no OIDs, or a stored success, the state completes without
 * querying.
 */
using System.Linq;
using NDEngine.General.Managers;
using NDEngine.General.PrivateMIBMapping;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class PrivateMIBValueState : State
	{
		public override string DisplayText	{ get { return "Collecting Private MIB values"; } }
		public override string Name			{ get { return "PrivateMIBValueState"; } }

		public override void DoState(Device device)
		{
			PrivateMIBMappingNode privateMibNode = PrivateMIBStateHelper.GetPrivateMIBNode(device);

			// The callback captures privateMibNode, which can be null on the path just below.
			SnmpValueRequest request = new SnmpValueRequest(device, (c1, c2, c3, c4) => PrivateMIBStateHelper.CallbackValues(privateMibNode, c1, c2, c3, c4));
			if (privateMibNode == null)
			{
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			// Takes the first SKU request whose OID is empty or equals the fixed OID. A mapping
			// with no SKU requests yields null and foundSKUPrivateOID is false.
			SnmpMappingRequest skuMappingRequest = privateMibNode.SKURequests?.FirstOrDefault(cur => string.IsNullOrEmpty(cur.OID) || cur.OID == "1.3.6.1.2.1.1.2");
			// Runs before the stored-success check, so the SKU handling happens even when no query
			// follows.
			bool foundSKUPrivateOID = skuMappingRequest != null && PrivateMIBStateHelper.HandleSKUMappimgRequest(privateMibNode, device, skuMappingRequest, device.SysOID);

			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: PrivateMIBValueState state completion...", device.IP);
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			var oids = PrivateMIBStateHelper.GetOIDsToInvoke(device, privateMibNode, foundSKUPrivateOID);
			// A null or empty list completes the state without sending a request.
			if (oids == null || !oids.Any())
			{
				_log.InfoFormat("{0}: PrivateMIBValueState state completion. Empty request list", device.IP);
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			request.Command = new SnmpValCommParams { Oids = oids.ToList() };

			DiscoveryManager.RequestQueue.Enqueue(request);
		}

		public override bool ShouldSkip(Device device)
		{
			if (base.ShouldSkip(device))
			{
				return true;
			}

			PrivateMIBMappingNode privateMibNode = PrivateMIBStateHelper.GetPrivateMIBNode(device);

			return privateMibNode == null;
		}
	}
}
