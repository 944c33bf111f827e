// Stand-in for Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode (Infragistics Windows Forms): which rows a column is sized to.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ColumnAutoSizeMode
    {
        Default,
        None,
        VisibleRows,
        SiblingRowsOnly,
        AllRowsInBand
    }
}
