// Stand-in for Aspose.Cells.Range: a block of cells of a sheet (0-based first row and column): merging it,
// copying another block into it.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Range
    {
        private readonly Worksheet sheet;

        internal Range(Worksheet sheet, int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            this.sheet = sheet; FirstRow = firstRow; FirstColumn = firstColumn; RowCount = rowCount; ColumnCount = columnCount;
        }

        public int FirstRow { get; }
        public int FirstColumn { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }

        public Worksheet Worksheet => sheet;

        internal IXLRange XL => sheet.Sheet.Range(FirstRow + 1, FirstColumn + 1, FirstRow + RowCount, FirstColumn + ColumnCount);

        public void Merge() => sheet.Cells.Merge(FirstRow, FirstColumn, RowCount, ColumnCount);

        /// <summary>Copies the cells of another block (values, formulas, formatting, merges) to this block's corner.</summary>
        public void Copy(Range source)
        {
            IXLRange from = source.XL.Worksheet.Range(source.XL.RangeAddress.FirstAddress, source.UsedEnd());
            from.CopyTo(sheet.Sheet.Cell(FirstRow + 1, FirstColumn + 1));
        }

        // A block of whole rows or columns is copied as far as its sheet holds cells.
        private IXLAddress UsedEnd()
        {
            IXLRangeAddress a = XL.RangeAddress;
            int lastRow = System.Math.Min(a.LastAddress.RowNumber, sheet.Cells.MaxRow + 1);
            int lastColumn = System.Math.Min(a.LastAddress.ColumnNumber, sheet.Cells.MaxColumn + 1);
            return sheet.Sheet.Cell(System.Math.Max(lastRow, a.FirstAddress.RowNumber), System.Math.Max(lastColumn, a.FirstAddress.ColumnNumber)).Address;
        }
    }
}
