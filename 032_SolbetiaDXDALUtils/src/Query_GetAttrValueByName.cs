/*
 * Returns distinct pairs of attribute data and attribute name for every network-object attribute
 * whose name is in the given list. This class takes only a connection and passes null as the
 * connection string to the base.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class Query_GetAttrValueByName:BaseQuery {
private const string _sql = "SELECT DISTINCT TBLP_NET_OBJ_ATTR_DATA.DATA, TBLP_SHARED_STRINGS.STRING_VALUE FROM TBLP_SHARED_STRINGS INNER JOIN ((TBLP_NET_OBJ_ATTR INNER JOIN TBLP_NET_OBJECTS ON TBLP_NET_OBJ_ATTR.NOBJ_ID = TBLP_NET_OBJECTS.NOBJ_ID) INNER JOIN TBLP_NET_OBJ_ATTR_DATA ON TBLP_NET_OBJ_ATTR.NOBJ_ATTR_ID = TBLP_NET_OBJ_ATTR_DATA.NOBJ_ATTR_ID) ON TBLP_SHARED_STRINGS.STRING_ID = TBLP_NET_OBJ_ATTR.ATTR_NAME_ID WHERE TBLP_SHARED_STRINGS.STRING_VALUE IN ('{0}')";
public Query_GetAttrValueByName(DbConnection db):base (db,null){ }
public object AttributeNames{ get;set;}
/// <summary>
/// AttributeNames lands between quotes in the text, so several names must be given as A','B to form
/// IN ('A','B').
/// </summary>
public string SQL{ get {return string.Format( _sql,AttributeNames);}}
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
