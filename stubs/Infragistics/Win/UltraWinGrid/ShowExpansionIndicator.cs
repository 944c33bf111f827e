// Stand-in for Infragistics.Win.UltraWinGrid.ShowExpansionIndicator (Infragistics Windows Forms): when rows show
// the indicator that expands their child rows.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ShowExpansionIndicator
    {
        Default,
        Always,
        Never,
        CheckOnExpand,
        CheckOnDisplay
    }
}
