using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using NDClientWrapper;
using NDCliClient;
using NDEngine.CLI;
using NDEngine.General;
using NDEngine.Models;
using Xunit;

namespace NDEngine.Tests
{
    public class CliResponseTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "nd-cli-" + Guid.NewGuid().ToString("N"));

        public CliResponseTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Discovery.CloseDBNoSave();
            Discovery.ClearDeviceLists();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void FollowUpFromAnEarlierCommandStillRunsWhenALaterCommandAsksForNone()
        {
            Assert.True(Discovery.PrepareForNewDiscovery(Path.Combine(_dir, "cli.sqlite")));
            var device = new Device(IPAddress.Parse("10.0.0.9")) { Id = 7, Name = "sw1", SerialNumber = "FOC1", SKU = "WS-C3850-24T", Vendor = "Cisco" };
            device.CurState = new CliState();
            device.CliCredentialsData = new ProtocolCredentialsData<CliCredentialModel>(new List<CliCredentialModel> { new CliCredentialModel() }, 0);
            var commands = new Dictionary<string, List<CliAttrNode>> { ["show version"] = new List<CliAttrNode>(), ["show clock"] = new List<CliAttrNode>() };
            var request = new CliRequest(device, null) { Command = new CliParams { CliCommands = commands } };
            var result = new MultiCommandCallbackData
            {
                Commands = new[] { "show version", "show clock" },
                Result = new[] { new ResultData { Result = "Cisco IOS XE Software" }, new ResultData { Result = "12:00:00.000 UTC Mon Jan 1 2024" } }
            };
            bool followUpRan = false;

            CliResponse.CliMultiCmdCallbackEx(new AsyncResult(AsyncResult.ResultValue.Success), result, request,
                (command, output) => command == "show version" ? () => followUpRan = true : (Action)null, null);

            Assert.True(followUpRan);
        }
    }
}
