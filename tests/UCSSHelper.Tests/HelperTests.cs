using System.IO;
using ClosedXML.Excel;
using UCSSHelper;
using Xunit;

namespace UCSSHelper.Tests
{
    public class HelperTests
    {
        // The helper reads its workbook once, from db/files/cisco/UCSS beside its assembly: write it there first.
        static HelperTests()
        {
            string dir = Path.Combine(Path.GetDirectoryName(typeof(Helper).Assembly.Location), "db", "files", "cisco", "UCSS");
            Directory.CreateDirectory(dir);
            using (var book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.AddWorksheet("UCSS");
                object[][] rows =
                {
                    new object[] { "Key", "Source", "Parent", "Duration", "", "", "", "3Y name" },
                    new object[] { "1", "UCSS-UCM-1Y", "CUCM-PARENT", 12, "", "", "", "UCSS-UCM-3Y" },
                    new object[] { "2", "UCSS-UCC-1Y", "CUCM-PARENT", 12, "", "", "", "UCSS-UCC-3Y" },
                    new object[] { "3", "UCSS-UCC-1Y", "CUCM-PARENT", 36, "", "", "", "UCSS-UCC-3Y-B" },
                    new object[] { "4", "UCSS-UNITY-1Y", "UNITY-PARENT", "n/a", "", "", "", "UCSS-UNITY-3Y" },
                    new object[] { "", "(retired products below)", "", "", "", "", "", "" },
                    new object[] { "6", "UCSS-LATE-1Y", "LATE-PARENT", 12, "", "", "", "UCSS-LATE-3Y" },
                };
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (!(rows[r][c] is string s && s.Length == 0))
                            sheet.Cell(r + 1, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                book.SaveAs(Path.Combine(dir, "UCSS_Lookup_Data.xlsx"));
            }
        }

        [Fact]
        public void Lookup_GivesThreeYearProductsOfAParent()
        {
            var map = Helper.GetParentToUCCS3DFrom1D("CUCM-PARENT");

            Assert.Equal(2, map.Count);
            Assert.Equal("UCSS-UCM-3Y", map["UCSS-UCM-1Y"].ProductName);
            Assert.Equal(12, map["UCSS-UCM-1Y"].Duration);
            // a source repeated under one parent keeps its last row
            Assert.Equal("UCSS-UCC-3Y-B", map["UCSS-UCC-1Y"].ProductName);
            Assert.Equal(36, map["UCSS-UCC-1Y"].Duration);
        }

        [Fact]
        public void RowWithoutNumericDuration_AndRowsAfterAGap_AreNotLoaded()
        {
            Assert.Null(Helper.GetParentToUCCS3DFrom1D("UNITY-PARENT"));
            Assert.Null(Helper.GetParentToUCCS3DFrom1D("LATE-PARENT"));
        }
    }
}
