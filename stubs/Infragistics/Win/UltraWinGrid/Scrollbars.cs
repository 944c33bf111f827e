// Stand-in for Infragistics.Win.UltraWinGrid.Scrollbars (Infragistics Windows Forms): which scroll bars the grid shows.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Scrollbars
    {
        Default,
        None,
        Horizontal,
        Vertical,
        Both,
        Automatic
    }
}
