// Stand-in for Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle (Infragistics Windows Forms): how the row-selector header is drawn.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowSelectorHeaderStyle
    {
        Default,
        None,
        ExtendFirstColumn,
        SeparateElement,
        ColumnChooserButton
    }
}
