/*
 * Runs elterixReport.GenerateReportDotNet on a template written by BomTemplate.Make and the XML in
 * Bom.xml, then reads the saved workbook back with ClosedXML. Each test works in its own temporary
 * folder, which Dispose deletes. Some tests first edit the template or the XML to reach one case.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using ClosedXML.Excel;
using Xunit;

namespace galtaTia.Tests
{
    public class elterixReportTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder named from
        /// a GUID.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bom-" + Guid.NewGuid().ToString("N"))).FullName;
        readonly string xml = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(elterixReportTests).Assembly.Location), "Bom.xml"));

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void AReportThatCannotBeSaved_ReturnsAnErrorCode()
        {
            // The template is written first, so the only path that can fail is the report path, a
            // folder named Report.xltx.
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));
            // The report is to be saved under the name of a folder.
            string report = Directory.CreateDirectory(Path.Combine(dir, "Report.xltx")).FullName;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // status must be assigned before it is passed by ref.
            short status = 0, result;
            try
            {
                // Paths are passed with backslash separators. The fourth argument is the report
                // path, which the other tests leave empty.
                result = elterixReport.GenerateReportDotNet(xml, Path.Combine(dir, "BOM.xltx").Replace('/', '\\'), 1, report.Replace('/', '\\'), 0, 0,
                    Path.Combine(dir, "out").Replace('/', '\\'), "EXCEL", "", 0, 0, 0, "", "", ref status);
            }
            finally
            {
                // A failed report leaves the thread's culture as it set it.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal(1004, result);
            // The same code comes back both as the return value and through the ref status.
            Assert.Equal(1004, status);
        }

        [Fact]
        public void ATemplateWithAnEmptyTitleCell_SkipsItsSection_AndSavesTheReport()
        {
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));
            using (var book = new XLWorkbook(Path.Combine(dir, "BOM.xltx")))
            {
                // Cell B1 on the first sheet is cleared and the template is saved in place before
                // the report reads it.
                book.Worksheet(1).Cell("B1").Clear();
                book.Save();
            }
            short status = 0;

            Assert.Equal(0, elterixReport.GenerateReportDotNet(xml, Path.Combine(dir, "BOM.xltx").Replace('/', '\\'), 1, "", 0, 0,
                Path.Combine(dir, "out").Replace('/', '\\'), "EXCEL", "", 0, 0, 0, "", "", ref status));

            // The output keeps the template's file name inside the out folder.
            using (var book = new XLWorkbook(Path.Combine(dir, "out", "BOM.xltx")))
                Assert.Equal("starttable", book.Worksheet(1).Cell("A6").GetString());
        }

        [Fact]
        public void ATableOfContentsLink_ShowsACaptionWithQuotes()
        {
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));
            using (var book = new XLWorkbook(Path.Combine(dir, "BOM.xltx")))
            {
                IXLWorksheet s = book.Worksheet(1);
                // Inserting a row above row 8 shifts the rows below it down by one before A8 and
                // the header block at rows 15 to 17 are filled in.
                s.Row(8).InsertRowsAbove(1);
                s.Cell("A8").Value = "rack";
                s.Cell("A15").Value = "site.Header.Begin";
                s.Cell("B16").Value = "Contents";
                book.DefinedNames.Add("ELTERIX.HyperLink", s.Range("B16"));
                s.Cell("A17").Value = "site.Header.End";
                book.Save();
            }
            // Each Replace needs its exact text in Bom.xml, or it changes nothing. The site gains
            // createTOC and a header field, and its items are split into Rack "A" (written with
            // &quot;) and Rack B.
            string report = xml.Replace("<group name=\"site\" subTotal=\"1\" />",
                    "<group name=\"site\" subTotal=\"1\" createTOC=\"1\"><fields><field name=\"header\" dxName=\"Site\" position=\"Body\" /></fields></group><group name=\"rack\" />")
                .Replace("<node group=\"site\" header=\"Building A\">", "<node group=\"site\" header=\"Building A\"><node group=\"rack\" header=\"Rack &quot;A&quot;\">")
                .Replace("<node modelCatalogNum=\"ISR4331/K9\"", "</node><node group=\"rack\" header=\"Rack B\"><node modelCatalogNum=\"ISR4331/K9\"")
                .Replace("unitPrice1=\"3100\" />", "unitPrice1=\"3100\" /></node>");
            short status = 0;

            Assert.Equal(0, elterixReport.GenerateReportDotNet(report, Path.Combine(dir, "BOM.xltx").Replace('/', '\\'), 1, "", 0, 0,
                Path.Combine(dir, "out").Replace('/', '\\'), "EXCEL", "", 0, 0, 0, "", "", ref status));

            using (var book = new XLWorkbook(Path.Combine(dir, "out", "BOM.xltx")))
            {
                // The site's contents: a link to each rack's row.
                Assert.Equal("Rack \"A\"", book.Worksheet(1).Cell("B8").GetString());
                // The second rack's link is on the next row.
                Assert.Equal("Rack B", book.Worksheet(1).Cell("B9").GetString());
            }
        }
    }
}
