// Stand-in for Infragistics.Win.UltraWinGrid.FilterRowEventArgs and its handler (Infragistics Windows Forms):
// the row being filtered and whether it is filtered out.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void FilterRowEventHandler(object sender, FilterRowEventArgs e);

    public class FilterRowEventArgs : EventArgs
    {
        public FilterRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }

        public bool RowFilteredOut { get; set; }
    }
}
