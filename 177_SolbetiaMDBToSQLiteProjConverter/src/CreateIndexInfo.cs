/*
 * Turns rows describing index columns into SQLite CREATE INDEX statements. GenerateSQL reads each
 * row through Generate and groups the results by index name, so a composite index yields one
 * statement. It makes each index name distinct against the caller's set of used names and adds
 * every chosen name to that set, so one set shared across calls keeps names apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using JalreTix;

namespace Solbetia.MDBToSQLiteProjConverter
{
    /// <summary>
    /// CreateIndexInfo
    /// </summary>
    public class CreateIndexInfo
    {
        /// <summary>
        /// COLUMN_NAME
        /// </summary>
        string columnNameColumn
        {
            get;
            set;
        }



        /// <summary>
        /// INDEX_NAME
        /// </summary>
        string indexName
        {
            get;
            set;
        }
        /// <summary>
        /// UNIQUE
        /// </summary>
        bool unique
        {
            get;
            set;
        }



        /// <summary>
        /// Generate
        /// </summary>
        /// <param name="row"></param>
        static CreateIndexInfo Generate(DataRow row)
        {
            try
            {
                // A missing field, or a UNIQUE value that is not a boxed bool, throws and lands in
                // the catch. COLUMN_NAME and INDEX_NAME are read with as, so a non-string value
                // becomes null rather than throwing.
                return new CreateIndexInfo
                {
                    columnNameColumn = row["COLUMN_NAME"] as string,
                    indexName = row["INDEX_NAME"] as string,
                    unique = (bool)row["UNIQUE"]

                };
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.ToString());
                return null;
            }
        }
        public static List<string> GenerateSQL(string tableName, DataTable dt, HashSet<string> existingIndexs)
        {
            var ordinalPositionSet = new List<CreateIndexInfo>();
            foreach (DataRow row in dt.Rows)
            {
                var createTableInfo = Generate(row);
                if (createTableInfo == null)
                {
                    // One unreadable row discards every index of the table, so the result is null
                    // rather than a partial list; an empty table yields an empty list.
                    return null;
                }
                ordinalPositionSet.Add(createTableInfo);
            }
            var re = new List<string>();
            // GroupBy keeps groups in order of first appearance and keeps rows within a group in
            // table order, which fixes the column order of composite indexes.
            var group = ordinalPositionSet.GroupBy(cur => cur.indexName);
            foreach (var g in group)
            {
                string columnNameColumnSet = null;
                string columnIndexNameColumnSet = null;
                foreach (var e in g)
                {
                    // Column names are single-quoted with embedded quotes doubled, e.g. O'Neil
                    // becomes 'O''Neil'.
                    string dataTypeSQLName = $"'{e.columnNameColumn?.Replace("'", "''")}'";
                    string dataTypeName = e.columnNameColumn.Replace("_", "");
                    if (columnNameColumnSet == null)
                    {
                        columnNameColumnSet = dataTypeSQLName;
                    }
                    else
                    {
                        columnNameColumnSet = columnNameColumnSet + ", " + dataTypeSQLName;
                    }

                    if (columnIndexNameColumnSet == null)
                    {
                        columnIndexNameColumnSet = dataTypeName;
                    }
                    else
                    {
                        columnIndexNameColumnSet += dataTypeName;
                    }

                }
                var indexName = g.FirstOrDefault().indexName;
                indexName = indexName.Replace(" ", "");
                string indexNameSQL = indexName;
                int indexTry = 0;
                // Suffixes accumulate rather than replace: if PK and PK1 are both taken, the loop
                // tries PK1 and then PK12. The chosen name is recorded so that later indexes avoid
                // it.
                while (existingIndexs.Contains(indexNameSQL))
                {
                    indexTry ++;
                    indexNameSQL += indexTry.ToString();
                }
                existingIndexs.Add(indexNameSQL);
                var isUnique = g.FirstOrDefault().unique;
                // Uniqueness comes from the group's first row. Index and table names go in double
                // quotes with embedded double quotes doubled, and the column list is inserted as
                // built.
                var sql = string.Format(isUnique ? "CREATE UNIQUE INDEX \"{0}\" ON \"{1}\" ({2})" : "CREATE INDEX \"{0}\" ON \"{1}\" ({2})", indexNameSQL.Replace("\"", "\"\""), tableName?.Replace("\"", "\"\""), columnNameColumnSet);
                Trace.WriteLine(sql);
                re.Add(sql);
            }
            return re;
        }
    }
}
