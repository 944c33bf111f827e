/*
 * Declares an observer registry for sync progress messages, plus a prompt asking whether to
 * cancel.
 */
using RenveRix.common;

namespace SolreTo
{
    public interface IProgressObserversManager
    {
        void AttachObserver(SyncProgressObserver observer);
        void DetachObserver(SyncProgressObserver observer);
        void NotifyProgress(SyncProgressMessage msg);

        bool AskIfToCancel(string caption);
    }
}
