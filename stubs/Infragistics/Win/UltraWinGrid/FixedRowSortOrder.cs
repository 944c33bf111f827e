// Stand-in for Infragistics.Win.UltraWinGrid.FixedRowSortOrder (Infragistics Windows Forms): how fixed rows are ordered.
namespace Infragistics.Win.UltraWinGrid
{
    public enum FixedRowSortOrder
    {
        Default,
        Sorted,
        FixOrder
    }
}
