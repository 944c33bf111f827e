/*
 * Expansion state that walks the CDP neighbour cache table over SNMP, reading columns 4 to 8, with
 * column 4 (the neighbour address) returned as hex. If the state already succeeded for the device,
 * the stored CDP table is replayed into SnmpResponse.CdpTblResponse instead of querying.
 * ExtractIPAddress turns a result row into the neighbour IP plus the local and remote interface of
 * the link.
 */
using System.Collections.Generic;
using NDEngine.SNMP;
using static NDEngine.General.Managers.DiscoveryManager;
using NDEngine.Utils;
using System.Data;
using NDEngine.Output;

namespace NDEngine.General
{
    public class CDPExpansionState : State
    {
        /// <summary>
        /// Column "0" is never requested from the device; it names the row's instance ID, the index
        /// suffix that ExtractIPAddress parses.
        /// </summary>
        public static readonly Dictionary<string, string> NamesToIdsDictionary = new Dictionary<string, string>
        {
            {"Address", "4"},
            {"Version", "5"},
            {"DeviceId", "6"},
            {"DevicePort", "7"},
            {"Platform", "8"},
            {"InstanceID", "0"}
        };

        public const string CDP_TABLE_NAME = "CDP";

        public override bool IsExpansionState
        {
            get
            {
                return true;
            }
        }

        public override string Name
        {
            get
            {
                return "SnmpCdp";
            }
        }

        public override string DisplayText
        {
            get
            {
                return "Expanding via CDP...";
            }
        }

        public override void DoState(Device device)
        {

            SnmpTblRequest request = new SnmpTblRequest(device, SnmpResponse.CdpTblResponse)
            {
                Command = new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.23.1.2.1.1", new int[] { 4, 5, 6, 7, 8 }, new Dictionary<int, SnmpValueType>() { { 4, SnmpValueType.Hex } })
            };

            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Simulating CDP response...", device.IP);
                DataTable result = Discovery.DbDal.LoadExpansionTable(device.Id, CDP_TABLE_NAME);
                SnmpResponse.CdpTblResponse(new AsyncResult(AsyncResult.ResultValue.Success, ""), result, request, true);
            }
            else
            {
                RequestQueue.Enqueue(request);
            }
        }

        /// <summary>
        /// Returns null when column 4 is empty. The refs are replaced only when the row ID has at
        /// least two dot parts and a numeric first part. For example, "12.3" gives source index 12
        /// and the destination named by column 7, while "abc.3" or "12" leaves both as passed in.
        /// </summary>
        public static string ExtractIPAddress(DataRow dataRow, ref InterfaceInfo sourceInfo, ref InterfaceInfo destInfo)
        {
            string strIp = null;
            string strIpHex = dataRow["4"] as string;

            if (!string.IsNullOrEmpty(strIpHex))
                strIp = IpUtils.HexIpToIp(strIpHex);

            // RowID is: "<Source interface index>.<remote OID>"
            string strRowId = dataRow["0"] as string;
            int iSrcIdx = 0;
            var strPart = strRowId.Split('.');
            // Every address received from a devices has it's own OID. The source interface is
            // always the first part of the OID.
            if (strPart.Length > 1 && int.TryParse(strPart[0], out iSrcIdx))
            {
                sourceInfo = new InterfaceInfo() { InterfaceIndex = iSrcIdx };
                destInfo = new InterfaceInfo() { InterfaceName = dataRow["7"] as string};
            }

            return strIp;
        }
    }
}
