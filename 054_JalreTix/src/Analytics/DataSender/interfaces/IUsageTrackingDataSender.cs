/*
 * Contract for the background sender that UsageTracker starts after its configured delay, and
 * stops again during UsageTracker.Stop.
 */
using System.Net;

namespace JalreTix.Analytics.DataSender.interfaces
{
    public interface IUsageTrackingDataSender
    {
        bool CanISend { get; }
        IWebProxy DxProxy { get; set; }
        void Start();
        void OnStopSending();
        void Stop();
    }
}
