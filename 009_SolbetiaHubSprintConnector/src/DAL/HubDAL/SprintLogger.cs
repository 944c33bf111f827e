using System;
using System.IO;
using System.Reflection;
using JalreTix;
using Solbetia.Hub.Sprint.ApiClient.Interfaces;

namespace Solbetia.Hub.Sprint.Connector.DAL.HubDAL
{
    /// <summary>
    /// The Hub API client's logger: messages go to the suite's default logger; in debug mode the
    /// client hands each request and reply body to DumpData, which writes it to a file in a
    /// "HubDumps" folder beside this assembly.
    /// </summary>
    internal class SprintLogger : IApiClientLogger
    {
        public void Debug(string message)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(message);
        }

        public void Error(Exception ex, string message)
        {
            ElterixLogger.Instance.DefaultLogger.WriteError(message, ex);
        }

        public void DumpData(string content, string methodName, bool isClientRequest, string fileNameExtension)
        {
            try
            {
                string folder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "HubDumps");
                Directory.CreateDirectory(folder);
                string fileName = $"{DateTime.Now:yyyyMMdd_HHmmss_fff}_{methodName}_{(isClientRequest ? "request" : "response")}.{fileNameExtension}";
                File.WriteAllText(Path.Combine(folder, fileName), content ?? string.Empty);
            }
            catch (Exception ex)
            {
                Error(ex, "DumpData Method failed with exception.");
            }
        }
    }
}
