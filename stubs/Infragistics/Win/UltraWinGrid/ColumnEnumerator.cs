// Stand-in for Infragistics.Win.UltraWinGrid.ColumnEnumerator (Infragistics Windows Forms): walks the
// columns of a band in order.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class ColumnEnumerator : IEnumerator
    {
        private readonly List<UltraGridColumn> columns;
        private int position = -1;

        internal ColumnEnumerator(List<UltraGridColumn> columns)
        {
            this.columns = new List<UltraGridColumn>(columns);
        }

        public UltraGridColumn Current
        {
            get { return columns[position]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            return ++position < columns.Count;
        }

        public void Reset()
        {
            position = -1;
        }
    }
}
