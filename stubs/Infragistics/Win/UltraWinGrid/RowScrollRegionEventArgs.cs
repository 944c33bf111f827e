// Stand-in for Infragistics.Win.UltraWinGrid.RowScrollRegionEventArgs and its handler (Infragistics Windows Forms):
// the row scroll region that scrolled.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void RowScrollRegionEventHandler(object sender, RowScrollRegionEventArgs e);

    public class RowScrollRegionEventArgs : EventArgs
    {
        public RowScrollRegionEventArgs(RowScrollRegion rowScrollRegion)
        {
            RowScrollRegion = rowScrollRegion;
        }

        public RowScrollRegion RowScrollRegion { get; private set; }
    }
}
