using System;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Marks object as undo-transaction.
    /// </summary>
    public interface IUndoTransaction : IDisposable
    {
        /// <summary>
        /// Text that undone action will be described with.
        /// </summary>
        /// <value>The display text.</value>
        string DisplayText { get; }

        /// <summary>
        /// Gets a value indicating whether undo-transaction has undo actions.
        /// </summary>
        /// <value><c>true</c> if it has undo actions; otherwise, <c>false</c>.</value>
        bool HasActions { get; }

        /// <summary>
        /// Performs commiting action.
        /// </summary>
        void Commit();

        /// <summary>
        /// Suspends undo-redo framework logic.
        /// </summary>
        /// <returns>
        /// 	Disposable object to be able to resume functionality
        /// 	and implement using clause approach.
        /// </returns>
        IDisposable Suspend();

        /// <summary>
        /// Adds new undo action.
        /// </summary>
        /// <param name="undoAction">Undo action instance.</param>
        void AddUndoAction(IUndoAction undoAction);
    }
}
