// Stand-in for Infragistics.Win.UltraWinGrid.ColumnFiltersCollection (Infragistics Windows Forms): the row
// filters of a band's columns. The stand-in grid has no filter row, so no filter is ever set.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnFiltersCollection
    {
        public void ClearAllFilters()
        {
        }
    }
}
