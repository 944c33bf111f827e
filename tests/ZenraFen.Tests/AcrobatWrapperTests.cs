/*
 * Builds a two-sheet Excel report with ClosedXML, converts it to PDF and checks the PDF text for
 * each sheet's content and for the page size.
 */
using System;
using System.IO;
using ClosedXML.Excel;
using Xunit;
using ZenraFen;

public class AcrobatWrapperTests : IDisposable
{
    private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdf-" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose() { Directory.Delete(_dir, true); }

    [Fact]
    public void ExcelReportBecomesPdfWithEveryRow()
    {
        string report = Path.Combine(_dir, "BOM report.xlsx");
        using (var book = new XLWorkbook())
        {
            var bom = book.Worksheets.Add("BOM");
            bom.Cell(1, 1).Value = "Device"; bom.Cell(1, 2).Value = "Qty"; bom.Cell(1, 3).Value = "Price";
            bom.Cell(2, 1).Value = "Router 2901"; bom.Cell(2, 2).Value = 2; bom.Cell(2, 3).Value = 1250.5;
            // The formula's result appears in the PDF: 4 × 300 gives 1200 on the Switch row.
            bom.Cell(3, 1).Value = "Switch 2960"; bom.Cell(3, 2).Value = 4; bom.Cell(3, 3).FormulaA1 = "B3*300";
            book.Worksheets.Add("Sites").Cell(1, 1).Value = "Paris";
            book.SaveAs(report);
        }

        Assert.True(AcrobatWrapper.createInstance().ConvertExcelToPDF(report, false));

        // The PDF is written beside the report, with the extension changed to .pdf.
        string pdf = File.ReadAllText(Path.Combine(_dir, "BOM report.pdf"));
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains("Router 2901", pdf);
        Assert.Contains("Switch 2960  4    1200", pdf);
        Assert.Contains("(Paris)", pdf);
        // 842 by 595 points is an A4 page in landscape.
        Assert.Contains("/MediaBox [0 0 842 595]", pdf);
    }
}
