/*
 * Inserts one parameter row, with Name and Val bound to @name and @val through the reflection in
 * BaseQuery. DBAccess.UpdateParam calls it when the update changed no row, and ExecuteNonQuery_p2
 * returns the count of affected rows, which is 1 when the insert succeeds.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_InsertParamsTable : BaseQuery
    {
        private const string _sql = @"INSERT INTO PARAMS_TABLE (ParamName, ParamVal) VALUES (@name, @val); "; 

		/// <summary>
		/// Both values start as DBNull, so a property that is never set is inserted as NULL.
		/// </summary>
		private Object _name = DBNull.Value;
		private Object _val = DBNull.Value;

		public Query_InsertParamsTable(DbConnection db)
            : base(db)
        {
        }

		public Object Name
		{
			get
			{
				return _name;
			}
			set
			{
				 _name = value;
			}
		}

		public Object Val
		{
			get
			{
				return _val;
			}
			set
			{
				 _val = value;
			}
		}
        public string SQL
        {
            get
            {
                return _sql;
            }
        }

        public int ExecuteNonQuery_p2()
        {
			return ExecuteNonQuery(_sql);
        }

        public Object ExecuteScalar_p2()
        {
			return ExecuteScalar(_sql);
        }

        public DataTable Load_p2()
        {
			return Load(_sql);
        }

        public DataSet LoadDS_p2()
        {
			return LoadDS(_sql);
        }
    }
}
