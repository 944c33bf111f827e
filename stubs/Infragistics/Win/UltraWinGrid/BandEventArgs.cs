// Stand-in for Infragistics.Win.UltraWinGrid.BandEventArgs and its handler (Infragistics Windows Forms):
// a band an event is about.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BandEventHandler(object sender, BandEventArgs e);

    public class BandEventArgs : EventArgs
    {
        public BandEventArgs(UltraGridBand band)
        {
            Band = band;
        }

        public UltraGridBand Band { get; private set; }
    }
}
