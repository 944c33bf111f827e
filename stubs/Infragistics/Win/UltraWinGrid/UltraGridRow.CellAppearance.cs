// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridRow (Infragistics Windows Forms): the look of the row's cells.
// The stand-in grid draws cells by their own appearance only, so the row's is kept and not drawn.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridRow
    {
        private Appearance cellAppearance;

        public Appearance CellAppearance
        {
            get { return cellAppearance ?? (cellAppearance = new Appearance()); }
            set { cellAppearance = value; }
        }
    }
}
