/*
 * Queues one SNMP walk of the standard IP address table (ipAddrTable) for a device and hands the
 * rows to SnmpResponse.AddressTblResponse. Unlike the expansion states, it never replays stored
 * results.
 */
using static NDEngine.Discovery;
using NDEngine.SNMP;
using static NDEngine.General.Managers.DiscoveryManager;

namespace NDEngine.General
{
    public class AddressTblSnmpState : State
    {
        public override string DisplayText
        {
            get
            {
                return "Retrieving addresses...";
            }
        }

        public override string Name
        {
            get
            {
                return "SnmpAddressTbl";
            }
        }

        public override void DoState(Device device)
        {
            // Columns 1 to 4 are the address, interface index, netmask and broadcast address.
            SnmpTblRequest request = new SnmpTblRequest(device, SnmpResponse.AddressTblResponse)
            {
                Command = new SnmpTblCommandsParams("1.3.6.1.2.1.4.20.1", new int[] { 1, 2, 3, 4 }, null)
            };

            RequestQueue.Enqueue(request);
        }
    }
}
