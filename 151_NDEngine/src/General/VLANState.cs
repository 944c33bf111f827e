/*
 * Queues one SNMP request covering two tables for a device, and the results go to
 * SnmpResponse.TblResponse along with the same command dictionary. If the device already records
 * this state as completed successfully, the request is reported complete to DiscoveryManager
 * directly and is not queued. The state is skipped for devices that
 * DiscoveryManager.IsCiscoSNMPDevice rejects.
 */
using System.Collections.Generic;
using System.Linq;
using NDEngine.SNMP;
using NDEngine.General.Managers;
using log4net;

namespace NDEngine.General
{
    public class VLANState : State
    {
        public override string DisplayText => "VLAN Tables: Running Snmp";

        public override string Name => "VLANTablesSnmp";

        public override void DoState(Device device)
        {
            // The second table uses column 2 as its only index column and marks that column's
            // values as Hex.
            var dic = new Dictionary<string, SnmpTblCommandsParams>
            {
                {
                    "1.3.6.1.4.1.9.9.46.1.3.1.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.46.1.3.1.1"
                        , new [] {1, 2, 3, 4, 5} //columns that should be indexes. 
                    )
                },
                {
                    "1.3.6.1.4.1.9.9.68.1.2.1.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.68.1.2.1.1", new [] { 2 }
                        , new Dictionary<int, SnmpValueType>
                        {
                            { 2, SnmpValueType.Hex }
                        }
                    )
                }
            };

            var snmpReq = new SnmpMultiTblRequest(device, (result1, dicTable, request) => SnmpResponse.TblResponse(dic, result1, dicTable, request))
            {
                Commands = dic.Values.ToList() //commands to send to device via snmp
            };

            // On this path nothing is enqueued, so no SNMP traffic is sent, and OnRequestCompleted
            // receives null in place of result data.
            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Simulating Inteface table state completion...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(snmpReq, null, true, null);
            }
            else
            {
                DiscoveryManager.RequestQueue.Enqueue(snmpReq);
            }
        }

        public override bool ShouldSkip(Device device)
        {
            return !DiscoveryManager.IsCiscoSNMPDevice(device);
        }
    }
}
