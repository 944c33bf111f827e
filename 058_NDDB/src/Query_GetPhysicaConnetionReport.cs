/*
 * Reports one row per link in SUMMARY_PHYSICAL_CONNECTIONS. Each row names the devices at both
 * ends and both interfaces, and takes the link speed and link type from the connector interface.
 * Rows are sorted by device name and then by interface index. The SQL has no parameters.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_GetPhysicaConnetionReport : BaseQuery
    {
        /// <summary>
        /// Interface indexes of -1 or 0 are shown as 'Undefined'. The interface join and the WHERE
        /// keep interface rows from the connector node only, or none, so an index shared by several
        /// nodes neither duplicates nor drops links.
        /// </summary>
        private const string _sql = "SELECT NODE_TABLE.CalcName \t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tAS [Device Name], IIf([ConnectorIfIndex]=-1 or [ConnectorIfIndex]=0 ,'Undefined',[ConnectorIfIndex]) \tAS [Interface Number], SUMMARY_PHYSICAL_CONNECTIONS.ConnectorIfName \t\t\t\t\t\t\t\t\t\tAS [Interface Name], NODE_TABLE_1.CalcName \t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tAS [Connected To Device], IIf([ConnectedIfIndex]=-1 or [ConnectedIfIndex]= 0 ,'Undefined',[ConnectedIfIndex]) AS [Connected Interface Number], SUMMARY_PHYSICAL_CONNECTIONS.ConnectedIfName \t\t\t\t\t\t\t\t\t\tAS [Connected Interface Name], NODE_IF_TABLE.ifSpeed \t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tAS [Link Speed(Kbps)], AD_TYPES_DATA_TABLE.Description \t\t\t\t\t\t\t\t\t\t\t\t\tAS [Connection Link Type] FROM ( ((SUMMARY_PHYSICAL_CONNECTIONS INNER JOIN NODE_TABLE AS NODE_TABLE_1 ON SUMMARY_PHYSICAL_CONNECTIONS.ConnectedNodeID = NODE_TABLE_1.NodeId) LEFT JOIN NODE_IF_TABLE ON (SUMMARY_PHYSICAL_CONNECTIONS.ConnectorIfIndex = NODE_IF_TABLE.InterfaceIndex) AND (SUMMARY_PHYSICAL_CONNECTIONS.ConnectorNodeID = NODE_IF_TABLE.NodeId)) INNER JOIN NODE_TABLE ON SUMMARY_PHYSICAL_CONNECTIONS.ConnectorNodeID = NODE_TABLE.NodeId ) LEFT JOIN AD_TYPES_DATA_TABLE ON NODE_IF_TABLE.ifType = AD_TYPES_DATA_TABLE.TypeIndex WHERE (((NODE_IF_TABLE.NodeId) Is Null Or (NODE_IF_TABLE.NodeId) = [NODE_TABLE].[NodeId]) And ((NODE_TABLE.FlagsPersistent) <> 2) And ((NODE_TABLE_1.FlagsPersistent) <> 2)) ORDER BY NODE_TABLE.CalcName, NODE_IF_TABLE.InterfaceIndex "; 

		public Query_GetPhysicaConnetionReport(DbConnection db)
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
