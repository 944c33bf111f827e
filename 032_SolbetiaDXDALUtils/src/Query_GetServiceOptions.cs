/*
 * Returns each product and service pairing for one product name, with the service's catalog
 * number, description and type, ordered by type. The _p1 methods run that fixed SQL through the
 * inherited calls.
 */
using System.Data;
using System.Data.Common;

using ZenraFen;

namespace Solbetia.DX.DAL.Utils
{
	public class Query_GetServiceOptions : BaseQuery
	{
		#region Privates
        /// <summary>
        /// Only the parameter is upper-cased, so stored product names must already be upper case to
        /// match. DISTINCT drops duplicate rows that the RELATIONS join would produce if the same
        /// pairing appeared more than once.
        /// </summary>
        const string _sql =
            @"SELECT DISTINCT PRODUCTS.PRODUCTNAME, SERVICES.CATALOGNUMBER, SERVICES.DESCRIPTION, SERVICES.SERVICETYPE FROM SERVICES INNER JOIN RELATIONS ON SERVICES.SERVICEID = RELATIONS.SERVICEID INNER JOIN PRODUCTS ON RELATIONS.PRODUCTID = PRODUCTS.PRODUCTID WHERE PRODUCTNAME = UPPER(@catalogNum) ORDER BY SERVICES.SERVICETYPE";

        object _catalogNum = System.DBNull.Value;
		
		#endregion

		#region Properties
		public object CatalogNum { get{return _catalogNum;} set{_catalogNum = value;} }

		public string SQL{get{return _sql;}}
		#endregion

		#region Constructors
		public Query_GetServiceOptions(DbConnection db) : base(db, null)
		{
		}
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
