/*
 * Lists each alternate recorded for one original SKU and vendor pair, with the alternate's rebate,
 * dap, vendor, reason and source. The @sku and @vendor placeholders line up with the Sku and
 * Vendor properties, which start as DBNull.Value and are set before a _p1 call.
 */
using System;
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetAlternateSkus : BaseQuery
    {
        /// <summary>
        /// Both conditions must hold, so the same original SKU stored under a different SkuVendor
        /// yields no rows.
        /// </summary>
        private const string _sql = "SELECT AlternateSku, Rebate, Dap, AlternateVendor,Reason,Source FROM AlternatesInfo WHERE OriginalSku = @sku and SkuVendor = @vendor";
        private object _sku = DBNull.Value;
        private object _vendor = DBNull.Value;
        public Query_GetAlternateSkus(DbConnection db)
            : base(db, null)
        {
        }
        public object Sku { get { return _sku; } set { _sku = value; } }
        public object Vendor { get { return _vendor; } set { _vendor = value; } }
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
