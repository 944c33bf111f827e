/*
 * Tracks which database the updater works against: DbInfo holds one database's type, name, folder
 * and full path, and DbInfoManager holds a working DbInfo, a next DbInfo and a requested type.
 * Every type string goes through ParseDbType, which returns NotSet for anything that is not a
 * defined DbType member. A static default type is read from app config and falls back to Access.
 * Recovery uses that default in place of types it cannot use, and the constructor records it as
 * the requested type when it meets an unknown one.
 */
using System;
using System.Reflection;
using log4net;
using UpdaterUtils;
namespace Updater
{
    [Serializable]
    public class DbInfo
    {
        public DbType DatabaseType;
        public string Name { get; set; }
        public string FullPath { get; set; }
        public string DbFolder { get; set; }
        public DbInfo()
        {
            
        }
        public DbInfo(string fullPath, DbType type)
        {
            FullPath = fullPath;
            DatabaseType = type;
        }
        public DbInfo(string fullPath, string name, DbType type)
        {
            FullPath = fullPath;
            Name = name;
            DatabaseType = type;
        }

        public override string ToString()
        {
            return string.Format("Database: <Name = {0}> <DbType = {1}> <Folder = {2}> <Full path = {3}>", Name, DatabaseType, DbFolder, FullPath);
        }
    }

    [Serializable]
    public class DbInfoManager
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public DbInfo WorkingDb;
        public DbInfo NextDb;
        public static string DbsRootFolder;
        /// <summary>
        /// Set once by the static constructor, and never left as NotSet once that constructor has
        /// run.
        /// </summary>
        private static DbType DefaultDbType;
        /// <summary>
        /// Stays NotSet unless the string constructor meets a type string it cannot map to a
        /// database name.
        /// </summary>
        public DbType RequestedDbType = DbType.NotSet;

        static DbInfoManager()
        {
            try
            {
                DefaultDbType = ParseDbType(Utils.GetValFromAppConfig("DefaultRecoveryDbType", "Access", "Updater"));
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception in DbInfoManager static CTOR <Exception = {0}>", e);
                DefaultDbType = DbType.NotSet;
            }
            // Covers both a failed config read and a value that ParseDbType rejected, so the
            // default always ends up as a real type.
            if (DefaultDbType == DbType.NotSet)
            {
                DefaultDbType = DbType.Access;
            }
        }

        public DbInfoManager()
        {
            
        }
        public DbInfoManager(string dbTypeStr, string dbLocation)
        {
            _log.InfoFormat("Creating DbInfoManager. <DatabaseType = {0}> <DbFolder = {1}>", dbTypeStr, dbLocation);
            DbType workingDbType = ParseDbType(dbTypeStr);

            string dbName = string.Empty;

            // Each known type maps to a fixed database name, while the folder is taken from
            // dbLocation as given and is not checked here.
            switch (workingDbType)
            {
                case DbType.Access:
                    dbName = "lib.nlr";
                    break;
                case DbType.SqlExpress2008:
                    dbName = "DxCatalog";
                    break;
                case DbType.Sqlite:
                    dbName = "lib.sqlite";
                    break;
                // For an unknown string, WorkingDb still gets type NotSet and an empty name; only
                // RequestedDbType records the fallback.
                default:
                    _log.ErrorFormat("Unknown DB type - Setting RequestedDbType to DefaultDbType. <DefaultDbType = {0}>", DefaultDbType);
                    RequestedDbType = DefaultDbType;
                    break;
            }
            
            WorkingDb = new DbInfo { DbFolder = dbLocation, Name = dbName, DatabaseType = workingDbType };
        }

        public void RecoverData(string dbTypeStr, string dbFullPath)
        {
            _log.InfoFormat("Recovering DbInfoManager... <DatabaseType = {0}> <DbFullPath = {1}>", dbTypeStr, dbFullPath);
            DbType workingDbType = ParseDbType(dbTypeStr);
            // SqlExpress2008 is treated like an unparsable type here, so both are replaced by the
            // configured default type.
            if (workingDbType == DbType.NotSet || workingDbType == DbType.SqlExpress2008)
            {
                workingDbType = DefaultDbType;
                _log.WarnFormat("Can't recover DB type - migrating to default DB type. <WorkingDbType = {0}>", workingDbType);
            }
            
            // Only the type and full path are kept, so Name and DbFolder stay null, unlike the
            // DbInfo the string constructor builds.
            WorkingDb = new DbInfo { DatabaseType = workingDbType, FullPath = dbFullPath };
        }

        private static DbType ParseDbType(string dbTypeStr)
        {
            DbType dbType = DbType.NotSet;
            try
            {
                // TryParse also accepts numeric strings such as "42" that match no member, so
                // IsDefined rejects those; a null or empty string simply makes TryParse fail.
                if (!Enum.TryParse(dbTypeStr, out dbType) || !Enum.IsDefined(typeof(DbType), dbType))
                {
                    _log.ErrorFormat("Failed to parse the DB type <DbType = {0}>", dbTypeStr);
                    dbType = DbType.NotSet;
                }             
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception while trying to extract DB type. <Exception = {0}>", e);
            }
            return dbType;
        }

        public override string ToString()
        {
            return string.Format("<WorkingDb = {0}> <NextDb = {1}> <RequestedDbType = {2}>", WorkingDb, NextDb, RequestedDbType);
        }
    }
}
