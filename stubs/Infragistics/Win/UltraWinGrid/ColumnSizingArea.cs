// Stand-in for Infragistics.Win.UltraWinGrid.ColumnSizingArea (Infragistics Windows Forms): the part of a column a drag resizes.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ColumnSizingArea
    {
        Default,
        HeadersOnly,
        CellsOnly,
        EntireColumn
    }
}
