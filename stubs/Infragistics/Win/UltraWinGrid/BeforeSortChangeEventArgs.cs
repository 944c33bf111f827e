// Stand-in for Infragistics.Win.UltraWinGrid.BeforeSortChangeEventArgs and its handler (Infragistics Windows Forms):
// a band whose sorting is about to change; cancel to keep it.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeSortChangeEventHandler(object sender, BeforeSortChangeEventArgs e);

    public class BeforeSortChangeEventArgs : CancelEventArgs
    {
        public BeforeSortChangeEventArgs(UltraGridBand band, UltraGridColumn column)
        {
            Band = band;
            Column = column;
        }

        public UltraGridBand Band { get; private set; }
        public UltraGridColumn Column { get; private set; }
    }
}
