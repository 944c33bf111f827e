// Stand-in for Infragistics.Win.UltraWinGrid.SelectedCellsCollection (Infragistics Windows Forms):
// the selected cells, in the order they were selected.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class SelectedCellsCollection : IEnumerable
    {
        private readonly List<UltraGridCell> cells = new List<UltraGridCell>();
        private readonly System.Action changed;

        internal SelectedCellsCollection(System.Action changed)
        {
            this.changed = changed;
        }

        public int Count
        {
            get { return cells.Count; }
        }

        public UltraGridCell this[int index]
        {
            get { return cells[index]; }
        }

        public bool Contains(UltraGridCell cell)
        {
            return cells.Contains(cell);
        }

        public void Add(UltraGridCell cell)
        {
            if (cell == null || cells.Contains(cell)) return;
            cells.Add(cell);
            changed();
        }

        public void Remove(UltraGridCell cell)
        {
            if (cells.Remove(cell)) changed();
        }

        public void Clear()
        {
            if (cells.Count == 0) return;
            cells.Clear();
            changed();
        }

        internal void RemoveAll(System.Predicate<UltraGridCell> match)
        {
            if (cells.RemoveAll(match) > 0) changed();
        }

        public IEnumerator GetEnumerator()
        {
            return new List<UltraGridCell>(cells).GetEnumerator();
        }
    }
}
