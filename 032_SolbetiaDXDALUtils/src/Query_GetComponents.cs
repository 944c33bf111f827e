/*
 * Returns the direct children of the given parent instance ids, with product name, catalog number,
 * description, net object name, quantity and parent id. It keeps only children with
 * SYSTEM_SELECTED 0 whose product has vendor id 88, and it does not recurse further down the tree.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class Query_GetComponents:BaseQuery {
private const string _sql = "SELECT DISTINCT DI.PRODUCT_ID, DI.DEVICE_INSTANCE_ID, P.PRODUCT_NAME, P.CATALOG_NUM, P.DESCRIPTION, NOB.NAME, DI.QUANTITY,DI.PARENT_ID FROM ((TBLP_DEVICE_INSTANCE DI INNER JOIN TBL_PRODUCTS P ON P.PRODUCT_ID = DI.PRODUCT_ID) INNER JOIN TBLP_NET_OBJECTS NOB ON NOB.NOBJ_ID = DI.DEVICE_INSTANCE_ID) WHERE DI.PARENT_ID in ({0}) AND DI.SYSTEM_SELECTED = 0 AND P.VENDOR_ID = 88 ";
public Query_GetComponents(DbConnection db,string connectionString):base (db,connectionString){ }
public object DevInsts{ get;set;}
/// <summary>
/// DevInsts is inserted unquoted, so "10,11" gives "in (10,11)".
/// </summary>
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
