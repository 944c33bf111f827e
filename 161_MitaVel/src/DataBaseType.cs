/*
 * Database kinds; NO_DB is -1, so Access starts at 0.
 */
namespace MitaVel
{
    public enum DataBaseType
    {
        NO_DB = -1,
        Access,
        SQLServer,
        LocalDB,
        SQLite,
        Oracle,
    }
}
