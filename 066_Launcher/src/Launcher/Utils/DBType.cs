/*
 * Database kinds with explicit values; NotSet is -1 and Sqlite is 3.
 */
namespace Launcher.Utils
{
    public enum DBType
    {
        NotSet = -1,
        Access = 0,
        SqlExpress2008 = 1,
        Sqlite = 3
    }
}
