using System;

namespace Solbetia.DXProject.Fixer.Interface
{
    /// <summary>
    /// One row of a query's result, read by column index; with allowNull a null column gives the
    /// type's default instead of failing.
    /// </summary>
    public interface IReader
    {
        int GetInt32(int index);
        int GetInt32(int index, bool allowNull);
        string GetString(int index);
        string GetString(int index, bool allowNull);
        DateTime? GetDateTime(int index, bool allowNull);
    }

    /// <summary>Called once for each row a query returns.</summary>
    public delegate void ProceedRecord(IReader reader);

    /// <summary>
    /// A project or library database the fixer reads and updates; the caller opens it.
    /// </summary>
    public interface IConnection
    {
        void ProceedVoidMethod(string sql, ProceedRecord method);
        void ExecuteSQL(string sql);
    }

    public interface ILogger
    {
        void LogError(string msg);
        void LogWarning(string msg);
        void LogInfo(string msg);
    }
}
