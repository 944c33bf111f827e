// Stand-in for Aspose.Cells.Workbook: a live ClosedXML workbook. It opens and saves Office Open XML files
// (.xlsx, .xlsm, .xltx, .xltm; ClosedXML evaluates formulas as they are read) and prints the sheets to a text PDF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public partial class Workbook
    {
        internal readonly XLWorkbook Book;

        /// <summary>A new workbook with one empty sheet, "Sheet1", as Aspose makes it.</summary>
        public Workbook()
        {
            Book = new XLWorkbook();
            Book.AddWorksheet("Sheet1");
            Worksheets = new WorksheetCollection(this);
        }

        public Workbook(string fileName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("Could not find file.", fileName);
            Book = new XLWorkbook(fileName);
            FileName = fileName;
            Worksheets = new WorksheetCollection(this);
        }

        /// <summary>The file the workbook was opened from.</summary>
        public string FileName { get; set; }

        public WorksheetCollection Worksheets { get; }

        public WorkbookSettings Settings => settings ?? (settings = new WorkbookSettings(this));
        private WorkbookSettings settings;

        public StyleCollection Styles { get; } = new StyleCollection();

        /// <summary>Protects the workbook's structure (sheets cannot be added, moved or removed).</summary>
        public void Protect(ProtectionType type, string password)
        {
            if (string.IsNullOrEmpty(password)) Book.Protect(); else Book.Protect(password);
        }

        /// <summary>Computes every formula again.</summary>
        public void CalculateFormula() => Book.RecalculateAllFormulas();

        /// <summary>Computes every formula again; with ignoreError a formula that cannot be computed keeps its value.</summary>
        public void CalculateFormula(bool ignoreError)
        {
            try { Book.RecalculateAllFormulas(); }
            catch (Exception) when (ignoreError) { }
        }

        /// <summary>Saves in the format the file's extension names.</summary>
        public void Save(string fileName)
        {
            Save(fileName, string.Equals(Path.GetExtension(fileName), ".pdf", StringComparison.OrdinalIgnoreCase) ? SaveFormat.Pdf : SaveFormat.Auto);
        }

        /// <summary>PDF prints the sheets as text; the workbook formats are written by ClosedXML, which takes the
        /// package type (workbook, template, macro-enabled) from the extension.</summary>
        public void Save(string fileName, SaveFormat format)
        {
            if (format == SaveFormat.Pdf) { SavePdf(fileName); return; }
            if (format == SaveFormat.Excel97To2003) { SaveAsOpenXml(fileName); return; }
            string ext = (Path.GetExtension(fileName) ?? "").ToLowerInvariant();
            if (ext != ".xlsx" && ext != ".xlsm" && ext != ".xltx" && ext != ".xltm")
                throw new NotSupportedException("The stand-in writes Office Open XML workbooks (.xlsx, .xlsm, .xltx, .xltm) only: " + fileName);
            foreach (Worksheet sheet in Worksheets.Sheets) sheet.Validations.Apply();
            Book.SaveAs(fileName);
        }

        private void SavePdf(string fileName)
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
            return Convert.ToString(cells[row, column].Value, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        // Last printed row and column: the print area's end when one is set ("A1:AA20"), else the data's end.
        private static void GetPrintArea(Worksheet sheet, out int lastRow, out int lastColumn)
        {
            lastRow = sheet.Cells.MaxDataRow;
            lastColumn = sheet.Cells.MaxDataColumn;
            string area = sheet.PageSetup.PrintArea;
            if (string.IsNullOrEmpty(area) || !area.Contains(":")) return;
            var end = CellArea.ParseCell(area.Substring(area.IndexOf(':') + 1));
            lastRow = Math.Min(lastRow, end.Row);
            lastColumn = Math.Min(lastColumn, end.Column);
        }
    }
}
