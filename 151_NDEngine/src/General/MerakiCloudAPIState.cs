/*
 * Works only at the node level, queuing an HTTP request for nodes of type MerakiAPIDiscoveryNode.
 * DoState does nothing.
 */
using Newtonsoft.Json.Linq;
using NDEngine.Cloud;
using NDEngine.Cloud.Meraki;
using NDEngine.General.Managers;
using NDEngine.Http;

namespace NDEngine.General
{
	public class MerakiCloudAPIState : State
	{
		public override string DisplayText	{ get { return "Downloading Info from Meraki Cloud"; } }
		public override string Name			{ get { return "MerakiCloudAPIState"; } }

		public override void DoState(Device device)
		{
		}

		public override void DoNodeState(DiscoveryNode node)
		{
			// Other node types fall through, so nothing is queued for them.
			if (node is MerakiAPIDiscoveryNode merakiAPINode)
			{
				var request = new HttpRequestForNode(merakiAPINode);
				DiscoveryManager.RequestQueue.Enqueue(request);
			}
		}
	}
}
