/*
 * Declares the shared database vocabulary of the updater: engine kinds, how a database is reached
 * (open, delete or clone), the operations an IDatabase implementation must provide, and a bit-flag
 * set of reasons a build fails.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using System.Security.Permissions;
using log4net;

namespace Updater
{
    public enum DbType
    {
        /// <summary>
        /// NotSet is -1 so it never collides with a real engine value; no member has the value 2.
        /// </summary>
        NotSet = -1,
        Access = 0,
        SqlExpress2008 = 1,
        Sqlite = 3
    }

    public enum DbCreateType
    {
        Open,
        Delete,
        Clone
    }


    public interface IDatabase : IDisposable
    {
        bool Compact();

        bool Delete();

        string GetDbPath();

        string GetInstName();

        bool HasEnoughDiskSpaceToClone(string targetPath);

        IDatabase Clone(string targetPath);

        bool ApplyP1(string fileQueryPath);

        bool ApplyP1New(string dbFolder, bool isLast = false);

        bool ApplyPrivateUpdate(IDatabase privateDb, List<string> sqlFiles);

        bool IsDbOpen();

        System.Data.Common.DbConnection GetDbConnection();

        List<string> GetTables();

        bool UpdateTable(System.Data.DataTable dt);

        System.Data.DataTable LoadTable(string tableName);

        bool InsertRuntimeId(string runtimeId);

        string GetOdbcConnectionString();

        void DeleteUnusedDbs(DbInfo otherActiveDb, string defaultDbFolder);

        bool PreApplyPrivateContent(IDatabase privateDb);

        bool IsTableExists(string strTableName);

        bool ShouldRunPreApplyPrivateDbCode { get; set; }

        System.Data.IDbCommand CreateDbCommand();
    }

    /// <summary>
    /// Indicates Buidling task status
    /// </summary>
    [Flags]
    public enum BuildFailStatus
    {
        /// <summary>
        /// Each value is a distinct power of two so failures combine with |: Canceled |
        /// NoEnoughDiskSpace is 6, and Uninitialized (0) means no bit is set.
        /// </summary>
        Uninitialized = 0,
        GeneralError = 1,
        Canceled = 2,
        NoEnoughDiskSpace = 4,
        PreparedUpdateCorrupt = 8,
        ZipFilesNoValid = 16,
        BuildSelfUpdateFailed = 32,
    }
}
