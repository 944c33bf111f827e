// Stand-in for Infragistics.Win.UltraWinGrid.MultiCellSelectionMode (Infragistics Windows Forms): how a range of cells is selected.
namespace Infragistics.Win.UltraWinGrid
{
    public enum MultiCellSelectionMode
    {
        Default,
        Standard,
        Snaking
    }
}
