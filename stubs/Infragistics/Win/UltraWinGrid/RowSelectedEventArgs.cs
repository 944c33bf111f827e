// Stand-in for Infragistics.Win.UltraWinGrid.RowSelectedEventArgs and its handler (Infragistics Windows Forms):
// the row picked in a drop-down (null when none).
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void RowSelectedEventHandler(object sender, RowSelectedEventArgs e);

    public class RowSelectedEventArgs : EventArgs
    {
        public RowSelectedEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }
}
