// Stand-in for Aspose.Cells.ColumnCollection: columns by index.
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class ColumnCollection
    {
        private readonly Cells cells;

        internal ColumnCollection(Cells cells) { this.cells = cells; }

        public Column this[int columnIndex] => new Column(cells, columnIndex);

        /// <summary>How many columns hold data or formatting.</summary>
        public int Count => cells.Sheet.ColumnsUsed(XLCellsUsedOptions.All).Count();
    }
}
