using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Provides transaction scope functionality.
    /// </summary>
    public interface ITransactionScope
    {
        /// <summary>
        /// Raised when value of IsUndoAvailable or IsRedoAvailable 
        /// properties has been changed.
        /// </summary>
        event EventHandler UndoRedoAvailabilityChanged;

        /// <summary>
        /// Gets a value indicating whether Undo action is available.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if undo is available; otherwise, <c>false</c>.
        /// </value>
        bool IsUndoAvailable { get; }

        /// <summary>
        /// Counterpart of IsUndoAvailable for redo; changes are expected to raise
        /// UndoRedoAvailabilityChanged.
        /// </summary>
        bool IsRedoAvailable { get; }

        /// <summary>
        /// The transaction open in this scope, or null when none is open.
        /// </summary>
        IUndoTransaction CurrentTransaction { get; }

        /// <summary>
        /// Key the scope was created with; IUndoRedoManager.ActivateScope(object) and HasScope look
        /// scopes up by it.
        /// </summary>
        object Key { get; }

        /// <summary>
        /// Display texts of the recorded transactions, matching IUndoTransaction.DisplayText.
        /// </summary>
        IList<string> UndoOperations { get; }

        IList<string> RedoOperations { get; }

        /// <summary>
        /// Performs commit operation.
        /// </summary>
        void Commit();

        /// <summary>
        /// Performs cancel operation.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Begins transaction. Returned object should be disposed to end transaction.
        /// </summary>
        /// <param name="displayText">Display text.</param>
        /// <returns>Transaction object.</returns>
        IUndoTransaction BeginTransaction(string displayText);

        /// <summary>
        /// Performs Undo action.
        /// </summary>
        /// <returns>Undo action result.</returns>
        bool Undo();

        /// <summary>
        /// Performs Redo action.
        /// </summary>
        /// <returns>Redo action result.</returns>
        bool Redo();
    }
}
