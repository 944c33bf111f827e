/*
 * Drives NDCLiCommandHelperEx over SSH and Telnet against the local peers through one Run helper.
 * Run starts a multi-command run, waits for the first callback, then destroys the helper and
 * returns what that callback delivered. The tests cover a normal run, a refused connection and a
 * failed Telnet login.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NDClientWrapper;
using Xunit;

namespace NDClientWrapper.Tests
{
    /// <summary>
    /// Runs CLI commands the way the discovery engine's CliWrapper does (NDCLiCommandHelperEx with a
    /// multi-command callback) against the local peers that peers.sh starts.
    /// </summary>
    public class CliHelperTests
    {
        const string Host = "127.0.0.1", User = "ndtest", Password = "ndtest-pw";
        const int SshPort = 2222;

        static MultiCommandCallbackData Run(string protocol, int? port, string password, params string[] commands)
        {
            MultiCommandCallbackData result = null;
            var done = new ManualResetEventSlim();
            // Later callbacks are ignored. The first callback sets result before it releases the
            // wait, so the result is in place when Wait returns.
            var helper = new NDCLiCommandHelperEx(protocol, (data, reqId) => { if (result == null) { result = data; done.Set(); } },
                                                  (reqId, msg) => { }, null, null);
            // The port is passed as given: 2222 for SSH, and null in the Telnet cases that use no
            // port.
            helper.RunMultiCmd(Host, User, password, null, false, commands, 10000, 7, port, null);
            Assert.True(done.Wait(60000), protocol + ": no answer");
            helper.Destroy();
            return result;
        }

        [Theory]
        [InlineData("SSH", SshPort)]
        [InlineData("Telnet", null)]
        public void RunsEachCommandOverTheSessionAndReturnsItsOutput(string protocol, int? port)
        {
            var result = Run(protocol, port, Password, "echo first answer", "uname -s");

            Assert.Null(result.Error);
            Assert.Equal(new[] { "echo first answer", "uname -s" }, result.Commands);
            Assert.Equal("first answer", result.Result[0].Result.Trim());
            Assert.Equal("Linux", result.Result[1].Result.Trim());
            Assert.True(result.Result.All(r => r.Error == null));
        }

        [Theory]
        [InlineData("SSH")]
        [InlineData("Telnet")]
        public void ARefusedConnectionIsReportedAsTheError(string protocol)
        {
            // Binding to port 0 lets the operating system pick a free port. Stopping the listener
            // leaves nothing on that port, so the connection attempt is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var result = Run(protocol, closedPort, Password, "uname -s");

            // The session never opens, so no per-command results are returned and only Error is
            // set.
            Assert.Null(result.Result);
            Assert.Contains("refused", result.Error, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void AWrongTelnetPasswordEndsAsFailedLogin()
        {
            var result = Run("Telnet", null, "not-the-password", "uname -s");

            Assert.Equal(NDCLiCommandHelperEx.ERR_AUTHENTICATION_FAILED, result.Error);
        }
    }
}
