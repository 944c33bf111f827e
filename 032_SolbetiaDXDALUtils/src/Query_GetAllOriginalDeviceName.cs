/*
 * Reads the original SKU, its rebate, dap and vendor from every AlternatesInfo row. The statement
 * is fixed and takes no parameters, so each _p0 method just hands it to the matching BaseQuery
 * call.
 */
using System.Data;
using System.Data.Common;
using Solbetia.DX.DAL;
using ZenraFen;
namespace Solbetia.DX.DAL.Utils
{
    public class Query_GetAllOriginalDeviceName : BaseQuery
    {
        private const string _sql = "SELECT AlternatesInfo.OriginalSku, AlternatesInfo.SkuRebate, AlternatesInfo.SkuDap,AlternatesInfo.SkuVendor FROM AlternatesInfo ";
        public Query_GetAllOriginalDeviceName(DbConnection db)
            : base(db, null)
        {
        }
        public string SQL { get { return _sql; } }
        public int ExecuteNonQuery_p0()
        {
            return ExecuteNonQuery(SQL);
        }
        public object ExecuteScalar_p0()
        {
            return ExecuteScalar(SQL);
        }
        /// <summary>
        /// There is no DISTINCT, so an original SKU stored on several AlternatesInfo rows comes
        /// back once per row.
        /// </summary>
        public DataTable Load_p0()
        {
            return Load(SQL);
        }
        public DataSet LoadDS_p0()
        {
            return LoadDS(SQL);
        }
    }
}
