// Stand-in for Aspose.Cells.Pivot.PivotTableCollection: pivot tables added to a sheet over a block of another
// sheet (first row: the field names), made as ClosedXML pivot tables.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace Aspose.Cells.Pivot
{
    public class PivotTableCollection
    {
        private readonly Worksheet sheet;
        private readonly List<PivotTable> items = new List<PivotTable>();

        internal PivotTableCollection(Worksheet sheet) { this.sheet = sheet; }

        public PivotTable this[int index] => items[index];

        public int Count => items.Count;

        /// <summary>sourceData as "=Sheet!B10:E42", destCellName as "A3".</summary>
        public int Add(string sourceData, string destCellName, string tableName)
        {
            string source = sourceData.TrimStart('=');
            int bang = source.LastIndexOf('!');
            string sheetName = source.Substring(0, bang).Trim('\'');
            IXLRange range = sheet.Sheet.Workbook.Worksheet(sheetName).Range(source.Substring(bang + 1).Replace("$", ""));
            items.Add(new PivotTable(sheet.Sheet.PivotTables.Add(tableName, sheet.Sheet.Cell(destCellName), range), range));
            return items.Count - 1;
        }
    }
}
