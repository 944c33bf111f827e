/*
 * Returns the drawing id and net object name for each graphical object whose linked net object has
 * NOBJ_TYPE 4. It takes no inputs, and its run methods carry the _p2 suffix instead of _p1.
 */
using System.Data.Common;


namespace Solbetia.DX.DAL.Utils
{
public class Query_GetDrawingNames:BaseQuery {
private const string _sql = "SELECT O.DRAWING_ID, N.NAME FROM (TBLP_GOBJ_NOBJ G INNER JOIN TBLP_NET_OBJECTS N ON G.NOBJ_ID = N.NOBJ_ID) INNER JOIN TBLP_GRAPHICAL_OBJECTS O ON G.GOBJ_ID = O.GOBJ_ID WHERE (((N.NOBJ_TYPE)=4))";
public Query_GetDrawingNames(DbConnection db,string connectionString):base (db,connectionString){ }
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
