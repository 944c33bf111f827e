namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Controls undo-redo framework.
    /// </summary>
    public interface IUndoRedoManager
    {
        /// <summary>
        /// Gets a value indicating whether undo operation is available.
        /// </summary>
        /// <value><c>true</c> if Undo is available; otherwise, <c>false</c>.</value>
        bool IsUndoAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether redo operation is available.
        /// </summary>
        /// <value><c>true</c> if Redo is available; otherwise, <c>false</c>.</value>
        bool IsRedoAvailable { get; }

        /// <summary>
        /// Gets or sets a value indicating whether undo/redo engine is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Gets the active scope.
        /// </summary>
        ITransactionScope ActiveScope { get; }

        /// <summary>
        /// Gets the current transaction.
        /// </summary>
        IUndoTransaction CurrentTransaction { get; }

        /// <summary>
        /// Gets a value indicating whether default scope is active.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if default scope is active; otherwise, <c>false</c>.
        /// </value>
        bool IsDefaultScopeActive { get; }

        /// <summary>
        /// Activates the scope with the given key. If the scope doesn't exist the new scope will be created automatically.
        /// </summary>
        /// <param name="key">The key.</param>
        void ActivateScope(object key);

        /// <summary>
        /// Activates the scope by the given reference.
        /// </summary>
        /// <param name="scopeToActivate">The scopet to activate.</param>
        void ActivateScope(ITransactionScope scopeToActivate);

        /// <summary>
        /// Determines whether the collection contains a scope with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns> 
		///	<c>true</c> if the collection contains a scope with the specified key; otherwise, <c>false</c>.
        /// </returns>
        bool HasScope(object key);

        /// <summary>
        /// Deletes the scope by the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        void DeleteScope(object key);

        /// <summary>
        /// Deletes the given transaction scope.
        /// </summary>
        /// <param name="scopeToDelete">The scope to deletete.</param>
        void DeleteScope(ITransactionScope scopeToDelete);

        /// <summary>
        /// Begins the transaction.
        /// </summary>
        /// <param name="displayText">The display text.</param>
        /// <returns></returns>
        IUndoTransaction BeginTransaction(string displayText);

        /// <summary>
        /// Performs Undo operation.
        /// </summary>
        /// <returns>Undo action result.</returns>
        bool Undo();

        /// <summary>
        /// Performs Redo operation.
        /// </summary>
        /// <returns>Redo action result.</returns>
        bool Redo();

        /// <summary>
        /// Performs Commit operation.
        /// </summary>
        void Commit();

        /// <summary>
        /// Performs Cancel operation.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Determines whether the specified scope has undo action available.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if undo action is available; otherwise, <c>false</c>.
        /// </returns>
        /// <value>
        /// 	<c>true</c> if undo operation is available; otherwise, <c>false</c>.
        /// </value>
        bool IsUndoAvailableInScope(object scopeKey);

    }
}
