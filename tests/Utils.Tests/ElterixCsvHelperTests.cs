/*
 * Reads a replace-logic CSV through the helper and checks the dictionary it builds. That
 * dictionary is keyed by report group and then by the first column, and holds the remaining short
 * and bind names. The file is written to a new temp folder, and the tests also check the comma
 * splitter and the row and column counters.
 */
using System;
using System.IO;
using Xunit;

namespace Utils.Tests
{
    public class ElterixCsvHelperTests
    {
        [Fact]
        public void ReadsTheReplaceLogicByReportGroupAndSkipsRemarks()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllLines(Path.Combine(dir, "replace.csv"), new[]
            {
                "REM tp2d name,short name,report groups,bind name",
                "Router,RTR,10;20,RouterBind",
                "Switch,SW,20,SwitchBind",
                "Switch,SW2,20,SwitchBind2",
            });

            var logic = Elterix_CSV_Helper.CreateReplaceLogicDictionaryfromCSV("replace.csv", dir, 4);

            // The REM line is skipped. Router's group field 10;20 is split on the semicolon, so
            // Router is entered under both groups.
            Assert.Equal(new[] { "10", "20" }, logic.Keys);
            Assert.Equal(new[] { "RTR", "RouterBind" }, logic["10"]["Router"]);
            // Both Switch rows share group 20 and key Switch, and the later row wins: SW2 and
            // SwitchBind2.
            Assert.Equal(new[] { "SW2", "SwitchBind2" }, logic["20"]["Switch"]);
            Assert.Null(Elterix_CSV_Helper.CreateReplaceLogicDictionaryfromCSV("missing.csv", dir, 4));
            // Commas inside double quotes stay in one field, and the quotes are dropped.
            Assert.Equal(new[] { "a", "b,c", "d" }, System.Linq.Enumerable.Take(Elterix_CSV_Helper.splitByComma("a,\"b,c\",d"), 3));
        }

        [Fact]
        public void ReadsBlankLinesShortRowsAndAClosingQuotedField()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllLines(Path.Combine(dir, "replace.csv"), new[] { "Router,RTR,10,RouterBind", "", "Switch,SW", "Hub,HB,20,HubBind" });

            var logic = Elterix_CSV_Helper.CreateReplaceLogicDictionaryfromCSV("replace.csv", dir, 4);

            // The blank line and the two-field row Switch,SW add no group, so only 10 from Router
            // and 20 from Hub remain.
            Assert.Equal(new[] { "10", "20" }, logic.Keys);
            Assert.Equal(new[] { "a", "b,c" }, System.Linq.Enumerable.Take(Elterix_CSV_Helper.splitByComma("a,\"b,c\""), 2));
            using (var sr = new StreamReader(Path.Combine(dir, "replace.csv")))
                Assert.Equal(4, Elterix_CSV_Helper.GetNumberRowsCSV(sr));
            using (var sr = new StreamReader(Path.Combine(dir, "replace.csv")))
                Assert.Equal(4, Elterix_CSV_Helper.GetNumberColsCSV(sr));
        }
    }
}
