/*
 * Sends an asynchronous ping to a device's IP and hands the outcome to
 * PingResponse.PingAsyncCallback together with this request. A device that already completed
 * successfully gets a replayed success instead of a real ping, and Abort cancels any ping that Run
 * started.
 */
using System;
using log4net;
using NDEngine.General;
using NDEngine.General.Managers;

namespace NDEngine.Ping
{
    public class PingRequest : BaseRequest
    {
        /// <summary>
        /// Set only on the real-ping path of Run; stays null when Run replays a result or throws
        /// before the wrapper is built.
        /// </summary>
        private PingWrapper _pingWrapper;

        public PingRequest(Device device) : base(device)
        {
        }

        #region Overrides of BaseRequest

        public override bool Run()
        {  
            var device = DiscoveryNode as Device;
            // A node already in a successful completion state gets a synthetic Success passed
            // straight to the callback with the dummy flag true, so no network traffic is sent.
            if (DiscoveryNode.IsStateCompletedSuccessfully(DiscoveryNode.CurState))
            {
                _log.InfoFormat("{0}: Simulating Ping response...", device.IP);
                PingResponse.PingAsyncCallback(new AsyncResult(AsyncResult.ResultValue.Success, ""), this, true);
                return true;
            }
            try
            {
				DiscoveryConfiguration config = DiscoveryManager.Inst.DiscoveryConfig;
                // Retry count and timeout come from the shared discovery configuration; the
                // wrapper calls back with this request when the ping finishes.
                _pingWrapper = new PingWrapper(device.IP.ToString(), config.PingRetries, config.PingTimeout,
                                               PingResponse.PingAsyncCallback, this);
                _log.InfoFormat("{0}: Pinging ...", device.IP);
                DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Format("{0}: Pinging...", device.IP));
                _pingWrapper.SendPingAsync();
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: <Exception = {1}>", device.IP, ex);
            }
            return false;
        }

        public override void Abort()
        {
            var device = DiscoveryNode as Device;
            try
            {
                DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Format("{0}: Canceling Ping...", device.IP));
                // Null-conditional because Run may never have created a wrapper.
                _pingWrapper?.Abort();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: <Exception = {1}>", device.IP, ex);
            }
        }

        #endregion
    }
}
