/*
 * Lists each VLAN membership in SUMMARY_VLAN_CONNECTIONS with the member device name and the
 * smallest Address value among that node's IP addresses. A membership with no matching NODE_TABLE
 * row is dropped by the INNER JOIN, and the rows are ordered by VLAN name.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_GetVlansReport : BaseQuery
    {
        private const string _sql = @"SELECT C.VlanName AS [VLAN Name], C.VlanID AS [VLAN Id], N.CalcName AS [VLAN Member Device Name], (SELECT MIN(A.Address)FROM IP_ADDRESS_TABLE A WHERE A.NodeId=N.NodeId) AS [IP Address] FROM SUMMARY_VLAN_CONNECTIONS AS C INNER JOIN NODE_TABLE AS N ON C.ConnectedNodeID = N.NodeId ORDER BY C.VlanName "; 

		public Query_GetVlansReport(DbConnection db)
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
