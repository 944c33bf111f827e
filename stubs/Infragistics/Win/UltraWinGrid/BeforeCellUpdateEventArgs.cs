// Stand-in for Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs and its handler (Infragistics Windows Forms):
// a cell about to take a new value; cancel to keep the old one.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);

    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
        {
            Cell = cell;
            NewValue = newValue;
        }

        public UltraGridCell Cell { get; private set; }
        public object NewValue { get; private set; }
    }
}
