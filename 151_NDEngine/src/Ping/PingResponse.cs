/*
 * Handles the result of one ping made for a discovery device and reports it to DiscoveryManager.
 * It sends progress messages and marks the node's completion state. On success it completes the
 * request, first adding a device with Id 0 to the list. On failure it completes the request and
 * removes the device from the waiting list by IP.
 */
using NDEngine.General.Managers;
using System.Reflection;
using log4net;

namespace NDEngine.Ping
{
    public class PingResponse
    {
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void PingAsyncCallback(AsyncResult asyncResult, PingRequest request, bool dummyResponse = false)
        {
            // The request's discovery node is cast to General.Device, and its IP and KeyForLog are
            // used in every message below.
            var device = request.DiscoveryNode as General.Device;
            // A dummy response skips the log line and SetCompletionState but still takes the
            // success or failure path below.
            if (!dummyResponse)
            {
                _log.InfoFormat("{0}: Ping callback received. <Result = {1}> <Description = {2}>", device.IP, asyncResult.Result, asyncResult.Description);
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);
            }

            if (asyncResult.Result == AsyncResult.ResultValue.Success)
            {
                DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Format("{0}: Pinging responeded.", device.IP));
                DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke("Pinging responeded.", device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Info,
                    DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.Ping);
                // Each status message is followed by an empty ProgessEvent call.
                DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Empty);

                // if our device not from database (Id=0) needs to add it to list
                // after that do same as database devices
                if (device.Id != 0)
                {
                    // Both branches pass the same arguments to OnRequestCompleted. The Id 0 branch
                    // only adds the device to the list first.
                    DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse);
                }
                else
                {
                    DiscoveryManager.Inst.AddToListAndRemoveFromWaiting(device);
                    DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse);
                }
            }
            else
            {
                DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Format("{0}: Pinging failed.", device.IP));
                DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke("Pinging failed:" + asyncResult.Description, device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Error,
                    DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.Ping);
                DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Empty);

                // Failure always passes false for dummyResponse, whatever was received. The device
                // is then removed from waiting by the string form of its IP.
                DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, false);
                DiscoveryManager.Inst.RemoveFromWaiting(device.IP.ToString());
            }
        }
    }
}
