// Stand-in for Infragistics.Win.UltraWinGrid.AfterUltraGridPerformActionEventArgs and its handler (Infragistics Windows Forms):
// the action the grid performed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void AfterUltraGridPerformActionEventHandler(object sender, AfterUltraGridPerformActionEventArgs e);

    public class AfterUltraGridPerformActionEventArgs : EventArgs
    {
        public AfterUltraGridPerformActionEventArgs(UltraGridAction ultraGridAction)
        {
            UltraGridAction = ultraGridAction;
        }

        public UltraGridAction UltraGridAction { get; private set; }
    }
}
