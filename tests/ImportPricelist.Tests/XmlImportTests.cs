/*
 * Imports a user's price-list XML through XmlWrapper.ImportUserXmlFile against a report database
 * built from SQL scripts in a temp folder for each instance. Import wraps the given product
 * elements in a fixed pricelist header with customer, currency, pricing ID and extract date, and
 * returns the wrapper's result. The first test reads the PL.csv that the import writes in the same
 * folder.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace ImportPricelist.Tests
{
    /// <summary>A user's price-list XML imported silently, as the price-list selection does for a path it is given.</summary>
    public class XmlImportTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(XmlImportTests).Assembly.Location);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xmlimport-" + Guid.NewGuid().ToString("N"));

        public XmlImportTests()
        {
            Directory.CreateDirectory(folder);
            MakeDb("Library.sql", Path.Combine(Dir, "Library.sqlite"));
            MakeDb("Report.sql", Path.Combine(folder, "report.mdb"));
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep files open, so the pools are cleared before the
            // folder is deleted.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private static void MakeDb(string script, string path)
        {
            // Deleting the file first means each script runs against an empty database.
            // Library.sqlite lives in the shared output folder and is rebuilt for every test.
            File.Delete(path);
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + path))
            using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Dir, script)), c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private EImportResult Import(string products)
        {
            string xml = Path.Combine(folder, "user.xml");
            File.WriteAllText(xml, "<pricelist><MinotraCustomerId>C1</MinotraCustomerId><CurrencyCode>USD</CurrencyCode><PricingId id=\"P7\"/>" +
                                   "<ExtractDate>20240131</ExtractDate>" + products + "</pricelist>");
            bool completed = false;
            return new XmlWrapper(Path.Combine(folder, "report.mdb")).ImportUserXmlFile(xml, true, ref completed);
        }

        [Fact]
        public void AProductWithoutTheDiscountableElementIsWrittenAsNotDiscountable()
        {
            Import("<product id=\"J179\"><discountable>TRUE</discountable><pricing><price>210</price></pricing></product>" +
                   "<product id=\"DS-64\"><pricing><price>380.25</price></pricing></product>");

            string csv = File.ReadAllText(Path.Combine(folder, "PL.csv"));
            // A discountable value of TRUE becomes Yes and a missing element becomes No; two empty
            // quoted columns sit between the ID and the price.
            Assert.Contains("\"J179\",\"\",\"\",\"210\",\"Customer Price Lists\",\"Yes\"", csv);
            Assert.Contains("\"DS-64\",\"\",\"\",\"380.25\",\"Customer Price Lists\",\"No\"", csv);
        }

        [Fact]
        public void AnImportThatThrowsIsReportedAsFailed()
        {
            // A pricing element with no price makes the import fail, and the test expects that to
            // come back as Failed, not as an exception.
            Assert.Equal(EImportResult.Failed, Import("<product id=\"J179\"><discountable>TRUE</discountable><pricing></pricing></product>"));
        }
    }
}
