// Stand-in for Infragistics.Win.UltraWinGrid.BeforeRowRegionScrollEventArgs and its handler (Infragistics Windows Forms):
// a row scroll region about to scroll; cancel to stay.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeRowRegionScrollEventHandler(object sender, BeforeRowRegionScrollEventArgs e);

    public class BeforeRowRegionScrollEventArgs : CancelEventArgs
    {
        public BeforeRowRegionScrollEventArgs(RowScrollRegion newState, RowScrollRegion oldState)
        {
            NewState = newState;
            OldState = oldState;
        }

        public RowScrollRegion NewState { get; private set; }
        public RowScrollRegion OldState { get; private set; }
    }
}
