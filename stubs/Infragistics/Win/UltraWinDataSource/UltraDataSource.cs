// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataSource (Infragistics Windows Forms): an
// in-memory data source of one band of columns and rows. A cell's value is the one set on its row, or
// else the one the CellDataRequested handler supplies (kept when it asks to cache it). Bound grids
// follow its changes through ListChanged.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataSource : Component
    {
        public UltraDataSource()
        {
            Band = new UltraDataBand(this);
            Rows = new UltraDataRowsCollection(this);
        }

        public UltraDataBand Band { get; private set; }
        public UltraDataRowsCollection Rows { get; private set; }

        /// <summary>Raised for a cell whose value is neither set on its row nor cached.</summary>
        public event CellDataRequestedEventHandler CellDataRequested;

        /// <summary>Raised after rows or columns change, for the grids bound to the source.</summary>
        public event ListChangedEventHandler ListChanged;

        internal object RequestCellData(UltraDataRow row, UltraDataColumn column, out bool cache)
        {
            CellDataRequestedEventArgs e = new CellDataRequestedEventArgs(row, column);
            if (CellDataRequested != null) CellDataRequested(this, e);
            cache = e.CacheData;
            return e.Data;
        }

        internal void OnListChanged(ListChangedType type, int index)
        {
            if (ListChanged != null) ListChanged(this, new ListChangedEventArgs(type, index));
        }
    }
}
