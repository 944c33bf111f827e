// Stands in for more of DevExpress.Xpf.Grid, as 075 (NDUIApp.WPF) uses it: a column's unbound data type
// (DevExpress.Data.UnboundColumnType), kept as set; the row double-click event of a table view with its hit
// information, a paste into the grid, the selected row handles (no groups), a row's element (an element whose data context is the row's data); the grid's drag-and-drop
// behaviour (DevExpress.Xpf.Grid.DragDrop.GridDragDropManager), with its DragOver event (no dragging is done
// here).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Mvvm.UI.Interactivity;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid.DragDrop")]

namespace DevExpress.Data
{
    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }
}

namespace DevExpress.Xpf.Grid
{
    public abstract partial class ColumnBase
    {
        public static readonly DependencyProperty UnboundTypeProperty = DependencyProperty.Register("UnboundType", typeof(UnboundColumnType), typeof(ColumnBase), new PropertyMetadata(UnboundColumnType.Bound));

        public UnboundColumnType UnboundType { get { return (UnboundColumnType)GetValue(UnboundTypeProperty); } set { SetValue(UnboundTypeProperty, value); } }
    }

    public enum TableViewHitTest
    {
        None,
        DataArea,
        Row,
        RowCell,
        ColumnHeader
    }

    public class GridViewHitInfoBase
    {
        public int RowHandle { get; set; }
    }

    public class TableViewHitInfo : GridViewHitInfoBase
    {
        public TableViewHitTest HitTest { get; set; }
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public RowDoubleClickEventArgs(GridViewHitInfoBase hitInfo)
        {
            HitInfo = hitInfo;
        }

        public GridViewHitInfoBase HitInfo { get; private set; }
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public class PastingFromClipboardEventArgs : RoutedEventArgs
    {
    }

    public delegate void PastingFromClipboardEventHandler(object sender, PastingFromClipboardEventArgs e);

    public partial class GridControl
    {
        public GridColumn CurrentColumn { get; set; }

        public event PastingFromClipboardEventHandler PastingFromClipboard;

        /// <summary>The selected row: its handle, or none.</summary>
        public int[] GetSelectedRowHandles()
        {
            int index = SelectedItem == null ? -1 : IndexOfRow(SelectedItem);
            return index < 0 ? new int[0] : new[] { index };
        }

        /// <summary>Rows are not grouped here: no handle is a group row's.</summary>
        public bool IsGroupRowHandle(int rowHandle)
        {
            return false;
        }

        private int IndexOfRow(object row)
        {
            int index = 0;
            foreach (object item in (ItemsSource as System.Collections.IEnumerable) ?? new object[0])
            {
                if (Equals(item, row)) return index;
                index++;
            }
            return -1;
        }
    }

    public abstract partial class DataViewBase
    {
        /// <summary>The element showing a row: its data context is the row's data.</summary>
        public FrameworkElement GetRowElementByRowHandle(int rowHandle)
        {
            return DataControl == null ? null : new ContentControl { DataContext = new RowData { Row = DataControl.GetRow(rowHandle) } };
        }
    }

    public enum GridViewNavigationStyle
    {
        Row,
        Cell,
        None
    }

    public abstract partial class DataViewBase
    {
        public bool AllowEditing { get; set; }

        public GridViewNavigationStyle NavigationStyle { get; set; }
    }

    public partial class TableView
    {
        public bool AutoWidth { get; set; }

        public bool ShowGroupPanel { get; set; }

        public bool ShowIndicator { get; set; }

        public bool ShowColumnHeaders { get; set; }

        /// <summary>The row under the mouse: the focused row, as no rows are drawn here.</summary>
        public int GetRowHandleByMouseEventArgs(System.Windows.Input.MouseEventArgs e)
        {
            return FocusedRowHandle;
        }

        public event RowDoubleClickEventHandler RowDoubleClick;

    }
}

namespace DevExpress.Xpf.Grid.DragDrop
{
    public class GridDragOverEventArgs : RoutedEventArgs
    {
        public object SourceControl { get; set; }

        public bool AllowDrop { get; set; }
    }

    public delegate void GridDragOverEventHandler(object sender, GridDragOverEventArgs e);

    public class GridDragDropManager : Behavior<GridControl>
    {
        public bool AllowDrag { get; set; }

        public bool AllowDrop { get; set; }

        public event GridDragOverEventHandler DragOver;

    }
}
