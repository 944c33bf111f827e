// Stand-in for Infragistics.Win.UltraWinGrid.SelectType (Infragistics Windows Forms): how many items of a kind may be selected.
namespace Infragistics.Win.UltraWinGrid
{
    public enum SelectType
    {
        Default,
        None,
        Single,
        SingleAutoDrag,
        Extended,
        ExtendedAutoDrag
    }
}
