// Stand-in for Infragistics.Win.UltraWinGrid.AutoFitStyle (Infragistics Windows Forms): how columns fill the grid's width.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AutoFitStyle
    {
        None,
        ResizeAllColumns,
        ExtendLastColumn
    }
}
