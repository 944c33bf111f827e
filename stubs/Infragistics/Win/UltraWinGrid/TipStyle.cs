// Stand-in for Infragistics.Win.UltraWinGrid.TipStyle (Infragistics Windows Forms): whether the grid shows its tooltips.
namespace Infragistics.Win.UltraWinGrid
{
    public enum TipStyle
    {
        Default,
        Show,
        Hide
    }
}
