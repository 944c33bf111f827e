/*
 * Counts top-level device instances (PARENT_ID 0) whose product has an ITEM_TYPE_ID other than 14,
 * returned as COUNTER. COUNT without GROUP BY yields exactly one row, holding 0 when nothing
 * matches.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class Query_GetNumOfAllDevices:BaseQuery {
private const string _sql = "SELECT COUNT(TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID) AS COUNTER FROM TBL_PRODUCTS INNER JOIN TBLP_DEVICE_INSTANCE ON TBL_PRODUCTS.PRODUCT_ID = TBLP_DEVICE_INSTANCE.PRODUCT_ID WHERE TBL_PRODUCTS.ITEM_TYPE_ID<>14 AND TBLP_DEVICE_INSTANCE.PARENT_ID = 0";
public Query_GetNumOfAllDevices(DbConnection db,string connectionString):base (db,connectionString){ }
public string SQL{ get {return string.Format( _sql);}}
protected override bool ContainsOnlyProperties() { return true; }
public int ExecuteNonQuery_p2 ()
{
return this.ExecuteNonQuery (SQL);
}
public object ExecuteScalar_p2 ()
{
return this.ExecuteScalar (SQL);
}
public System.Data.DataTable Load_p2 ()
{
return this.Load (SQL);
}
public System.Data.DataSet LoadDS_p2 ()
{
return this.LoadDS (SQL);
}
}
}
