// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride (Infragistics Windows Forms): the look of the cell in
// edit mode, where rows are sized from and which rows the filters apply to. The stand-in grid draws plainly, sizes
// no rows by the mouse and filters the band's rows, so these are kept and not acted on.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        public Appearance EditCellAppearance { get; set; }
        public RowSizingArea RowSizingArea { get; set; }
        public RowFilterMode RowFilterMode { get; set; }
    }
}
