/*
 * Returns the distinct catalog numbers of all products with vendor id 88. Each _p1 method sends
 * the same fixed text through the matching base-class call, so results change only with the table
 * contents.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class Query_GetCiscoDevices:BaseQuery {
private const string _sql = "SELECT DISTINCT TBL_PRODUCTS.CATALOG_NUM FROM TBL_PRODUCTS WHERE TBL_PRODUCTS.VENDOR_ID = 88";
public Query_GetCiscoDevices(DbConnection db,string connectionString):base (db,connectionString){ }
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
