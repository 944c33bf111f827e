/*
 * Reads a fixed SNMP table, columns 2, 5, 11 and 13, with LinesToGet set to 2, and passes the
 * result to SerialNumCallback. On a stored success the request completes without querying.
 */
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class SerialNumberState : State
	{
		public override string DisplayText	{ get { return "Getting Serial Number"; } }
		public override string Name			{ get { return "SnmpSerial"; } }

		public override void DoState(Device device)
		{
			SnmpTblRequest request = new SnmpTblRequest(device, SnmpResponse.SerialNumCallback)
			{
				Command = new SnmpTblCommandsParams("1.3.6.1.2.1.47.1.1.1.1", new[] { 2, 5, 11, 13 }) { LinesToGet = 2 }
			};

			// Skips the query when the device already records this state as successful.
			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: Simulating Serial number state completion...", device.IP);
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			DiscoveryManager.RequestQueue.Enqueue(request);
		}
	}
}
