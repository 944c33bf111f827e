/*
 * Checks that a price1 given in the report data overrides the template's quantity-times-unit-price
 * formula for that one line item, while the next item keeps its formula and the subtotal sums the
 * kept value.
 */
using System;
using System.IO;
using ClosedXML.Excel;
using Xunit;

namespace galtaTia.Tests
{
    public class BomExcelTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bom-" + Guid.NewGuid().ToString("N"))).FullName;
        readonly string xml = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(BomExcelTests).Assembly.Location), "Bom.xml"));

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void ALineItemTotalGivenByTheDataIsKeptOverTheTemplatesFormula()
        {
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));
            // Only the item with quantity 2 and unit price 5200 gets price1; by formula it would
            // total 2 × 5200 = 10400.
            string report = xml.Replace("quantity=\"2\" unitPrice1=\"5200\"", "quantity=\"2\" unitPrice1=\"5200\" price1=\"9000\"");
            short status = 0;

            Assert.Equal(0, elterixReport.GenerateReportDotNet(report, Path.Combine(dir, "BOM.xltx").Replace('/', '\\'), 1, "", 0, 0,
                Path.Combine(dir, "out").Replace('/', '\\'), "EXCEL", "", 0, 0, 0, "", "", ref status));

            using (var book = new XLWorkbook(Path.Combine(dir, "out", "BOM.xltx")))
            {
                IXLWorksheet s = book.Worksheet(1);
                Assert.Equal(9000, s.Cell("C8").GetDouble());
                Assert.Equal(3100, s.Cell("C9").GetDouble());
                // The formula, written for row 8 in the template, is shifted to this item's row.
                Assert.Equal("D9*E9", s.Cell("C9").FormulaA1);
                // Site subtotal: 9000 + 3100 = 12100.
                Assert.Equal(12100, s.Cell("C10").GetDouble());
            }
        }
    }
}
