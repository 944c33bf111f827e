/*
 * Totals device quantities per product and assembly path over the device trees placed on the given
 * drawings. The recursive part walks every tree from its top-level instances (parent_id 0) down
 * through parent_id links. The outer select keeps rows whose instance sits on a drawing in
 * DrawingIds, groups them and sums quantity. Set DrawingIds before any _p1 call.
 */
using System.Linq;
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class QueryGetDevicesConsolidate:BaseQuery {
/// <summary>
/// assembly is the chain of product ids from the root joined by '/'. Root product 3 with child
/// product 5 gives "3/5", so two such children of quantity 2 on listed drawings sum to 4 under
/// "3/5". qty is each instance's own quantity, not multiplied by its parent's.
/// </summary>
private const string _sql = "SELECT * FROM(WITH RECURSIVE devices(product_id , inst_id, path, assembly, qty) AS(select product_id, device_instance_id, ''||device_instance_id, ''||product_id, quantity from tblp_device_instance where parent_id = 0 UNION ALL SELECT tdi.product_id, tdi.device_instance_id, path||'/'||tdi.device_instance_id, assembly||'/'||tdi.product_id, quantity FROM devices d JOIN tblp_device_instance tdi ON d.inst_id = tdi.parent_id) SELECT d.product_id, assembly, catalog_num, sum(qty) from devices d JOIN tbl_products p ON d.product_id = p.product_id JOIN tblp_device_instance e ON d.inst_id = e.device_instance_id JOIN tblp_gobj_nobj j ON e.device_instance_id= j.nobj_id JOIN tblp_graphical_objects g ON g.gobj_id= j.gobj_id where g.drawing_id in ({0}) group by d.product_id, assembly, catalog_num order by assembly asc)";
public QueryGetDevicesConsolidate(DbConnection db,string connectionString):base (db,connectionString){ }
public object DrawingIds{ get;set;}
public string SQL{ get {return string.Format( _sql,DrawingIds);}}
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
