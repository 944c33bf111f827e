// Stand-in for Infragistics.Win.UltraWinGrid.RowSizingArea (Infragistics Windows Forms): where a row is resized from.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowSizingArea
    {
        Default,
        RowSelectorsOnly,
        RowBordersOnly,
        EntireRow
    }
}
