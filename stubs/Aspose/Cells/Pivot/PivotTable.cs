// Stand-in for Aspose.Cells.Pivot.PivotTable: its fields, by their 0-based place in the source, go to the row,
// column or data (summed) area of the ClosedXML pivot table.
using ClosedXML.Excel;

namespace Aspose.Cells.Pivot
{
    public class PivotTable
    {
        private readonly IXLPivotTable table;
        private readonly IXLRange source;

        internal PivotTable(IXLPivotTable table, IXLRange source) { this.table = table; this.source = source; }

        public int AddFieldToArea(PivotFieldType fieldType, int baseFieldIndex)
        {
            string name = source.FirstRow().Cell(baseFieldIndex + 1).GetString();
            switch (fieldType)
            {
                case PivotFieldType.Row: table.RowLabels.Add(name); break;
                case PivotFieldType.Column: table.ColumnLabels.Add(name); break;
                case PivotFieldType.Page: table.ReportFilters.Add(name); break;
                default: table.Values.Add(name).SetSummaryFormula(XLPivotSummary.Sum); break;
            }
            return baseFieldIndex;
        }
    }
}
