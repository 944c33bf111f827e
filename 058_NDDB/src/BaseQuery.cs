/*
 * Base class for the query classes. It holds one connection and builds a command for a SQL string.
 * Every writable public property of the derived instance is bound as a parameter named "@" plus
 * the property name with its first letter lowercased. The command then runs as a non-query, a
 * scalar, a reader loaded into a DataTable, or an adapter-filled DataSet. Derived classes set
 * their properties first and then call a helper; each call rebuilds the parameters from the
 * current property values.
 */
using System;
using System.Data.Common;
using System.Data;

namespace NDDB
{
    public class BaseQuery
    {
        /// <summary>
        /// Set once by the constructor; every command and adapter built here uses it.
        /// </summary>
        private System.Data.Common.DbConnection _db;

        public BaseQuery(DbConnection db)
        {
            _db = db;
        }
        protected DbConnection DB
        {
            get
            {
                return _db;
            }
        }
        /// <summary>
        /// The adapter is chosen by the runtime type name of the connection: OleDb and Odbc
        /// connections are handled and any other type throws. The "as" cast yields null when the
        /// command does not belong to the same provider as the connection.
        /// </summary>
        protected DbDataAdapter GetDbDataAdapter(DbCommand cmd)
        {

            switch (_db.GetType().Name)
            {
                case "OleDbConnection":
                    return new System.Data.OleDb.OleDbDataAdapter(cmd as System.Data.OleDb.OleDbCommand);
                case "OdbcConnection":
                    return new System.Data.Odbc.OdbcDataAdapter(cmd as System.Data.Odbc.OdbcCommand);
                default:
                    throw new Exception("Unknown type");
            }

        }

        private void GenerateParams(DbCommand cmd)
        {
            // Cleared first so a rebuilt command never keeps parameters from an earlier call.
            cmd.Parameters.Clear();

            foreach (var item in this.GetType().GetProperties())
            {
                if (item.CanWrite)
                {
                    char[] vName = item.Name.ToCharArray();
                    vName[0] = Char.ToLower(vName[0]);

                    DbParameter param = cmd.CreateParameter();

                    param.ParameterName = "@" + new string(vName);
                    param.Value = item.GetValue(this, null);

                    cmd.Parameters.Add(param);
                }
            }
        }

        protected DbCommand GetDbCommnad(string sqlQuery)
        {
            DbCommand com = _db.CreateCommand();

            com.CommandText = sqlQuery;

            GenerateParams(com);

            return com;
        }

        protected int ExecuteNonQuery(string sqlQuery)
        {
            DbCommand cmd = GetDbCommnad(sqlQuery);

            return cmd.ExecuteNonQuery();

        }

        protected Object ExecuteScalar(string sqlQuery)
        {
            DbCommand cmd = GetDbCommnad(sqlQuery);

            return cmd.ExecuteScalar();

        }

        /// <summary>
        /// The reader is closed before returning; the DataTable already holds every row in memory.
        /// </summary>
        protected DataTable Load(String sqlQuery)
        {
            using (DbDataReader reader = GetDbCommnad(sqlQuery).ExecuteReader())
            {
                DataTable dt = new DataTable();

                dt.Load(reader);

                return dt;
            }
        }

        /// <summary>
        /// Fill reads through the same command, with its parameters already bound, so LoadDS sees
        /// the same values as Load.
        /// </summary>
        protected DataSet LoadDS(String sqlQuery)
        {
            using (DbCommand cmd = GetDbCommnad(sqlQuery))
            {
                DataSet ds = new DataSet();

                using (DbDataAdapter da = GetDbDataAdapter(cmd))
                {
                    da.Fill(ds);

                    return ds;
                }
            }
        }
    }
}
