/*
 * Runs the report engine on Bom.xml with the template BomTemplate writes, then reads the workbook
 * it saves under out, named after the template. Each test gets its own temporary folder through
 * the fields, which xUnit builds anew for every test and Dispose removes. Generate fixes every
 * engine argument except the report text and the template path.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace galtaTia.Tests
{
    public class ReportTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bom-" + Guid.NewGuid().ToString("N"))).FullName;
        readonly string xml = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), "Bom.xml"));

        public void Dispose() => Directory.Delete(dir, true);

        // The engine takes Windows paths (it cuts the template's name at the last backslash); the tests run
        // with MONO_IOMAP=all, which maps them.
        string Win(string path) => path.Replace('/', '\\');

        short Generate(string report, string template)
        {
            short status = 0;
            // As the report process calls it: silent (guiMode 1), Excel, not opened.
            return elterixReport.GenerateReportDotNet(report, Win(template), 1, "", 0, 0, Win(Path.Combine(dir, "out")),
                "EXCEL", "", 0, 0, 0, "", "", ref status);
        }

        [Fact]
        public void Report_ListsSitesAndItems_WithSubtotalsAndGrandTotal()
        {
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));

            Assert.Equal(0, Generate(xml, Path.Combine(dir, "BOM.xltx")));

            using (var book = new XLWorkbook(Path.Combine(dir, "out", "BOM.xltx")))
            {
                // Without a sheet break, all rows land on one sheet named Report.
                Assert.Equal(new[] { "Report" }, book.Worksheets.Select(s => s.Name));
                IXLWorksheet s = book.Worksheet(1);
                // Header values go to column C of their tag rows, next to the labels in B.
                Assert.Equal("Campus", s.Cell("C2").GetString());
                Assert.Equal("USD", s.Cell("C3").GetString());
                // no freeze date: its row went; one row per price list
                Assert.Equal("Cisco - Global list 2024", s.Cell("C4").GetString());
                Assert.Equal("HPE - EMEA list", s.Cell("C5").GetString());
                Assert.Equal(DateTime.Today.ToString("MM/dd/yy"), s.Cell("D1").GetString());
                // Row 7 is the first site's group row, and B7 stays bold as in the design row.
                Assert.Equal("Building A", s.Cell("B7").GetString());
                Assert.Equal("C9300-24T", s.Cell("B8").GetString());
                Assert.Equal(10400, s.Cell("C8").GetDouble());
                // Building A holds rows 8 and 9, so its subtotal sits in row 10: 10400 + 3100 =
                // 13500.
                Assert.Equal(13500, s.Cell("C10").GetDouble());
                Assert.Equal("Data Center", s.Cell("B11").GetString());
                Assert.Equal(12300, s.Cell("C13").GetDouble());
                // Data Center has one item (row 12) and its subtotal in row 13; the grand total
                // 13500 + 12300 = 25800 follows, with the currency added to its label.
                Assert.Equal("Grand total(USD)", s.Cell("B14").GetString());
                Assert.Equal(25800, s.Cell("C14").GetDouble());
                // endtable takes row 15, so the notes row moves from 12 to 16.
                Assert.Equal("Prices are list prices.", s.Cell("B16").GetString());
                Assert.True(s.Cell("B7").Style.Font.Bold);
            }
        }

        [Fact]
        public void SheetBreakPerSite_GivesASheetEach_AndTheGrandTotalOnTheLast()
        {
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));

            Assert.Equal(0, Generate(xml.Replace("<group name=\"site\" subTotal=\"1\" />", "<group name=\"site\" subTotal=\"1\" sheetBreak=\"1\" />"),
                Path.Combine(dir, "BOM.xltx")));

            using (var book = new XLWorkbook(Path.Combine(dir, "out", "BOM.xltx")))
            {
                // With sheetBreak, each site gets a sheet named after it.
                Assert.Equal(new[] { "Building A", "Data Center" }, book.Worksheets.Select(s => s.Name));
                Assert.Equal(13500, book.Worksheet("Building A").Cell("C10").GetDouble());
                Assert.Equal("Grand total(USD)", book.Worksheet("Data Center").Cell("B10").GetString());
                // On its own sheet Data Center fills rows 7 to 9, so the grand total follows in
                // row 10.
                Assert.Equal(25800, book.Worksheet("Data Center").Cell("C10").GetDouble());
            }
        }

        [Fact]
        public void MissingTemplate_Returns1005_AndWritesNothing()
        {
            Assert.Equal(1005, Generate(xml, Path.Combine(dir, "Missing.xltx")));
            // GetFiles throws when the folder is absent, so this also needs out to exist after the
            // failed call.
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "out")));
        }
    }
}
