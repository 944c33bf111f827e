/*
 * Reads the standard system group scalars (sysDescr, sysName, sysLocation, sysObjectID,
 * sysServices) in one SNMP value request answered by SnmpResponse.GenericCallback. A device where
 * this state already succeeded gets a replayed success with no result data instead of a new query.
 * ShouldSkip also skips the state once the HTTP state has succeeded for the device.
 */
using System.Collections.Generic;
using NDEngine.SNMP;
using static NDEngine.General.Managers.DiscoveryManager;

namespace NDEngine.General
{
    public class BaseInfoState : State
    {
        public static readonly Dictionary<Device.AttributeType, string> STATE_OIDS = new Dictionary<Device.AttributeType, string>
        {
            { Device.AttributeType.Description, "1.3.6.1.2.1.1.1" },
            { Device.AttributeType.Name, "1.3.6.1.2.1.1.5" },
            { Device.AttributeType.Location, "1.3.6.1.2.1.1.6" },
            { Device.AttributeType.SysOID, "1.3.6.1.2.1.1.2" },
            { Device.AttributeType.SysServices, "1.3.6.1.2.1.1.7" }
        };

        public override string DisplayText
        {
            get
            {
                return "Getting Basic Information...";
            }
        }

        public override string Name
        {
            get
            {
                return "SnmpGeneric";
            }
        }

        public override void DoState(Device device)
        {
            SnmpValueRequest request = new SnmpValueRequest(device, SnmpResponse.GenericCallback)
            {
                Command = new SnmpValCommParams() { Oids = new List<string>(STATE_OIDS.Values) }
            };

            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Simulating Generic SNMP response...", device.IP);
                // The replay passes null as the result, with true flagging a dummy response.
                SnmpResponse.GenericCallback(new AsyncResult(AsyncResult.ResultValue.Success, ""), null, request, true);
            }
            else
            {
                // Progress text is raised only for a real query, not for a replay.
                Inst?.ProgessEvent?.Invoke(string.Format("{0}: Getting Basic Information...", device.IP));
                RequestQueue.Enqueue(request);
            }
        }

        public override string GetErrorString(AsyncResult asyncResult)
        {
            return "Fail to respond to SNMP (" + asyncResult.Description + ")";
        }

        public override bool ShouldSkip(Device device)
        {
            if (base.ShouldSkip(device))
                return true;
            // A fresh HttpState is built only to ask whether that state has completed successfully
            // for this device.
            if (device.IsStateCompletedSuccessfully(new HttpState()))
                return true;

            return false;
        }
        /// <summary>
        /// True only when a discovery config exists and has pinging disabled; with no manager or
        /// config the answer is false.
        /// </summary>
        public override bool AvoidStoreDeviceForFail()
        {
            return Inst?.DiscoveryConfig != null && Inst.DiscoveryConfig.DisablePing;
        }
    }
}
