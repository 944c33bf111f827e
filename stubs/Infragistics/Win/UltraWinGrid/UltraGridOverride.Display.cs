// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride (Infragistics Windows Forms): the cells' display
// style. The stand-in grid draws plainly, so it is kept and not acted on.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        public CellDisplayStyle CellDisplayStyle { get; set; }
    }
}
