using System;
using System.IO;
using Host;
using Xunit;

namespace NativeBridge.Tests
{
    /// <summary>
    /// The host's discovery engine registers its callbacks through NativeBridge, then asks the CLI,
    /// Juniper and WMI helpers for a device's data; the answers come back through those callbacks.
    /// Started as the host starts it (Host ... call NativeBridge.dll NativeDiscoveryEngine Run...),
    /// against the local peers of tests/NDClientWrapper.Tests/peers.sh (sshd on 127.0.0.1:2222, telnetd).
    /// </summary>
    public class CallbackTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(CallbackTests).Assembly.Location);

        private static string Host(params string[] call)
        {
            string[] args = new string[4 + call.Length];
            args[0] = Path.Combine(Dir, "Campus.xml");
            args[1] = "call";
            args[2] = Path.Combine(Dir, "NativeBridge.dll");
            args[3] = "NativeDiscoveryEngine";
            call.CopyTo(args, 4);
            TextWriter stdout = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Program.Main(args));
            }
            finally
            {
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        [Fact]
        public void ACliCommandsOutputReachesTheEngineThroughItsCallback()
        {
            string output = Host("RunCli", "SSH", "127.0.0.1", "2222", "ndtest", "ndtest-pw", "echo first; uname -s");

            Assert.Matches(@"RunCli returned request \d+ ok: first\s+Linux", output);
        }

        [Fact]
        public void FailuresReachTheEngineAsErrors()
        {
            Assert.Matches(@"RunCli returned request \d+ error: Permission denied",
                Host("RunCli", "SSH", "127.0.0.1", "2222", "ndtest", "not-the-password", "uname -s"));
            // A device that is no Juniper: its answer to "show chassis hardware | display xml" is no XML.
            Assert.Matches(@"RunJuniper returned request \d+ error: System.Xml.XmlException",
                Host("RunJuniper", "Telnet", "127.0.0.1", "ndtest", "ndtest-pw"));
            // No WMI here: the helper refuses the request.
            Assert.Contains("refused by the WMI helper", Host("RunWmi", "127.0.0.1", "admin", "secret"));
        }
    }
}
