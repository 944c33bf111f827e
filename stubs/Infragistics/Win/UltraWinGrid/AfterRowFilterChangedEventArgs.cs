// Stand-in for Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventArgs and its handler (Infragistics Windows Forms):
// the column whose row filter changed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void AfterRowFilterChangedEventHandler(object sender, AfterRowFilterChangedEventArgs e);

    public class AfterRowFilterChangedEventArgs : EventArgs
    {
        public AfterRowFilterChangedEventArgs(UltraGridColumn column)
        {
            Column = column;
        }

        public UltraGridColumn Column { get; private set; }
    }
}
