// Stand-in for Infragistics.Win.UltraWinGrid.RowFilterMode (Infragistics Windows Forms): which rows a band's filters
// apply to.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowFilterMode
    {
        Default,
        AllRowsInBand,
        SiblingRowsOnly
    }
}
