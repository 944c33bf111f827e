using System.Windows;

namespace Solbetia.Foundation.WPF.Core.Composite 
{
    /// <summary>
    /// Represent target object that performs drop operation.
    /// </summary>
    public interface IDragTarget 
    {
        /// <summary>
        /// Drops the specified data.
        /// </summary>
        /// <param name="data">The data to be dropped.</param>
        void Drop(object data);

        /// <summary>
        /// Gets drop operation effect.
        /// </summary>
        /// <param name="data">The data that is being dragged-dropped.</param>
        /// <returns>Drag-drop effect.</returns>
        DragDropEffects CanDrop(object data);
    }
}
