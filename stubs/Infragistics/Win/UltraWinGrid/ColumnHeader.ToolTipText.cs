// Stand-in for Infragistics.Win.UltraWinGrid.ColumnHeader (Infragistics Windows Forms): the tip of a column header.
// The stand-in grid shows no tips (looks only), so the text is kept.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnHeader
    {
        public string ToolTipText { get; set; }
    }
}
