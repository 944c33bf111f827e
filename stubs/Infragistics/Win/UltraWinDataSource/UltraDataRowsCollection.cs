// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataRowsCollection (Infragistics Windows
// Forms): the rows of a data source, in list order.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataRowsCollection : IEnumerable
    {
        private readonly List<UltraDataRow> rows = new List<UltraDataRow>();

        internal UltraDataRowsCollection(UltraDataSource source)
        {
            DataSource = source;
        }

        public UltraDataSource DataSource { get; private set; }

        public int Count
        {
            get { return rows.Count; }
        }

        public UltraDataRow this[int index]
        {
            get { return rows[index]; }
        }

        public UltraDataRow Add()
        {
            return Insert(rows.Count);
        }

        /// <summary>Inserts a new row at index (0 to Count) and returns it.</summary>
        public UltraDataRow Insert(int index)
        {
            UltraDataRow row = new UltraDataRow(this);
            rows.Insert(index, row);
            DataSource.OnListChanged(ListChangedType.ItemAdded, index);
            return row;
        }

        public void RemoveAt(int index)
        {
            UltraDataRow row = rows[index];
            rows.RemoveAt(index);
            row.ParentCollection = null;
            DataSource.OnListChanged(ListChangedType.ItemDeleted, index);
        }

        public void Clear()
        {
            foreach (UltraDataRow row in rows) row.ParentCollection = null;
            rows.Clear();
            DataSource.OnListChanged(ListChangedType.Reset, -1);
        }

        public int IndexOf(UltraDataRow row)
        {
            return rows.IndexOf(row);
        }

        internal void ClearValues()
        {
            foreach (UltraDataRow row in rows) row.ClearValues();
        }

        public IEnumerator GetEnumerator()
        {
            return rows.GetEnumerator();
        }
    }
}
