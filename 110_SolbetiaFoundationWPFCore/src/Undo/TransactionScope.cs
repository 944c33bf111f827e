/*
 * Keeps one undo history in three stacks: open transactions with the innermost on top, committed
 * transactions that can be undone, and undone ones that can be redone. UndoTransaction calls back
 * into OnTransactionCommitted or OnTransactionCancelled when it closes, and those callbacks move
 * work between the stacks. Every stack change goes through ChangeAvailability, which raises
 * UndoRedoAvailabilityChanged only when undo or redo availability flips.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// One undo history: the committed transactions that can be undone, the undone ones that can be redone,
    /// and the transactions open now (nested ones on top).
    /// </summary>
    internal sealed class TransactionScope : ITransactionScope
    {
        private readonly object _key;
        private readonly Stack<UndoTransaction> _openTransactions = new Stack<UndoTransaction>();
        private readonly Stack<UndoTransaction> _undoStack = new Stack<UndoTransaction>();
        private readonly Stack<UndoTransaction> _redoStack = new Stack<UndoTransaction>();

        public TransactionScope(object key)
        {
            _key = key;
        }

        public event EventHandler UndoRedoAvailabilityChanged;

        public object Key { get { return _key; } }

        /// <summary>
        /// Any open transaction, nested or not, makes this false even when committed transactions
        /// are waiting.
        /// </summary>
        public bool IsUndoAvailable { get { return _openTransactions.Count == 0 && _undoStack.Count > 0; } }

        public bool IsRedoAvailable { get { return _openTransactions.Count == 0 && _redoStack.Count > 0; } }

        public IUndoTransaction CurrentTransaction { get { return _openTransactions.Count > 0 ? _openTransactions.Peek() : null; } }

        /// <summary>
        /// A stack enumerates from its top, so the list starts with the most recent transaction.
        /// </summary>
        public IList<string> UndoOperations { get { return _undoStack.Select(t => t.DisplayText).ToList(); } }

        public IList<string> RedoOperations { get { return _redoStack.Select(t => t.DisplayText).ToList(); } }

        public IUndoTransaction BeginTransaction(string displayText)
        {
            var transaction = new UndoTransaction(this, displayText);
            // Opening the first transaction turns undo and redo off, so pushing through
            // ChangeAvailability can raise the event.
            ChangeAvailability(() => _openTransactions.Push(transaction));
            return transaction;
        }

        public void Commit()
        {
            var current = CurrentTransaction;
            if (current != null)
            {
                current.Commit();
            }
        }

        public void Cancel()
        {
            var current = _openTransactions.Count > 0 ? _openTransactions.Peek() : null;
            if (current != null)
            {
                current.Rollback();
            }
        }

        public bool Undo()
        {
            if (!IsUndoAvailable)
            {
                return false;
            }
            ChangeAvailability(() =>
            {
                var transaction = _undoStack.Pop();
                // UndoTransaction.Undo replays the actions newest first, and the transaction then
                // moves to the redo stack so Redo can replay it.
                transaction.Undo();
                _redoStack.Push(transaction);
            });
            return true;
        }

        public bool Redo()
        {
            if (!IsRedoAvailable)
            {
                return false;
            }
            ChangeAvailability(() =>
            {
                var transaction = _redoStack.Pop();
                transaction.Redo();
                _undoStack.Push(transaction);
            });
            return true;
        }

        internal void OnTransactionCommitted(UndoTransaction transaction)
        {
            ChangeAvailability(() =>
            {
                CloseTransaction(transaction);
                // A commit with no recorded actions leaves no history entry and keeps the redo
                // stack intact.
                if (!transaction.HasActions)
                {
                    return;
                }
                // After CloseTransaction, any transaction still open is the enclosing one, now on
                // top.
                if (_openTransactions.Count > 0)
                {
                    // A nested transaction's changes become part of the one around it.
                    foreach (var action in transaction.Actions)
                    {
                        _openTransactions.Peek().AddUndoAction(action);
                    }
                }
                else
                {
                    _undoStack.Push(transaction);
                    // A new top-level change discards whatever had been undone, so redo history is
                    // cleared.
                    _redoStack.Clear();
                }
            });
        }

        internal void OnTransactionCancelled(UndoTransaction transaction)
        {
            ChangeAvailability(() => CloseTransaction(transaction));
        }

        private void CloseTransaction(UndoTransaction transaction)
        {
            // Closing an outer transaction closes whatever is still open inside it.
            while (_openTransactions.Count > 0)
            {
                // If the transaction is not on the stack at all, this loop empties it.
                if (_openTransactions.Pop() == transaction)
                {
                    break;
                }
            }
        }

        private void ChangeAvailability(Action change)
        {
            // Example: with one committed transaction and nothing open, IsUndoAvailable is true;
            // BeginTransaction makes it false, so the event fires; committing a transaction onto
            // the undo stack turns it true again and fires once more.
            bool undo = IsUndoAvailable, redo = IsRedoAvailable;
            change();
            if ((undo != IsUndoAvailable || redo != IsRedoAvailable) && UndoRedoAvailabilityChanged != null)
            {
                UndoRedoAvailabilityChanged(this, EventArgs.Empty);
            }
        }
    }
}
