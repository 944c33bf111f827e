/*
 * Searches the SERVICES table by catalog number in three ways: a paged LIKE search, an exact match
 * and an existence test. Each class keeps its inputs in properties that start as DBNull.Value or
 * fixed numbers. Its _p1 methods pass the fixed SQL text to the inherited execute and load calls.
 */
using System.Data;
using System.Data.Common;

using ZenraFen;

namespace Solbetia.DX.DAL.Utils
{
	public class Query_GetServiceByCatalog : BaseQuery
	{
      
		#region Privates
		/// <summary>
		/// LIKE matches only what the caller's pattern allows, so wildcards such as % must be
		/// inside CatalogNum. Rows whose ServiceType contains Subs are left out, and LIMIT with
		/// OFFSET pages the rest.
		/// </summary>
		private const string _sql =
		    @"SELECT CATALOGNUMBER, SERVICETYPE, DESCRIPTION FROM SERVICES WHERE CATALOGNUMBER LIKE @CATALOGNUM AND ServiceType NOT LIKE '%Subs%' LIMIT @Limit OFFSET @Offset ";
		object _catalogNum = System.DBNull.Value;
	    /// <summary>
	    /// The defaults give the first page of up to 1000 rows. With Limit 1000 and Offset 2000 the
	    /// query skips 2000 matches and returns the next 1000, rows 2001 to 3000.
	    /// </summary>
	    private int _limit = 1000;
	    private int _offset = 0;
        #endregion

        #region Constructors
        public Query_GetServiceByCatalog(DbConnection db) : base(db, null)
		{
		}
		#endregion

		#region Properties
		public object CatalogNum { get{return _catalogNum;} set{_catalogNum = value;} }
	    public int Limit { get {return _limit;} set {_limit = value; } }
	    public int Offset { get {return _offset;} set { _offset = value; } }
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


    public class Query_GetExactServiceByCatalog : BaseQuery
    {

        #region Privates
        /// <summary>
        /// Uses plain equality with no UPPER and no wildcards, so the catalog number must match as
        /// stored. There is no LIMIT, so every matching row is returned.
        /// </summary>
        private const string _sql =
            @"SELECT CATALOGNUMBER, SERVICETYPE, DESCRIPTION FROM SERVICES WHERE CATALOGNUMBER = @CATALOGNUM";
        object _catalogNum = System.DBNull.Value;
        #endregion

        #region Constructors
        public Query_GetExactServiceByCatalog(DbConnection db) : base(db, null)
        {
        }
        #endregion

        #region Properties
        public object CatalogNum { get { return _catalogNum; } set { _catalogNum = value; } }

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

    public class Query_IsAnyServiceExistsByCatalog : BaseQuery
    {

        #region Privates
        /// <summary>
        /// EXISTS yields one value: 1 if any catalog number matches the LIKE pattern, and 0
        /// otherwise, which suits ExecuteScalar_p1. The inner column list does not change the
        /// result.
        /// </summary>
        private const string _sql =
            @"SELECT EXISTS(SELECT CATALOGNUMBER, SERVICETYPE, DESCRIPTION FROM SERVICES WHERE CATALOGNUMBER LIKE @CATALOGNUM)";
        object _catalogNum = System.DBNull.Value;
        #endregion

        #region Constructors
        public Query_IsAnyServiceExistsByCatalog(DbConnection db) : base(db, null)
        {
        }
        #endregion

        #region Properties
        public object CatalogNum { get { return _catalogNum; } set { _catalogNum = value; } }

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

}
