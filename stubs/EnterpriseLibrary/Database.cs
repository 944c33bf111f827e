// Stand-in for Enterprise Library 5 Data (Database, SqlDatabase) and Logging.Database: writes each
// entry through the WriteLog stored procedure and files its categories through AddCategory.
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        private readonly DbProviderFactory factory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            ConnectionString = connectionString;
            factory = dbProviderFactory;
        }

        public string ConnectionString { get; private set; }

        public DbConnection CreateConnection()
        {
            var connection = factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Database
{
    public class FormattedDatabaseTraceListener : TraceListener
    {
        private readonly Data.Database database;
        private readonly string writeLogStoredProcName;
        private readonly string addCategoryStoredProcName;

        public FormattedDatabaseTraceListener(Data.Database database, string writeLogStoredProcName,
            string addCategoryStoredProcName, ILogFormatter formatter)
        {
            this.database = database;
            this.writeLogStoredProcName = writeLogStoredProcName;
            this.addCategoryStoredProcName = addCategoryStoredProcName;
            Formatter = formatter;
        }

        public ILogFormatter Formatter { get; set; }

        /// <summary>
        /// Unlike Enterprise Library, whose listener writes nothing when its Filter's ShouldTrace
        /// returns false, this stub ignores the Filter property and writes every call to the
        /// database.
        /// </summary>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            var entry = data as LogEntry ?? new LogEntry { Message = System.Convert.ToString(data), Severity = eventType, EventId = id };
            using (var connection = database.CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    var write = Procedure(connection, transaction, writeLogStoredProcName);
                    Add(write, "EventID", entry.EventId);
                    Add(write, "Priority", entry.Priority);
                    Add(write, "Severity", entry.Severity.ToString());
                    Add(write, "Title", entry.Title);
                    Add(write, "Timestamp", entry.TimeStamp);
                    Add(write, "MachineName", entry.MachineName);
                    Add(write, "AppDomainName", entry.AppDomainName);
                    Add(write, "ProcessID", entry.ProcessId);
                    Add(write, "ProcessName", entry.ProcessName);
                    Add(write, "ThreadName", entry.ManagedThreadName);
                    Add(write, "Win32ThreadId", entry.Win32ThreadId);
                    Add(write, "Message", entry.Message);
                    Add(write, "FormattedMessage", Formatter != null ? Formatter.Format(entry) : entry.Message);
                    var logId = Add(write, "LogId", null);
                    logId.DbType = DbType.Int32;
                    logId.Direction = ParameterDirection.Output;
                    write.ExecuteNonQuery();

                    foreach (var category in entry.Categories)
                    {
                        var add = Procedure(connection, transaction, addCategoryStoredProcName);
                        Add(add, "CategoryName", category);
                        Add(add, "LogID", logId.Value);
                        add.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        public override void Write(string message)
        {
            TraceData(null, string.Empty, TraceEventType.Information, 0, message);
        }

        public override void WriteLine(string message)
        {
            Write(message);
        }

        private static DbCommand Procedure(DbConnection connection, DbTransaction transaction, string name)
        {
            var command = connection.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = name;
            command.Transaction = transaction;
            return command;
        }

        private static DbParameter Add(DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@" + name;
            parameter.Value = value ?? System.DBNull.Value;
            command.Parameters.Add(parameter);
            return parameter;
        }
    }
}
