using System.Diagnostics;

namespace BeldeTia.Helpers
{
    /// <summary>
    /// Receives the request and response texts of the web-service calls.
    /// </summary>
    public interface IOperationLogger
    {
        void WriteOperationMessage(LogInfo logInfo, EventLogEntryType severity = EventLogEntryType.Information);
    }
}
