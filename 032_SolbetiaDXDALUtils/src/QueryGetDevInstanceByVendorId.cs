/*
 * Builds and runs a query that returns distinct pairs of device instance id and vendor id. A row
 * appears only if the instance id is in one list, the vendor of its product is in another list,
 * and the instance is linked to a graphical object. Callers set ProductsIds and VendorIds first,
 * then call one of the _p1 methods, each of which reads SQL at call time.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class QueryGetDevInstanceByVendorId:BaseQuery {
private const string _sql = " SELECT DISTINCT TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID,TBL_VENDORS.VENDOR_ID FROM TBL_VENDORS INNER JOIN((((TBLP_DEVICE_INSTANCE INNER JOIN TBLP_NET_OBJECTS ON TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID = TBLP_NET_OBJECTS.NOBJ_ID) INNER JOIN TBLP_GOBJ_NOBJ ON TBLP_NET_OBJECTS.NOBJ_ID = TBLP_GOBJ_NOBJ.NOBJ_ID) INNER JOIN TBLP_GRAPHICAL_OBJECTS ON TBLP_GOBJ_NOBJ.GOBJ_ID = TBLP_GRAPHICAL_OBJECTS.GOBJ_ID) INNER JOIN TBL_PRODUCTS ON TBLP_DEVICE_INSTANCE.PRODUCT_ID = TBL_PRODUCTS.PRODUCT_ID) ON TBL_VENDORS.VENDOR_ID = TBL_PRODUCTS.VENDOR_ID WHERE (((TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID) In ({0})) AND (TBL_VENDORS.VENDOR_ID In ({1})))";
public QueryGetDevInstanceByVendorId(DbConnection db,string connectionString):base (db,connectionString){ }
public object ProductsIds{ get;set;}
public object VendorIds{ get;set;}
/// <summary>
/// Both values are inserted as raw text into the IN lists, so each must already be a
/// comma-separated list: ProductsIds "4,9" and VendorIds "2" give "In (4,9)" and "In (2)".
/// ProductsIds fills the device instance id list, not a product id list.
/// </summary>
public string SQL{ get {return string.Format( _sql,ProductsIds,VendorIds);}}
protected override bool ContainsOnlyProperties() { return true; }
public int ExecuteNonQuery_p1 ()
{
return this.ExecuteNonQuery (SQL);
}
public object ExecuteScalar_p1 ()
{
return this.ExecuteScalar (SQL);
}
public System.Data.DataTable Load_p1 ()
{
return this.Load (SQL);
}
public System.Data.DataSet LoadDS_p1 ()
{
return this.LoadDS (SQL);
}
}
}
