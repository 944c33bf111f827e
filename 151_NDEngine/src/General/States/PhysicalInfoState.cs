/*
 * Reads memory and flash figures from Cisco SNMP devices with one SNMP value request. DoState
 * enqueues that request. If the device already completed this state successfully, it instead
 * reports completion at once with a dummy response. Callback records the completion status and
 * copies each returned OID value into the matching device attribute, then persists the data. It
 * reports the request complete to DiscoveryManager whether or not processing succeeded.
 */
using CSAWrapper;
using NDEngine.CLI;
using NDEngine.General.Managers;
using NDEngine.SNMP;

using System.Collections.Generic;

namespace NDEngine.General.States
{
    class PhysicalInfoState : State
    {
        public override string DisplayText => "Collect Physical Parameters";
        public override string Name => "PhysicalInfoState";

        /// <summary>
        /// This map drives both directions: the request asks for its OID values, and the callback
        /// maps the results back through its keys. Adding one entry here covers both.
        /// </summary>
        public static readonly Dictionary<Device.AttributeType, string> STATE_OIDS = new Dictionary<Device.AttributeType, string>() 
        {
            {Device.AttributeType.MemoryUsed, "1.3.6.1.4.1.9.3.6.8"},
            {Device.AttributeType.MemorySize, "1.3.6.1.4.1.9.3.6.7"},
            {Device.AttributeType.FlashMemorySize, "1.3.6.1.4.1.9.2.10.1"},
            {Device.AttributeType.FlashMemoryFree, "1.3.6.1.4.1.9.2.10.2"},
        };

        /// <summary>
        /// A null device, or one that is not a Cisco SNMP device, is skipped, as is anything the
        /// base class skips.
        /// </summary>
        public override bool ShouldSkip(Device device)
        {
            if (base.ShouldSkip(device))
                return true;
            if (device != null && DiscoveryManager.IsCiscoSNMPDevice(device))
                return false;
            return true;
        }

        public override void DoState(Device device)
        {
            SnmpValueRequest request = new SnmpValueRequest(device, Callback);
            request.Command = new SnmpValCommParams() { Oids = new List<string>(STATE_OIDS.Values) };
            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Simulating PhysicalInfoState complete", device.IP);
                // A null result with true marks this as a dummy response, so nothing is queued and
                // no device data is rewritten.
                DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
            }
            else
            {
                DiscoveryManager.RequestQueue.Enqueue(request);
            }
        }

        private static void Callback(AsyncResult asyncResult, Dictionary<string, object> result, BaseRequest request, bool dummyResponse = false)
        {
            Device device = request?.DiscoveryNode as Device;
            try
            {
                string szIp = device.IP.ToString();
                if (dummyResponse == false)
                {
                    _log.InfoFormat("{0}: SNMP response - <Result: {1}> <Description: {2}, Result   Count {3}>", szIp, asyncResult.Result, asyncResult.Description,
                        result != null ? result.Count : 0);
                    // The status is recorded only for real responses, so a replay leaves the
                    // stored completion state as it was.
                    device.SetCompletionState(asyncResult.Result);
                }


                if ((asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult))
                {
                    if (dummyResponse == false)
                    {
                        foreach (KeyValuePair<Device.AttributeType, string> kvp in STATE_OIDS)
                        {
                            object value = null;
                            // OIDs that are missing or carry null values are skipped, so the
                            // device keeps its existing data for those attributes. For example, a
                            // PartialResult with one OID returned updates only that attribute.
                            if (result.TryGetValue(kvp.Value, out value) && value != null)
                            {
                                device.Data[kvp.Key] = value.ToString();
                            }
                        }
                        device.StoreFromData();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while processing Generic SNMP response. <Exception = {1}>", device.IP, ex);
            }
            // This call sits outside the try block, so the state machine moves on even when
            // processing threw.
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, dummyResponse);
        }
    }
}
