// Stand-in for Infragistics.Win.UltraWinGrid.RowScrollRegion (Infragistics Windows Forms): the part
// of a grid its rows scroll in: which rows are on screen, and scrolling a cell into view.
namespace Infragistics.Win.UltraWinGrid
{
    public class RowScrollRegion
    {
        private readonly UltraGrid grid;

        internal RowScrollRegion(UltraGrid grid)
        {
            this.grid = grid;
        }

        public VisibleRowsCollection VisibleRows
        {
            get { return new VisibleRowsCollection(grid.View.VisibleRows()); }
        }

        /// <summary>Scrolls the rows (and the columns, in the column region) until the cell is on screen.</summary>
        public void ScrollCellIntoView(UltraGridCell cell, ColScrollRegion colScrollRegion)
        {
            if (cell != null) grid.View.ScrollIntoView(cell);
        }

        public void ScrollRowIntoView(UltraGridRow row)
        {
            if (row != null && row.Cells.Count > 0) grid.View.ScrollIntoView(row.Cells[0]);
        }
    }
}
