/*
 * Reads two version values: the extract version from EXTRACT_INFO, and the price data version from
 * the Version row of TBL_INFO. Neither query takes input, so each class only passes its fixed SQL
 * to the inherited execute and load calls through its _p1 methods.
 */
using System.Data;
using System.Data.Common;

using ZenraFen;

namespace Solbetia.DX.DAL.Utils
{
	public class Query_GetServiceVersion : BaseQuery
	{
		#region Privates
        /// <summary>
        /// There is no WHERE clause, so the VERSION value of every row in EXTRACT_INFO comes back.
        /// </summary>
        private const string _sql =
            @"SELECT  VERSION FROM EXTRACT_INFO";
        object _catalogNum = System.DBNull.Value;

		#endregion

		#region Constructors
		public Query_GetServiceVersion(DbConnection db) : base(db, null)
		{
		}
        #endregion

        #region Properties
        public string SQL { get { return _sql; } }
        #endregion

        #region Methods
        public int ExecuteNonQuery_p1()
        {
            return ExecuteNonQuery(SQL);
        }

        public object ExecuteScalar_p1()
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

    #region GetPricesVersion
    public class Query_GetPricesVersion : BaseQuery
    {
        #region Privates
        /// <summary>
        /// COLLATE NOCASE makes the name test ignore case, so a row named version or VERSION also
        /// matches.
        /// </summary>
        private const string _sql =
            @"SELECT VALUE FROM TBL_INFO WHERE NAME = 'Version' COLLATE NOCASE";
        object _catalogNum = System.DBNull.Value;

        #endregion

        #region Constructors
        public Query_GetPricesVersion(DbConnection db) : base(db, null)
        {
        }
        #endregion

        #region Properties
        public string SQL { get { return _sql; } }
        #endregion

        #region Methods
        public int ExecuteNonQuery_p1()
        {
            return ExecuteNonQuery(SQL);
        }

        public object ExecuteScalar_p1()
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
    #endregion
}
