/*
 * Runs a fixed query returning top-level device instances (PARENT_ID 0) with their product id and
 * the data of their 'BOM(y/n)' attribute. The attribute tables are joined under alias names ending
 * in _3, and DISTINCT drops repeated rows. No inputs are needed; each _p1 method passes the same
 * text to the base class.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class QueryGetDevicesWithBomNo:BaseQuery {
/// <summary>
/// An instance without a 'BOM(y/n)' attribute is absent from the result rather than returned with a
/// null value, because every join is inner.
/// </summary>
private const string _sql = "SELECT DISTINCT TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID, TBLP_DEVICE_INSTANCE.PRODUCT_ID, TBLP_NET_OBJ_ATTR_DATA_3.DATA FROM ((TBLP_NET_OBJ_ATTR AS TBLP_NET_OBJ_ATTR_3 INNER JOIN TBLP_NET_OBJ_ATTR_DATA AS TBLP_NET_OBJ_ATTR_DATA_3 ON TBLP_NET_OBJ_ATTR_3.NOBJ_ATTR_ID = TBLP_NET_OBJ_ATTR_DATA_3.NOBJ_ATTR_ID) INNER JOIN TBLP_SHARED_STRINGS AS TBLP_SHARED_STRINGS_3 ON TBLP_NET_OBJ_ATTR_3.ATTR_NAME_ID = TBLP_SHARED_STRINGS_3.STRING_ID) INNER JOIN(TBLP_DEVICE_INSTANCE INNER JOIN TBLP_NET_OBJECTS ON TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID = TBLP_NET_OBJECTS.NOBJ_ID) ON TBLP_NET_OBJ_ATTR_3.NOBJ_ID = TBLP_NET_OBJECTS.NOBJ_ID WHERE (((TBLP_SHARED_STRINGS_3.STRING_VALUE)='BOM(y/n)')) AND TBLP_DEVICE_INSTANCE.PARENT_ID = 0";
public QueryGetDevicesWithBomNo(DbConnection db,string connectionString):base (db,connectionString){ }
public string SQL{ get {return _sql;}}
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
