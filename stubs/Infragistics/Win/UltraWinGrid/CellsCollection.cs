// Stand-in for Infragistics.Win.UltraWinGrid.CellsCollection (Infragistics Windows Forms): the cells of
// a row, one per column of its band, by position or column key.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class CellsCollection : IEnumerable
    {
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        private readonly UltraGridRow row;

        internal CellsCollection(UltraGridRow row)
        {
            this.row = row;
        }

        public int Count
        {
            get { return row.Band.Columns.Count; }
        }

        public UltraGridCell this[int index]
        {
            get { return CellOf(row.Band.Columns[index]); }
        }

        public UltraGridCell this[string key]
        {
            get
            {
                UltraGridColumn column = row.Band.Columns[key];
                // A key that no column of the band has gives null in this stub, unlike
                // Infragistics, which throws.
                return column == null ? null : CellOf(column);
            }
        }

        public UltraGridCell this[UltraGridColumn column]
        {
            get { return CellOf(column); }
        }

        private UltraGridCell CellOf(UltraGridColumn column)
        {
            UltraGridCell cell;
            if (!cells.TryGetValue(column, out cell)) cells[column] = cell = new UltraGridCell(row, column);
            return cell;
        }

        public IEnumerator GetEnumerator()
        {
            List<UltraGridCell> all = new List<UltraGridCell>();
            foreach (UltraGridColumn column in row.Band.Columns) all.Add(CellOf(column));
            return all.GetEnumerator();
        }
    }
}
