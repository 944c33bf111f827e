namespace Solbetia.Hub.Sprint.Connector.DAL.HubDAL
{
    /// <summary>
    /// The appSettings keys of db\common\SprintHubDAL.config; each key is the member's name.
    /// </summary>
    internal enum HubConfigurationValue
    {
        TimeOut,
        HubServerName,
        AcceptGzipEncoding,
        Enable
    }
}
