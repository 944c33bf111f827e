/*
 * Sets the value of the parameter whose name matches and returns the number of rows changed. A
 * name that is not present gives 0, and DBAccess.UpdateParam treats any count other than 1 as the
 * signal to insert.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_UpdateParamsTable : BaseQuery
    {
        private const string _sql = @"UPDATE PARAMS_TABLE SET ParamVal = @val WHERE ParamName = @name "; 

		/// <summary>
		/// Both values start as DBNull; an unset Name compares with NULL, so no row is updated.
		/// </summary>
		private Object _val = DBNull.Value;
		private Object _name = DBNull.Value;

		public Query_UpdateParamsTable(DbConnection db)
            : base(db)
        {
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
