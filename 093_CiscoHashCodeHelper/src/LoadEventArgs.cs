using System;

namespace CiscoHashCodeHelper
{
    /// <summary>Raised once a load has ended: every device answered, the user cancelled or the wait timed out.</summary>
    public class LoadCompleteEventArgs : EventArgs
    {
        public LoadCompleteEventArgs(int completedDevices, int totalDevices)
        {
            CompletedDevices = completedDevices;
            TotalDevices = totalDevices;
        }

        public int CompletedDevices { get; private set; }
        public int TotalDevices { get; private set; }
    }

    /// <summary>Raised while a load runs; a handler sets UserCancel to stop it.</summary>
    public class LoadInProgressEventArgs : EventArgs
    {
        public LoadInProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        /// <summary>Share of the devices answered so far, 0 to 100.</summary>
        public int Progress { get; private set; }

        public bool UserCancel { get; set; }
    }
}
