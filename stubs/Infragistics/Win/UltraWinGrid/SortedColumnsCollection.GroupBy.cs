// Stand-in for Infragistics.Win.UltraWinGrid.SortedColumnsCollection (Infragistics Windows Forms): Add with the
// group-by flag. The stand-in grid groups no rows, so the column is added as a sort column either way.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class SortedColumnsCollection
    {
        public void Add(string key, bool descending, bool groupBy)
        {
            Add(key, descending);
        }
    }
}
