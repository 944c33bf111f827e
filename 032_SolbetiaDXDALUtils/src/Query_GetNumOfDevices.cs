/*
 * Counts device instances whose product belongs to a vendor in VendorID and has an ITEM_TYPE_ID
 * other than 14, returned as COUNTER. Unlike Query_GetNumOfAllDevices, it has no PARENT_ID filter,
 * so child instances count too.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class Query_GetNumOfDevices:BaseQuery {
private const string _sql = "SELECT COUNT(TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID) AS COUNTER FROM (TBL_PRODUCTS INNER JOIN TBL_VENDORS ON TBL_PRODUCTS.VENDOR_ID = TBL_VENDORS.VENDOR_ID) INNER JOIN TBLP_DEVICE_INSTANCE ON TBL_PRODUCTS.PRODUCT_ID = TBLP_DEVICE_INSTANCE.PRODUCT_ID WHERE (((TBL_VENDORS.VENDOR_ID) In ({0})) AND ((TBL_PRODUCTS.ITEM_TYPE_ID)<>14))";
public Query_GetNumOfDevices(DbConnection db,string connectionString):base (db,connectionString){ }
public object VendorID{ get;set;}
/// <summary>
/// VendorID is inserted unquoted into IN, so "2,5" counts the instances of both vendors together in
/// one total.
/// </summary>
public string SQL{ get {return string.Format( _sql,VendorID);}}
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
