// Stands in for DevExpress.Diagram.Core (the diagram library's model): a diagram item as the diagram sees it (its
// owner, nested items, position, size, whether it takes items), and the selection and transaction enumerations.
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Diagram.Core
{
    public interface IDiagramItem
    {
        /// <summary>The item that holds this one (the diagram's root for top-level items); null outside a diagram.</summary>
        IDiagramItem Owner { get; }

        IEnumerable<IDiagramItem> NestedItems { get; }

        /// <summary>The position within the owner.</summary>
        Point Position { get; set; }

        double Width { get; }

        double Height { get; }

        /// <summary>Whether items can be dropped into this one.</summary>
        bool CanContainItems { get; }
    }

    public enum ModifySelectionMode
    {
        ReplaceSelection,
        AddToSelection
    }

    public enum TransactionContext
    {
        ModifyObject
    }
}
