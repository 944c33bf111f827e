using ClosedXML.Excel;

namespace galtaTia.Tests
{
    /// <summary>
    /// Writes a BOM report template as the engine reads it: row tags in column A (header fields above
    /// "starttable", then one design row per group, line item and total, "endtable", then the footer),
    /// a title in B1 and the print date (=NOW()) in D1.
    /// </summary>
    public static class BomTemplate
    {
        public static void Make(string path)
        {
            using (var book = new XLWorkbook())
            {
                IXLWorksheet s = book.AddWorksheet("BOM");
                s.Cell("B1").Value = "Bill of Materials";
                s.Cell("D1").FormulaA1 = "NOW()";
                s.Cell("D1").Style.NumberFormat.Format = "mm/dd/yy";
                string[][] header =
                {
                    new[] { "projectName", "Project:" }, new[] { "currency", "Currency:" },
                    new[] { "freezePriceDate", "Prices frozen on:" }, new[] { "includePL", "Price list:" },
                    new[] { "starttable", "Catalog #", "Total", "Qty", "Unit price" },
                };
                for (int r = 0; r < header.Length; r++)
                    for (int c = 0; c < header[r].Length; c++)
                        s.Cell(r + 2, c + 1).Value = header[r][c];
                s.Cell("A7").Value = "site";
                s.Cell("B7").Style.Font.Bold = true;
                s.Cell("A8").Value = "lineitem";
                s.Cell("C8").FormulaA1 = "D8*E8";
                s.Cell("E8").Style.NumberFormat.Format = "#,##0.00";
                s.Cell("A9").Value = "site.total";
                s.Cell("A10").Value = "project.total";
                s.Cell("B10").Value = "Grand total";
                s.Cell("A11").Value = "endtable";
                s.Cell("A12").Value = "notes";
                s.Cell("B12").Value = "Prices are list prices.";
                book.SaveAs(path);
            }
        }
    }
}
