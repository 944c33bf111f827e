/*
 * Finds folders under a root that hold at least one product and returns each as its
 * slash-separated chain of folder ids. A recursive CTE walks tbl_folders downward from a seed row
 * built from FolderType, then joins folder contents to products. Unless WithEOL is set, only
 * products with status_id 1 count. FolderType and WithEOL are also bound as "@folderType" and
 * "@withEOL", because ContainsOnlyProperties is not overridden.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{

 public class Query_GetNonEmptyFolders:BaseQuery
   {
	

		        /// <summary>
		        /// The seed row uses {1} as id, parent and path_ids and '{0}' as name and path.
		        /// Each recursion step appends "/name" and "/id", so root 1 with child 5 and
		        /// grandchild 9 gives path_ids "1/5/9".
		        /// </summary>
		        private const string _sql = "WITH RECURSIVE\r\n" +
                        "under_folder(folder_id, folder_name, parent_folder_id,path,path_ids) AS (\r\n"+
                        " VALUES({1},'{0}',{1},'{0}',{1})\r\n"+
                        "UNION ALL\r\n"+
                        "SELECT tf.folder_id, tf.folder_name, tf.parent_folder_id,under_folder.path||'/'||tf.folder_name, under_folder.path_ids || '/' || tf.folder_id\r\n"+
                        "FROM\r\n" +
                        "       under_folder \r\n" +
                        "       JOIN tbl_folders tf ON tf.parent_folder_id=under_folder.folder_id\r\n"+
                        ")\r\n" +
                        "SELECT \r\n" +
                        "       distinct path_ids\r\n" +
                        "FROM\r\n" +
                        "       tbl_folder_contents fc\r\n" +
                        "       JOIN under_folder ON under_folder.folder_id=fc.folder_id\r\n" +
                        "       JOIN tbl_products p ON p.product_id=fc.product_id";

        /// <summary>
        /// Appended after the final join to limit which products make a folder count as non-empty.
        /// </summary>
        private const string _postfix = ""+
                                        " WHERE p.status_id=1";
        public Query_GetNonEmptyFolders(DbConnection db, string folderType = "Devices", bool withEOL=false)
			: base(db)
		{
            FolderType = folderType;
            WithEOL = withEOL;
        }



        public string FolderType { get; set; }
        public bool WithEOL { get; set; }

		public string SQL
		{
			get
			{
				// Single quotes are doubled before splicing, so Bob's becomes 'Bob''s'. The root
				// id is 1 for "Devices" and 1000 otherwise, so "Devices" with WithEOL false yields
				// VALUES(1,'Devices',1,'Devices',1) plus the status filter. A null FolderType
				// throws at Equals.
				return string.Format(_sql, FolderType?.Replace("'", "''"),FolderType.Equals("Devices") ?1 : 1000) + (WithEOL?string.Empty : _postfix);
			}
		}


		public int ExecuteNonQuery_p1()
        {
			return ExecuteNonQuery(SQL);
        }
		public object ExecuteScalar_p1()
		{
			return ExecuteScalar(SQL);
		}
		public DataTable Load_p1()
		{
		return Load(SQL);
		}
		public DataSet LoadDS_p1()
		{
		return	LoadDS(SQL);
		}
  }
}
