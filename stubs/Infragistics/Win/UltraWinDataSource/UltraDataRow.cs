// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataRow (Infragistics Windows Forms): a row of
// a data source. It keeps the values set on it and those the source's CellDataRequested handler asked
// to cache; ResetCachedValue(s) drops the kept ones so they are requested again.
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataRow
    {
        private readonly Dictionary<UltraDataColumn, object> values = new Dictionary<UltraDataColumn, object>();

        internal UltraDataRow(UltraDataRowsCollection rows)
        {
            ParentCollection = rows;
        }

        public UltraDataRowsCollection ParentCollection { get; internal set; }
        public object Tag { get; set; }

        /// <summary>The row's position in its collection, or -1 once removed.</summary>
        public int Index
        {
            get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); }
        }

        public UltraDataSource DataSource
        {
            get { return ParentCollection == null ? null : ParentCollection.DataSource; }
        }

        public object GetCellValue(int columnIndex)
        {
            return GetCellValue(DataSource.Band.Columns[columnIndex]);
        }

        public object GetCellValue(UltraDataColumn column)
        {
            object value;
            if (values.TryGetValue(column, out value)) return value;
            bool cache;
            value = DataSource.RequestCellData(this, column, out cache);
            if (cache) values[column] = value;
            return value;
        }

        /// <summary>Sets a cell's value; with notify the bound grids are told the row changed.</summary>
        public void SetCellValue(int columnIndex, object value, bool notify)
        {
            SetCellValue(DataSource.Band.Columns[columnIndex], value, notify);
        }

        public void SetCellValue(UltraDataColumn column, object value, bool notify)
        {
            values[column] = value;
            if (notify) DataSource.OnListChanged(ListChangedType.ItemChanged, Index);
        }

        public void ResetCachedValues()
        {
            values.Clear();
        }

        public void ResetCachedValue(int columnIndex)
        {
            values.Remove(DataSource.Band.Columns[columnIndex]);
        }

        internal void ClearValues()
        {
            values.Clear();
        }
    }
}
