// Stand-in for Infragistics.Win.UltraWinGrid.RowFilterAction (Infragistics Windows Forms): what a row filter does to rows filtered out.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowFilterAction
    {
        Default,
        HideFilteredOutRows,
        DisableFilteredOutRows,
        AppearancesOnly
    }
}
