// Stand-in for Infragistics.Win.UltraWinGrid.CellDataErrorEventArgs and its handler (Infragistics Windows Forms):
// a typed value the cell's column cannot take; what the grid does next.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void CellDataErrorEventHandler(object sender, CellDataErrorEventArgs e);

    public class CellDataErrorEventArgs : EventArgs
    {
        public CellDataErrorEventArgs(UltraGridCell cell)
        {
            Cell = cell;
            RaiseErrorEvent = true;
            StayInEditMode = true;
            ForceExit = false;
        }

        public UltraGridCell Cell { get; private set; }
        public bool RaiseErrorEvent { get; set; }
        public bool StayInEditMode { get; set; }
        public bool ForceExit { get; set; }
    }
}
