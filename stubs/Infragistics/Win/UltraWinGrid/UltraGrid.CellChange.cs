// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): CellChange, raised as the
// user types in a cell's editor.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
        public event CellEventHandler CellChange;

        private void OnCellChange(UltraGridCell cell)
        {
            if (CellChange != null) CellChange(this, new CellEventArgs(cell));
        }
    }
}
