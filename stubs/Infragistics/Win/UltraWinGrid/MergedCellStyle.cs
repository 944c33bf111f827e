// Stand-in for Infragistics.Win.UltraWinGrid.MergedCellStyle (Infragistics Windows Forms): when equal neighbouring cells are shown merged.
namespace Infragistics.Win.UltraWinGrid
{
    public enum MergedCellStyle
    {
        Default,
        Never,
        Always,
        OnlyWhenSorted
    }
}
