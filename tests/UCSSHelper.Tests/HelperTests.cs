/*
 * Tests the helper that maps a parent product to its one-year subscriptions and their three-year
 * counterparts. One test reads the workbook shipped beside the build. The others call a second
 * copy of the helper assembly, loaded from a folder of its own next to a workbook that the static
 * constructor writes, so those calls see the written rows. The copy's results are read through
 * IDictionary and property lookups by name, because their types belong to the separately loaded
 * assembly.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using UCSSHelper;
using Xunit;

namespace UCSSHelper.Tests
{
    public class HelperTests
    {
        // The helper reads its workbook once, from db/files/cisco/UCSS beside its assembly. Its rules are tried on a
        // copy of the helper in a folder of its own, beside a workbook written here; the shipped one stays beside the build.
        private static readonly MethodInfo CopyLookup;

        static HelperTests()
        {
            // The copy goes in a "rules" folder under the test output, and the workbook goes under
            // the same relative sub-folder that the helper looks in.
            string copy = Path.Combine(Path.GetDirectoryName(typeof(HelperTests).Assembly.Location), "rules");
            string dir = Path.Combine(copy, "db", "files", "cisco", "UCSS");
            Directory.CreateDirectory(dir);
            // Overwrite is true, so a rerun replaces a copy left by an earlier run.
            File.Copy(typeof(Helper).Assembly.Location, Path.Combine(copy, "UCSSHelper.dll"), true);
            using (var book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.AddWorksheet("UCSS");
                // The first row is a header. The rows keyed 2 and 3 share a source and a parent,
                // the row keyed 4 has a text duration, and a row with an empty key comes before
                // the row keyed 6. The tests below expect each of these cases to be handled
                // differently.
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
            // Assembly.LoadFile loads the copy by path as a distinct assembly, so its Helper type
            // is not the one referenced at compile time, and the method has to be found by
            // reflection.
            CopyLookup = Assembly.LoadFile(Path.Combine(copy, "UCSSHelper.dll")).GetType("UCSSHelper.Helper").GetMethod("GetParentToUCCS3DFrom1D");
        }

        /// <summary>
        /// The copied helper returns null when it finds no loaded row for the parent, as the last
        /// test shows.
        /// </summary>
        private static IDictionary Lookup(string parent) => (IDictionary)CopyLookup.Invoke(null, new object[] { parent });

        /// <summary>
        /// Reads a property by name from the value stored under a source key, because that value's
        /// type comes from the separately loaded assembly.
        /// </summary>
        private static object Info(IDictionary map, string source, string name) => map[source].GetType().GetProperty(name).GetValue(map[source]);

        [Fact]
        public void TheShippedWorkbookMapsAProductsOneYearSubscriptions()
        {
            var map = Helper.GetParentToUCCS3DFrom1D("CM-12-K9");

            // The keys are sorted because the order of the dictionary is not part of the check.
            Assert.Equal(new[] { "UCSS-CM-1Y", "UCSS-VM-1Y" }, map.Keys.OrderBy(k => k));
            Assert.Equal("UCSS-CM-3Y", map["UCSS-CM-1Y"].ProductName);
            Assert.Equal(12, map["UCSS-CM-1Y"].Duration);
        }

        [Fact]
        public void Lookup_GivesThreeYearProductsOfAParent()
        {
            var map = Lookup("CUCM-PARENT");

            Assert.Equal(2, map.Count);
            Assert.Equal("UCSS-UCM-3Y", Info(map, "UCSS-UCM-1Y", "ProductName"));
            Assert.Equal(12, Info(map, "UCSS-UCM-1Y", "Duration"));
            // a source repeated under one parent keeps its last row
            Assert.Equal("UCSS-UCC-3Y-B", Info(map, "UCSS-UCC-1Y", "ProductName"));
            Assert.Equal(36, Info(map, "UCSS-UCC-1Y", "Duration"));
        }

        [Fact]
        public void RowWithoutNumericDuration_AndRowsAfterAGap_AreNotLoaded()
        {
            // The only UNITY-PARENT row has "n/a" as its duration, and the LATE-PARENT row follows
            // the empty-key row, so both lookups give null.
            Assert.Null(Lookup("UNITY-PARENT"));
            Assert.Null(Lookup("LATE-PARENT"));
        }
    }
}
