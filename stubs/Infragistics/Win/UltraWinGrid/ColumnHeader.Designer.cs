// Stand-in for Infragistics.Win.UltraWinGrid.ColumnHeader (Infragistics Windows Forms): the position the
// designer gave the header.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnHeader
    {
        public int VisiblePosition { get; set; }
    }
}
