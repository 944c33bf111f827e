/*
 * Drives the discovery UI's view models directly. Lines pasted into ImportRangesViewModel become
 * rows, and each row generates a ScopeRangeModel that is appended to a plan deserialized from the
 * Settings JSON. The plan is saved, run synchronously by BatchRunner, and its nodes are read from
 * SQLite. Other facts check paste errors and placement, ScopeRangeViewModel.SaveToModel refusing
 * an unparsable start, and sign-in through ElterixConnectViewModel against a local server
 * listening on the AuthUrl setting's port. Dispose releases the static Discovery state, deletes a
 * per-user registry subtree and removes the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using NDEngine;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;
using NDEngine.Utils;
using NDUIApp.WPF.ViewModels;
using SyriVo.Auth;
using SyriVoCloud;
using Xunit;

namespace NDUIApp.WPF.Tests
{
    /// <summary>
    /// The discovery UI's view models without their windows: ranges pasted into the import dialog, added
    /// to imported settings as the plan page adds them, and run by the engine over the snmpd
    /// peer on 127.0.0.1 (tests/NDEngine.Tests/peers.sh); and the sign-in dialog against the cloud
    /// stand-in on 127.0.0.1 named by 075's shipped App.config, whose licence server grants no licence.
    /// </summary>
    public class DiscoveryUiTests : IDisposable
    {
        /// <summary>
        /// Each xUnit instance gets its own folder, so database and plan files never collide.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ndui-tests-" + Guid.NewGuid().ToString("N"));

        // Imported settings: the peer's SNMP community, everything outside 127.0.0.0/8 excluded.
        private const string Settings = @"{ ""Profile"": ""Custom"", ""PingRetries"": 1, ""PingTimeout"": 1000,
            ""ExcludedRangeIps"": [
                { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""0.0.0.0"", ""RangeEndSerialize"": ""126.255.255.255"" },
                { ""ScopeRangeType"": 0, ""RangeStartSerialize"": ""128.0.0.0"", ""RangeEndSerialize"": ""255.255.255.255"" } ],
            ""SnmpCredentials"": [ { ""Version"": 2, ""CommunityRead"": ""ndtest-ro"", ""Retries"": 1, ""Timeout"": 1000, ""Port"": 161 } ] }";

        public DiscoveryUiTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Discovery.CloseDBNoSave();
            Discovery.ClearDeviceLists();
            // Passing false means no exception is thrown when the key is absent, for example after
            // a fact that never signs in.
            Registry.CurrentUser.DeleteSubKeyTree("Software\\Solbetia\\Discovery\\Connector", false);
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void RangesPastedIntoTheImportDialogAreDiscoveredByTheEngine()
        {
            var import = new ImportRangesViewModel();
            import.PasteMultipleRanges(new[] { "127.0.0.1", "127.0.0.2-127.0.0.3" }, null, 0);
            // CanApply is expected only when every pasted row parses.
            Assert.True(import.CanApply);

            // As the plan page adds imported ranges (DiscoveryPlanEditorViewModel.AddMultipleRanges) to the plan it saves.
            DiscoveryConfiguration plan = JsonConvert.DeserializeObject<DiscoveryConfiguration>(Settings);
            foreach (ImportRangeRowData row in import.RangesList)
                plan.RangeIps.Add(row.Generate(null));
            string config = Path.Combine(_dir, "plan.json"), db = Path.Combine(_dir, "discovery.sqlite");
            File.WriteAllText(config, plan.ToJsonString());
            // Runs synchronously on the test thread, unlike the engine test, so the database is
            // complete when the call returns.
            BatchRunner.RunDiscoveryLogic(db, true, config, DiscoveryManager.DiscoveryMode.IP);
            Discovery.CloseDBNoSave();

            using (var con = new SQLiteConnection("Data Source=" + db + ";Version=3"))
            using (var adapter = new SQLiteDataAdapter("SELECT IpAddress, Name FROM NODES_TABLE", con))
            {
                var nodes = new DataTable();
                adapter.Fill(nodes);
                // Every address of the ranges answers ping; only 127.0.0.1 has an SNMP agent, which names it.
                var found = nodes.Rows.Cast<DataRow>().ToDictionary(r => (string)r["IpAddress"], r => r["Name"] as string ?? "");
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3" }, found.Keys.OrderBy(k => k));
                Assert.Equal(("lab-snmp1", ""), (found["127.0.0.1"], found["127.0.0.2"]));
            }
        }

        [Fact]
        public void APastedRowThatIsNoRangeKeepsTheImportFromBeingApplied()
        {
            var import = new ImportRangesViewModel();
            import.PasteMultipleRanges(new[] { "10.0.0.9-10.0.0.1", "host-a" }, null, 0);

            Assert.False(import.CanApply);
            var errors = new Dictionary<string, string>();
            // Generate returns null on failure and records the message under the field's name.
            Assert.Null(import.RangesList[0].Generate(errors));
            Assert.Equal("Start IP should be less then the end IP", errors["RangeStart"]);
            // Clears the dictionary so the second check sees only its own error.
            errors.Clear();
            Assert.Null(import.RangesList[1].Generate(errors));
            Assert.StartsWith("Value doesn't match", errors["RangeStart"]);
        }

        [Fact]
        public void RowsPastedBelowARowOutsideTheListAreAddedAfterTheExistingRows()
        {
            var import = new ImportRangesViewModel();
            import.PasteMultipleRanges(new[] { "127.0.0.1", "127.0.0.2" }, null, 0);
            import.PasteMultipleRanges(new[] { "127.0.0.3", "127.0.0.4" }, new ImportRangeRowData(), 0);

            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3", "127.0.0.4" }, import.RangesList.Select(r => r.RangeStart));
        }

        [Fact]
        public void ARangeWhoseStartDoesNotParseIsNotSavedOverTheStoredOne()
        {
            var model = new ScopeRangeModel(ScopeRangeType.IPToIP) { RangeStart = IPAddress.Parse("127.0.0.1"), RangeEnd = IPAddress.Parse("127.0.0.3") };
            // Setting the string on the view model leaves the model untouched until SaveToModel
            // runs.
            var range = new ScopeRangeViewModel(model) { RangeStart = "127.0.0.x" };

            Assert.False(range.SaveToModel());
            // A failed save must leave the stored start unchanged.
            Assert.Equal(IPAddress.Parse("127.0.0.1"), model.RangeStart);
        }

        [Fact]
        public void SigningInKeepsTheCredentialsAndTheLicenceCheckRefuses()
        {
            // Listens on the port of the configured AuthUrl, so the view model's requests reach
            // this server. The server holds exactly one account.
            var cloud = new SyriVoCloudServer(new Uri(ConfigurationManager.AppSettings["AuthUrl"]).Port, new Dictionary<string, string> { { "analyst@lab.test", "Lab-pass-1" } });
            cloud.Start();
            try
            {
                var connect = new ElterixConnectViewModel { UserName = "analyst@lab.test", Password = "wrong" };
                Assert.Equal(AuthStatus.CredentialIncorrect, SignIn(connect));

                connect.Password = "Lab-pass-1";
                Assert.Equal(AuthStatus.LicenseMissing, SignIn(connect));
                // Fresh instances read the credentials back, so a sign-in that passes the
                // credential check but is refused a licence still stores them.
                Assert.Equal(("analyst@lab.test", "Lab-pass-1"), (new ElterixConnectViewModel().UserName, new ElterixConnectViewModel().Password));
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                cloud.Stop();
            }
        }

        private static AuthStatus SignIn(ElterixConnectViewModel connect)
        {
            connect.LoginCommand.Execute(null);
            // Polls every 50 ms for at most 200 rounds, about 10 seconds. If the status never
            // leaves Connecting, that status is returned and the equality assertion fails.
            for (int i = 0; i < 200 && connect.Status == AuthStatus.Connecting; i++)
                Thread.Sleep(50);
            return connect.Status;
        }
    }
}
