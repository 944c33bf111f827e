// Stand-in for Infragistics.Win.UltraWinGrid.SortIndicator (Infragistics Windows Forms): how a column sorts the rows.
namespace Infragistics.Win.UltraWinGrid
{
    public enum SortIndicator
    {
        None,
        Ascending,
        Descending,
        Disabled
    }
}
