// Stand-in for Infragistics.Win.UltraWinGrid.VisibleRow (Infragistics Windows Forms): a row on screen
// in a row scroll region.
namespace Infragistics.Win.UltraWinGrid
{
    public class VisibleRow
    {
        internal VisibleRow(UltraGridRow row, int top)
        {
            Row = row;
            Top = top;
        }

        public UltraGridRow Row { get; private set; }
        /// <summary>The row's top in the grid's client area.</summary>
        public int Top { get; private set; }
    }
}
