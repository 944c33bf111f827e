// Stand-in for Infragistics.Win.UltraWinGrid.UltraComboStyle (Infragistics Windows Forms): whether a combo takes typed text.
namespace Infragistics.Win.UltraWinGrid
{
    public enum UltraComboStyle
    {
        DropDown,
        DropDownList
    }
}
