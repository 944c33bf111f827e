// Stand-in for Infragistics.Win.UltraWinGrid.RowsCollection (Infragistics Windows Forms): the rows that pass the
// column filters (the stand-in grid has no filter row, so all of them).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class RowsCollection
    {
        public int FilteredInRowCount
        {
            get { return rows.Count; }
        }

        public UltraGridRow[] GetFilteredInNonGroupByRows()
        {
            return rows.ToArray();
        }
    }
}
