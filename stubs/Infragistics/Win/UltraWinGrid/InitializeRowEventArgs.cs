// Stand-in for Infragistics.Win.UltraWinGrid.InitializeRowEventArgs and its handler (Infragistics Windows Forms):
// a row the grid has made or reloaded.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize)
        {
            Row = row;
            ReInitialize = reInitialize;
        }

        public UltraGridRow Row { get; private set; }
        public bool ReInitialize { get; private set; }
    }
}
