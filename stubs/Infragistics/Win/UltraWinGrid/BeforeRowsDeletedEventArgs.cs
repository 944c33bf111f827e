// Stand-in for Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs and its handler (Infragistics
// Windows Forms): the rows about to be deleted; Cancel keeps them.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg)
        {
            Rows = rows;
            DisplayPromptMsg = displayPromptMsg;
        }

        public UltraGridRow[] Rows { get; private set; }

        public bool DisplayPromptMsg { get; set; }
    }
}
