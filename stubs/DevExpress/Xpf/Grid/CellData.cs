// Stands in for the DevExpress grid's cell and row data (DevExpress.Xpf.Grid.GridCellData, RowData): what a cell
// template selector gets, the cell's row and through it the row's data object.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public class RowData : DependencyObject
    {
        public object Row { get; set; }
    }

    public class GridCellData : DependencyObject
    {
        public RowData RowData { get; set; }
    }
}
