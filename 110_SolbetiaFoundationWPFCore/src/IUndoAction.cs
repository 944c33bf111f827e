namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Defines action that will be processed by undo transaction.
    /// </summary>
    public interface IUndoAction
    {
        /// <summary>
        /// Performs Undo logic.
        /// </summary>
        void Undo();

        /// <summary>
        /// Performs Redo logic.
        /// </summary>
        void Redo();
    }
}
