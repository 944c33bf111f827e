// Stand-in for Aspose.Cells.Name: a defined name of the ClosedXML workbook, of the workbook (SheetIndex 0) or of
// one sheet (SheetIndex is its 1-based place); its text, what it refers to and the cells it names.
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Name
    {
        private readonly Workbook workbook;
        private IXLDefinedName name;
        private readonly IXLDefinedNames owner;

        internal Name(Workbook workbook, IXLDefinedName name, IXLDefinedNames owner, int sheetIndex)
        {
            this.workbook = workbook; this.name = name; this.owner = owner; SheetIndex = sheetIndex;
        }

        public int SheetIndex { get; }

        /// <summary>The name; setting it renames the defined name.</summary>
        public string Text
        {
            get { return name.Name; }
            set
            {
                string refersTo = name.RefersTo;
                name.Delete();
                name = owner.Add(value, refersTo);
            }
        }

        /// <summary>The reference with its "=", e.g. "=Sheet1!$A$1".</summary>
        public string RefersTo => name.RefersTo.StartsWith("=") ? name.RefersTo : "=" + name.RefersTo;

        public Range GetRange() => GetRanges()?.FirstOrDefault();

        public Range[] GetRanges()
        {
            var ranges = new List<Range>();
            foreach (IXLRange r in name.Ranges)
            {
                Worksheet sheet = workbook.Worksheets.Wrap(r.Worksheet);
                if (sheet == null) continue;
                var a = r.RangeAddress;
                ranges.Add(new Range(sheet, a.FirstAddress.RowNumber - 1, a.FirstAddress.ColumnNumber - 1, r.RowCount(), r.ColumnCount()));
            }
            return ranges.Count == 0 ? null : ranges.ToArray();
        }

        internal void Delete() => name.Delete();
    }
}
