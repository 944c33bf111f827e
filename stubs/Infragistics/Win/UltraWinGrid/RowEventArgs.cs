// Stand-in for Infragistics.Win.UltraWinGrid.RowEventArgs and its handler (Infragistics Windows Forms):
// a row an event is about.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }
}
