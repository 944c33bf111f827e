/*
 * Reads every parameter whose value is neither null nor empty. The columns are aliased to Name and
 * Value, which are the column names DBAccess passes to ToDictionary. No parameters are bound.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_GetParamsTable : BaseQuery
    {
        private const string _sql = @"SELECT ParamName as [Name], ParamVal as [Value] FROM PARAMS_TABLE WHERE ParamVal IS NOT NULL AND ParamVal <> '' "; 

		public Query_GetParamsTable(DbConnection db)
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
