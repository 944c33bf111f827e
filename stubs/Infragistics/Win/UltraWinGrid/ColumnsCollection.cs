// Stand-in for Infragistics.Win.UltraWinGrid.ColumnsCollection (Infragistics Windows Forms): the
// columns of a band, by position or key: those bound to the data source's columns, and unbound ones
// inserted in code (their values are kept in the cells).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnsCollection : IEnumerable
    {
        private List<UltraGridColumn> columns = new List<UltraGridColumn>();
        private readonly UltraGridBand band;

        internal ColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public UltraGridColumn this[int index]
        {
            get { return columns[index]; }
        }

        public UltraGridColumn this[string key]
        {
            get { return columns.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        internal int IndexOf(UltraGridColumn column)
        {
            return columns.IndexOf(column);
        }

        /// <summary>Inserts an unbound column at a position; its cells keep the values set on them.</summary>
        public UltraGridColumn Insert(int index, string key)
        {
            UltraGridColumn column = new UltraGridColumn(band, key, null, typeof(string));
            columns.Insert(Math.Max(0, Math.Min(index, columns.Count)), column);
            band.Layout.Host.Changed();
            return column;
        }

        public UltraGridColumn Add(string key)
        {
            return Insert(columns.Count, key);
        }

        public ColumnEnumerator GetEnumerator()
        {
            return new ColumnEnumerator(columns);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void DropBound()
        {
            columns = columns.Where(c => c.BoundKey == null).ToList();
        }

        /// <summary>
        /// Makes the bound columns those of the data source, in its order, keeping the column objects
        /// of keys still there; unbound columns keep their positions.
        /// </summary>
        internal void SyncBound(List<KeyValuePair<string, Type>> source)
        {
            List<UltraGridColumn> bound = new List<UltraGridColumn>();
            foreach (KeyValuePair<string, Type> s in source)
            {
                UltraGridColumn c = columns.FirstOrDefault(x => x.BoundKey != null && string.Equals(x.BoundKey, s.Key, StringComparison.OrdinalIgnoreCase));
                if (c == null) c = new UltraGridColumn(band, s.Key, s.Key, s.Value);
                else c.DataTypeInternal = s.Value;
                bound.Add(c);
            }
            List<UltraGridColumn> result = new List<UltraGridColumn>(bound);
            for (int i = 0; i < columns.Count; i++)
                if (columns[i].BoundKey == null) result.Insert(Math.Min(i, result.Count), columns[i]);
            foreach (UltraGridColumn gone in columns.Where(c => !result.Contains(c)))
                band.SortedColumnsInternal.Remove(gone);
            columns = result;
        }
    }
}
