// Stand-in for Infragistics.Win.UltraWinGrid.UltraCombo (Infragistics Windows Forms): how the typed text is looked
// up in the list (the stand-in's list is searched by the combo box it is, so this is kept and not acted on).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraCombo
    {
        public DropDownSearchMethod DropDownSearchMethod { get; set; }
    }
}
