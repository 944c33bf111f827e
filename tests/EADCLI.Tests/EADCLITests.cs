/*
 * Runs CLIParser.ParseCLIData on a router built from a diagnostic text given inline rather than
 * taken from a shipped project. Parse writes a one-device project file to the temp folder and
 * loads it, then deletes the file. It then opens the project in NativeHost, parses the device by
 * its index, and returns the device together with the parser's result.
 */
using System.IO;
using System.Linq;
using Host;
using NreAPI;
using Xunit;

namespace EADCLI.Tests
{
    /// <summary>CLIParser.ParseCLIData over the host stand-in on "show diag" texts with module rows in several layouts.</summary>
    public class EADCLITests
    {
        /// <summary>A discovered router with the given "show diag" text, parsed as the host's entry does.</summary>
        private static HostDevice Parse(string diag, out bool result)
        {
            string file = Path.Combine(Path.GetTempPath(), "eadcli-" + System.Guid.NewGuid().ToString("N") + ".xml");
            // Carriage returns and line feeds are written as XML character references so the
            // attribute keeps its line breaks; raw newlines inside an attribute value would be
            // normalised to spaces when the XML is read.
            File.WriteAllText(file, "<Project Name=\"Discovered\"><Drawing Name=\"Site 1\"><Device Product=\"C9300-24T\" Name=\"Router\">"
                + "<Attribute Name=\"SysObjId\" Value=\".1.3.6.1.4.1.9.1.1861\" /><Attribute Name=\"DIAGNOSTIC\" Value=\""
                + diag.Replace("\r", "&#13;").Replace("\n", "&#10;") + "\" /></Device></Drawing></Project>");
            DeviceLibrary library = DeviceLibrary.LoadDefault();
            if (library.Find("PLUGGABLES") == null)
                library.Entries.Add(new LibraryEntry { ProductId = 9001, Name = "Pluggable card", Vendor = "Cisco", CatalogNumber = "PLUGGABLES", Ports = new System.Collections.Generic.List<string>() });
            HostProject project = HostProject.Load(file, library);
            File.Delete(file);
            NativeHost.Open(project);
            HostDevice router = project.FindDevice("Router");
            string errMsg = "";
            result = CLIParser.ParseCLIData(router.Index, ref errMsg);
            return router;
        }

        [Fact]
        public void ValueRightAfterANameInsideALine_DoesNotStopTheParse()
        {
            // PART_NUMBER follows "Board " inside a line with its value right after the colon, and
            // the SERIAL_NUMBER row after it must still be read into the single child device.
            HostDevice router = Parse("Cisco router\r\nHW_REV 1.0\r\nBoard PART_NUMBER:73-15732-03\r\nSERIAL_NUMBER : FOC21030AAA\r\n", out bool result);

            Assert.True(result);
            Assert.Equal("FOC21030AAA", router.Sons.Single().FindAttribute("CLI SERIAL_NUMBER")?.Value);
        }
    }
}
