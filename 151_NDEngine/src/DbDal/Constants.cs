namespace NDEngine.DbDal
{
    /// <summary>
    /// Values SQLiteDbDal answers with: NO_ID when no node holds an address (callers test for -1, see
    /// DiscoveryManager), LOCALHOST the loopback address left out of the duplicate-address check.
    /// </summary>
    public static class Constants
    {
        public const int NO_ID = -1;
        public const string LOCALHOST = "127.0.0.1";
    }
}
