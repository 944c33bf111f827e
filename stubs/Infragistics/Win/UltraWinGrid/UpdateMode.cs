// Stand-in for Infragistics.Win.UltraWinGrid.UpdateMode (Infragistics Windows Forms): when an edited value is written to the data source.
namespace Infragistics.Win.UltraWinGrid
{
    public enum UpdateMode
    {
        OnRowChange,
        OnCellChange,
        OnUpdate,
        OnRowChangeOrLostFocus,
        OnCellChangeOrLostFocus
    }
}
