/*
 * Checks that CLIParser.ParseCLIData turns a router's diagnostic text, loaded from Router.xml
 * beside the test assembly, into chassis attributes and a tree of child devices. It also checks
 * that a device with empty diagnostic text fails with a message and gains no children. Each test
 * first calls Open, which prepares the device library, loads the project and opens it in
 * NativeHost. ParseCLIData is then given only the device's index, so the project must be open in
 * NativeHost before parsing.
 */
using System.IO;
using System.Linq;
using EADCLI;
using Host;
using NreAPI;
using Xunit;

namespace EADCLI.Tests
{
    /// <summary>CLIParser.ParseCLIData over the host stand-in: a discovered device's "show diag" text becomes its card tree.</summary>
    public class CLIParserTests
    {
        private static HostProject Open()
        {
            string dir = Path.GetDirectoryName(typeof(CLIParserTests).Assembly.Location);
            DeviceLibrary library = DeviceLibrary.LoadDefault();
            // Adds the PLUGGABLES catalog entry only when the library lacks it, so calling Open
            // from every test never adds it twice.
            if (library.Find("PLUGGABLES") == null)
                library.Entries.Add(new LibraryEntry { ProductId = 9001, Name = "Pluggable card", Vendor = "Cisco", CatalogNumber = "PLUGGABLES", Ports = new System.Collections.Generic.List<string>() });
            HostProject project = HostProject.Load(Path.Combine(dir, "Router.xml"), library);
            NativeHost.Open(project);
            return project;
        }

        /// <summary>
        /// The null-conditional returns null when the device has no attribute of that name, so a
        /// missing attribute fails the Assert.Equal instead of throwing.
        /// </summary>
        private static string Attr(HostDevice d, string name) => d.FindAttribute(name)?.Value;

        [Fact]
        public void ShowDiagText_BecomesChassisAttributesAndCards()
        {
            HostProject project = Open();
            HostDevice router = project.FindDevice("Router 1");
            string errMsg = "";

            // errMsg is passed by ref so the parser can fill it when it fails; here the call must
            // report success.
            Assert.True(CLIParser.ParseCLIData(router.Index, ref errMsg));

            Assert.Equal("FDO2101A0BC", Attr(router, "CLI CHASSIS_SERIAL_NUMBER"));
            Assert.Equal("800-41009-03", Attr(router, "CLI TOP_ASSY_NUMBER"));
            // slot 0 is the main board; the slots after it are cards in it
            HostDevice board = router.Sons.Single();
            Assert.Equal("Main board", board.Name);
            Assert.Equal("1", Attr(board, "SOURCE_SLOT"));
            Assert.Equal("FOC2099X1Y2", Attr(board, "CLI PCB_SERIAL_NUMBER"));
            Assert.Equal("73-15732-03", Attr(board, "CLI PART_NUMBER"));
            // each card is attached in place 0, so the last slot read comes first
            Assert.Equal(new[] { "NIM-ES2-8 switch module", "NIM-2T serial module" }, board.Sons.Select(s => s.Name));
            // SOURCE_SLOT holds the slot number as text, in the same reversed order as the names:
            // slot 3 first, then slot 2.
            Assert.Equal(new[] { "3", "2" }, board.Sons.Select(s => Attr(s, "SOURCE_SLOT")));
            Assert.Equal(new[] { "FOC21030BBB", "FOC21030AAA" }, board.Sons.Select(s => Attr(s, "CLI SERIAL_NUMBER")));
            Assert.Equal(new[] { "NIM-ES2-8", "NIM-2T" }, board.Sons.Select(s => Attr(s, "CLI PRODUCT_NUMBER")));
        }

        [Fact]
        public void EmptyDiagText_IsReportedAndBuildsNothing()
        {
            HostProject project = Open();
            HostDevice router = project.FindDevice("Router 2");
            string errMsg = "";

            Assert.False(CLIParser.ParseCLIData(router.Index, ref errMsg));

            Assert.Equal("Attribute value not found", errMsg);
            // On failure nothing is attached, so the router keeps no children.
            Assert.Empty(router.Sons);
        }
    }
}
