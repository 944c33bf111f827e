/*
 * Returns the components of one node as rows of Id and Parent_Id. A synthetic root row with Id 0
 * and Parent_Id -1 is added for the node itself, named by CalcName, else the SNMP address, else
 * its first IP. NodeId is bound to @nodeId through the reflection in BaseQuery.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_GetNodeTree : BaseQuery
    {
        private const string _sql = @"(SELECT ComponentId as Id, ParentID as Parent_Id, IIf(Name IS NULL, IIf([Type] IS NULL, '', [Type]), Name) AS NodeName FROM COMPONENTS_TABLE WHERE NodeId = @nodeId) UNION (SELECT 0 as Id, -1 as Parent_Id, IIf(CalcName IS NULL, IIf(SnmpAddress IS NULL, P.IPAddress, SnmpAddress), CalcName) AS NodeName FROM (NODE_TABLE N LEFT JOIN (SELECT IP.NodeId, FIRST(Address)AS IPAddress FROM IP_ADDRESS_TABLE IP GROUP BY IP.NodeId) P ON N.NodeId=P.NodeId) WHERE N.NodeId = @nodeId) "; 

		/// <summary>
		/// Defaults to DBNull, so an unset id compares with NULL in both parts of the UNION and
		/// returns no rows.
		/// </summary>
		private Object _nodeId = DBNull.Value;

		public Query_GetNodeTree(DbConnection db)
            : base(db)
        {
        }

		public Object NodeId
		{
			get
			{
				return _nodeId;
			}
			set
			{
				 _nodeId = value;
			}
		}
        public string SQL
        {
            get
            {
                return _sql;
            }
        }

        public int ExecuteNonQuery_p1()
        {
			return ExecuteNonQuery(_sql);
        }

        public Object ExecuteScalar_p1()
        {
			return ExecuteScalar(_sql);
        }

        public DataTable Load_p1()
        {
			return Load(_sql);
        }

        public DataSet LoadDS_p1()
        {
			return LoadDS(_sql);
        }
    }
}
