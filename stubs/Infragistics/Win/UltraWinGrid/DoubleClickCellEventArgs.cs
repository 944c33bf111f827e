// Stand-in for Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs and its handler (Infragistics Windows Forms):
// the cell that was double-clicked.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

    public class DoubleClickCellEventArgs : EventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }
}
