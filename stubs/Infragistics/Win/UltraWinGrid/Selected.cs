// Stand-in for Infragistics.Win.UltraWinGrid.Selected (Infragistics Windows Forms): what is selected
// in a grid: cells, rows and column headers.
namespace Infragistics.Win.UltraWinGrid
{
    public class Selected
    {
        public Selected() : this(() => { })
        {
        }

        internal Selected(System.Action changed)
        {
            Cells = new SelectedCellsCollection(changed);
            Rows = new SelectedRowsCollection(changed);
            Columns = new SelectedColsCollection(changed);
        }

        public SelectedCellsCollection Cells { get; private set; }
        public SelectedRowsCollection Rows { get; private set; }
        public SelectedColsCollection Columns { get; private set; }

        /// <summary>Drops a row that left the grid, and its cells, from the selection.</summary>
        internal void Forget(UltraGridRow row)
        {
            Cells.RemoveAll(c => c.Row == row);
            Rows.RemoveAll(r => r == row);
        }
    }
}
