/*
 * Progress contract for reference-code loading: holds a maximum device count, a completed-device
 * count and a completion flag, runs UI progress updates, and raises the same progress and
 * completion events the activator exposes.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using CiscoHashCodeHelper;
    using CiscoHashCodeHelper.CiscoICTWebService;

    public interface INotificationManager
    {
        int MaxDevicesCount { get; set; }
        int CurrentCompletedDevices { get; set; }
        bool OperationsComplete { get; set; }

        void NotifyOnRetriveResponse();
        bool NotifyInProgress();
        void IncrementResponseCounter();
        bool InProgress();
        void CreateAndRunUpdateUIThread();

        void UpdateUIProgress();

        event LoadHashCodeCompletedEventHandler LoadHashCodeCompletedEvent;
        event LoadHashInProgressEventHandler LoadHashInProgressEvent;
    }
}
