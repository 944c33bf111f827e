using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenviNo;

/// <summary>
/// More of the suite's one grid look (ZenviNo.GridUniqueAppearance): the active cell, selected
/// cell and header appearances themselves, and the looks of selected rows, of whole rows and of
/// row selectors. GridUniqueAppearance is a static class of another assembly, so these are static
/// extension members, in the global namespace so they are found wherever it is named.
/// </summary>
public static class GridUniqueAppearanceMembers
{
    extension(GridUniqueAppearance)
    {
        public static Appearance ActiveCellAppearance
        {
            get { return new Appearance { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText }; }
        }

        public static Appearance SelectedCellAppearance
        {
            get { return new Appearance { BackColor = SystemColors.Highlight, ForeColor = SystemColors.HighlightText }; }
        }

        public static Appearance HeaderAppearance
        {
            get { return new Appearance { BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText }; }
        }

        public static void SetSelectedGridRowAppearance(UltraGrid grid)
        {
            grid.DisplayLayout.Override.SelectedRowAppearance = new Appearance { BackColor = SystemColors.Highlight, ForeColor = SystemColors.HighlightText };
        }

        /// <summary>Rows are selected whole, by a click on any of their cells.</summary>
        public static void SetFullGridRowAppearance(UltraGrid grid)
        {
            grid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
        }

        public static void SetGridRowSelectorAppearance(UltraGrid grid)
        {
            grid.DisplayLayout.Override.RowSelectorAppearance = new Appearance { BackColor = SystemColors.Control };
        }
    }
}
