// Stand-in for Aspose.Cells.WorksheetCollection: the sheets of a ClosedXML workbook in tab order, found by
// index or by name; adding, copying, removing and sorting sheets, and the workbook's defined names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class WorksheetCollection : IEnumerable
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            this.workbook = workbook;
            foreach (IXLWorksheet sheet in workbook.Book.Worksheets) sheets.Add(new Worksheet(workbook, sheet));
        }

        /// <summary>The sheets in tab order.</summary>
        internal List<Worksheet> Sheets => sheets.OrderBy(s => s.Sheet.Position).ToList();

        internal Worksheet Wrap(IXLWorksheet sheet) => sheets.FirstOrDefault(s => s.Sheet == sheet);

        public Worksheet this[int index] => Sheets[index];

        /// <summary>The sheet of that name (names compare without case), or null.</summary>
        public Worksheet this[string sheetName] =>
            sheets.FirstOrDefault(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase));

        public int Count => sheets.Count;

        public NameCollection Names => new NameCollection(workbook);

        public int ActiveSheetIndex
        {
            get { return Sheets.FindIndex(s => s.Sheet.TabActive); }
            set { this[value].Sheet.SetTabActive(); }
        }

        public int Add() => Add(SheetType.Worksheet);

        public int Add(SheetType type)
        {
            int n = sheets.Count + 1;
            while (this["Sheet" + n] != null) n++;
            return Add("Sheet" + n).Index;
        }

        public Worksheet Add(string sheetName)
        {
            var sheet = new Worksheet(workbook, workbook.Book.AddWorksheet(sheetName));
            sheets.Add(sheet);
            return sheet;
        }

        /// <summary>Copies the sheet to the end of the workbook, named "Name (2)" as Excel names copies; gives its index.</summary>
        public int AddCopy(int sheetIndex)
        {
            Worksheet source = this[sheetIndex];
            var copy = new Worksheet(workbook, source.Sheet.CopyTo(UniqueName(source.Name)));
            copy.CopyModelsFrom(source);
            sheets.Add(copy);
            return copy.Index;
        }

        public void RemoveAt(int index)
        {
            Worksheet sheet = this[index];
            sheet.Sheet.Delete();
            sheets.Remove(sheet);
        }

        public void RemoveAt(string sheetName)
        {
            Worksheet sheet = this[sheetName];
            if (sheet != null) RemoveAt(sheet.Index);
        }

        /// <summary>Orders the sheets by name.</summary>
        public void SortNames()
        {
            var ordered = sheets.OrderBy(s => s.Name, StringComparer.OrdinalIgnoreCase).ToList();
            for (int i = 0; i < ordered.Count; i++) ordered[i].Sheet.Position = i + 1;
        }

        internal string UniqueName(string name)
        {
            for (int n = 2; ; n++)
            {
                string suffix = " (" + n + ")";
                string candidate = (name.Length + suffix.Length > 31 ? name.Substring(0, 31 - suffix.Length) : name) + suffix;
                if (this[candidate] == null) return candidate;
            }
        }

        public IEnumerator GetEnumerator() => Sheets.GetEnumerator();
    }
}
