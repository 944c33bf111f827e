/*
 * Looks up the description of one service by its catalog number. Each _p1 method hands the fixed
 * SQL text to the matching inherited execute or load call.
 */
using System.Data;
using System.Data.Common;

using ZenraFen;

namespace Solbetia.DX.DAL.Utils
{
	public class Query_GetServiceDescription : BaseQuery
	{
		#region Privates
        /// <summary>
        /// UPPER is applied only to the parameter, so abc-1 matches a stored ABC-1 but not a stored
        /// abc-1. LIMIT 1 keeps at most one row.
        /// </summary>
        private const string _sql =
        @"SELECT SERVICES.DESCRIPTION FROM SERVICES WHERE SERVICES.CATALOGNUMBER = UPPER(@serviceName) LIMIT 1 ";

        /// <summary>
        /// Starts as DBNull.Value until ServiceName is set.
        /// </summary>
        private object _serviceName = System.DBNull.Value;
		#endregion

		#region Constructors
		public Query_GetServiceDescription(DbConnection db) : base(db, null)
		{
		}

		#endregion

		#region Properties
		public object ServiceName { get{return _serviceName;} set{_serviceName = value;} }

		public string SQL{get{return _sql;}}

		#endregion

		#region Methods
		public int ExecuteNonQuery_p1( )
		{
			return ExecuteNonQuery(SQL);
		}

		public object ExecuteScalar_p1( )
		{
			return ExecuteScalar(SQL);
		}

		public DataTable Load_p1()
		{
			return Load(SQL);
		}

		public DataSet LoadDS_p1()
		{
			return LoadDS(SQL);
		}
        #endregion
    }
}
