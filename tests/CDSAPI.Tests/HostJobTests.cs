/*
 * Runs the host program's command line as a user would, calling Upload on Host.HostCds from the
 * CDS engine's assembly for the shared project, and checks the report it prints. Console output is
 * captured in a StringWriter and restored in finally; the exit code must be 0.
 */
using System;
using System.IO;
using Xunit;

namespace CDSAPI.Tests
{
    [Collection("CDS")]
    public class HostJobTests
    {
        public HostJobTests(CdsFixture fixture) { }

        [Fact]
        public void TheHostUploadsTheProjectsDevicesAndPrintsWhatCameBack()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            int rc;
            try { rc = Host.Program.Main(new[] { CdsFixture.Project, "call", typeof(CDSEngine).Assembly.Location, "Host.HostCds", "Upload" }); }
            finally { Console.SetOut(console); }
            string text = output.ToString();
            Assert.True(rc == 0, text);
            Assert.Contains(": 3 devices, upload True, complete True", text);
            Assert.Contains("Status COMPLETE", text);
            Assert.Contains("Core 1 (C9300-24T): hardware EoX none", text);
            Assert.Contains("Edge (ISR4331/K9): hardware EoX yes, migration ISR4431/K9, PSIRTs P42, field notices 70389, software 16.6.4 EOL12020", text);
        }
    }
}
