// Stand-in for Aspose.Cells.Cells: the cells of one sheet, 0-based rows and columns as in Aspose, over the
// ClosedXML sheet: finding, clearing, inserting, deleting and copying rows, merging, sizes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Cells
    {
        internal readonly Worksheet Owner;

        internal Cells(Worksheet owner) { Owner = owner; }

        internal IXLWorksheet Sheet => Owner.Sheet;

        /// <summary>Index of the last row holding data, -1 when the sheet is empty.</summary>
        public int MaxDataRow => (Sheet.LastRowUsed(XLCellsUsedOptions.Contents)?.RowNumber() ?? 0) - 1;

        /// <summary>Index of the last column holding data, -1 when the sheet is empty.</summary>
        public int MaxDataColumn => (Sheet.LastColumnUsed(XLCellsUsedOptions.Contents)?.ColumnNumber() ?? 0) - 1;

        /// <summary>Index of the last row holding data or formatting.</summary>
        public int MaxRow => (Sheet.LastRowUsed(XLCellsUsedOptions.All)?.RowNumber() ?? 0) - 1;

        /// <summary>Index of the last column holding data or formatting.</summary>
        public int MaxColumn => (Sheet.LastColumnUsed(XLCellsUsedOptions.All)?.ColumnNumber() ?? 0) - 1;

        /// <summary>The cell at a row and column (0-based); a cell with no value reads as empty.</summary>
        public Cell this[int row, int column] => new Cell(Owner, row, column);

        /// <summary>The cell of an A1 name.</summary>
        public Cell this[string cellName]
        {
            get { var c = CellArea.ParseCell(cellName); return this[c.Row, c.Column]; }
        }

        /// <summary>The rows that hold data, in order.</summary>
        public RowCollection Rows => new RowCollection(this);

        public ColumnCollection Columns => new ColumnCollection(this);

        /// <summary>The last row of a column holding data, -1 when the column is empty.</summary>
        public int GetLastDataRow(int column) =>
            (Sheet.Column(column + 1).LastCellUsed(XLCellsUsedOptions.Contents)?.Address.RowNumber ?? 0) - 1;

        public void SetColumnWidth(int column, double width) => Sheet.Column(column + 1).Width = width;

        public void SetRowHeight(int row, double height) => Sheet.Row(row + 1).Height = height;

        /// <summary>Clears values and formulas of a block and keeps its formatting.</summary>
        public void ClearContents(int startRow, int startColumn, int endRow, int endColumn)
        {
            if (endRow < startRow || endColumn < startColumn) return;
            Sheet.Range(startRow + 1, startColumn + 1, endRow + 1, endColumn + 1).Clear(XLClearOptions.Contents);
        }

        public void DeleteRows(int rowIndex, int totalRows)
        {
            if (totalRows > 0) Sheet.Rows(rowIndex + 1, rowIndex + totalRows).Delete();
        }

        public void InsertRow(int rowIndex) => Sheet.Row(rowIndex + 1).InsertRowsAbove(1);

        /// <summary>Copies whole rows (values, formulas, formatting, heights) from a sheet of any workbook.</summary>
        public void CopyRows(Cells source, int sourceRowIndex, int destinationRowIndex, int rowNumber)
        {
            for (int i = 0; i < rowNumber; i++)
            {
                IXLRow from = source.Sheet.Row(sourceRowIndex + 1 + i), to = Sheet.Row(destinationRowIndex + 1 + i);
                from.CopyTo(to);
                to.Height = from.Height;
            }
        }

        /// <summary>Merges a block of cells; a single cell is left as it is. Unlike Aspose, ClosedXML keeps no
        /// value under a merge but the first cell's (Excel shows no other).</summary>
        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            if (totalRows < 1 || totalColumns < 1 || totalRows * totalColumns == 1) return;
            Sheet.Range(firstRow + 1, firstColumn + 1, firstRow + totalRows, firstColumn + totalColumns).Merge();
        }

        /// <summary>Whole rows (isVertical false) or whole columns (isVertical true).</summary>
        public Range CreateRange(int firstIndex, int number, bool isVertical)
        {
            return isVertical ? new Range(Owner, 0, firstIndex, XLHelper.MaxRowNumber, number)
                              : new Range(Owner, firstIndex, 0, number, XLHelper.MaxColumnNumber);
        }

        public Range CreateRange(int firstRow, int firstColumn, int totalRows, int totalColumns) =>
            new Range(Owner, firstRow, firstColumn, totalRows, totalColumns);

        /// <summary>The block from an upper-left to a lower-right A1 cell name.</summary>
        public Range CreateRange(string upperLeftCell, string lowerRightCell)
        {
            var a = CellArea.ParseCell(upperLeftCell);
            var b = CellArea.ParseCell(lowerRightCell);
            return new Range(Owner, a.Row, a.Column, b.Row - a.Row + 1, b.Column - a.Column + 1);
        }

        /// <summary>The next cell after previousCell (or the first) whose content matches, searched as the options say.</summary>
        public Cell Find(object what, Cell previousCell, FindOptions options)
        {
            string text = Convert.ToString(what, CultureInfo.InvariantCulture) ?? "";
            return Search(previousCell, options.Area, options.SeachOrderByRows, c =>
                Matches(options.LookInType == LookInType.Formulas && c.IsFormula ? c.Formula : c.StringValue,
                        text, options.LookAtType, options.CaseSensitive));
        }

        /// <summary>The next cell whose whole text is the string (case as written).</summary>
        public Cell FindString(string inputString, Cell previousCell, CellArea area) =>
            Search(previousCell, area, true, c => Matches(c.StringValue, inputString, LookAtType.EntireContent, true));

        public Cell FindString(string inputString, Cell previousCell, FindOptions options) =>
            Search(previousCell, options.Area, options.SeachOrderByRows, c =>
                Matches(c.StringValue, inputString, options.LookAtTypeSet ? options.LookAtType : LookAtType.EntireContent, options.CaseSensitive));

        public Cell FindStringContains(string inputString, Cell previousCell, bool isCaseSensitive, CellArea area) =>
            Search(previousCell, area, true, c => Matches(c.StringValue, inputString, LookAtType.Contains, isCaseSensitive));

        private static bool Matches(string content, string text, LookAtType lookAt, bool caseSensitive)
        {
            if (string.IsNullOrEmpty(content)) return false;
            var cmp = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            switch (lookAt)
            {
                case LookAtType.EntireContent: return string.Equals(content, text, cmp);
                case LookAtType.StartWith: return content.StartsWith(text, cmp);
                case LookAtType.EndWith: return content.EndsWith(text, cmp);
                default: return content.IndexOf(text, cmp) >= 0;
            }
        }

        private Cell Search(Cell previousCell, CellArea? area, bool byRows, Func<Cell, bool> match)
        {
            IEnumerable<IXLCell> used = Sheet.CellsUsed(XLCellsUsedOptions.Contents);
            if (area.HasValue)
            {
                CellArea a = area.Value;
                used = used.Where(c => c.Address.RowNumber - 1 >= a.StartRow && c.Address.RowNumber - 1 <= a.EndRow
                                    && c.Address.ColumnNumber - 1 >= a.StartColumn && c.Address.ColumnNumber - 1 <= a.EndColumn);
            }
            var cells = (byRows ? used.OrderBy(c => c.Address.RowNumber).ThenBy(c => c.Address.ColumnNumber)
                                : used.OrderBy(c => c.Address.ColumnNumber).ThenBy(c => c.Address.RowNumber))
                .Select(c => this[c.Address.RowNumber - 1, c.Address.ColumnNumber - 1]);
            if (previousCell != null)
                cells = cells.SkipWhile(c => !(c.Row == previousCell.Row && c.Column == previousCell.Column)).Skip(1);
            return cells.FirstOrDefault(match);
        }
    }
}
