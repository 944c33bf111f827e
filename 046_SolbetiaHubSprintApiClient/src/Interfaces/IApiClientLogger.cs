/*
 * Contract for debug and error messages, and for dumping content tagged by method name, direction
 * flag and file extension.
 */
using System;

namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
    public interface IApiClientLogger
    {
        void Debug(string message);
        void Error(Exception ex, string message);
        void DumpData(string content, string methodName, bool isClientRequest, string fileNameExtension);
    }
}
