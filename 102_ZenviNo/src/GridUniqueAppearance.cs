using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace ZenviNo
{
    /// <summary>
    /// The suite's one look for its grids: the active and selected cells and the column headers.
    /// </summary>
    public static class GridUniqueAppearance
    {
        public static void SetGridCellAppearance(UltraGrid grid)
        {
            grid.DisplayLayout.Override.ActiveCellAppearance = new Appearance { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
            grid.DisplayLayout.Override.SelectedCellAppearance = new Appearance { BackColor = SystemColors.Highlight, ForeColor = SystemColors.HighlightText };
        }

        public static void SetGridHeaderAppearance(UltraGrid grid)
        {
            grid.DisplayLayout.Override.HeaderAppearance = new Appearance { BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
        }
    }
}
