/*
 * Drives CliResponse.CliMultiCmdCallbackEx directly, using hand-built devices, requests and
 * command results over a fresh discovery database in a temporary folder for each test. One test
 * checks that a follow-up returned for an earlier command still runs when the callback for a later
 * command returns null. The other records a second device with the serial number of one that
 * already owns 10.0.0.1. It checks that a response naming that address completes the request
 * without running any follow-up. Dispose restores the discovery manager's active-node field, then
 * closes and clears the discovery state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using NDClientWrapper;
using NDCliClient;
using NDEngine.CLI;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;
using Xunit;

namespace NDEngine.Tests
{
    public class CliResponseTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, so the SQLite database is new for every test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "nd-cli-" + Guid.NewGuid().ToString("N"));
        // A device's last request counts it off the run's active nodes; the count is put back for the runs of other tests.
        private static readonly FieldInfo ActiveNodes = typeof(DiscoveryManager).GetField("_activeDiscoveryNodes", BindingFlags.NonPublic | BindingFlags.Instance);
        /// <summary>
        /// Captured in a field initializer, so the value is taken before the test body runs any
        /// request.
        /// </summary>
        private readonly object _activeNodes = ActiveNodes.GetValue(DiscoveryManager.Inst);

        public CliResponseTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            ActiveNodes.SetValue(DiscoveryManager.Inst, _activeNodes);
            Discovery.CloseDBNoSave();
            Discovery.ClearDeviceLists();
            // An IOException from the delete is swallowed, so cleanup never fails the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void FollowUpFromAnEarlierCommandStillRunsWhenALaterCommandAsksForNone()
        {
            // PrepareForNewDiscovery must succeed first, since it opens the database at this path
            // that the callback and DbDal work against.
            Assert.True(Discovery.PrepareForNewDiscovery(Path.Combine(_dir, "cli.sqlite")));
            var device = new Device(IPAddress.Parse("10.0.0.9")) { Id = 7, Name = "sw1", SerialNumber = "FOC1", SKU = "WS-C3850-24T", Vendor = "Cisco" };
            device.CurState = new CliState();
            device.CliCredentialsData = new ProtocolCredentialsData<CliCredentialModel>(new List<CliCredentialModel> { new CliCredentialModel() }, 0);
            // Both commands are keyed with empty attribute lists, matching the two commands in the
            // callback data below.
            var commands = new Dictionary<string, List<CliAttrNode>> { ["show version"] = new List<CliAttrNode>(), ["show clock"] = new List<CliAttrNode>() };
            var request = new CliRequest(device, null) { Command = new CliParams { CliCommands = commands } };
            var result = new MultiCommandCallbackData
            {
                Commands = new[] { "show version", "show clock" },
                Result = new[] { new ResultData { Result = "Cisco IOS XE Software" }, new ResultData { Result = "12:00:00.000 UTC Mon Jan 1 2024" } }
            };
            bool followUpRan = false;

            // The factory returns an action only for show version and null for show clock. The
            // test therefore passes only if the null from the later command does not discard the
            // earlier follow-up.
            CliResponse.CliMultiCmdCallbackEx(new AsyncResult(AsyncResult.ResultValue.Success), result, request,
                (command, output) => command == "show version" ? () => followUpRan = true : (Action)null, null);

            Assert.True(followUpRan);
        }

        [Fact]
        public void SecondAddressOfAKnownSwitchEndsItsRequestWithoutFurtherCommands()
        {
            Assert.True(Discovery.PrepareForNewDiscovery(Path.Combine(_dir, "cli.sqlite")));
            int first = Discovery.DbDal.CreateDeviceInDb(0, "10.0.0.1", "sw1", 1);
            Discovery.DbDal.SaveDeviceAttributeToDb(first, "10.0.0.1", "SerialNumber", "FOC1", 1);
            int owner = 0;
            Assert.True(Discovery.DbDal.TrySaveIpAddressesCLI(first, new[] { Tuple.Create("10.0.0.1", "255.255.255.0") }, ref owner, 1));
            int second = Discovery.DbDal.CreateDeviceInDb(0, "10.0.0.9", "sw1", 1);
            Discovery.DbDal.SaveDeviceAttributeToDb(second, "10.0.0.9", "SerialNumber", "FOC1", 1);
            var device = new Device(IPAddress.Parse("10.0.0.9")) { Id = second, Name = "sw1", SerialNumber = "FOC1", SKU = "WS-C3850-24T", Vendor = "Cisco" };
            device.CurState = new CliState();
            device.CliCredentialsData = new ProtocolCredentialsData<CliCredentialModel>(new List<CliCredentialModel> { new CliCredentialModel() }, 0);
            var commands = new Dictionary<string, List<CliAttrNode>> { ["show ip interface"] = new List<CliAttrNode>() };
            var request = new CliRequest(device, null) { Command = new CliParams { CliCommands = commands } };
            bool? completed = null;
            // completed stays null unless the request raises its completion event, and then holds
            // the flag the event reports.
            request.OnRequestCompleteEvent += (r, done) => completed = done;
            var result = new MultiCommandCallbackData
            {
                Commands = new[] { "show ip interface" },
                Result = new[] { new ResultData { Result = "Vlan1 is up, line protocol is up\r\n  Internet address is 10.0.0.1/24\r\n" } }
            };
            bool followUpRan = false;

            // This factory would give a follow-up for any command, so followUpRan staying false
            // shows the request ended without asking for one.
            CliResponse.CliMultiCmdCallbackEx(new AsyncResult(AsyncResult.ResultValue.Success), result, request, (command, output) => () => followUpRan = true, null);

            Assert.True(completed);
            Assert.False(followUpRan);
        }
    }
}
