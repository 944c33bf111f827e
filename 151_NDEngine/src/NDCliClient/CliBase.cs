namespace NDCliClient
{
    /// <summary>
    /// Node id a CLI client gives a device before the discovery database has stored it (the same value as
    /// NDEngine.General.Consts.DEFAULT_NODE_ID); DiscoveryManager skips it when matching devices.
    /// </summary>
    public class CliBase
    {
        public const int DEFAULT_NODE_ID = 0;
    }
}
