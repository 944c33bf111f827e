/*
 * Expansion state that reads a device's ARP table (ipNetToMediaTable, columns 1 to 4) over SNMP,
 * with SnmpResponse.ArpTblResponse handling the rows. If the state already succeeded for the
 * device, the stored ARP table is replayed into that callback instead of querying. Otherwise the
 * walk is queued only when the device has known IP address rows. ExtractIPAddress pulls neighbour
 * addresses out of the rows.
 */
using NDEngine.SNMP;
using NDEngine.General.Managers;
using static NDEngine.General.Managers.DiscoveryManager;
using static NDEngine.Discovery;
using System.Data;

namespace NDEngine.General
{
    public class ArpExpansionState : State
    {
        /// <summary>
        /// Key under which the ARP rows are saved and reloaded as the device's expansion table.
        /// </summary>
        public const string ARP_TABLE_NAME = "ARP";

        public override bool IsExpansionState
        {
            get
            {
                return true;
            }
        }

        public override string DisplayText
        {
            get
            {
                return "Expanding via ARP...";
            }
        }

        public override string Name
        {
            get
            {
                return "SnmpArpTbl";
            }
        }

        public override void DoState(Device device)
        {
            SnmpTblRequest request = new SnmpTblRequest(device, SnmpResponse.ArpTblResponse)
            {
                Command = new SnmpTblCommandsParams("1.3.6.1.2.1.4.22.1", new int[] { 1, 2, 3, 4 }, null)
            };

            // Loaded from the database only when not already held, so the row check below sees the
            // device's stored addresses.
            if (device.IpAddressData == null)
                device.IpAddressData = Discovery.DbDal.LoadIpAddresses(device.Id);

            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Simulating ARP response...", device.IP);
                DataTable result = Discovery.DbDal.LoadExpansionTable(device.Id, ARP_TABLE_NAME);
                // The final true marks this as a dummy response built from stored rows.
                SnmpResponse.ArpTblResponse(new AsyncResult(AsyncResult.ResultValue.Success, ""), result, request, true);
            }
            else
            {
                // Check that we have some results to work on... if no results then mark this device as done.
                if (device.IpAddressData != null && device.IpAddressData.Rows.Count > 0)
                    DiscoveryManager.RequestQueue.Enqueue(request);
                else
                    DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
            }
        }

        /// <summary>
        /// Returns column 3, the neighbour IP, only when column 4 (the entry type) is "3", meaning
        /// dynamic. Static, invalid and other entries give null.
        /// </summary>
        public static string ExtractIPAddress(DataRow dr)
        {
            string strIp = null;

            if (dr["4"] as string == "3")
                strIp = dr["3"] as string;

            return strIp;
        }
    }
}
