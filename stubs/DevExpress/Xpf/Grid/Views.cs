// Stands in for DevExpress.Xpf.Grid views (DataViewBase, TableView, TreeListView) and their cells and menu
// events: a view keeps its control, its selected cells and the items its row-cell and column menus add.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Grid
{
    public abstract class CellBase
    {
        protected CellBase(int rowHandle, ColumnBase column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }

        public ColumnBase Column { get; private set; }
    }

    public class GridCell : CellBase
    {
        public GridCell(int rowHandle, GridColumn column) : base(rowHandle, column)
        {
        }
    }

    public class TreeListCell : CellBase
    {
        public TreeListCell(int rowHandle, TreeListColumn column) : base(rowHandle, column)
        {
        }
    }

    public partial class GridMenuInfo
    {
        public GridMenuInfo(ColumnBase column)
        {
            Column = column;
        }

        public ColumnBase Column { get; private set; }
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public partial class GridMenuEventArgs : RoutedEventArgs
    {
        public GridMenuEventArgs(GridMenuInfo menuInfo)
        {
            MenuInfo = menuInfo;
        }

        public GridMenuInfo MenuInfo { get; private set; }
    }

    public class DataControlPopupMenu : PopupMenu
    {
    }

    public abstract partial class DataViewBase : Control
    {
        private readonly BarManagerActionCollection _rowCellMenuCustomizations = new BarManagerActionCollection();
        private readonly BarManagerActionCollection _columnMenuCustomizations = new BarManagerActionCollection();
        private readonly DataControlPopupMenu _dataControlMenu = new DataControlPopupMenu();

        public DataControlBase DataControl { get; internal set; }

        public BarManagerActionCollection RowCellMenuCustomizations { get { return _rowCellMenuCustomizations; } }

        public BarManagerActionCollection ColumnMenuCustomizations { get { return _columnMenuCustomizations; } }

        public DataControlPopupMenu DataControlMenu { get { return _dataControlMenu; } }

        public event GridMenuEventHandler ShowGridMenu;
    }

    public abstract class GridDataViewBase : DataViewBase
    {
    }

    public abstract partial class GridViewBase : GridDataViewBase
    {
    }

    public partial class TableView : GridViewBase
    {
        private readonly List<GridCell> _selectedCells = new List<GridCell>();

        /// <summary>
        /// A cell is added whatever the view's selection settings, and a cell already listed is not
        /// added again. In DevExpress a view selects single cells this way only when its
        /// multi-select mode is by cell.
        /// </summary>
        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (!_selectedCells.Any(c => c.RowHandle == rowHandle && c.Column == column))
                _selectedCells.Add(new GridCell(rowHandle, column));
        }

        public void UnselectCell(int rowHandle, GridColumn column)
        {
            _selectedCells.RemoveAll(c => c.RowHandle == rowHandle && c.Column == column);
        }

        public IList<GridCell> GetSelectedCells()
        {
            return _selectedCells.OrderBy(c => c.RowHandle).ToList();
        }
    }

    public partial class TreeListView : GridDataViewBase
    {
        private readonly List<TreeListCell> _selectedCells = new List<TreeListCell>();

        public void SelectCell(int rowHandle, TreeListColumn column)
        {
            if (!_selectedCells.Any(c => c.RowHandle == rowHandle && c.Column == column))
                _selectedCells.Add(new TreeListCell(rowHandle, column));
        }

        public void UnselectCell(int rowHandle, TreeListColumn column)
        {
            _selectedCells.RemoveAll(c => c.RowHandle == rowHandle && c.Column == column);
        }

        public IList<TreeListCell> GetSelectedCells()
        {
            return _selectedCells.OrderBy(c => c.RowHandle).ToList();
        }
    }
}
