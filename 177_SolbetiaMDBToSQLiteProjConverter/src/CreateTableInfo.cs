/*
 * Builds a SQLite CREATE TABLE statement from rows describing a table's columns. GenerateSQL reads
 * every row through Generate into an instance holding position, name, OLE DB type and nullability,
 * then sorts them by ordinal position with the nested comparer. It maps each OLE DB type to a
 * SQLite type name and joins the column definitions. Any unreadable row or unmapped type makes the
 * whole result null and logs an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using JalreTix;

namespace Solbetia.MDBToSQLiteProjConverter
{
    /// <summary>
    /// CreateTableInfo
    /// </summary>
    public class CreateTableInfo
    {
        /// <summary>
        /// ORDINAL_POSITION
        /// </summary>
        public long ordinalPositionColumn
        {
            get;
            set;
        }
        /// <summary>
        /// COLUMN_NAME
        /// </summary>
        public string columnNameColumn
        {
            get;
            set;
        }

        /// <summary>
        /// DATA_TYPE
        /// </summary>
        public OleDbType dateTypeColumn
        {
            get;
            set;
        }

        /// <summary>
        /// IS_NULLABLE
        /// </summary>
        bool isNullable
        {
            get;
            set;
        }



        /// <summary>
        /// Generate
        /// </summary>
        /// <param name="row"></param>
        public static CreateTableInfo Generate(DataRow row)
        {
            try
            {
                // ORDINAL_POSITION must be boxed exactly as long and IS_NULLABLE exactly as bool,
                // because unboxing casts do not convert. A mismatch throws and lands in the catch,
                // which returns null.
                return new CreateTableInfo
                {
                    columnNameColumn = row["COLUMN_NAME"] as string,
                    dateTypeColumn = (OleDbType)row["DATA_TYPE"],
                    ordinalPositionColumn = (long)row["ORDINAL_POSITION"],
                    isNullable = (bool)row["IS_NULLABLE"]

                };
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.ToString());
                return null;
            }
        }

        public static string GenerateSQL(string tableName, DataTable dt)
        {
            List<CreateTableInfo> ordinalPositionSet = new List<CreateTableInfo>();
            foreach (DataRow row in dt.Rows)
            {
                var createTableInfo = Generate(row);
                if (createTableInfo == null)
                {
                    // One failed row discards the whole statement rather than producing a table
                    // with columns missing.
                    return null;
                }
                ordinalPositionSet.Add(createTableInfo);
            }
            // Sorting puts columns in ordinal order regardless of row order, e.g. rows with
            // positions 3, 1, 2 become 1, 2, 3.
            ordinalPositionSet.Sort(new CreateTableInfoComarer());

            string columnSet = null;
            foreach (var column in ordinalPositionSet)
            {


                string dataTypeName = null;
                // Integer-like and boolean types become INTEGER, character types become TEXT,
                // Double and Decimal become DOUBLE, date and time types become DATETIME, binary
                // types become BLOB, and Guid becomes the name uniqueidentifier.
                switch (column.dateTypeColumn)
                {
                    case OleDbType.SmallInt:
                    case OleDbType.Integer:
                    case OleDbType.Boolean:
                    case OleDbType.UnsignedTinyInt:
                    case OleDbType.UnsignedSmallInt:
                    case OleDbType.UnsignedInt:
                        dataTypeName = "INTEGER";
                        break;
                    case OleDbType.BSTR:
                    case OleDbType.Char:
                    case OleDbType.WChar:
                    case OleDbType.VarChar:
                    case OleDbType.LongVarChar:
                    case OleDbType.VarWChar:
                    case OleDbType.LongVarWChar:
                        dataTypeName = "TEXT";
                        break;
                    case OleDbType.Double:
                    case OleDbType.Decimal:
                        dataTypeName = "DOUBLE";
                        break;
                    case OleDbType.Date:
                    case OleDbType.DBDate:
                    case OleDbType.DBTime:
                    case OleDbType.DBTimeStamp:
                        dataTypeName = "DATETIME";
                        break;
                    case OleDbType.Binary:
                    case OleDbType.VarBinary:
                        dataTypeName = "BLOB";
                        break;
                    case OleDbType.Guid:
                        dataTypeName = "uniqueidentifier";
                        break;
                    default:
                        // Any other type, such as Currency or Numeric, logs the type, column and
                        // table, and abandons the statement.
                        ElterixLogger.Instance.DefaultLogger.WriteError($"Data type {column.dateTypeColumn} in column {column.columnNameColumn} in table {tableName}");
                        return null;
                }
                // Each definition is the single-quoted column name, with embedded quotes doubled,
                // followed by the mapped type name.
                var columnSetCur = $"'{column.columnNameColumn?.Replace("'", "''")}' {dataTypeName}";
                if (columnSet == null)
                {
                    columnSet = columnSetCur;
                }
                else
                {
                    columnSet = columnSet + ", " + columnSetCur;
                }
            }
            // The table name is quoted the same way. With no rows the column list is empty, and
            // the statement reads CREATE TABLE 'name' ().
            return $"CREATE TABLE '{tableName?.Replace("'", "''")}' ({columnSet})";
        }



        private class CreateTableInfoComarer : IComparer<CreateTableInfo>
        {
            /// <summary>
            /// Orders ascending by ordinal position. List.Sort is not stable, so the relative order
            /// of entries with equal positions is not fixed.
            /// </summary>
            public int Compare(CreateTableInfo x, CreateTableInfo y)
            {
                return x.ordinalPositionColumn.CompareTo(y.ordinalPositionColumn);
            }
        }
    }
}
