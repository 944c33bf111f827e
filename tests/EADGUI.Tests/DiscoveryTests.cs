using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EADAPI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EADGUI.Tests
{
    /// <summary>
    /// The auto-discovery window, and discoveries run as its Run button runs them (Main.StartDiscovery: the engine
    /// starts, then takes the window's configuration, NDConfiguration.SaveToString) against the local peers:
    /// snmpd answering v2c "ndtest-ro" on 127.0.0.1:161 and telnetd on 127.0.0.1:23 (user ndtest); see
    /// tests/NDEngine.Tests/peers.sh and tests/NDClientWrapper.Tests/peers.sh.
    /// </summary>
    public class DiscoveryTests : IDisposable
    {
        /// <summary>
        /// Run logs are named after the test's id, so RunLog and Dispose touch only this instance's
        /// files.
        /// </summary>
        private static readonly string Logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "ND", "log");
        private readonly string _id = "eadgui-" + Guid.NewGuid().ToString("N");
        private readonly string _dir;

        public DiscoveryTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), _id);
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            EADEngine.CurrentEngine.CloseEADFile();
            // A folder that can't be deleted with an IOException is left behind rather than
            // failing a test that has already finished.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
            if (Directory.Exists(Logs))
                foreach (string log in Directory.GetFiles(Logs, _id + "*")) File.Delete(log);
        }

        /// <summary>The window's settings, with the CLI command tables it keeps beside them (none here).</summary>
        private static NDConfiguration Settings(params string[] nameValues)
        {
            var config = new NDConfiguration { CliData = new DataSet() };
            // The four CLI tables are added with no rows, so the configuration carries them but
            // holds no commands.
            foreach (string table in new[] { "CLI_COMMAND_TABLE", "CLI_CONFIG_FEATURE_TABLE", "CLI_CONFIG_CRITERIA_TABLE", CliDB.CONFIG_COMMAND_TABLE_NAME })
                config.CliData.Tables.Add(table);
            // Every address outside 127.0.0.0/8 is excluded, so nothing the peers report is ever probed.
            config.SetLocalParam(NetworkTab.EXC_DEVICE_LIST, "0.0.0.0-126.255.255.255,128.0.0.0-255.255.255.255,");
            // One read-only v2c community with bulkSize=0, written as " ;"-separated name=value
            // pairs.
            config.SetLocalParam(SNMPTab.V1PARAMS, "community=ndtest-ro ;snmpVer=v2c ;bulkSize=0 ; (Read-only)");
            config.SetLocalParam(SNMPTab.SNMP_RETRY, "1");
            config.SetLocalParam(SNMPTab.SNMP_TIMEOUT, "1000");
            config.SetLocalParam(TelnetSSHTab.PROTOCOL_ORDER, TelnetSSHTab.TELNET_ONLY);
            // User names and passwords are comma-terminated lists, like the seed and hop values
            // the tests pass in.
            config.SetLocalParam(TelnetSSHTab.TELNET_USERNAME, "ndtest,");
            config.SetLocalParam(TelnetSSHTab.TELNET_PASSWORD, "ndtest-pw,");
            config.SetLocalParam(ScanOptionsTab.PING_RETRY, "1");
            config.SetLocalParam(ScanOptionsTab.PING_TIMEOUT, "1000");
            // nameValues is read in pairs, a name then its value; an odd count throws
            // IndexOutOfRangeException on the last name.
            for (int i = 0; i < nameValues.Length; i += 2) config.SetLocalParam(nameValues[i], nameValues[i + 1]);
            return config;
        }

        /// <summary>Opens a new discovery file and runs as the window does, on its message loop, until the quit event.</summary>
        private EADQuitEventArgs Run(NDConfiguration config)
        {
            EADEngine ead = EADEngine.CurrentEngine;
            string error = "";
            // The open error becomes the assertion's message, so a failed open shows why.
            Assert.True(ead.OpenEADFile(Path.Combine(_dir, _id + ".ndr"), true, ref error), error);
            // A Windows Forms synchronization context is set on this thread first, so that work
            // posted through it runs here when Application.DoEvents pumps messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            EADQuitEventArgs quit = null;
            ead.EADQuitEvent = (s, e) => quit = e;
            Assert.True(ead.StartEAD(false));
            // The configuration is handed over only after StartEAD succeeds, as the string
            // SaveToString produces.
            ead.SetNDRuntimeConfig(config.SaveToString());
            // Pumps messages every 50 ms for at most three minutes; if no quit event comes, quit
            // stays null and Assert.NotNull fails.
            DateTime until = DateTime.Now.AddMinutes(3);
            while (quit == null && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // The handler is detached so a later quit event doesn't write into this finished run's
            // variable.
            ead.EADQuitEvent = null;
            Assert.NotNull(quit);
            return quit;
        }

        private string RunLog()
        {
            return File.ReadAllText(Path.Combine(Logs, _id + "_log.txt"));
        }

        [Fact]
        public void WindowStartsWithoutAProjectAndOffersNoRun()
        {
            using (var main = new Main(null))
            {
                main.Show();
                Application.DoEvents();
                Assert.Equal(Main.COLLECTION_ENGINE_TITLE, main.Text);
                Assert.False(EADEngine.CurrentEngine.IsFileOpen);
                main.Close();
            }
        }

        [Fact]
        public void SeedOnLoopbackIsDiscoveredOverSnmpAndTelnet()
        {
            EADQuitEventArgs quit = Run(Settings(NetworkTab.SEED_ROUTER, "127.0.0.1,", NetworkTab.HOPS, "2,"));

            Assert.False(quit.Abort, quit.Message);
            Assert.Contains("1 device(s) discovered, 1 answered SNMP", quit.Message);
            Assert.Contains("Discovered 127.0.0.1 lab-snmp1 Net-SNMP", RunLog());
            Assert.True(File.Exists(Path.Combine(_dir, _id + ".ndr.sqlite")));
            // Only the seed counts as updated, since every address the peer reports outside
            // loopback is excluded.
            Assert.Equal(1, EADEngine.CurrentEngine.GetEADStatistics().CountOfUpdatedNodes);
        }

        [Fact]
        public void RangeWithoutAgentsEndsWithEachAddressAndItsErrors()
        {
            // An inclusive range of two loopback addresses with no agents on them; both are still
            // counted as discovered.
            EADQuitEventArgs quit = Run(Settings(NetworkTab.INC_DEVICE_LIST, "<Devices><Device IPAddress=\"127.0.0.2\" ToIPAddress=\"127.0.0.3\" /></Devices>"));

            Assert.False(quit.Abort, quit.Message);
            Assert.Contains("2 device(s) discovered, 0 answered SNMP", quit.Message);
            string log = RunLog();
            Assert.Contains("Discovered 127.0.0.2", log);
            Assert.Contains("Fail to respond to SNMP", log);
        }

        [Fact]
        public void SettingsWithoutSeedOrRangeEndAborted()
        {
            // No seed router and no include list are set, so there is nothing to start from.
            EADQuitEventArgs quit = Run(Settings());

            Assert.True(quit.Abort);
            Assert.StartsWith("Nothing to discover", quit.Message);
        }
    }
}
