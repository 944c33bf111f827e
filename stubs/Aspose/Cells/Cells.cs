// Stand-in for Aspose.Cells.Cells: the values of one sheet, 0-based rows and columns as in Aspose.
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells
{
    public class Cells
    {
        internal readonly SortedDictionary<(int Row, int Column), object> Values = new SortedDictionary<(int, int), object>();

        /// <summary>Index of the last row holding data, -1 when the sheet is empty.</summary>
        public int MaxDataRow => Values.Count == 0 ? -1 : Values.Keys.Max(k => k.Row);

        /// <summary>Index of the last column holding data, -1 when the sheet is empty.</summary>
        public int MaxDataColumn => Values.Count == 0 ? -1 : Values.Keys.Max(k => k.Column);

        /// <summary>The cell at a row and column (0-based); a cell with no value reads as empty.</summary>
        public Cell this[int row, int column] => new Cell(this, row, column);

        /// <summary>The rows that hold data, in order.</summary>
        public RowCollection Rows => new RowCollection(this);
    }
}
