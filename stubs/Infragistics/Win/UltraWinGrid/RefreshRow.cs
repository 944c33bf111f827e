// Stand-in for Infragistics.Win.UltraWinGrid.RefreshRow (Infragistics Windows Forms): what refreshing a row does.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RefreshRow
    {
        RefreshDisplay,
        FireInitializeRow,
        ReloadData
    }
}
