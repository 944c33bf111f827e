// Stand-in for Infragistics.Win.UltraWinGrid.ButtonDisplayStyle (Infragistics Windows Forms): when a cell shows its drop-down button.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ButtonDisplayStyle
    {
        OnMouseEnter,
        Always,
        OnCellActivate,
        OnRowActivate
    }
}
