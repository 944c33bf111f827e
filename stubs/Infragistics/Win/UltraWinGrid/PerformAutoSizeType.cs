// Stand-in for Infragistics.Win.UltraWinGrid.PerformAutoSizeType (Infragistics Windows Forms): which rows a column's
// automatic width is measured on.
namespace Infragistics.Win.UltraWinGrid
{
    public enum PerformAutoSizeType
    {
        None,
        VisibleRows,
        AllRowsInBand
    }
}
