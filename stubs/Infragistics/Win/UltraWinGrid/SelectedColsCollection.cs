// Stand-in for Infragistics.Win.UltraWinGrid.SelectedColsCollection (Infragistics Windows Forms):
// the selected column headers, in the order they were selected.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class SelectedColsCollection : IEnumerable
    {
        private readonly List<ColumnHeader> headers = new List<ColumnHeader>();
        private readonly System.Action changed;

        internal SelectedColsCollection(System.Action changed)
        {
            this.changed = changed;
        }

        public int Count
        {
            get { return headers.Count; }
        }

        public ColumnHeader this[int index]
        {
            get { return headers[index]; }
        }

        public bool Contains(ColumnHeader header)
        {
            return headers.Contains(header);
        }

        public void Add(ColumnHeader header)
        {
            if (header == null || headers.Contains(header)) return;
            headers.Add(header);
            changed();
        }

        public void Remove(ColumnHeader header)
        {
            if (headers.Remove(header)) changed();
        }

        public void Clear()
        {
            if (headers.Count == 0) return;
            headers.Clear();
            changed();
        }

        internal void RemoveAll(System.Predicate<ColumnHeader> match)
        {
            if (headers.RemoveAll(match) > 0) changed();
        }

        public IEnumerator GetEnumerator()
        {
            return new List<ColumnHeader>(headers).GetEnumerator();
        }
    }
}
