// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridPrintDocument (Infragistics Windows Forms): the print
// document of a grid, with the key its print settings are kept under.
using System.ComponentModel;
using System.Drawing.Printing;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridPrintDocument : PrintDocument
    {
        public UltraGridPrintDocument(IContainer container)
        {
            container?.Add(this);
        }

        public string SettingsKey { get; set; }
    }
}
