// SQL Server Express content database (DbType.SqlExpress2008, catalogue "DxCatalog"), named by UpdateBuilder and
// declared nowhere. No SQL Server Express instance is reachable from this build, so the helper finds the catalogue
// file in a folder but refuses to open it: CreateDatabaseHelper logs the refusal and returns null, and the build
// fails as it does for any database that cannot be opened (DbInfoManager.RecoverData already moves this type away).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;

namespace Updater
{
    public class SqlDatabase : IDatabase
    {
        public const string DEFAULT_DATABASE_NAME = "DxCatalog";

        public SqlDatabase(DbInfo dbInfo, CancellationToken ct)
        {
            throw new NotSupportedException("SQL Server Express content databases cannot be opened here: " + dbInfo);
        }

        public static string SearchDbFile(string searchFolder)
        {
            return Directory.Exists(searchFolder)
                ? Directory.GetFiles(searchFolder, DEFAULT_DATABASE_NAME + ".mdf", SearchOption.AllDirectories).FirstOrDefault()
                : null;
        }

        public bool ShouldRunPreApplyPrivateDbCode { get; set; }
        public void Dispose() { }
        public bool Compact() => throw new NotSupportedException();
        public bool Delete() => throw new NotSupportedException();
        public string GetDbPath() => throw new NotSupportedException();
        public string GetInstName() => DEFAULT_DATABASE_NAME;
        public bool HasEnoughDiskSpaceToClone(string targetPath) => throw new NotSupportedException();
        public IDatabase Clone(string targetPath) => throw new NotSupportedException();
        public bool ApplyP1(string fileQueryPath) => throw new NotSupportedException();
        public bool ApplyP1New(string dbFolder, bool isLast) => throw new NotSupportedException();
        public bool ApplyPrivateUpdate(IDatabase privateDb, List<string> sqlFiles) => throw new NotSupportedException();
        public bool IsDbOpen() => false;
        public DbConnection GetDbConnection() => null;
        public List<string> GetTables() => throw new NotSupportedException();
        public bool UpdateTable(DataTable dt) => throw new NotSupportedException();
        public DataTable LoadTable(string tableName) => throw new NotSupportedException();
        public bool InsertRuntimeId(string runtimeId) => throw new NotSupportedException();
        public string GetOdbcConnectionString() => throw new NotSupportedException();
        public void DeleteUnusedDbs(DbInfo otherActiveDb, string defaultDbFolder) => throw new NotSupportedException();
        public bool PreApplyPrivateContent(IDatabase privateDb) => throw new NotSupportedException();
        public bool IsTableExists(string strTableName) => throw new NotSupportedException();
        public IDbCommand CreateDbCommand() => null;
    }
}
