// Stand-in for Infragistics.Win.UltraWinGrid.ViewStyleBand (Infragistics Windows Forms): how bands are laid out.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ViewStyleBand
    {
        Horizontal,
        Vertical,
        OutlookGroupBy,
        Card
    }
}
