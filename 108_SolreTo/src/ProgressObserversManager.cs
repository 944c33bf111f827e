/*
 * Keeps a list of progress observers, sends every progress message to all of them in attach order,
 * and routes the cancel question to the first observer flagged IsFormUploadProgress.
 */
using System.Collections.Generic;
using RenveRix.common;
using RenveRix.common.interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace SolreTo
{
    public class ProgressObserversManager:IProgressObserversManager
    {
        #region Fields

        /// <summary>
        /// Null observers are ignored; attaching the same one twice makes it get each message
        /// twice, and each detach removes one entry.
        /// </summary>
        private List<SyncProgressObserver> _observers = new List<SyncProgressObserver>();

        #endregion

        #region Methods

        public void AttachObserver(SyncProgressObserver observer)
        {
            if (observer != null)
            {
                this._observers.Add(observer);
            }
        }

        public void DetachObserver(SyncProgressObserver observer)
        {
            if (observer != null)
            {
                this._observers.Remove(observer);
            }
        }

        public void NotifyProgress(SyncProgressMessage msg)
        {
            foreach (SyncProgressObserver ob in this._observers)
            {
                ob.UpdateProgress(msg);
            }
        }

        //Only the observer of the upload progress bar will return True
        public bool AskIfToCancel(string caption)
        {
            // First throws InvalidOperationException when no attached observer has
            // IsFormUploadProgress set.
            SyncProgressObserver observer = this._observers.First(x => x.IsFormUploadProgress);
            return observer.AskIfToCancel(caption);
        }

        #endregion

    }

}
