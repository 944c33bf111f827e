/*
 * Runs the discovery engine and its helpers through five xUnit facts, each building its own input
 * and asserting on what comes out. The inputs are a JSON config written to a per-test temp folder,
 * an in-memory list of scope ranges, a DataTable of entity rows, an inventory XML string, and an
 * .xlsx built with the Open XML SDK. The full discovery run goes through
 * BatchRunner.RunDiscoveryLogic, which writes its nodes to a SQLite file that is read back once
 * the engine's handle is closed. Discovery holds static state, so the constructor creates the
 * folder and Dispose closes the database and clears the device lists before deleting it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.General.Ranges;
using NDEngine.Juniper;
using NDEngine.Models;
using NDEngine.Utils;
using Xunit;

namespace NDEngine.Tests
{
    /// <summary>
    /// NDEngine scans: a run whose first seed is excluded and whose range skips a
    /// long stretch, a /32 scope range, an entity row without a serial, a four-level Juniper chassis and a spreadsheet
    /// row with a gap.
    /// </summary>
    public class NDEngineScanTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes. xUnit creates a new instance for each
        /// fact, so each fact gets its own folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "nd-scan-" + Guid.NewGuid().ToString("N"));

        public NDEngineScanTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Discovery.CloseDBNoSave();
            Discovery.ClearDeviceLists();
            // Deletion is best effort: an IOException, such as a file still held open, is
            // swallowed so cleanup cannot fail the test. Other exceptions still propagate.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void ExcludedFirstSeedAndALongSkipInTheRangeStillReachEveryAddress()
        {
            // The seed 126.0.0.1 is excluded, so the run must go on to the ranges instead of waiting forever. Between
            // 127.0.0.2 and 127.0.0.3 a million excluded addresses are skipped, which outlasts the first node: the
            // run must not end when that node does.
            var config = Path.Combine(_dir, "discovery.json");
            File.WriteAllText(config, @"{ ""Profile"": ""Custom"", ""ForceCLI"": true, ""PingRetries"": 1, ""PingTimeout"": 1000,
                ""ExcludedRangeIps"": [ { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""0.0.0.0"", ""RangeEndSerialize"": ""126.255.255.255"" } ],
                ""SnmpCredentials"": [ { ""Version"": 2, ""CommunityRead"": ""ndtest-ro"", ""Retries"": 1, ""Timeout"": 1000, ""Port"": 161 } ],
                ""SeedInfos"": [ { ""SeedToSerialize"": ""126.0.0.1"", ""HopCount"": -1 } ],
                ""RangeIps"": [ { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""127.0.0.2"", ""RangeEndSerialize"": ""127.0.0.2"" },
                    { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""10.0.0.0"", ""RangeEndSerialize"": ""10.15.255.255"" },
                    { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""127.0.0.3"", ""RangeEndSerialize"": ""127.0.0.3"" } ] }");
            var db = Path.Combine(_dir, "discovery.sqlite");
            // Clears the static device lists before the run, so nothing gathered earlier in the
            // same process is counted.
            Discovery.ClearDeviceLists();

            // Runs on a pool thread so the wait below can bound it. If the run never ended, a
            // direct call would block the test indefinitely.
            var run = Task.Run(() => BatchRunner.RunDiscoveryLogic(db, true, config, DiscoveryManager.DiscoveryMode.IP));

            // On timeout the assertion fails, but the task is not cancelled and keeps running in
            // the background.
            Assert.True(run.Wait(TimeSpan.FromSeconds(120)), "the run did not end");
            // Closes the engine's database handle before the file is opened with a separate
            // connection here.
            Discovery.CloseDBNoSave();
            using (var con = new SQLiteConnection("Data Source=" + db + ";Version=3"))
            using (var adapter = new SQLiteDataAdapter("SELECT IpAddress FROM NODES_TABLE ORDER BY IpAddress", con))
            {
                var nodes = new DataTable();
                adapter.Fill(nodes);
                // The query orders by text, which is enough for these two addresses. Exactly two
                // rows means the excluded seed and the skipped stretch produced no nodes.
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, nodes.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            }
        }

        [Fact]
        public void SingleHostRangeEndsAndTheNextRangeIsWalked()
        {
            var ranges = new ScopeRangeMngr(new List<ScopeRangeModel>
            {
                new ScopeRangeModel(ScopeRangeType.IPToCIDR) { RangeStartSerialize = "10.0.0.8", RangeCidr = 32 },
                new ScopeRangeModel(ScopeRangeType.IPToCIDR) { RangeStartSerialize = "10.0.0.20", RangeCidr = 30 },
            });
            var walked = new List<string>();

            ranges.MoveFirst();
            // The cap of 100 stops a walk that never reaches the end, so the count assertion
            // reports the failure instead of the test hanging.
            while (!ranges.IsEndOfRange() && walked.Count < 100)
            {
                walked.Add(ranges.GetCurrentAddress());
                ranges.MoveNext();
            }

            Assert.True(walked.Count < 5, "walked " + walked.Count + " addresses");
            Assert.Equal(new[] { "10.0.0.21", "10.0.0.22" }, walked.Skip(walked.Count - 2));
        }

        [Fact]
        public void EntityRowWithoutSerialKeepsTheTree()
        {
            // Creates fourteen columns named "0" to "13", and the rows below fill them by those
            // names. Column 4 points each child at the chassis row, whose column 0 value is 1, and
            // column 11 holds the serial.
            var table = new DataTable();
            for (int i = 0; i <= 13; i++)
            {
                table.Columns.Add(i.ToString());
            }
            var chassis = table.NewRow();
            chassis["0"] = "1"; chassis["4"] = "0"; chassis["5"] = "chassis"; chassis["7"] = "Chassis"; chassis["11"] = "FOX1234";
            table.Rows.Add(chassis);
            var fan = table.NewRow();
            // The fan row leaves column 11 unset, so its serial is DBNull.
            fan["0"] = "2"; fan["4"] = "1"; fan["5"] = "fan"; fan["7"] = "Fan 1";
            table.Rows.Add(fan);
            var module = table.NewRow();
            module["0"] = "3"; module["4"] = "1"; module["5"] = "module"; module["7"] = "Slot 1"; module["11"] = "MOD5678";
            table.Rows.Add(module);

            // Passes null for all seven optional arguments, so only the table drives the tree.
            var roots = HierachicalInfo.BuildEntityTree(table, null, null, null, null, null, null, null);

            Assert.NotNull(roots);
            var root = Assert.Single(roots);
            Assert.Equal("FOX1234", root.SerialNumber);
            // The serial-less fan must not appear among the root's children, while the module with
            // a serial must still hang under the chassis.
            Assert.Equal("MOD5678", Assert.Single(root.Children).SerialNumber);
        }

        [Fact]
        public void JuniperChassisWithFourthLevelModuleIsParsed()
        {
            // Nests five levels: chassis, module, sub-module, sub-sub-module and
            // sub-sub-sub-module. The deepest level carries only a name and a part number.
            const string xml = "<rpc-reply><chassis-inventory><chassis><name>Chassis</name><serial-number>JN1234</serial-number>" +
                "<description>MX480</description><chassis-module><name>FPC 0</name><chassis-sub-module><name>MIC 0</name>" +
                "<chassis-sub-sub-module><name>PIC 0</name><chassis-sub-sub-sub-module><name>Xcvr 0</name>" +
                "<part-number>740-021308</part-number></chassis-sub-sub-sub-module></chassis-sub-sub-module>" +
                "</chassis-sub-module></chassis-module></chassis></chassis-inventory></rpc-reply>";

            // The first argument is null, so the result depends on the XML string alone.
            var tree = new NDJuniperParserCLI().ParseDeviceConfigruation(null, xml);

            Assert.NotNull(tree);
            var names = new List<string>();
            // GetNext returns nodes one by one until null. The expected list has each parent
            // before its child, one node per level.
            for (var cur = tree.GetNext(); cur != null; cur = tree.GetNext())
            {
                names.Add(cur.Name);
            }
            Assert.Equal(new[] { "Chassis", "FPC 0", "MIC 0", "PIC 0", "Xcvr 0" }, names);
        }

        [Fact]
        public void SpreadsheetCellsStayUnderTheirHeaders()
        {
            var path = Path.Combine(_dir, "map.xlsx");
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var workbook = doc.AddWorkbookPart();
                workbook.Workbook = new Workbook();
                var sheet = workbook.AddNewPart<WorksheetPart>();
                // Row 2 has no B2 cell at all, and row 3 has a styled B3 cell with no value. A
                // reader that placed values by cell count instead of by CellReference would shift
                // "router" under Model.
                var data = new SheetData(
                    Row(1, Text("A1", "Oid"), Text("B1", "Model"), Text("C1", "Description")),
                    Row(2, Text("A2", "1.3.6.1.4.1.9.1.1"), Text("C2", "router")),
                    Row(3, Text("A3", "1.3.6.1.4.1.9.1.2"), new Cell { CellReference = "B3", StyleIndex = 1 }, Text("C3", "switch")));
                sheet.Worksheet = new Worksheet(data);
                // The reader finds the worksheet only through a Sheet entry carrying the part's
                // relationship id. Leaving the using block saves the package to disk.
                workbook.Workbook.AppendChild(new Sheets(new Sheet { Id = workbook.GetIdOfPart(sheet), SheetId = 1, Name = "Sheet1" }));
            }

            var table = NDExcelReader.ParseToDataTable(path);

            Assert.NotNull(table);
            // The first row becomes the column names, which leaves two data rows.
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("router", table.Rows[0]["Description"]);
            Assert.NotEqual("router", table.Rows[0]["Model"]);
            Assert.Equal("switch", table.Rows[1]["Description"]);
        }

        private static Row Row(uint index, params Cell[] cells) => new Row(cells) { RowIndex = index };

        /// <summary>
        /// Inline String cells carry their text in CellValue, so the workbook needs no
        /// shared-string table.
        /// </summary>
        private static Cell Text(string reference, string text) =>
            new Cell { CellReference = reference, DataType = CellValues.String, CellValue = new CellValue(text) };
    }
}
