using System.Windows.Controls;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    /// <summary>
    /// Kind of visual feedback shown to the user while a drag operation is in progress.
    /// </summary>
    public enum FeedbackType
    {
        /// <summary>
        /// Sets the current cursor.
        /// </summary>
        Cursor,
        /// <summary>
        /// Creates ghost like element that follows
        /// cursor as it moves.
        /// </summary>
        DraggedElement,
        /// <summary>
        /// Allows you to set custom visual during drag operation.
        /// </summary>
        Custom
    }

}
