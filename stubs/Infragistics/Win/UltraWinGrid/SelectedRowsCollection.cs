// Stand-in for Infragistics.Win.UltraWinGrid.SelectedRowsCollection (Infragistics Windows Forms):
// the selected rows, in the order they were selected.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class SelectedRowsCollection : IEnumerable
    {
        private readonly List<UltraGridRow> rows = new List<UltraGridRow>();
        private readonly System.Action changed;

        internal SelectedRowsCollection(System.Action changed)
        {
            this.changed = changed;
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public UltraGridRow this[int index]
        {
            get { return rows[index]; }
        }

        public bool Contains(UltraGridRow row)
        {
            return rows.Contains(row);
        }

        public void Add(UltraGridRow row)
        {
            if (row == null || rows.Contains(row)) return;
            rows.Add(row);
            changed();
        }

        public void Remove(UltraGridRow row)
        {
            if (rows.Remove(row)) changed();
        }

        public void Clear()
        {
            if (rows.Count == 0) return;
            rows.Clear();
            changed();
        }

        internal void RemoveAll(System.Predicate<UltraGridRow> match)
        {
            if (rows.RemoveAll(match) > 0) changed();
        }

        public IEnumerator GetEnumerator()
        {
            return new List<UltraGridRow>(rows).GetEnumerator();
        }
    }
}
