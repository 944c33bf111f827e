/*
 * Queues a ping request for the device. Unlike the SNMP states, it has no stored-success replay,
 * so it always pings.
 */
using NDEngine.General.Managers;
using NDEngine.Ping;

namespace NDEngine.General
{
	public class PingState : State
	{
		public override string DisplayText	{ get { return "Pinging Device..."; } }
		public override string Name			{ get { return "Ping"; } }
		public override ConnectionType Protocol { get { return ConnectionType.Ping; } }

		public override void DoState(Device device)
		{
			PingRequest request = new PingRequest(device);
			DiscoveryManager.RequestQueue.Enqueue(request);
		}
	}
}
