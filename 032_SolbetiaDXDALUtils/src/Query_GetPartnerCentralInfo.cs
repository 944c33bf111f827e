/*
 * Looks up the Value stored under one key in the PartnerCentralInfo key/value table, with the Key
 * property supplying @key. The statement selects a single column, so ExecuteScalar_p1 returns that
 * value directly.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetPartnerCentralInfo : BaseQuery
    {
        /// <summary>
        /// Key and Value are bracketed so the column names are read as identifiers rather than SQL
        /// words.
        /// </summary>
        private const string _sql = "SELECT [Value] FROM PartnerCentralInfo WHERE [Key] = @key ";
        private object _key = DBNull.Value;
        public Query_GetPartnerCentralInfo(DbConnection db)
            : base(db, null)
        {
        }
        public object Key { get { return _key; } set { _key = value; } }
        public string SQL { get { return _sql; } }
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
    }
}
