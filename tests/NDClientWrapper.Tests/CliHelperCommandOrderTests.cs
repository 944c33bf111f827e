/*
 * Sends two identical echo commands over SSH to the local peer, with a callback that adds uname -s
 * once results come in. The test checks that the added command runs after the repeated pair and
 * that each command keeps its own output.
 */
using System.Threading;
using NDClientWrapper;
using Xunit;

namespace NDClientWrapper.Tests
{
    /// <summary>Needs the local CLI peers of peers.sh.</summary>
    public class CliHelperCommandOrderTests
    {
        [Fact]
        public void CommandsAddedAfterARepeatedCommandRunAndKeepTheirPlace()
        {
            MultiCommandCallbackData result = null;
            var done = new ManualResetEventSlim();
            // Only the first callback is kept, and it releases the wait.
            var helper = new NDCLiCommandHelperEx("SSH", (data, reqId) => { if (result == null) { result = data; done.Set(); } },
                                                  (reqId, msg) => { }, null,
                                                  results => new AdditinalCommans { Commands = new[] { "uname -s" } });
            helper.RunMultiCmd("127.0.0.1", "ndtest", "ndtest-pw", null, false, new[] { "echo same", "echo same" }, 10000, 7, 2222, null);
            Assert.True(done.Wait(30000), "no answer");
            helper.Destroy();

            Assert.Equal(new[] { "echo same", "echo same", "uname -s" }, result.Commands);
            // Index 1 is the second echo, which shows the duplicate was run rather than merged
            // into the first.
            Assert.Equal("same", result.Result[1].Result.Trim());
            Assert.Equal("Linux", result.Result[2].Result.Trim());
        }
    }
}
