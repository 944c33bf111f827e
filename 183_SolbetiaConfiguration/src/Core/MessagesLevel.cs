namespace Solbetia.Configuration.Core
{
    /// <summary>
    /// The level of the CCW messages the host shows, as DxAPI.Application.MessagesLevel keeps it.
    /// </summary>
    public enum MessagesLevel
    {
        Error = 0,
        Warning = 1,
        Informational = 2
    }
}
