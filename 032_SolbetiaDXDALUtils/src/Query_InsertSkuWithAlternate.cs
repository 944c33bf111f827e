/*
 * Inserts one AlternatesInfo row linking an original SKU to an alternate SKU, with the VIP id,
 * both rebates and daps, both vendors and a reason. Each of the ten properties feeds the
 * placeholder of its column and starts as DBNull.Value, so an unset one writes a database null.
 * The _p3 methods send the fixed statement through BaseQuery, and ExecuteNonQuery_p3 is the one
 * that fits an INSERT.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_InsertSkuWithAlternate : BaseQuery
    {
        private const string _sql = "INSERT INTO AlternatesInfo ([OriginalSku], [AlternateSku], [Vip_Id], [Rebate], [Dap],[SkuRebate], [SkuDap], [SkuVendor], [AlternateVendor], [Reason]) VALUES (@sku, @alternateSku, @vipId, @rebate, @dap, @skuRebate, @skuDap, @skuVendor, @alternateVendor, @reason)";
        private object _sku = DBNull.Value;
        private object _alternateSku = DBNull.Value;
        /// <summary>
        /// Query_GetAlternateSkuVipDetails and Query_GetVIPInfoIdBySku join this value against
        /// VipInfo.Id. A VipId with no matching VipInfo row makes the entry invisible to both of
        /// them.
        /// </summary>
        private object _vipId = DBNull.Value;
        private object _rebate = DBNull.Value;
        private object _dap = DBNull.Value;
        private object _skuRebate = DBNull.Value;
        private object _skuDap = DBNull.Value;
        private object _skuVendor = DBNull.Value;
        private object _alternateVendor = DBNull.Value;
        private object _reason = DBNull.Value;
        public Query_InsertSkuWithAlternate(DbConnection db)
            : base(db, null)
        {
        }
        public object Sku { get { return _sku; } set { _sku = value; } }
        public object AlternateSku { get { return _alternateSku; } set { _alternateSku = value; } }
        public object VipId { get { return _vipId; } set { _vipId = value; } }
        public object Rebate { get { return _rebate; } set { _rebate = value; } }
        public object Dap { get { return _dap; } set { _dap = value; } }
        public object SKURebate { get { return _skuRebate; } set { _skuRebate = value; } }
        public object SKUDap { get { return _skuDap; } set { _skuDap = value; } }
        public object SKUVendor { get { return _skuVendor; } set { _skuVendor = value; } }
        public object AlternateVendor { get { return _alternateVendor; } set { _alternateVendor = value; } }
        public object Reason { get { return _reason; } set { _reason = value; } }
        public string SQL { get { return _sql; } }
        public int ExecuteNonQuery_p3()
        {
            return ExecuteNonQuery(SQL);
        }
        public object ExecuteScalar_p3()
        {
            return ExecuteScalar(SQL);
        }
        public DataTable Load_p3()
        {
            return Load(SQL);
        }
        public DataSet LoadDS_p3()
        {
            return LoadDS(SQL);
        }
    }
}
