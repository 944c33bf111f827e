// Stand-in for Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventArgs and its handler (Infragistics Windows Forms):
// raised before a cell leaves edit mode; Cancel keeps it in edit mode unless the edit is being cancelled.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);

    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
        public BeforeExitEditModeEventArgs(bool forceExit, bool cancellingEditOperation)
        {
            ForceExit = forceExit;
            CancellingEditOperation = cancellingEditOperation;
        }

        public bool ForceExit { get; private set; }

        public bool CancellingEditOperation { get; private set; }
    }
}
