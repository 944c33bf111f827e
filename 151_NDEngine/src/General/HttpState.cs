/*
 * Sends an HTTP request to a device, but only for devices that SuspectIPPhone flags. A stored
 * success is replayed through the HTTP callback with an empty success result instead of being
 * queued.
 */
using NDEngine.General.Managers;
using NDEngine.Http;

namespace NDEngine.General
{
	public class HttpState : State
	{
		public override string DisplayText	{ get { return "Sending HTTP request..."; } }
		public override string Name			{ get { return "HTTP"; } }
		public override ConnectionType Protocol { get { return ConnectionType.HTTP; } }

		public override void DoState(Device device)
		{
			HttpRequest request = new HttpRequest(device);

			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: Simulating HTTP response...", device.IP);
				// The trailing true marks the call as a replay; no response object is passed.
				HttpRequest.HttpAsyncCallback(new AsyncResult(AsyncResult.ResultValue.Success, ""), null, request, true);
				return;
			}
			DiscoveryManager.RequestQueue.Enqueue(request);
		}

		public override bool ShouldSkip(Device device)
		{
			// A null device or a missing state dictionary skips the state.
			if (device == null || device.StateDictionary == null)
				return true;

			if (device.SuspectIPPhone())
				return false;

			return true;
		}
	}
}
