// Stand-in for Infragistics.Win.UltraWinGrid.HeaderClickAction (Infragistics Windows Forms): what clicking a column header does.
namespace Infragistics.Win.UltraWinGrid
{
    public enum HeaderClickAction
    {
        Default,
        Select,
        SortSingle,
        SortMulti,
        ExternalSortSingle,
        ExternalSortMulti
    }
}
