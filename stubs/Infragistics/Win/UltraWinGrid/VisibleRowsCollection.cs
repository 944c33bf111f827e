// Stand-in for Infragistics.Win.UltraWinGrid.VisibleRowsCollection (Infragistics Windows Forms): the
// rows on screen in a row scroll region, top to bottom.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class VisibleRowsCollection : IEnumerable
    {
        private readonly List<VisibleRow> rows;

        internal VisibleRowsCollection(List<VisibleRow> rows)
        {
            this.rows = rows;
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public VisibleRow this[int index]
        {
            get { return rows[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return rows.GetEnumerator();
        }
    }
}
