/*
 * Returns the VipInfo columns for the AlternatesInfo entry whose AlternateSku equals @sku. LIMIT 1
 * keeps only the first match even when several entries share that alternate SKU, and each _p1
 * method passes the fixed text to BaseQuery.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetAlternateSkuVipDetails : BaseQuery
    {
        private const string _sql = "SELECT v.* FROM (AlternatesInfo a INNER JOIN VipInfo v ON a.Vip_Id = v.Id) WHERE AlternateSku = @sku LIMIT 1";
        private object _sku = DBNull.Value;
        public Query_GetAlternateSkuVipDetails(DbConnection db)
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
