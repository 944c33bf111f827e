using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlveRel;
using Host;
using Infragistics.Win.UltraWinGrid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlveRel.Tests
{
    /// <summary>
    /// The device grid the host shows for its form's table field (Inventory.xml: a switch holding a
    /// module and two power supplies; the form's table field has seven columns). Needs a display.
    /// </summary>
    public unsafe class GridTests
    {
        private static readonly string Project = Path.Combine(Path.GetDirectoryName(typeof(GridTests).Assembly.Location), "Inventory.xml");

        private static HostForm OpenForm()
        {
            HostProject project = HostProject.Load(Project, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return HostMainWindow.Open(project).Form;
        }

        /// <summary>The grid as the host's form view makes and binds it for the table field.</summary>
        private static AlveRelControl ShowGrid(HostForm form)
        {
            return (AlveRelControl)HostControlField.Make(typeof(AlveRelControl), form);
        }

        private static string Attribute(string device, string name)
        {
            HostAttribute a = NativeHost.Project.FindDevice(device).FindAttribute(name);
            return a == null ? null : a.Value;
        }

        private static void PostExit()
        {
            void* path = NativeHeap.Alloc(4);
            *(int*)path = NativeHeap.NewString("File\\Exit");
            HostMainWindow.Instance.Post(HostMainWindow.WM_MENU_COMMAND_BY_PATH, (IntPtr)path);
        }

        /// <summary>
        /// Host ... object AlveRel.dll AlveRel.AlveRelControl: the host shows the grid over the form;
        /// the user changes a host name and the switch's module holds it; the rows shown ran their
        /// on-show event and the cell its field-exit event. File\Exit ends the host's loop.
        /// </summary>
        [Fact]
        public void HostShowsTheDeviceGridAndAnEditedCellReachesTheDevice()
        {
            Thread user = new Thread(() =>
            {
                AlveRelControl grid = null;
                for (int i = 0; i < 200 && grid == null; i++)
                {
                    Thread.Sleep(50);
                    HostMainWindow main = HostMainWindow.Instance;
                    grid = main == null ? null : HostGridForm.Of(main.Form).Control as AlveRelControl;
                }
                grid.Invoke((MethodInvoker)delegate
                {
                    grid.UltraGridCtrl.Refresh();
                    grid.UltraGridCtrl.Rows[1].Cells[2].Value = "uplink-01";
                });
                PostExit();
            });
            user.Start();

            int rc = Program.Main(new[] { Project, "object", typeof(AlveRelControl).Assembly.Location, "AlveRel.AlveRelControl" });
            user.Join();

            Assert.Equal(0, rc);
            Assert.Equal("uplink-01", Attribute("Uplink module", "Hostname"));
            HostGridForm form = HostGridForm.Of(HostMainWindow.Instance.Form);
            Assert.Contains("field exit Uplink module/Host name = 'uplink-01'", form.Events);
            Assert.Equal(new[] { "Access 1", "Uplink module", "Power supply 1", "Power supply 2" }, form.ShownDevices.Select(d => d.Name));
        }

        [Fact]
        public void AValueTheFieldRefusesIsCancelledAndTheCellKeepsItsValue()
        {
            HostForm form = OpenForm();
            AlveRelControl grid = ShowGrid(form);
            UltraGridRow module = grid.UltraGridCtrl.Rows[1];

            module.Cells[3].Value = "Edge";
            module.Cells[6].Value = true;

            Assert.Equal("Distribution", module.Cells[3].Value);
            Assert.Equal("Distribution", Attribute("Uplink module", "Role"));
            Assert.Contains("refused Uplink module/Role = 'Edge': 'Edge' is not one of the values of Role", HostGridForm.Of(form).Events);
            Assert.Equal("True", Attribute("Uplink module", "Managed"));
            grid.FindForm().Close();
        }

        /// <summary>A paste writes through the form: yes/no text becomes a bool, a read-only cell is skipped, a value off the list fails.</summary>
        [Fact]
        public void PastedValuesAreCheckedAndWrittenThroughTheForm()
        {
            HostForm form = OpenForm();
            AlveRelControl grid = ShowGrid(form);
            string err = "";

            Assert.True(grid.SetCellValue(2, 2, 6, "YES", ref err));
            Assert.Equal("True", Attribute("Power supply 1", "Managed"));
            Assert.True(grid.SetCellValue(2, 2, 1, "XYZ", ref err));
            Assert.Equal("PWR-C1-715WAC", NativeHost.Project.FindDevice("Power supply 1").GetProperty(HostProperty.CatalogNumberId));
            Assert.False(grid.SetCellValue(2, 2, 3, "Edge", ref err));
            Assert.Null(Attribute("Power supply 1", "Role"));
            grid.FindForm().Close();
        }

        [Fact]
        public void FindGoesFromCellToCellAndReplaceAllWritesEveryMatch()
        {
            HostForm form = OpenForm();
            AlveRelControl grid = ShowGrid(form);
            string description = null;

            Assert.True(grid.Find(null, "power supply", false, false, true, false));
            Assert.Equal(2, grid.ActiveRowIndex);
            Assert.True(grid.Find(grid.ActiveCell, "power supply", false, false, true, false));
            Assert.Equal(3, grid.ActiveRowIndex);
            Assert.False(grid.Find(grid.ActiveCell, "power supply", false, false, true, false));

            Assert.True(grid.ReplaceAll(null, "ACCESS", "Core", false, false, true, false, ref description));
            Assert.Equal("Core", Attribute("Access 1", "Role"));
            Assert.False(grid.ReplaceAll(null, "nowhere", "x", false, false, true, false, ref description));
            Assert.Equal("Finished search, item not found.", description);
            grid.FindForm().Close();
        }

        /// <summary>With every row filtered out while a cell is active, there is no first cell to go to.</summary>
        [Fact]
        public void WithEveryRowHiddenThereIsNoFirstCell()
        {
            HostForm form = OpenForm();
            AlveRelControl grid = ShowGrid(form);
            grid.UltraGridCtrl.Rows[1].Cells[2].Activate();
            foreach (UltraGridRow row in grid.UltraGridCtrl.Rows)
                row.Hidden = true;

            Assert.False(grid.IsFirstCell());
            Assert.Null(grid.GetFirstCell());
            grid.FindForm().Close();
        }

        /// <summary>Two rows of an HTML table, copied as text with spaces between cells, pasted at Host name with Ctrl+V.</summary>
        [Fact]
        public void RowsOfAnHtmlTablePasteWithTheirWholeValues()
        {
            HostForm form = OpenForm();
            AlveRelControl grid = ShowGrid(form);
            DataObject copied = new DataObject();
            copied.SetData(DataFormats.UnicodeText, "acc-sw-09 Core\r\nuplink-09 Access");
            copied.SetData("Html Format", new MemoryStream(System.Text.Encoding.ASCII.GetBytes("<TABLE><TR><TD>acc-sw-09</TD><TD>Core</TD></TR></TABLE>")));
            Clipboard.SetDataObject(copied, true);
            UltraGridCell cell = grid.UltraGridCtrl.Rows[0].Cells[2];
            cell.Activate();
            cell.Selected = true;

            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(grid.UltraGridCtrl, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });

            Assert.Equal("Core", Attribute("Access 1", "Role"));
            Assert.Equal("uplink-09", Attribute("Uplink module", "Hostname"));
            Assert.Equal("Access", Attribute("Uplink module", "Role"));
            grid.FindForm().Close();
        }
    }
}
