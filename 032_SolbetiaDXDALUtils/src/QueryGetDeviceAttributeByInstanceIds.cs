/*
 * Builds and runs a query that, for the given device instance ids, returns each instance id with
 * the data of its attribute whose name is in the given name list, labelled VALIDATION_PRICE_ID.
 * Only instances linked to a graphical object appear, because every join is inner. Set
 * ProductInstanceIds and ValidationPriceIdAttrName before calling a _p1 method, since SQL is
 * formatted again on each read.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class QueryGetDeviceAttributeByInstanceIds:BaseQuery {
private const string _sql = "SELECT DISTINCT TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID, TBLP_NET_OBJ_ATTR_DATA.DATA AS VALIDATION_PRICE_ID FROM ((TBLP_DEVICE_INSTANCE INNER JOIN (TBLP_SHARED_STRINGS INNER JOIN ((TBLP_NET_OBJ_ATTR INNER JOIN TBLP_NET_OBJECTS ON TBLP_NET_OBJ_ATTR.NOBJ_ID = TBLP_NET_OBJECTS.NOBJ_ID) INNER JOIN TBLP_NET_OBJ_ATTR_DATA ON TBLP_NET_OBJ_ATTR.NOBJ_ATTR_ID = TBLP_NET_OBJ_ATTR_DATA.NOBJ_ATTR_ID) ON TBLP_SHARED_STRINGS.STRING_ID = TBLP_NET_OBJ_ATTR.ATTR_NAME_ID) ON TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID = TBLP_NET_OBJECTS.NOBJ_ID) INNER JOIN TBLP_GOBJ_NOBJ ON TBLP_NET_OBJECTS.NOBJ_ID = TBLP_GOBJ_NOBJ.NOBJ_ID) INNER JOIN TBLP_GRAPHICAL_OBJECTS ON TBLP_GOBJ_NOBJ.GOBJ_ID = TBLP_GRAPHICAL_OBJECTS.GOBJ_ID WHERE (((TBLP_DEVICE_INSTANCE.DEVICE_INSTANCE_ID) In({0})) AND ((TBLP_SHARED_STRINGS.STRING_VALUE) In('{1}')))";
public QueryGetDeviceAttributeByInstanceIds(DbConnection db,string connectionString):base (db,connectionString){ }
public object ProductInstanceIds{ get;set;}
public object ValidationPriceIdAttrName{ get;set;}
/// <summary>
/// The name goes between single quotes already in the text, so one name "Price" gives In('Price'),
/// while several must be passed as Price','Cost to give In('Price','Cost'). The id list is inserted
/// unquoted.
/// </summary>
public string SQL{ get {return string.Format( _sql,ProductInstanceIds,ValidationPriceIdAttrName);}}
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
