/*
 * For each connector port in SUMMARY_PHYSICAL_CONNECTIONS whose interface has a VLAN, the report
 * lists the switch, the port, the VLAN id and name, the connected node, and a MAC address on the
 * connected interface. Subquery C keeps only rows with a matching interface, VLAN row and both
 * node rows. The outer LEFT JOIN keeps ports with no MAC. An interface with several MACs gives one
 * row per MAC.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_GetSwitchPortsToVlansReport : BaseQuery
    {
        /// <summary>
        /// InterfaceIndex is carried through C only so the outer ORDER BY can sort the ports of
        /// each switch.
        /// </summary>
        private const string _sql = @"SELECT C.[Switch Name], C.[Switch Port], C.[VLAN ID], C.[VLAN Name], C.[Connected Node], MAC_ADDRESS_TABLE.Address AS [Connected Node MAC Address] FROM ( SELECT NODE_TABLE.CalcName AS [Switch Name], SUMMARY_PHYSICAL_CONNECTIONS.ConnectorIfName AS [Switch Port], NODE_IF_TABLE.VlanID AS [VLAN ID], VLANS_TABLE.VlanName AS [VLAN Name], NODE_TABLE_1.CalcName AS [Connected Node], SUMMARY_PHYSICAL_CONNECTIONS.ConnectedIfIndex, SUMMARY_PHYSICAL_CONNECTIONS.ConnectedNodeID, NODE_IF_TABLE.InterfaceIndex FROM (((NODE_IF_TABLE INNER JOIN SUMMARY_PHYSICAL_CONNECTIONS ON (NODE_IF_TABLE.InterfaceIndex = SUMMARY_PHYSICAL_CONNECTIONS.ConnectorIfIndex) AND (NODE_IF_TABLE.NodeId = SUMMARY_PHYSICAL_CONNECTIONS.ConnectorNodeID)) INNER JOIN NODE_TABLE ON SUMMARY_PHYSICAL_CONNECTIONS.ConnectorNodeID = NODE_TABLE.NodeId) INNER JOIN VLANS_TABLE ON (NODE_IF_TABLE.NodeId = VLANS_TABLE.NodeID) AND (NODE_IF_TABLE.VlanID = VLANS_TABLE.VlanID)) INNER JOIN NODE_TABLE AS NODE_TABLE_1 ON SUMMARY_PHYSICAL_CONNECTIONS.ConnectedNodeID = NODE_TABLE_1.NodeId WHERE (((NODE_IF_TABLE.VlanID) Is Not Null)) ) AS C LEFT JOIN MAC_ADDRESS_TABLE ON (C.ConnectedIfIndex = MAC_ADDRESS_TABLE.InterfaceIndex) AND (C.ConnectedNodeID = MAC_ADDRESS_TABLE.NodeId) ORDER BY C.[Switch Name], C.InterfaceIndex "; 

		public Query_GetSwitchPortsToVlansReport(DbConnection db)
            : base(db)
        {
        }

        public string SQL
        {
            get
            {
                return _sql;
            }
        }

        public int ExecuteNonQuery_p0()
        {
			return ExecuteNonQuery(_sql);
        }

        public Object ExecuteScalar_p0()
        {
			return ExecuteScalar(_sql);
        }

        public DataTable Load_p0()
        {
			return Load(_sql);
        }

        public DataSet LoadDS_p0()
        {
			return LoadDS(_sql);
        }
    }
}
