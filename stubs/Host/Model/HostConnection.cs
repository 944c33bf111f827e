// Stands in for the native host's connection to one of its databases as it hands it to the project
// fixer (156, Invoker.Proceed): the fixer's statements run on an ODBC connection the host opens by
// connection string (see HostDatabases), each row read by column index.
using System;
using System.Data.Odbc;
using Solbetia.DXProject.Fixer.Interface;

namespace Host
{
    public class HostConnection : IConnection, IDisposable
    {
        private readonly OdbcConnection connection;

        public HostConnection(string connectionString)
        {
            connection = new OdbcConnection(connectionString);
            connection.Open();
        }

        public void ExecuteSQL(string sql)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, connection))
                cmd.ExecuteNonQuery();
        }

        public void ProceedVoidMethod(string sql, ProceedRecord method)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, connection))
            using (OdbcDataReader reader = cmd.ExecuteReader())
                while (reader.Read()) method(new Row(reader));
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        private class Row : IReader
        {
            private readonly OdbcDataReader reader;

            public Row(OdbcDataReader reader)
            {
                this.reader = reader;
            }

            public int GetInt32(int index) { return Convert.ToInt32(reader.GetValue(index)); }
            public int GetInt32(int index, bool allowNull) { return allowNull && reader.IsDBNull(index) ? 0 : GetInt32(index); }
            public string GetString(int index) { return Convert.ToString(reader.GetValue(index)); }
            public string GetString(int index, bool allowNull) { return allowNull && reader.IsDBNull(index) ? null : GetString(index); }
            public DateTime? GetDateTime(int index, bool allowNull) { return allowNull && reader.IsDBNull(index) ? (DateTime?)null : Convert.ToDateTime(reader.GetValue(index)); }
        }
    }
}
