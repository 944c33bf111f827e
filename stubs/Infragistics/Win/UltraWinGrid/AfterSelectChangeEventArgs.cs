// Stand-in for Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs and its handler (Infragistics Windows Forms):
// the kind of item whose selection changed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
