using System.Windows;

namespace Solbetia.Foundation.WPF.Core.Composite 
{
    /// <summary>
    /// Represents object that
    /// acts as source of drag operation.
    /// </summary>
    public interface IDragSource 
    {
        /// <summary>
        /// Gets actual data being dragged.
        /// </summary>
        /// <returns>Dragged data.</returns>
        object GetData();

        /// <summary>
        /// Gets allowed drag-drop effects.
        /// </summary>
        /// <returns>Drag-drop effects.</returns>
        DragDropEffects GetDragDropEffects();

        /// <summary>
        /// Called when drop operation has completed.
        /// </summary>
        /// <param name="target">Target object that performs drop operation.</param>
        void OnDropped(IDragTarget target);
    }
}
