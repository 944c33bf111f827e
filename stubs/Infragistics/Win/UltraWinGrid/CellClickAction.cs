// Stand-in for Infragistics.Win.UltraWinGrid.CellClickAction (Infragistics Windows Forms): what clicking a cell does.
namespace Infragistics.Win.UltraWinGrid
{
    public enum CellClickAction
    {
        Default,
        Edit,
        EditAndSelectText,
        RowSelect,
        CellSelect,
        ActivateOnly
    }
}
