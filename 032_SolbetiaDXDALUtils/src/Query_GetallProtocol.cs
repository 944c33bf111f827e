/*
 * Lists every row of TBL_PROTOCOLS with its ids, name, base protocol, layer, color, description,
 * technology and standard, sorted by name. The SQL has no placeholders, and with no writable
 * public properties no parameters are bound. No connection string is given, so Load_p0 reads
 * through the DbConnection.
 */
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
 public class Query_GetallProtocol:BaseQuery
   {
	

		        private const string _sql = "SELECT TBL_PROTOCOLS.PROTOCOL_ID, TBL_PROTOCOLS.PROTOCOL_NAME, TBL_PROTOCOLS.BASE_PROTOCOL_ID, TBL_PROTOCOLS.OSI_LAYER, TBL_PROTOCOLS.COLOR_ID, TBL_PROTOCOLS.PROTOCOL_DESCRIPTION, TBL_PROTOCOLS.PROT_TECHNOLOGY_ID,  TBL_PROTOCOLS.STANDARD_ID FROM TBL_PROTOCOLS ORDER BY TBL_PROTOCOLS.PROTOCOL_NAME ";

        public Query_GetallProtocol(DbConnection db)
			: base(db)
		{
		}




		public string SQL
		{
			get
			{
				return _sql;
			}
		}


				
		public int ExecuteNonQuery_p0()
        {
			return ExecuteNonQuery(SQL);
        }
		public object ExecuteScalar_p0()
		{
			return ExecuteScalar(SQL);
		}
		public DataTable Load_p0()
		{
		return Load(SQL);
		}
		public DataSet LoadDS_p0()
		{
		return	LoadDS(SQL);
		}
  }
}
