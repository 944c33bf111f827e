// Stand-in for Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs and its handler (Infragistics Windows Forms):
// the row that was double-clicked.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }
}
