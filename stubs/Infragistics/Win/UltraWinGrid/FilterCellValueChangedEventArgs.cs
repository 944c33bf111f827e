// Stand-in for Infragistics.Win.UltraWinGrid.FilterCellValueChangedEventArgs and its handler (Infragistics
// Windows Forms): the filter cell whose value changed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void FilterCellValueChangedEventHandler(object sender, FilterCellValueChangedEventArgs e);

    public class FilterCellValueChangedEventArgs : EventArgs
    {
        public FilterCellValueChangedEventArgs(UltraGridCell filterCell)
        {
            FilterCell = filterCell;
        }

        public UltraGridCell FilterCell { get; private set; }
    }
}
