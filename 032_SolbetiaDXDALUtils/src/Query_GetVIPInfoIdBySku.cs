/*
 * Returns the full VipInfo row linked to the first AlternatesInfo entry whose OriginalSku matches
 * @sku using LIKE. LIMIT 1 keeps a single row even when several alternates share that SKU.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetVIPInfoIdBySku : BaseQuery
    {
        private const string _sql = "SELECT VipInfo.* FROM (VipInfo INNER JOIN AlternatesInfo ON VipInfo.ID = AlternatesInfo.Vip_id) WHERE OriginalSku like @sku LIMIT 1";
        private object _sku = DBNull.Value;
        public Query_GetVIPInfoIdBySku(DbConnection db)
            : base(db, null)
        {
        }
        public object Sku { get { return _sku; } set { _sku = value; } }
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
