// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter (Infragistics Windows Forms):
// writes a grid's visible columns (captions as the first row) and its rows not hidden, as an Excel XML
// spreadsheet (SpreadsheetML), which Excel opens, and gives the workbook written.
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter() { }

        public UltraGridExcelExporter(IContainer container) { container?.Add(this); }

        public Infragistics.Excel.Workbook Export(UltraGrid grid, string fileName)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var columns = grid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Where(c => !c.Hidden).OrderBy(c => c.Index).ToList();
            XElement Row(System.Collections.Generic.IEnumerable<string> cells) =>
                new XElement(ss + "Row", cells.Select(t => new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), t ?? ""))));
            var table = new XElement(ss + "Table", Row(columns.Select(c => c.Header.Caption ?? c.Key)));
            foreach (UltraGridRow row in grid.Rows)
                if (!row.Hidden) table.Add(Row(columns.Select(c => row.Cells[c.Key].Text)));
            new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss), new XElement(ss + "Worksheet", new XAttribute(ss + "Name", "Sheet1"), table)))
                .Save(fileName);
            return new Infragistics.Excel.Workbook(fileName);
        }
    }
}
