using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElterixApiExtension;
using Host;
using Infragistics.Win.UltraWinGrid;
using SoldaLin.ObjectBrowserControl;
using Xunit;

namespace SoldaLin.Tests
{
    /// <summary>
    /// The properties, drawing-attributes and object-browser panes of 080 on the Branch project (a
    /// selected switch with a module, drawing attributes of the project and of its ground floor).
    /// </summary>
    public class PanesTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(PanesTests).Assembly.Location);
        private readonly string project = Path.Combine(Path.GetTempPath(), "soldalin-panes-" + Guid.NewGuid().ToString("N") + ".xml");

        public PanesTests()
        {
            File.Copy(Path.Combine(Dir, "Branch.xml"), project);
        }

        public void Dispose()
        {
            File.Delete(project);
        }

        private HostProject Open()
        {
            HostProject p = HostProject.Load(project, DeviceLibrary.LoadDefault());
            NativeHost.Open(p);
            return p;
        }

        /// <summary>
        /// The object browser's configuration tree: each device placed on the project's drawings as its
        /// view model (ConfigureDevice) makes it, with the components inside it.
        /// </summary>
        [Fact]
        public void TheObjectBrowserListsTheProjectsDevicesWithTheirComponents()
        {
            HostProject p = Open();

            List<ConfigureDevice> tree = p.Drawings.SelectMany(d => d.Root.Sons).Select(d => new ConfigureDevice(NreAPI.Device.GetDevice(d.Index))).ToList();

            Assert.Equal("Core 1 (Uplink module), Edge", string.Join(", ", tree.Select(Describe)));
        }

        private static string Describe(ConfigureDevice d)
        {
            return d.DeviceName + (d.Children.Count == 0 ? "" : " (" + string.Join(", ", d.Children.Select(Describe)) + ")");
        }

        /// <summary>
        /// The properties of the selected switch as the properties pane builds them (its shape's place,
        /// then its device's name and attributes) in a property grid: an edit reaches the host's device
        /// when applied; a word for the whole-number attribute is refused and the device keeps its value.
        /// </summary>
        [Fact]
        public void AnAttributeOfTheSelectedDeviceIsEditedAndAWrongNumberIsRefused()
        {
            HostProject p = Open();
            List<ElterixPropertyContainer> containers = new List<ElterixPropertyContainer>();
            foreach (DxAPI.Shape shape in DxAPI.Application.ActiveApplication.Selection)
            {
                ElterixPropertyContainer properties = new ElterixPropertyContainer();
                properties.AppendShapeProperties(ShapePropertyTable.CreateShapeProperyTable(shape, null));
                properties.AppendAttrProperties(new AttrPropertyTable(shape.GetNObjectAttributes(false), null));
                containers.Add(properties);
            }
            using (Form window = new Form())
            {
                PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
                window.Controls.Add(grid);
                window.Show();
                grid.SelectedObjects = containers.ToArray();

                Assert.Equal("Name, Owner, Rack Unit, Height, Left, Top, Width, Shape Type", string.Join(", ", Items(grid).Select(i => i.Label)));
                string error;
                Assert.True(Set(grid, "Owner", "Facilities", out error));
                Assert.False(Set(grid, "Rack Unit", "top", out error));
                PropertyContainer.ApplyChanges();
            }

            HostDevice core = p.FindDevice("Core 1");
            Assert.Equal("Facilities", core.FindAttribute("Owner").Value);
            Assert.Equal("12", core.FindAttribute("Rack Unit").Value);
            Assert.True(core.Modified);
        }

        /// <summary>
        /// The drawing-attributes pane as the host opens it on the ground floor: the Site group shows the
        /// floor's own value; the floor is set to 2; adding an attribute named Floor again is refused; a
        /// new whole-number attribute Cabinet with the value 4 is added; OK writes the attributes to the
        /// host's project and the values to the drawing.
        /// </summary>
        [Fact]
        public unsafe void TheDrawingAttributesAreEditedAndADuplicateIsRefused()
        {
            List<string> shown = new List<string>();
            DrawingAttrsControl pane = null;
            UltraGrid grid = null;
            Func<Form, bool> add = null;
            Func<string, string, Func<Form, bool>> fill = (name, value) => top =>
            {
                AddDrawingAttrForm form = top as AddDrawingAttrForm;
                if (form == null) return false;
                HostJobs.Find<TextBox>(form, "textBoxName").Text = name;
                HostJobs.Find<ComboBox>(form, "comboBoxGroup").Text = "Site";
                HostJobs.Find<ComboBox>(form, "comboBoxType").SelectedItem = DxAPI.DxAPIAttrType.Int;
                HostJobs.Find<TextBox>(form, "textBoxValue").Text = value;
                UserScript.Post(HostJobs.Find<Button>(form, "buttonOK"));
                return true;
            };
            add = top =>
            {
                if (top != HostPaneFrame.Window) return false;
                UserScript.Post(HostJobs.Find<Button>(pane, "buttonAddAttr"));
                return true;
            };
            using (UserScript user = new UserScript(
                top =>
                {
                    if (top == null || top != HostPaneFrame.Window || (pane = HostJobs.Find<DrawingAttrsControl>(top)) == null) return false;
                    HostJobs.Find<ZenviNo.RoComboBox>(pane).SelectedItem = "Site";
                    grid = HostJobs.Find<UltraGrid>(pane);
                    shown.Add(Rows(grid));
                    grid.ActiveCell = grid.Rows.First(r => r.Cells[0].Text == "Floor").Cells[2];
                    grid.PerformAction(UltraGridAction.EnterEditMode);
                    HostJobs.Find<TextBox>(grid).Text = "2";
                    grid.PerformAction(UltraGridAction.ExitEditMode);
                    return true;
                },
                add, fill("Floor", "3"),
                add, fill("Cabinet", "4"),
                top =>
                {
                    if (top != HostPaneFrame.Window) return false;
                    shown.Add(Rows(grid));
                    UserScript.Post(HostJobs.Find<Button>(top, "buttonHostOK"));
                    return true;
                }))
            {
                Assert.Equal(0, Program.Main(new[] { project, "object", Path.Combine(Dir, "SoldaLin.dll"), "SoldaLin.DrawingAttrsControl" }));
                Assert.True(user.Done);
                Assert.Equal(new[] { "Cabled Yes/No No, Floor Integer 0", "Cabinet Integer 4, Cabled Yes/No No, Floor Integer 2" }, shown);
                Assert.Single(user.Messages);
                Assert.StartsWith("Solbetia DesignXpert: Failed to create 'Floor'. Attribute 'Floor' already exists.", user.Messages[0]);
            }
            Dictionary<string, DxAPI.DrawingAttr> attrs = DxAPI.Project.GetDrawingAttrs(new IntPtr(NativeHeap.Ptr(NativeHost.Project)));
            Assert.Equal("Architect General Text , Cabinet Site Int 0, Cabled Site YesNo No, Floor Site Int 1",
                string.Join(", ", attrs.Values.OrderBy(a => a.Name).Select(a => a.Name + " " + a.GroupName + " " + a.Type + " " + a.DefaultValue)));
            Assert.Equal("Floor=2, Cabinet=4", string.Join(", ", NativeHost.Project.Drawings[0].Root.Attributes.Select(a => a.Name + "=" + a.Value)));
        }

        /// <summary>
        /// "six" typed for the floor (a whole number) on the drawing-attributes pane, then a click on
        /// another row: the pane checks the cell being left and refuses it, the cell shows 0 again; OK
        /// leaves the floor at 0.
        /// </summary>
        [Fact]
        public void AWordForAWholeNumberIsRefusedWhenAnotherRowIsClicked()
        {
            UltraGrid grid = null;
            string floorShown = null;
            using (UserScript user = new UserScript(
                top =>
                {
                    DrawingAttrsControl pane;
                    if (top == null || top != HostPaneFrame.Window || (pane = HostJobs.Find<DrawingAttrsControl>(top)) == null) return false;
                    HostJobs.Find<ZenviNo.RoComboBox>(pane).SelectedItem = "Site";
                    grid = HostJobs.Find<UltraGrid>(pane);
                    grid.ActiveCell = grid.Rows.First(r => r.Cells[0].Text == "Floor").Cells[2];
                    grid.PerformAction(UltraGridAction.EnterEditMode);
                    HostJobs.Find<TextBox>(grid).Text = "six";
                    System.Drawing.Rectangle cabled = grid.Rows.First(r => r.Cells[0].Text == "Cabled").Cells[0].GetUIElement().Rect;
                    grid.BeginInvoke((MethodInvoker)(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cabled.X + 2, cabled.Y + 2, 0) })));
                    return true;
                },
                top =>
                {
                    if (top != HostPaneFrame.Window || grid.ActiveCell == null || grid.ActiveCell.Row.Cells[0].Text != "Cabled") return false;
                    floorShown = grid.Rows.First(r => r.Cells[0].Text == "Floor").Cells[2].Text;
                    UserScript.Post(HostJobs.Find<Button>(top, "buttonHostOK"));
                    return true;
                }))
            {
                Assert.Equal(0, Program.Main(new[] { project, "object", Path.Combine(Dir, "SoldaLin.dll"), "SoldaLin.DrawingAttrsControl" }));
                Assert.True(user.Done);
                Assert.Single(user.Messages);
                Assert.Contains("'Floor' must be a whole number", user.Messages[0]);
                Assert.Equal("0", floorShown);
            }
            Assert.Equal("Floor=0", string.Join(", ", NativeHost.Project.Drawings[0].Root.Attributes.Select(a => a.Name + "=" + a.Value)));
        }

        private static string Rows(UltraGrid grid)
        {
            return string.Join(", ", grid.Rows.Select(r => r.Cells[0].Text + " " + r.Cells[1].Text + " " + r.Cells[2].Text).OrderBy(r => r));
        }

        private static IEnumerable<GridItem> Items(PropertyGrid grid)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).OrderBy(i => i.Parent.Label).ThenBy(i => i.Label);
        }

        /// <summary>Types a value for a grid item and confirms it, as the grid's editor does.</summary>
        private static bool Set(PropertyGrid grid, string label, string text, out string error)
        {
            GridItem item = Items(grid).First(i => i.Label == label);
            grid.SelectedGridItem = item;
            object[] args = { text, null };
            bool done = (bool)item.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(item, args);
            error = (string)args[1];
            return done;
        }
    }
}
