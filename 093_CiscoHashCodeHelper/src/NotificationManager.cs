using System.Threading;
using CiscoHashCodeHelper.Interfaces;

namespace CiscoHashCodeHelper
{
    /// <summary>
    /// Counts the devices answered, tells the caller the progress from its own thread while the load
    /// runs, and ends the load when every device answered or the caller cancels.
    /// </summary>
    public class NotificationManager : INotificationManager
    {
        private const int UPDATE_UI_INTERVAL = 200;
        private int _maxDevicesCount;
        private int _currentCompletedDevices;
        private volatile bool _operationsComplete;

        public int MaxDevicesCount
        {
            get { return _maxDevicesCount; }
            set { _maxDevicesCount = value; }
        }

        public int CurrentCompletedDevices
        {
            get { return _currentCompletedDevices; }
            set { _currentCompletedDevices = value; }
        }

        public bool OperationsComplete
        {
            get { return _operationsComplete; }
            set { _operationsComplete = value; }
        }

        public event LoadHashCodeCompletedEventHandler LoadHashCodeCompletedEvent;
        public event LoadHashInProgressEventHandler LoadHashInProgressEvent;

        /// <summary>One device answered; the last answer ends the load.</summary>
        public void NotifyOnRetriveResponse()
        {
            IncrementResponseCounter();
            if (CurrentCompletedDevices >= MaxDevicesCount)
            {
                OperationsComplete = true;
            }
        }

        /// <summary>Tells the caller the progress; false when the caller cancelled.</summary>
        public bool NotifyInProgress()
        {
            LoadInProgressEventArgs e = new LoadInProgressEventArgs(MaxDevicesCount > 0 ? CurrentCompletedDevices * 100 / MaxDevicesCount : 0);
            LoadHashInProgressEvent?.Invoke(this, e);
            return !e.UserCancel;
        }

        public void IncrementResponseCounter()
        {
            Interlocked.Increment(ref _currentCompletedDevices);
        }

        public bool InProgress()
        {
            return !OperationsComplete;
        }

        /// <summary>
        /// Starts a load: clears the counts and runs the progress thread until the load ends, then
        /// raises the completion.
        /// </summary>
        public void CreateAndRunUpdateUIThread()
        {
            CurrentCompletedDevices = 0;
            OperationsComplete = false;
            new Thread(() =>
            {
                while (InProgress())
                {
                    UpdateUIProgress();
                    Thread.Sleep(UPDATE_UI_INTERVAL);
                }
                LoadHashCodeCompletedEvent?.Invoke(this, new LoadCompleteEventArgs(CurrentCompletedDevices, MaxDevicesCount));
            }) { IsBackground = true, Name = "CiscoRefCodeProgress" }.Start();
        }

        /// <summary>A cancel from the caller ends the load.</summary>
        public void UpdateUIProgress()
        {
            if (!NotifyInProgress())
            {
                OperationsComplete = true;
            }
        }
    }
}
