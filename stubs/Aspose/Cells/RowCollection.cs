// Stand-in for Aspose.Cells.RowCollection: rows by index; enumerates the rows of a sheet that hold data, in order.
using System.Collections;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class RowCollection : IEnumerable
    {
        private readonly Cells cells;

        internal RowCollection(Cells cells) { this.cells = cells; }

        public Row this[int rowIndex] => new Row(cells, rowIndex);

        /// <summary>How many rows hold data or formatting.</summary>
        public int Count => cells.Sheet.RowsUsed(XLCellsUsedOptions.All).Count();

        /// <summary>Deletes the row and moves the rows below it up.</summary>
        public void RemoveAt(int rowIndex) => cells.Sheet.Row(rowIndex + 1).Delete();

        public IEnumerator GetEnumerator() =>
            cells.Sheet.RowsUsed(XLCellsUsedOptions.Contents).Select(r => new Row(cells, r.RowNumber() - 1)).ToList().GetEnumerator();
    }
}
