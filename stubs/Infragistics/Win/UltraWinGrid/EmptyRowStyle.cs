// Stand-in for Infragistics.Win.UltraWinGrid.EmptyRowStyle (Infragistics Windows Forms): how empty rows below the data are drawn.
namespace Infragistics.Win.UltraWinGrid
{
    public enum EmptyRowStyle
    {
        AlignWithDataRows,
        ExtendFirstCell,
        ExtendRowSelector,
        HideRowSelector,
        PrefixWithEmptyCell
    }
}
