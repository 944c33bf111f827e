// Stand-in for Infragistics.Win.UltraWinGrid.FixedHeaderIndicator (Infragistics Windows Forms): how a header shows it can be fixed.
namespace Infragistics.Win.UltraWinGrid
{
    public enum FixedHeaderIndicator
    {
        Default,
        Button,
        None,
        InSwapDropDown
    }
}
