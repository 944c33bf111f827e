// Stand-in for Infragistics.Win.UltraWinDataSource.CellDataRequestedEventArgs and its handler
// (Infragistics Windows Forms): the row and column whose value is asked for, and the answer.
using System;

namespace Infragistics.Win.UltraWinDataSource
{
    public delegate void CellDataRequestedEventHandler(object sender, CellDataRequestedEventArgs e);

    public class CellDataRequestedEventArgs : EventArgs
    {
        public CellDataRequestedEventArgs(UltraDataRow row, UltraDataColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraDataRow Row { get; private set; }
        public UltraDataColumn Column { get; private set; }
        public object Data { get; set; }
        /// <summary>Whether the row keeps Data until its cached values are reset.</summary>
        public bool CacheData { get; set; }
    }
}
