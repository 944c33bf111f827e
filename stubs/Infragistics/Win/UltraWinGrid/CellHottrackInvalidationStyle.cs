// Stand-in for Infragistics.Win.UltraWinGrid.CellHottrackInvalidationStyle (Infragistics Windows Forms): which cells redraw as the mouse passes over them.
namespace Infragistics.Win.UltraWinGrid
{
    public enum CellHottrackInvalidationStyle
    {
        Default,
        Always,
        OnlyWhenHotTrackAppearanceIsSet,
        Never,
        OnCellClick
    }
}
