/*
 * Builds the SNMP table queries for stacking information, keyed by table OID with the columns to
 * read. One table is always queried. Two more are added for VSS devices and another two for
 * devices DiscoveryManager identifies as Cisco SNMP devices. The base table state runs the
 * returned queries.
 */
using NDEngine.General.Managers;
using NDEngine.SNMP;
using System.Collections.Generic;

namespace NDEngine.General
{
    public class StackingInfoState : SNMPTableInfoBaseState
    {
        public override string DisplayText
        {
            get { return "Collecting Stacking Info"; }
        }

        public override string Name
        {
            get { return "StackingInfoState"; }
        }

        public override Dictionary<string, SnmpTblCommandsParams> GetCommands(DiscoveryNode node)
        {
            // The node is expected to be a Device; its IsVSS flag and vendor check decide which
            // extra tables are requested.
            var device = node as Device;
            var ret = new Dictionary<string, SnmpTblCommandsParams>();
            // Each entry pairs the table OID with the column numbers to fetch; the dictionary key
            // repeats the table OID.
            ret.Add("1.3.6.1.2.1.31.1.2.1", new SnmpTblCommandsParams("1.3.6.1.2.1.31.1.2.1", new[] { 3 }, null));
            if (device.IsVSS)
            {
                ret.Add("1.3.6.1.4.1.9.9.388.1.2.2.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.388.1.2.2.1", new[] { 1, 2, 3 }, null));
                ret.Add("1.3.6.1.4.1.9.9.388.1.3.1.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.388.1.3.1.1", new[] { 2 }, null));
            }
            if (DiscoveryManager.IsCiscoSNMPDevice(device))
            {
                ret.Add("1.3.6.1.4.1.9.9.500.1.2.1.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.500.1.2.1.1", new[] { 3, 7 }, null));
                ret.Add("1.3.6.1.4.1.9.9.500.1.2.2.1", new SnmpTblCommandsParams("1.3.6.1.4.1.9.9.500.1.2.2.1", new[] { 2 }, null));
            }
            return ret;
        }
    }
}
