/*
 * Carries a finished CDSTransaction with its SiletDownload flag to completion handlers, plus a
 * message-only argument for status changes.
 */
using System;


namespace CDSAPI
{
    public class TransactionCompletedEventArgs : EventArgs
    {
        #region Private members

        private CDSTransaction _Transaction;
        private bool _bSiletDownload;

        #endregion

        #region Public properties

        /// <summary>
        /// TransactionId and ProjectPath read through to the held transaction on each access, so
        /// they show its current values and need a non-null transaction.
        /// </summary>
        public string TransactionId { get { return _Transaction.TransactionId; } }
        public string ProjectPath { get { return _Transaction.ProjectPath; } }
        public CDSTransaction Transaction { get { return _Transaction; } }
        public bool SiletDownload { get { return _bSiletDownload; } }

        #endregion

        #region Constructor
        public TransactionCompletedEventArgs(CDSTransaction transaction, bool bSiletDownload)
        {
            _Transaction = transaction;
            _bSiletDownload = bSiletDownload;
        }

        #endregion

    }

    /// <summary>
    /// The message is fixed at construction and cannot be changed afterwards.
    /// </summary>
    public class StatusChangesEventArgs
    {
        private string _MessageStr;

        public string Message { get { return _MessageStr; } }

        public StatusChangesEventArgs(string message)
        {
            _MessageStr = message;
        }
    }

}
