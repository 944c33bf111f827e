// Stand-in for Infragistics.Win.UltraWinGrid.RowScrollAction (Infragistics Windows Forms): how a row scroll region
// scrolls.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowScrollAction
    {
        LineUp,
        LineDown,
        PageUp,
        PageDown,
        Top,
        Bottom
    }
}
