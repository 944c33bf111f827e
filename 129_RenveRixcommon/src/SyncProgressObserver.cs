using System.Windows.Forms;

namespace RenveRix.common
{
    /// <summary>
    /// The basic obersever that can handle the progress of the sync process
    /// </summary>
    public abstract class SyncProgressObserver
    {
        /// <summary>
        /// This function update progress indication form
        /// </summary>
        /// <param name="msg">The message sent to incative handler of the needed info to update the form</param>
        public abstract void UpdateProgress(SyncProgressMessage msg);

        /// A boolean value that indicates to the sync process whether this is a connector related type if form
        public abstract bool IsFormUploadProgress { get; }

        /// This function handles cancellation form the connector's alert forms rather than the progress bar form
        public abstract bool AskIfToCancel(string caption);
    }
}
