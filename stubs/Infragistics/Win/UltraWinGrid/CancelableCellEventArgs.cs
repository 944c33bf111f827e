// Stand-in for Infragistics.Win.UltraWinGrid.CancelableCellEventArgs and its handler (Infragistics Windows Forms):
// a cell an event is about, which a handler may refuse (Cancel).
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);

    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }
}
