// Stand-in for Aspose.Cells.Workbook: opens an xlsx/xlsm/xltx file through ClosedXML (formulas are
// evaluated as the file is read) and saves the sheets as a text PDF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Workbook
    {
        public Workbook(string fileName)
        {
            using (var book = new XLWorkbook(fileName))
            {
                foreach (IXLWorksheet source in book.Worksheets)
                {
                    var sheet = new Worksheet(source.Name);
                    foreach (IXLCell cell in source.CellsUsed())
                    {
                        XLCellValue v = cell.Value;
                        object value = v.IsBlank ? null : v.IsNumber ? v.GetNumber() : v.IsBoolean ? v.GetBoolean()
                            : v.IsDateTime ? v.GetDateTime() : (object)v.ToString(CultureInfo.InvariantCulture);
                        if (value != null)
                            sheet.Cells.Values[(cell.Address.RowNumber - 1, cell.Address.ColumnNumber - 1)] = value;
                    }
                    Worksheets.Sheets.Add(sheet);
                }
            }
        }

        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

        /// <summary>The stand-in reads formula results when it opens the file, so nothing is left to compute.</summary>
        public void CalculateFormula() { }

        public void Save(string fileName, SaveFormat format)
        {
            var lines = new List<string>();
            foreach (Worksheet sheet in Worksheets.Sheets)
            {
                if (lines.Count > 0) lines.Add(string.Empty);
                lines.Add(sheet.Name);
                GetPrintArea(sheet, out int lastRow, out int lastColumn);
                var rows = Enumerable.Range(0, lastRow + 1)
                    .Select(r => Enumerable.Range(0, lastColumn + 1).Select(c => Text(sheet.Cells, r, c)).ToArray()).ToList();
                int[] widths = Enumerable.Range(0, lastColumn + 1).Select(c => rows.Max(r => r[c].Length)).ToArray();
                lines.AddRange(rows.Select(r => string.Join("  ", r.Select((t, c) => t.PadRight(widths[c]))).TrimEnd()));
            }
            bool landscape = Worksheets.Sheets.Any(s => s.PageSetup.Orientation == PageOrientationType.Landscape);
            TextPdf.Write(fileName, lines, landscape);
        }

        private static string Text(Cells cells, int row, int column)
        {
            if (!cells.Values.TryGetValue((row, column), out object value)) return string.Empty;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        // Last printed row and column: the print area's end when one is set ("A1:AA20"), else the data's end.
        private static void GetPrintArea(Worksheet sheet, out int lastRow, out int lastColumn)
        {
            lastRow = sheet.Cells.MaxDataRow;
            lastColumn = sheet.Cells.MaxDataColumn;
            string area = sheet.PageSetup.PrintArea;
            if (string.IsNullOrEmpty(area) || !area.Contains(":")) return;
            string end = area.Substring(area.IndexOf(':') + 1).Replace("$", string.Empty);
            string letters = new string(end.TakeWhile(char.IsLetter).ToArray());
            int column = letters.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1) - 1;
            lastRow = Math.Min(lastRow, int.Parse(end.Substring(letters.Length)) - 1);
            lastColumn = Math.Min(lastColumn, column);
        }
    }
}
