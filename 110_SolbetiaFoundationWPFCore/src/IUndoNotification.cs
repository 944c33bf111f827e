namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Provides notification about undo/redo operation.
    /// </summary>
    public interface IUndoNotification
    {
        /// <summary>
        /// Notifys listener that undo operation will be started.
        /// </summary>
        void OnUndoStarting();
        /// <summary>
        /// Notifys listener that undo operation has completed.
        /// </summary>
        void OnUndoCompleted();
        /// <summary>
        /// Notifys listener that redo operation will be started.
        /// </summary>
        void OnRedoStarting();
        /// <summary>
        /// Notifys listener that Redo operation has completed.
        /// </summary>
        void OnRedoCompleted();
    }
}
