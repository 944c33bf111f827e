// Stand-in for Infragistics.Win.UltraWinGrid.ColScrollRegionEventArgs and its handler (Infragistics Windows Forms):
// the column scroll region that scrolled.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void ColScrollRegionEventHandler(object sender, ColScrollRegionEventArgs e);

    public class ColScrollRegionEventArgs : EventArgs
    {
        public ColScrollRegionEventArgs(ColScrollRegion colScrollRegion)
        {
            ColScrollRegion = colScrollRegion;
        }

        public ColScrollRegion ColScrollRegion { get; private set; }
    }
}
