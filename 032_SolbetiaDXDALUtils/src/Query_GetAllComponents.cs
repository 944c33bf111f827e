/*
 * Walks the device trees below the given parent instance ids and returns every descendant with its
 * path, product chain, quantity, parent id and SYSTEM_SELECTED flag. It adds the product's catalog
 * number, description and vendor, plus the net object name. Set DevInsts to a comma-separated id
 * list before any _p1 call.
 */
using System.Linq;
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class Query_GetAllComponents:BaseQuery {
/// <summary>
/// The anchor rows are the direct children of the listed ids, not the listed instances themselves.
/// With DevInsts "10", child 11 starts path "11" and its child 12 gets "11/12". The left joins keep
/// rows whose product, graphical link or net object is missing.
/// </summary>
private const string _sql = "SELECT * FROM(WITH RECURSIVE devices(product_id , inst_id, path, assembly, qty, parent_id, SYSTEM_SELECTED) AS(select product_id, device_instance_id, ''||device_instance_id, ''||product_id, quantity, parent_id, SYSTEM_SELECTED from tblp_device_instance where parent_id in({0}) UNION ALL SELECT tdi.product_id, tdi.device_instance_id, path||'/'||tdi.device_instance_id, assembly||'/'||tdi.product_id, quantity, tdi.parent_id , tdi.SYSTEM_SELECTED FROM devices d JOIN tblp_device_instance tdi ON d.inst_id = tdi.parent_id) SELECT d.*, p.catalog_num, p.description, tno.name, p.vendor_id from devices d LEFT JOIN tbl_products p ON d.product_id = p.product_id LEFT JOIN tblp_gobj_nobj p2 ON d.inst_id = p2.nobj_id LEFT JOIN tblp_graphical_objects p3 ON p2.gobj_id = p3.gobj_id left join TBLP_NET_OBJECTS tno on tno.NOBJ_ID = d.inst_id)";
public Query_GetAllComponents(DbConnection db,string connectionString):base (db,connectionString){ }
public object DevInsts{ get;set;}
public string SQL{ get {return string.Format( _sql,DevInsts);}}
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
