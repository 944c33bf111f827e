// Stand-in for Infragistics.Win.UltraWinGrid.RowsCollection (Infragistics Windows Forms): the rows of
// a layout in display order (list order, or sorted), hidden ones included.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class RowsCollection : IEnumerable<UltraGridRow>
    {
        private List<UltraGridRow> rows = new List<UltraGridRow>();
        private readonly UltraGridLayout layout;

        internal RowsCollection(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        internal void SetRows(List<UltraGridRow> newRows)
        {
            rows = newRows;
            for (int i = 0; i < rows.Count; i++) rows[i].IndexInternal = i;
        }

        internal List<UltraGridRow> List
        {
            get { return rows; }
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public UltraGridRow this[int index]
        {
            get { return rows[index]; }
        }

        /// <summary>How many rows are not hidden.</summary>
        public int VisibleRowCount
        {
            get { return rows.Count(r => !r.Hidden); }
        }

        /// <summary>The row of the data source's item at a list position, or null.</summary>
        public UltraGridRow GetRowWithListIndex(int listIndex)
        {
            layout.EnsureSynced();
            return rows.FirstOrDefault(r => r.ListIndex == listIndex);
        }

        /// <summary>The n-th row that is not hidden, or null.</summary>
        public UltraGridRow GetRowAtVisibleIndex(int visibleIndex)
        {
            return rows.Where(r => !r.Hidden).Skip(visibleIndex).FirstOrDefault();
        }

        /// <summary>Moves a row to another display position.</summary>
        public void Move(UltraGridRow row, int index)
        {
            if (!rows.Contains(row)) return;
            List<UltraGridRow> moved = new List<UltraGridRow>(rows);
            moved.Remove(row);
            moved.Insert(System.Math.Max(0, System.Math.Min(index, moved.Count)), row);
            SetRows(moved);
            layout.Host.Changed();
        }

        /// <summary>Drops the cell objects of every row; they are made again when read.</summary>
        public void DeallocateCells(bool recursive)
        {
            foreach (UltraGridRow row in rows) row.DeallocateCells();
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
