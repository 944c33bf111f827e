/*
 * Opens a spreadsheet file read-only with the Open XML SDK and copies one sheet into a DataTable
 * whose cells are all strings. ParseToDataTable picks the sheet, builds columns from the first
 * row, then fills every row, using GetCellValue for each cell's text and GetColumnIndex to place
 * it by its reference letters. Any exception is logged and turns into a null result.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace NDEngine.Utils
{
    public static class NDExcelReader
    {
        /// <summary>
        /// Reads a sheet of a spreadsheet into a DataTable, using the first row as column names
        /// </summary>
        public static DataTable ParseToDataTable(string path, string sheetName = null)
        {
            try
            {
                DataTable dataTable = new DataTable();
                using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, false))
                {
                    WorkbookPart workbookPart = document.WorkbookPart;

                    // Takes the first sheet named sheetName, or the first sheet when no name is
                    // given; an unknown name makes First throw, so the caller gets null.
                    var relationshipId = workbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>().First(cur =>
                    !string.IsNullOrEmpty(sheetName) ? cur.Name == sheetName : true).Id.Value; // Gets the first sheet or Specific sheet
                    // A sheet with no rows makes the header read below throw, which also ends in
                    // null.
                    IEnumerable<Row> rows = ((WorksheetPart)workbookPart.GetPartById(relationshipId)).Worksheet.GetFirstChild<SheetData>().Descendants<Row>();

                    // This is a special Implementation to get the Column Names.
                    foreach (Cell cell in rows.ElementAt(0))
                    {
                        // A header gap gets an unnamed column, so every cell keeps its sheet column.
                        while (dataTable.Columns.Count < GetColumnIndex(cell, dataTable.Columns.Count))
                        {
                            dataTable.Columns.Add();
                        }
                        dataTable.Columns.Add(GetCellValue(document, cell));
                    }

                    // The header row is loaded as data too and only removed after the document is
                    // closed.
                    foreach (Row row in rows)
                    {
                        DataRow tempRow = dataTable.NewRow();

                        for (int i = 0; i < row.Descendants<Cell>().Count(); i++)
                        {
                            Cell cell = row.Descendants<Cell>().ElementAt(i);
                            // The cell reference chooses the column, so cells missing from the
                            // file leave blanks instead of shifting later values left; position i
                            // is used only when a cell has no reference.
                            tempRow[GetColumnIndex(cell, i)] = GetCellValue(document, cell);
                        }

                        dataTable.Rows.Add(tempRow);
                    }
                }
                dataTable.Rows.RemoveAt(0);
                return dataTable;
            }
            catch (Exception ex)
            {
                _log?.Error(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Its Used to Get the Cell value
        /// </summary>
        public static string GetCellValue(SpreadsheetDocument document, Cell cell)
        {
            SharedStringTablePart stringTablePart = document.WorkbookPart.SharedStringTablePart;
            if (cell.CellValue == null)
            {
                return string.Empty;
            }
            var value = cell.CellValue.InnerXml;

            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
            {
                // Shared-string cells hold an index into the workbook's string table; any other
                // type returns the stored text unchanged.
                return stringTablePart.SharedStringTable.ChildElements[Int32.Parse(value)].InnerText;
            }
            else
            {
                return value;
            }
        }

        private static int GetColumnIndex(Cell cell, int fallback)
        {
            string reference = cell.CellReference?.Value;
            if (string.IsNullOrEmpty(reference))
            {
                return fallback;
            }
            int index = 0;
            foreach (char c in reference)
            {
                if (!char.IsLetter(c))
                {
                    break;
                }
                // Letters count in base 26 with A as 1: "AB3" gives 1*26+2 = 28, returned as
                // zero-based 27.
                index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            }
            // A reference with no leading letters leaves 0, so the caller's fallback is used.
            return index > 0 ? index - 1 : fallback;
        }

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
