/*
 * Returns name and value rows for the components of one node (ObjectType 3, keyed by ComponentId)
 * and for the node itself (ObjectType 1). The node's own rows are reported under ObjectId 0, the
 * same Id as the root row of Query_GetNodeTree. Attribute names that start with '.' or '@' are
 * left out, and UNION removes duplicate rows.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_GetNodesAttr : BaseQuery
    {
        private const string _sql = @"SELECT ATTRIBUTES_TABLE.ObjectId, ATTRIBUTES_TABLE.AttrName as [Name], ATTRIBUTES_TABLE.AttrVal as [Value] FROM ATTRIBUTES_TABLE WHERE ATTRIBUTES_TABLE.objectId IN (SELECT ComponentId FROM COMPONENTS_TABLE WHERE NodeId = @nodeId ) AND ObjectType = 3 AND ATTRIBUTES_TABLE.AttrName NOT LIKE '.%' AND ATTRIBUTES_TABLE.AttrName NOT LIKE '@%' UNION ( SELECT 0, ATTRIBUTES_TABLE.AttrName as [Name], ATTRIBUTES_TABLE.AttrVal as [Value] FROM ATTRIBUTES_TABLE WHERE ATTRIBUTES_TABLE.objectId = @nodeId  AND ObjectType = 1 AND ATTRIBUTES_TABLE.AttrName NOT LIKE '.%' AND ATTRIBUTES_TABLE.AttrName NOT LIKE '@%' ) "; 

		private Object _nodeId = DBNull.Value;

		public Query_GetNodesAttr(DbConnection db)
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
