// Stand-in for Infragistics.Win.UltraWinGrid.ColScrollRegion (Infragistics Windows Forms): the part
// of a grid its columns scroll in, and how far it is scrolled.
namespace Infragistics.Win.UltraWinGrid
{
    public class ColScrollRegion
    {
        private readonly UltraGrid grid;

        internal ColScrollRegion(UltraGrid grid)
        {
            this.grid = grid;
        }

        public int Position
        {
            get { return grid.View.HorizontalOffset; }
            set { grid.View.HorizontalOffset = value; }
        }
    }
}
