// Stand-in for Infragistics.Win.UltraWinGrid.DropDownSearchMethod (Infragistics Windows Forms): how a combo finds the typed text in its list.
namespace Infragistics.Win.UltraWinGrid
{
    public enum DropDownSearchMethod
    {
        Default,
        Binary,
        Linear
    }
}
