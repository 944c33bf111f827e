// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridLayout (Infragistics Windows Forms): the layout
// of a grid (or of a combo's list): its band of columns, its rows, and the settings it draws them
// with. It binds to a data source (an UltraDataSource, a DataTable, a DataView or a DataSet, by its first table), makes a column per
// data column and a row per list item, and follows the source's changes the next time its rows or
// columns are read. Rows show in list order, or sorted by the columns with a sort indicator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout
    {
        private object dataSource;
        private bool dirty;
        private bool syncing;
        private Dictionary<object, UltraGridRow> rowByItem = new Dictionary<object, UltraGridRow>(new RefEq());

        internal UltraGridLayout(IGridHost host)
        {
            Host = host;
            Bands = new BandsCollection(this);
            Override = new UltraGridOverride();
            Appearance = new Appearance();
            GroupByBox = new GroupByBox();
            RowsInternal = new RowsCollection(this);
            MaxColScrollRegions = 1;
            MaxRowScrollRegions = 1;
            CaptionVisible = DefaultableBoolean.False;
        }

        internal IGridHost Host { get; private set; }

        /// <summary>The grid the layout belongs to; null for a combo's list.</summary>
        public UltraGridBase Grid
        {
            get { return Host.Grid; }
        }

        public BandsCollection Bands { get; private set; }
        public UltraGridOverride Override { get; private set; }
        public Appearance Appearance { get; set; }
        public GroupByBox GroupByBox { get; private set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public Scrollbars Scrollbars { get; set; }
        public LoadStyle LoadStyle { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public CellHottrackInvalidationStyle CellHottrackInvalidationStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public bool UseFixedHeaders { get; set; }

        /// <summary>The element covering the control, for finding what is at a point.</summary>
        public UIElement UIElement { get; internal set; }

        internal RowsCollection RowsInternal { get; private set; }

        /// <summary>The rows in display order (brought up to date with the data source first).</summary>
        public RowsCollection Rows
        {
            get
            {
                EnsureSynced();
                return RowsInternal;
            }
        }

        // ---- binding

        internal object DataSource
        {
            get { return dataSource; }
        }

        /// <summary>Binds to a new data source (or none), dropping the rows of the old one.</summary>
        internal void Bind(object source)
        {
            Listen(dataSource, false);
            dataSource = source;
            Listen(dataSource, true);
            rowByItem = new Dictionary<object, UltraGridRow>(new RefEq());
            RowsInternal.SetRows(new List<UltraGridRow>());
            Bands[0].ColumnsInternal.DropBound();
            dirty = true;
            EnsureSynced();
        }

        private void Listen(object source, bool on)
        {
            UltraDataSource uds = source as UltraDataSource;
            if (uds != null)
            {
                if (on) uds.ListChanged += OnListChanged; else uds.ListChanged -= OnListChanged;
                return;
            }
            DataTable table = TableOf(source);
            if (table == null) return;
            if (on)
            {
                table.RowChanged += OnTableChanged;
                table.RowDeleted += OnTableChanged;
                table.TableCleared += OnTableCleared;
                table.Columns.CollectionChanged += OnColumnsChanged;
            }
            else
            {
                table.RowChanged -= OnTableChanged;
                table.RowDeleted -= OnTableChanged;
                table.TableCleared -= OnTableCleared;
                table.Columns.CollectionChanged -= OnColumnsChanged;
            }
        }

        private static DataTable TableOf(object source)
        {
            DataView view = source as DataView;
            DataSet set = source as DataSet;
            // A DataSet binds only its first table here, so no child bands are built for the rows.
            // Infragistics instead shows each row's related rows, from the DataSet's relations, as
            // child bands.
            if (set != null) return set.Tables.Count > 0 ? set.Tables[0] : null;
            return view != null ? view.Table : source as DataTable;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged) dirty = true;
            Host.Changed();
        }

        private void OnTableChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Change && e.Action != DataRowAction.Commit) dirty = true;
            Host.Changed();
        }

        private void OnTableCleared(object sender, DataTableClearEventArgs e)
        {
            dirty = true;
            Host.Changed();
        }

        private void OnColumnsChanged(object sender, CollectionChangeEventArgs e)
        {
            dirty = true;
            Host.Changed();
        }

        /// <summary>The rows must be sorted or rebuilt before they are read again.</summary>
        internal void Invalidate()
        {
            dirty = true;
            Host.Changed();
        }

        /// <summary>Brings the columns and rows up to date with the data source, raising InitializeRow for new rows.</summary>
        internal void EnsureSynced()
        {
            if (!dirty || syncing) return;
            List<UltraGridRow> created = new List<UltraGridRow>();
            syncing = true;
            try
            {
                dirty = false;
                Bands[0].Columns.SyncBound(SourceColumns());
                Dictionary<object, UltraGridRow> rows = new Dictionary<object, UltraGridRow>(new RefEq());
                List<UltraGridRow> inOrder = new List<UltraGridRow>();
                foreach (object item in SourceItems())
                {
                    UltraGridRow row;
                    if (!rowByItem.TryGetValue(item, out row))
                    {
                        row = new UltraGridRow(this, item);
                        created.Add(row);
                    }
                    rows[item] = row;
                    inOrder.Add(row);
                }
                foreach (UltraGridRow gone in rowByItem.Values.Where(r => !rows.ContainsKey(r.ListObject)))
                    Forget(gone);
                rowByItem = rows;
                RowsInternal.SetRows(Sorted(inOrder));
            }
            finally
            {
                syncing = false;
            }
            if (created.Count > 0) Host.InitializeRows(created, false);
        }

        private void Forget(UltraGridRow row)
        {
            row.Deleted = true;
            if (Host.ActiveCell != null && Host.ActiveCell.Row == row) Host.ActiveCell = null;
            if (Host.ActiveRow == row) Host.ActiveRow = null;
            Host.Selected.Forget(row);
        }

        private List<KeyValuePair<string, Type>> SourceColumns()
        {
            List<KeyValuePair<string, Type>> columns = new List<KeyValuePair<string, Type>>();
            UltraDataSource uds = dataSource as UltraDataSource;
            if (uds != null)
            {
                foreach (UltraDataColumn c in uds.Band.Columns) columns.Add(new KeyValuePair<string, Type>(c.Key, c.DataType));
                return columns;
            }
            DataTable table = TableOf(dataSource);
            if (table != null)
                foreach (DataColumn c in table.Columns) columns.Add(new KeyValuePair<string, Type>(c.ColumnName, c.DataType));
            return columns;
        }

        private IEnumerable<object> SourceItems()
        {
            UltraDataSource uds = dataSource as UltraDataSource;
            if (uds != null) return uds.Rows.Cast<object>().ToList();
            DataView view = dataSource as DataView;
            if (view != null) return view.Cast<DataRowView>().Select(v => (object)v.Row).ToList();
            DataTable table = TableOf(dataSource);
            if (table != null) return table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Cast<object>().ToList();
            return Enumerable.Empty<object>();
        }

        /// <summary>The position of a row's list item in the data source, or -1.</summary>
        internal int ListIndexOf(object item)
        {
            UltraDataRow udr = item as UltraDataRow;
            if (udr != null) return udr.Index;
            DataRow dr = item as DataRow;
            if (dr != null && dr.Table != null) return dr.Table.Rows.IndexOf(dr);
            return -1;
        }

        internal object GetValue(UltraGridRow row, UltraGridColumn column)
        {
            UltraDataRow udr = row.ListObject as UltraDataRow;
            if (udr != null)
            {
                if (udr.DataSource == null) return null;
                UltraDataColumn c = udr.DataSource.Band.Columns[column.BoundKey];
                return c == null ? null : udr.GetCellValue(c);
            }
            DataRow dr = row.ListObject as DataRow;
            if (dr != null && dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Detached && dr.Table.Columns.Contains(column.BoundKey))
            {
                return dr[column.BoundKey];
            }
            return null;
        }

        internal void SetValue(UltraGridRow row, UltraGridColumn column, object value)
        {
            UltraDataRow udr = row.ListObject as UltraDataRow;
            if (udr != null)
            {
                UltraDataColumn c = udr.DataSource == null ? null : udr.DataSource.Band.Columns[column.BoundKey];
                if (c != null) udr.SetCellValue(c, value, false);
                return;
            }
            DataRow dr = row.ListObject as DataRow;
            if (dr != null) dr[column.BoundKey] = value ?? DBNull.Value;
        }

        // ---- sorting

        private List<UltraGridRow> Sorted(List<UltraGridRow> rows)
        {
            List<UltraGridColumn> sortBy = Bands[0].SortedColumnsInternal
                .Where(c => c.SortIndicator == SortIndicator.Ascending || c.SortIndicator == SortIndicator.Descending).ToList();
            if (sortBy.Count == 0) return rows;
            List<KeyValuePair<int, UltraGridRow>> indexed = rows.Select((r, i) => new KeyValuePair<int, UltraGridRow>(i, r)).ToList();
            indexed.Sort((a, b) =>
            {
                foreach (UltraGridColumn c in sortBy)
                {
                    int r = Compare(c, a.Value.Cells[c.Index], b.Value.Cells[c.Index]);
                    if (r != 0) return c.SortIndicator == SortIndicator.Descending ? -r : r;
                }
                return a.Key.CompareTo(b.Key);
            });
            return indexed.Select(p => p.Value).ToList();
        }

        private static int Compare(UltraGridColumn column, UltraGridCell x, UltraGridCell y)
        {
            if (column.SortComparer != null) return column.SortComparer.Compare(x, y);
            object a = x.Value, b = y.Value;
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            return string.Compare(x.Text, y.Text, StringComparison.CurrentCulture);
        }

        private class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }
    }
}
