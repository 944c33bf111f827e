using System;
using System.Collections;
using System.IO;
using System.Linq;
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace ZenraFen
{
    /// <summary>
    /// The report engine's (142 galtaTia) steps on a template or on a report file it saved: page
    /// orientation and macros of the template, sheet names, pivot sheet, protection, one sheet
    /// of all tables.
    /// </summary>
    public partial class AsposeWrapper
    {
        /// <summary>A macro-enabled template (.xltm, .xlsm) gives a macro-enabled report.</summary>
        public static bool IsTemplateSupportExcelMacros(string templatePath)
        {
            string ext = Path.GetExtension(templatePath ?? "").ToLowerInvariant();
            return ext == ".xltm" || ext == ".xlsm";
        }

        /// <summary>Saves the report file again as a macro-enabled template.</summary>
        public static void SaveTemplateEnabledMacro(string filePath)
        {
            var wb = new Workbook(filePath);
            wb.Save(filePath, SaveFormat.Xltm);
        }

        public static bool IsTemplateSupportLandscapeOrientation(string templatePath) =>
            TemplateOrientation(templatePath) == PageOrientationType.Landscape;

        public static bool IsTemplateSupportPortraitOrientation(string templatePath) =>
            TemplateOrientation(templatePath) == PageOrientationType.Portrait;

        // The page orientation of the template's first sheet; null when the template cannot be read.
        private static PageOrientationType? TemplateOrientation(string templatePath)
        {
            try { return new Workbook(templatePath).Worksheets[0].PageSetup.Orientation; }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Adds a "Pivot" sheet to the report file: a pivot table over the first sheet's table
        /// (its heading row firstRow, data to lastRow, fieldCount fields from column B) that sums
        /// the last field by the first.
        /// </summary>
        public static void CreatePivotSheet(Workbook workbook, string filePath, int firstRow, int lastRow, int fieldCount)
        {
            var wb = new Workbook(filePath);
            Worksheet data = wb.Worksheets[0];
            string source = "='" + data.Name + "'!" + data.Cells[firstRow, 1].Name + ":" + data.Cells[lastRow, fieldCount].Name;
            Worksheet pivotSheet = wb.Worksheets.Add("Pivot");
            PivotTable pivot = pivotSheet.PivotTables[pivotSheet.PivotTables.Add(source, "A3", "ReportPivot")];
            pivot.AddFieldToArea(PivotFieldType.Row, 0);
            pivot.AddFieldToArea(PivotFieldType.Data, fieldCount - 1);
            wb.Save(filePath);
        }

        /// <summary>
        /// Shows only the drawing's name on each sheet: "Report.Building A" becomes "Building A"
        /// unless another sheet has that name already.
        /// </summary>
        public static void UpdateExcelSheetNames(string filePath)
        {
            var wb = new Workbook(filePath);
            foreach (Worksheet sheet in wb.Worksheets)
            {
                int dot = sheet.Name.IndexOf('.');
                if (dot <= 0 || dot == sheet.Name.Length - 1) continue;
                string name = sheet.Name.Substring(dot + 1);
                if (wb.Worksheets[name] == null) sheet.Name = name;
            }
            wb.Save(filePath);
        }

        /// <summary>A template whose workbook structure is protected gives a report protected the same way.</summary>
        public static void ProtectExcelFile(Workbook workbook, string templatePath, string filePath)
        {
            if (!File.Exists(templatePath) || !File.Exists(filePath) || !new Workbook(templatePath).Settings.IsProtected)
                return;
            var wb = new Workbook(filePath);
            wb.Protect(ProtectionType.Structure, string.Empty);
            wb.Save(filePath);
        }

        /// <summary>
        /// Copies the table of each sheet listed in the map (by sheet index, a TableInfoRange) to
        /// one new sheet, "All", one table after the other. Each sheet names its table in cell A1
        /// as "B-10:E-42" (column-row pairs); with clearRangeCells that cell is emptied.
        /// </summary>
        public static void UnionExcelTablesToOneSheet(string filePath, ArrayList sheetIndexTableInfoMap, bool clearRangeCells)
        {
            var wb = new Workbook(filePath);
            var sheets = Enumerable.Range(0, Math.Min(sheetIndexTableInfoMap.Count, wb.Worksheets.Count)).Select(i => wb.Worksheets[i]).ToList();
            Worksheet all = wb.Worksheets.Add("All");
            int next = 0;
            foreach (Worksheet sheet in sheets)
            {
                string[] ends = sheet.Cells[0, 0].StringValue.Split(':');
                if (ends.Length != 2 || !ends[0].Contains("-") || !ends[1].Contains("-")) continue;
                int first = int.Parse(ends[0].Split('-')[1]), last = int.Parse(ends[1].Split('-')[1]);
                if (last < first) continue;
                all.Cells.CopyRows(sheet.Cells, first, next, last - first + 1);
                next += last - first + 1;
                if (clearRangeCells) sheet.Cells[0, 0].PutValue(null);
            }
            wb.Save(filePath);
        }
    }
}
