// Stand-in for Infragistics.Win.UltraWinGrid.BeforeColRegionScrollEventArgs and its handler (Infragistics Windows Forms):
// a column scroll region about to scroll; cancel to stay.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeColRegionScrollEventHandler(object sender, BeforeColRegionScrollEventArgs e);

    public class BeforeColRegionScrollEventArgs : CancelEventArgs
    {
        public BeforeColRegionScrollEventArgs(ColScrollRegion newState, ColScrollRegion oldState)
        {
            NewState = newState;
            OldState = oldState;
        }

        public ColScrollRegion NewState { get; private set; }
        public ColScrollRegion OldState { get; private set; }
    }
}
