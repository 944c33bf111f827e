/*
 * Collects the undo actions recorded during one operation and hands itself back to its
 * TransactionScope when it closes, through OnTransactionCommitted on Commit or
 * OnTransactionCancelled after Rollback. A transaction closes once; afterwards Commit, Rollback
 * and recording do nothing, so disposing after Commit, as a using block does, keeps the committed
 * changes. Suspend returns a counting guard that stops recording until it is disposed.
 */
using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Records the undo actions of one user operation. Commit hands them to the scope (or to the enclosing
    /// transaction when nested); Dispose without Commit rolls them back.
    /// </summary>
    internal sealed class UndoTransaction : IUndoTransaction
    {
        private readonly TransactionScope _scope;
        private readonly List<IUndoAction> _actions = new List<IUndoAction>();
        private readonly string _displayText;
        /// <summary>
        /// Count of undisposed Suspend guards; recording happens only at zero.
        /// </summary>
        private int _suspendCounter;
        private bool _closed;

        public UndoTransaction(TransactionScope scope, string displayText)
        {
            _scope = scope;
            _displayText = displayText;
        }

        public string DisplayText { get { return _displayText; } }

        public bool HasActions { get { return _actions.Count > 0; } }

        internal IList<IUndoAction> Actions { get { return _actions; } }

        public void AddUndoAction(IUndoAction undoAction)
        {
            if (undoAction == null)
            {
                throw new ArgumentNullException("undoAction");
            }
            // Changes made while suspended (and the rollback's own changes) are not recorded.
            if (_suspendCounter == 0 && !_closed)
            {
                _actions.Add(undoAction);
            }
        }

        public IDisposable Suspend()
        {
            return new SuspendMonitor(this);
        }

        public void Commit()
        {
            if (!_closed)
            {
                // Closed is set before the scope callback, so a repeated Commit reached from
                // inside it is ignored.
                _closed = true;
                _scope.OnTransactionCommitted(this);
            }
        }

        /// <summary>
        /// Reverts the recorded changes, newest first, and closes the transaction.
        /// </summary>
        internal void Rollback()
        {
            if (_closed)
            {
                return;
            }
            // Suspension is what keeps recording off here, since _closed is only set after the
            // undo.
            using (Suspend())
            {
                Undo();
            }
            _closed = true;
            _scope.OnTransactionCancelled(this);
        }

        internal void Undo()
        {
            // Newest first, so each action is undone against the state it left behind: actions A
            // then B are undone as B, then A.
            for (int i = _actions.Count - 1; i >= 0; i--)
            {
                _actions[i].Undo();
            }
        }

        internal void Redo()
        {
            // Redo replays in recorded order, A then B.
            foreach (var action in _actions)
            {
                action.Redo();
            }
        }

        public void Dispose()
        {
            Rollback();
        }

        private sealed class SuspendMonitor : IDisposable
        {
            private UndoTransaction _transaction;

            public SuspendMonitor(UndoTransaction transaction)
            {
                _transaction = transaction;
                _transaction._suspendCounter++;
            }

            public void Dispose()
            {
                if (_transaction != null)
                {
                    _transaction._suspendCounter--;
                    // Clearing the reference makes a second Dispose a no-op, so each guard lowers
                    // the counter only once.
                    _transaction = null;
                }
            }
        }
    }
}
