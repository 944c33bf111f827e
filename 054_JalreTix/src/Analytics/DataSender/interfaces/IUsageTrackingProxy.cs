/*
 * Contract for pushing persisted usage data from a given directory through a settable web proxy.
 */
using System.Net;

namespace JalreTix.Analytics.DataSender.interfaces
{
    public interface IUsageTrackingProxy
    {
        IWebProxy DxProxy { get; set; }
        void SendPersistanceData(string repositoryDirectory);
    }
}
