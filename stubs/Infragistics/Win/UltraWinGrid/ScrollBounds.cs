// Stand-in for Infragistics.Win.UltraWinGrid.ScrollBounds (Infragistics Windows Forms): how far the grid scrolls.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ScrollBounds
    {
        ScrollToLastItem,
        ScrollToFill
    }
}
