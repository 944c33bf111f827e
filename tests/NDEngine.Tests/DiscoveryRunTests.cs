/*
 * Runs whole discoveries from a JSON configuration written for each test, then reads the resulting
 * SQLite database directly to check nodes, attributes, states and stored CLI output. Run joins a
 * shared fragment and a scope fragment into the configuration, clears the static device lists,
 * runs BatchRunner.RunDiscoveryLogic and closes the database. Discovery's shared state must
 * therefore be reset before a run, and the database closed before it is read. Another test covers
 * a missing configuration file, and the last one calls the inventory parser with no peers at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using NDEngine;
using NDEngine.CLI;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Utils;
using Xunit;

namespace NDEngine.Tests
{
    /// <summary>
    /// Discovery runs from a configuration file (BatchRunner.RunDiscoveryLogic, no window) against the local peers:
    /// snmpd answering v2c "ndtest-ro" on 127.0.0.1:161 and sshd on 127.0.0.1:2222 (user ndtest).
    /// </summary>
    public class DiscoveryRunTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, holding both the configuration and the database.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "nd-tests-" + Guid.NewGuid().ToString("N"));

        // Everything outside 127.0.0.0/8 is excluded, so no address the peers report is ever probed.
        private const string CommonConfig = @"
            ""Profile"": ""Custom"", ""ForceCLI"": true, ""PingRetries"": 1, ""PingTimeout"": 1000,
            ""ExcludedRangeIps"": [
                { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""0.0.0.0"", ""RangeEndSerialize"": ""126.255.255.255"" },
                { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""128.0.0.0"", ""RangeEndSerialize"": ""255.255.255.255"" } ],
            ""SnmpCredentials"": [ { ""Version"": 2, ""CommunityRead"": ""ndtest-ro"", ""Retries"": 1, ""Timeout"": 1000, ""Port"": 161 } ],
            ""CliCredentials"": [ { ""CliConnectionType"": 1, ""User"": ""ndtest"", ""Password"": ""ndtest-pw"", ""Port"": 2222, ""Timeout"": 5000 } ]";

        public DiscoveryRunTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Discovery.CloseDBNoSave();
            Discovery.ClearDeviceLists();
            // A failed delete is swallowed so that cleanup never fails a test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private string Run(string scope)
        {
            var config = Path.Combine(_dir, "discovery.json");
            // CommonConfig has no braces and scope is a list of members, so the two are joined
            // into one JSON object. A key repeated in scope comes after the common one.
            File.WriteAllText(config, "{" + CommonConfig + "," + scope + "}");
            var db = Path.Combine(_dir, "discovery.sqlite");
            // The device lists are static, so clearing them keeps nodes of an earlier run out of
            // this one.
            Discovery.ClearDeviceLists();
            BatchRunner.RunDiscoveryLogic(db, true, config, DiscoveryManager.DiscoveryMode.IP);
            // The database is closed without saving so that the test's own connection can read
            // what the run wrote.
            Discovery.CloseDBNoSave();
            return db;
        }

        private static DataTable Query(string db, string sql)
        {
            // Each query opens and closes its own connection, so no handle on the file outlives
            // the call.
            using (var con = new SQLiteConnection("Data Source=" + db + ";Version=3"))
            using (var adapter = new SQLiteDataAdapter(sql, con))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>
        /// Node -1 holds run-level values such as RunStatus. ToDictionary throws if one node has
        /// two attributes with the same name.
        /// </summary>
        private static Dictionary<string, string> Attributes(string db, long nodeId) =>
            Query(db, "SELECT AttrName, AttrVal FROM ATTRIBUTES_TABLE WHERE NodeId = " + nodeId).Rows.Cast<DataRow>()
                .ToDictionary(r => (string)r[0], r => r[1] as string);

        [Fact]
        public void SeedOnLoopbackIsFoundOverSnmpAndSshAndStored()
        {
            var db = Run(@"""SeedInfos"": [ { ""SeedToSerialize"": ""127.0.0.1"", ""HopCount"": -1 } ]");

            var nodes = Query(db, "SELECT NodeId, IpAddress, Name FROM NODES_TABLE");
            var node = Assert.Single(nodes.Rows.Cast<DataRow>());
            Assert.Equal("127.0.0.1", node["IpAddress"]);
            Assert.Equal("lab-snmp1", node["Name"]);
            var id = (long)node["NodeId"];

            var attrs = Attributes(db, id);
            Assert.Equal("1.3.6.1.4.1.8072.3.2.10", attrs["SysOID"]);
            Assert.Equal("Net-SNMP", attrs["Vendor"]);
            Assert.Equal("lab rack 1", attrs["Location"]);
            Assert.Contains("OpenSSH", attrs["CLIVersions"]);
            Assert.Equal("Completed", Attributes(db, -1)["RunStatus"]);

            var states = Query(db, "SELECT Name, Status FROM STATES_TABLE WHERE NodeId = " + id).Rows.Cast<DataRow>()
                .ToDictionary(r => (string)r[0], r => (string)r[1]);
            Assert.Equal("Success", states["SnmpGeneric"]);
            Assert.Equal("Success", states["CLISmartState"]);

            var cli = Query(db, "SELECT CommandText, CommandResult FROM CLI_COMMANDS_EX WHERE NodeId = " + id);
            Assert.NotEmpty(cli.Rows);
            Assert.Contains(cli.Rows.Cast<DataRow>(), r => ((string)r["CommandResult"]).Contains("not found"));
        }

        /// <summary>
        /// Per SNMP answer (no ForceCLI) the shipped catalogue's commands for the device's kind are sent over SSH
        /// (the peer is a Linux host, sysObjectID 1.3.6.1.4.1.8072.3.2.10) and their output is stored; the other
        /// kinds' commands are not sent.
        /// </summary>
        [Fact]
        public void CatalogueCommandsOfTheDevicesKindAreCollected()
        {
            // ForceCLI appears again after the common part. The test expects this later false to
            // take effect, together with CollectConfiguration true.
            var db = Run(@"""SeedInfos"": [ { ""SeedToSerialize"": ""127.0.0.1"", ""HopCount"": -1 } ], ""ForceCLI"": false, ""CollectConfiguration"": true");

            var cli = Query(db, "SELECT CommandText, CommandResult FROM CLI_COMMANDS_EX").Rows.Cast<DataRow>()
                .ToDictionary(r => (string)r["CommandText"], r => r["CommandResult"] as string);
            Assert.Contains("Linux", cli["uname -a"]);
            Assert.Contains("load average", cli["uptime"]);
            Assert.DoesNotContain("show version", cli.Keys);
        }

        [Fact]
        public void RangeWithoutAgentsEndsWithEachNodesErrors()
        {
            var db = Run(@"""RangeIps"": [ { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""127.0.0.2"", ""RangeEndSerialize"": ""127.0.0.3"" } ]");

            var nodes = Query(db, "SELECT NodeId, IpAddress FROM NODES_TABLE ORDER BY IpAddress").Rows.Cast<DataRow>().ToList();
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, nodes.Select(r => (string)r["IpAddress"]));
            foreach (var node in nodes)
            {
                // ErrosWarnings is the attribute name as it is stored.
                var errors = Attributes(db, (long)node["NodeId"])["ErrosWarnings"];
                Assert.Contains("Fail to respond to SNMP", errors);
                Assert.Contains("Fail to get CLI data (Connection refused)", errors);
            }
            Assert.Equal("Completed", Attributes(db, -1)["RunStatus"]);
        }

        [Fact]
        public void NewDiscoveryWithoutConfigurationFileDoesNotStart()
        {
            var db = Path.Combine(_dir, "no-config.sqlite");

            // The configuration path does not exist.
            BatchRunner.RunDiscoveryLogic(db, true, Path.Combine(_dir, "missing.json"), DiscoveryManager.DiscoveryMode.IP);
            Discovery.CloseDBNoSave();

            // Query would throw if these tables were missing, so they must exist but hold no rows:
            // the database is created, yet no run is recorded.
            Assert.Empty(Query(db, "SELECT Id FROM RUN_CONFIG").Rows);
            Assert.Empty(Query(db, "SELECT NodeId FROM NODES_TABLE").Rows);
        }

        [Fact]
        public void CiscoShowVersionGivesSerialAndModelWhenInventoryIsEmpty()
        {
            const string showVersion = "Cisco IOS Software, C2960 Software (C2960-LANBASEK9-M), Version 12.2(55)SE5, RELEASE SOFTWARE (fc1)\r\n" +
                "cisco WS-C2960-24TT-L (PowerPC405) processor (revision B0) with 65536K bytes of memory.\r\n" +
                "Processor board ID FOC1234X0AB\r\n" +
                "Model number                    : WS-C2960-24TT-L\r\n";

            // The empty "show inventory" output leaves "show version" to supply the serial, from
            // the "Processor board ID" line, and the model, from the "Model number" line.
            var node = ParsingCompound.Inst.ParseInventory(new Dictionary<string, string> { { "show inventory", "" }, { "show version", showVersion } });

            var info = Assert.IsType<HierachicalInfo>(node).InventoryInfoPart;
            Assert.Equal("FOC1234X0AB", info.SN);
            Assert.Equal("WS-C2960-24TT-L", info.PID);
        }
    }
}
