/*
 * Undo transaction that does nothing. It never reports actions and discards added undo actions,
 * and Commit and Dispose are empty. Suspend returns the same instance, so disposing the suspension
 * has no effect either.
 */
using System;

namespace Solbetia.Foundation.WPF.Core {
    public sealed class EmptyTransaction : IUndoTransaction, IDisposable {
        #region Implementation of IUndoTransaction
        public string DisplayText { get { return "Empty Transaction"; } }

        public bool HasActions { get { return false; } }
        public void Commit() {
        }

        public IDisposable Suspend() {
            return this;
        }
        #endregion

        #region Implementation of IUndoAction
        public void AddUndoAction(IUndoAction undoAction) {
        }
        #endregion

        #region Implementation of IDisposable
        public void Dispose() {
        }
        #endregion
    }
}
