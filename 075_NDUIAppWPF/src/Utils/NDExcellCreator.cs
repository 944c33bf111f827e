/*
 * The workbook is built in one pass inside a using block: the devices of every IP become rows,
 * AddSheet writes a header row then each data row and registers the sheet, and the caller's sheet
 * is added the same way when it has data. Any exception is logged and returned as a message with
 * false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using log4net;
using NDEngine.General;

namespace NDUIApp.WPF.Utils
{
    /// <summary>
    /// Writes the discovery results to an Excel workbook (.xlsx): a "Devices" sheet of the devices
    /// found, one row per device (address, name, SKU, serial number, system OID), and optionally one
    /// more sheet of rows given by the caller.
    /// </summary>
    public static class NDExcellCreator
    {
        /// <summary>
        /// Describes the caller's extra sheet: GetDataMethod turns each item of Data into one row
        /// of cells under Headers, and ProgressMsg, if set, gives the log line written every 1000
        /// rows.
        /// </summary>
        public class WorksheetInfo<T>
        {
            public string SheetName { get; set; }
            public IEnumerable<T> Data { get; set; }
            public List<string> Headers { get; set; }
            public Func<T, List<string>> GetDataMethod { get; set; }
            public Func<int, string> ProgressMsg { get; set; }
        }

        private static readonly ILog _log = LogManager.GetLogger(typeof(NDExcellCreator));

        public static bool CreateFile(string path)
        {
            string err;
            return CreateFileEx<object>(path, null, out err);
        }

        public static bool CreateFileEx<T>(string path, WorksheetInfo<T> extraSheet, out string err)
        {
            err = null;
            try
            {
                using (SpreadsheetDocument document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
                {
                    WorkbookPart workbook = document.AddWorkbookPart();
                    workbook.Workbook = new Workbook(new Sheets());
                    // An IP can hold several devices; SelectMany lists each of them as its own
                    // row.
                    var devices = DeviceList.Inst.GetAllDevicesPerIP().SelectMany(kvp => kvp.Value);
                    AddSheet(workbook, "Devices", new List<string> { "IP Address", "Name", "SKU", "Serial Number", "System OID" },
                        devices.Select(d => new List<string> { d.IPStr, d.CalculatedName, d.CalculatedSKU, d.SerialNumber, d.SysOID }));
                    if (extraSheet != null && extraSheet.Data != null)
                    {
                        int count = 0;
                        // Select is lazy, so the counter and progress log run while AddSheet
                        // enumerates the rows; with ProgressMsg set, rows 1000, 2000 and so on
                        // each log one line.
                        AddSheet(workbook, extraSheet.SheetName, extraSheet.Headers, extraSheet.Data.Select(item =>
                        {
                            if (extraSheet.ProgressMsg != null && ++count % 1000 == 0)
                                _log.Info(extraSheet.ProgressMsg(count));
                            return extraSheet.GetDataMethod(item);
                        }));
                    }
                    workbook.Workbook.Save();
                }
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                err = ex.Message;
                return false;
            }
        }

        private static void AddSheet(WorkbookPart workbook, string name, List<string> headers, IEnumerable<List<string>> rows)
        {
            WorksheetPart part = workbook.AddNewPart<WorksheetPart>();
            SheetData data = new SheetData();
            part.Worksheet = new Worksheet(data);
            data.Append(Row(headers));
            foreach (List<string> row in rows)
                data.Append(Row(row));
            Sheets sheets = workbook.Workbook.Sheets;
            // SheetId counts from the sheets already appended, so Devices gets 1 and the extra
            // sheet 2; Id links the entry to the worksheet part just created.
            sheets.Append(new Sheet { Id = workbook.GetIdOfPart(part), SheetId = (uint)(sheets.Count() + 1), Name = name });
        }

        private static Row Row(IEnumerable<string> values)
        {
            // Inline strings keep each value as text inside its cell, so no shared-string part is
            // needed; a null value becomes empty text.
            return new Row(values.Select(v => new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(v ?? string.Empty)) }));
        }
    }
}
