// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn (Infragistics Windows Forms): what a click on the
// column's cells does, over the layout's CellClickAction (kept: the stand-in grid acts on the layout's).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        public CellClickAction CellClickAction { get; set; }
    }
}
