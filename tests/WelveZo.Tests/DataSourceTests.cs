/*
 * Binds the grid data source to a device in a project loaded from Chassis.xml. It checks the rows,
 * columns, levels and values the source builds, how collapse and expand change the row list, and
 * when binding is refused. Every test opens the project the same way and works on a new data
 * source. Test parallelization is turned off for the whole assembly.
 */
using System.Linq;
using ElterixAPI;
using Host;
using Infragistics.Win.UltraWinDataSource;
using WelveZo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelveZo.Tests
{
    /// <summary>
    /// The grid data source over the host stand-in's project (Chassis.xml: a chassis holding a module,
    /// a transceiver in the module and a power supply; its form's table field has four columns).
    /// </summary>
    public class DataSourceTests
    {
        private static readonly string Project = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(typeof(DataSourceTests).Assembly.Location), "Chassis.xml");

        /// <summary>Opens the project as the host does: the project, then its main window with the form.</summary>
        private static HostProject Open()
        {
            HostProject project = HostProject.Load(Project, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            HostMainWindow.Open(project);
            return project;
        }

        /// <summary>
        /// Reads one cell by row position and column index from the source's current rows.
        /// </summary>
        private static object Cell(ElmetecDataSource source, int row, int column)
        {
            return source.Rows[row].GetCellValue(column);
        }

        [Fact]
        public void BindShowsTheDeviceTreeAsRowsWithAColumnPerField()
        {
            HostProject project = Open();
            var source = new ElmetecDataSource();

            // Binding to the chassis index builds rows for the chassis and every part under it.
            Assert.True(source.Bind(project.FindDevice("Chassis").Index, true));

            // The field captions are used as they stand, including the line break in Host\nname.
            Assert.Equal(new[] { "Device", "Host\nname", "Price", "Managed" },
                Enumerable.Range(0, source.Band.Columns.Count).Select(i => source.GetDataColumn(i).Caption));
            Assert.Equal(new[] { "Chassis", "Module", "Transceiver", "Power supply" },
                Enumerable.Range(0, source.Rows.Count).Select(i => (string)Cell(source, i, 0)));
            // Levels follow the nesting: the transceiver sits in the module at level 2, and the
            // power supply is back at level 1 under the chassis.
            Assert.Equal(new[] { 0, 1, 2, 1 }, Enumerable.Range(0, source.Rows.Count).Select(i => source.GetDataRow(i).GetLevel()));
            Assert.Equal("lab-sw-01", Cell(source, 0, 1));
            Assert.Equal(5200.0, Cell(source, 0, 2));
            Assert.Equal(true, Cell(source, 0, 3));
            Assert.Equal(false, Cell(source, 3, 3));
            // The Managed column is typed bool, and its cells hold true and false rather than
            // text.
            Assert.Equal(typeof(bool), source.Band.Columns[3].DataType);
            Assert.Equal("Module", source.GetRowObjectSource(1).cliParent.Name);
        }

        [Fact]
        public void CollapseDropsTheRowsBelowAndExpandBringsThemBack()
        {
            HostProject project = Open();
            var source = new ElmetecDataSource();
            source.Bind(project.FindDevice("Chassis").Index, true);

            ElmetecDataRow module = source.GetDataRow(1);
            source.Collapse(module);
            // Collapsing the module removes only the transceiver row, so 4 rows become 3 and the
            // transceiver's row can no longer be found.
            Assert.Equal(3, source.Rows.Count);
            Assert.False(module.Expanded);
            Assert.Null(source.GetDataRow(IDevice.GetIDevice(project.FindDevice("Transceiver").Index).Row));

            Assert.Equal(3, source.Expand(module, false));
            Assert.Equal(new[] { "Chassis", "Module", "Transceiver", "Power supply" },
                Enumerable.Range(0, source.Rows.Count).Select(i => (string)Cell(source, i, 0)));
        }

        [Fact]
        public void BindIsRefusedForADeviceWithoutATableRow()
        {
            HostProject project = Open();
            var source = new ElmetecDataSource();

            // A device without a table row and an index that is no device are both refused, and no
            // rows are built.
            Assert.False(source.Bind(project.FindDevice("Server").Index, true));
            Assert.False(source.Bind(9999, true));
            Assert.Equal(0, source.Rows.Count);
        }
    }
}
