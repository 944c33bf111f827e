// Stand-in for Infragistics.Win.UltraWinGrid.CellEventArgs and its handler (Infragistics Windows Forms):
// a cell an event is about.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }
}
