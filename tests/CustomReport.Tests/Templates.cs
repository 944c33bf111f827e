using System.IO;
using ClosedXML.Excel;

namespace CustomReport.Tests
{
    /// <summary>
    /// Writes what the wizard finds installed beside the program: the master template (every field and grouping
    /// level a report can have), the base template of new reports (a few of them), both as the report engine reads
    /// templates (row tags in column A, the parameters in the hidden "reportDef" row), and the configuration's
    /// defaults.
    /// </summary>
    public static class Templates
    {
        public const string Master =
            "<SolbetiaBomParameters version=\"8.0\"><bomFields>"
            + "<bomField name=\"modelCatalogNum\" dxName=\"Catalog #\" group=\"General\" mandatory=\"1\" format=\"Text\"/>"
            + "<bomField name=\"description\" dxName=\"Description\" group=\"General\" format=\"Text\"/>"
            + "<bomField name=\"quantity\" dxName=\"Quantity\" group=\"General\" format=\"Number\"/>"
            + "<bomField name=\"vendorName\" dxName=\"Vendor\" group=\"General\" format=\"Text\"/>"
            + "<bomField name=\"unitPrice1\" dxName=\"Unit Price\" group=\"Discounts\" format=\"Number\"/>"
            + "<bomField name=\"discount\" dxName=\"Discount [%]\" group=\"Discounts\" format=\"Number\"/>"
            + "<bomField name=\"finalPrice1\" dxName=\"Final Price\" group=\"Discounts\" format=\"Number\"/>"
            + "<bomField name=\"price1\" dxName=\"Total Price\" group=\"Discounts\" format=\"Number\" total=\"1\"/>"
            + "<bomField name=\"annualPrice\" dxName=\"Annual Price\" group=\"Services\" format=\"Number\"/>"
            + "<bomField name=\"duration\" dxName=\"Duration [Month]\" group=\"Services\" format=\"Number\"/>"
            + "</bomFields><bomGrouping>"
            + "<group name=\"site\" dxName=\"Site\"/><group name=\"chassis\" dxName=\"Chassis\"/>"
            + "<group name=\"options\" dxName=\"Options\"/><group name=\"vendor\" dxName=\"Vendor\"/>"
            + "</bomGrouping><bomGroupingAttributes Type=\"Tree,Flat\" Indent=\"0\"/></SolbetiaBomParameters>";

        public const string Base =
            "<SolbetiaBomParameters version=\"8.0\" includeBundleItems=\"1\"><bomFields>"
            + "<bomField name=\"modelCatalogNum\" dxName=\"Catalog #\" format=\"Text\"/>"
            + "<bomField name=\"description\" dxName=\"Description\" format=\"Text\"/>"
            + "<bomField name=\"quantity\" dxName=\"Quantity\" format=\"Number\"/>"
            + "<bomField name=\"unitPrice1\" dxName=\"Unit Price\" format=\"Number\"/>"
            + "</bomFields><bomGrouping><group name=\"site\" dxName=\"Site\" subTotal=\"1\"/></bomGrouping></SolbetiaBomParameters>";

        /// <summary>
        /// The templates in Db\Files\SYSTEM\CustomizeTemplates, where the wizard finds the master; the configuration's
        /// defaults in Db\Files\PREFERENCES, naming the base template as the one new reports copy. Gives its path.
        /// </summary>
        public static string Make(string folder)
        {
            string templates = Path.Combine(folder, "Db", "Files", "SYSTEM", "CustomizeTemplates");
            string preferences = Path.Combine(folder, "Db", "Files", "PREFERENCES");
            Directory.CreateDirectory(templates);
            Directory.CreateDirectory(preferences);
            string basePath = Path.Combine(templates, "Bill_of_Materials_Customize.xltx");
            Write(Path.Combine(templates, "Template.xlt"), Master, new[] { "Catalog #", "Description", "Quantity" });
            Write(basePath, Base, new[] { "Catalog #", "Description", "Quantity", "Unit Price" });
            File.WriteAllText(Path.Combine(preferences, "DXConfiguration.xml"), "<DXConfiguration><CustomizeReport>"
                + "<CopyTemplatePath>" + basePath + "</CopyTemplatePath>"
                + "<PriceTemplatePath>" + Path.Combine(templates, "Price.xltx") + "</PriceTemplatePath>"
                + "</CustomizeReport></DXConfiguration>");
            return basePath;
        }

        private static void Write(string path, string parameters, string[] titles)
        {
            using (var book = new XLWorkbook())
            {
                IXLWorksheet s = book.AddWorksheet("BOM");
                s.Cell("B1").Value = "Bill of Materials";
                s.Cell("A2").Value = "projectName";
                s.Cell("B2").Value = "Project:";
                s.Cell("A3").Value = "starttable";
                for (int c = 0; c < titles.Length; c++)
                {
                    s.Cell(3, c + 2).Value = titles[c];
                    s.Cell(3, c + 2).Style.Font.Bold = true;
                }
                s.Cell("A4").Value = "site";
                s.Cell("A5").Value = "lineitem";
                for (int c = 0; c < titles.Length; c++)
                    if (titles[c] == "Quantity" || titles[c] == "Unit Price")
                        s.Cell(5, c + 2).Style.NumberFormat.Format = titles[c] == "Quantity" ? "0" : "#,##0.00";
                s.Cell("A6").Value = "site.total";
                s.Cell("A7").Value = "project.total";
                s.Cell("B7").Value = "Grand total";
                s.Cell("A8").Value = "endtable";
                s.Cell("A9").Value = "reportDef";
                s.Cell("B9").Value = parameters;
                s.Row(9).Hide();
                using (Stream stream = File.Create(path))
                    book.SaveAs(stream);
            }
        }
    }
}
