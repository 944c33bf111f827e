// Stand-in for Infragistics.Win.UltraWinGrid.SortedColumnsCollection (Infragistics Windows Forms): the n-th column
// the rows are sorted by.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class SortedColumnsCollection
    {
        public UltraGridColumn this[int index]
        {
            get { return band.SortedColumnsInternal[index]; }
        }
    }
}
