// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataColumnsCollection (Infragistics Windows
// Forms): the columns of a band, by position or by key (keys are unique, compared without case).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataColumnsCollection : IEnumerable
    {
        private readonly List<UltraDataColumn> columns = new List<UltraDataColumn>();
        private readonly UltraDataBand band;

        internal UltraDataColumnsCollection(UltraDataBand band)
        {
            this.band = band;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public UltraDataColumn this[int index]
        {
            get { return columns[index]; }
        }

        public UltraDataColumn this[string key]
        {
            // A key that no column has gives null in this stub, unlike Infragistics, which throws;
            // Exists depends on that null.
            get { return columns.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        /// <summary>Adds a column; a key already in the band throws, as in the grid's data source.</summary>
        public UltraDataColumn Add(string key, Type dataType)
        {
            if (key == null) throw new ArgumentNullException("key");
            if (Exists(key)) throw new ArgumentException("A column with the key '" + key + "' already exists.");
            UltraDataColumn column = new UltraDataColumn(band, key, dataType);
            columns.Add(column);
            band.DataSource.OnListChanged(ListChangedType.PropertyDescriptorAdded, columns.Count - 1);
            return column;
        }

        public UltraDataColumn Add(string key)
        {
            return Add(key, typeof(string));
        }

        public void Clear()
        {
            columns.Clear();
            band.DataSource.Rows.ClearValues();
            band.DataSource.OnListChanged(ListChangedType.PropertyDescriptorDeleted, -1);
        }

        public int IndexOf(UltraDataColumn column)
        {
            return columns.IndexOf(column);
        }

        public IEnumerator GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }
}
