// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride (Infragistics Windows Forms): column
// sizing area, fixed-row order, row-filter action and row-selector header style. The stand-in grid
// draws plainly, so these are kept and not acted on.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        public ColumnSizingArea ColumnSizingArea { get; set; }
        public FixedRowSortOrder FixedRowSortOrder { get; set; }
        public RowFilterAction RowFilterAction { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
    }
}
