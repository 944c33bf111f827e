using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DxAPI;
using Application = System.Windows.Forms.Application;
using LayersGUI;
using Host;
using Infragistics.Win.UltraWinGrid;
using NreAPI;
using SoldaLin.Find;
using SoldaLin.LinkExpert;
using SoldaLin.Validation;
using SoldaLin.ValidateUI;
using Solbetia.NnetUI.Apply_Discounts;
using NNetApplyServices;

namespace SoldaLin.Tests
{
    /// <summary>
    /// The user's part in the jobs of the desktop windows (080): each method has the host program open
    /// a window from the entry the host calls (Host.exe's own verbs, Program.Main, on the file of the
    /// project the host has open), does what the user does in it (types, ticks, clicks), and prints what
    /// came of it. Made by the host program's `object` command (Host Office.xml object
    /// SoldaLin.Tests.dll SoldaLin.Tests.HostJobs FindInLibrary ...); the tests run the same methods.
    /// With KEEP_OPEN=1 in the environment the last window stays up for a look.
    /// </summary>
    public class HostJobs
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(HostJobs).Assembly.Location);
        private static readonly string AppData = Path.Combine(Path.GetTempPath(), "soldalin-" + Guid.NewGuid().ToString("N"));

        static HostJobs()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(AppData, true); } catch (IOException) { } };
        }

        /// <summary>
        /// Runs Host.exe's own verb (Host &lt;project&gt; verb ...) on the file of the open project while the
        /// user's steps act on the windows it opens; gives the message boxes answered on the way.
        /// </summary>
        public static List<string> RunHost(Func<Form, bool>[] steps, string answer, params string[] verb)
        {
            using (UserScript user = new UserScript(steps) { Answer = answer })
            {
                int rc = Program.Main(new[] { NativeHost.Project.FilePath }.Concat(verb).ToArray());
                if (rc != 0) Console.WriteLine("Host returned " + rc);
                foreach (string message in user.Messages) Console.WriteLine("message: " + message);
                return user.Messages;
            }
        }

        /// <summary>A step on the host's frame for panes.</summary>
        public static Func<Form, bool> OnFrame(Action<Form> act)
        {
            return top =>
            {
                if (top != HostPaneFrame.Window) return false;
                act(top);
                return true;
            };
        }

        /// <summary>Closes the host's frame (its loop ends), unless KEEP_OPEN=1.</summary>
        private static void CloseFrame(Form frame)
        {
            if (!KeepOpen) frame.Close();
        }

        private static bool KeepOpen
        {
            get { return Environment.GetEnvironmentVariable("KEEP_OPEN") == "1"; }
        }

        /// <summary>The first control of the type (and name, when given) inside a control.</summary>
        public static T Find<T>(Control root, string name = null) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T && (name == null || c.Name == name)) return (T)c;
                T inner = Find<T>(c, name);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>The host's find pane beside its first find-results pane (Host.exe's `object` verb docks them in its frame).</summary>
        public static readonly string[] FindPanes = { "object", "SoldaLin.dll", "SoldaLin.Find.FindCtrl", "+", "SoldaLin.Find.ResultsGridCtrl", "TabID=1" };

        /// <summary>The part numbers and names the results grid shows.</summary>
        public static List<string> Shown(ResultsGridCtrl results)
        {
            UltraGrid grid = Find<UltraGrid>(results);
            List<string> rows = new List<string>();
            foreach (UltraGridRow row in grid.Rows)
            {
                if (row.Hidden) continue;
                string part = row.Band.Columns.Exists("Part Number") ? row.Cells["Part Number"].Text : "";
                string name = row.Band.Columns.Exists("Name") ? row.Cells["Name"].Text : "";
                rows.Add((part + " " + name).Trim());
            }
            return rows;
        }

        /// <summary>Types the text in the page's find box and clicks its Find button.</summary>
        public static List<string> FindOn(Control page, ResultsGridCtrl results, string text)
        {
            FindWhatCtrl what = Find<FindWhatCtrl>(page);
            what.comboBoxFindWhat.Text = text;
            FindAdvancedButtonsCtrl buttons = Find<FindAdvancedButtonsCtrl>(page);
            buttons.buttonFind.PerformClick();
            Application.DoEvents();
            return Shown(results);
        }

        /// <summary>
        /// Find in the library: "ISR4" for all vendors (as the pane opens: no price list, so no prices) and then
        /// "C9300" for Cisco and HPE, which lists the library's Catalyst 9300 items with their prices; after each,
        /// the results pane's strip (library or project/favourites) with its count line, and the selected rows.
        /// </summary>
        public string FindInLibrary()
        {
            List<string> rows = null;
            string prices = null;
            string allVendors = null;
            string shown = null;
            RunHost(new[] { OnFrame(frame =>
            {
                FindInLibrary page = Find<FindInLibrary>(frame);
                ResultsGridCtrl results = Find<ResultsGridCtrl>(frame);
                allVendors = string.Join("; ", FindOn(page, results, "ISR4")) + ": " + ResultsStrip(results);
                // Cisco and HPE ticked in the vendor list (Juniper cleared): the host's price list of each applies.
                Find<FindInLibCtrl>(page).SetCheckedVendors(new List<string> { "88", "12" });
                rows = FindOn(page, results, "C9300");
                prices = string.Join(", ", Find<UltraGrid>(results).Rows.Cast<UltraGridRow>().Select(r => r.Cells["Part Number"].Text + " " + r.Cells["Price(Catalog)"].Text))
                    + (results.Width > frame.ClientSize.Width ? "; results pane " + results.Size + " wider than the frame" : "");
                shown = ResultsStrip(results);
                CloseFrame(frame);
            }) }, null, FindPanes);
            Console.WriteLine("library results: " + string.Join("; ", rows) + "; " + shown);
            return allVendors + "; " + rows.Count + " found: " + prices + "; " + shown;
        }

        /// <summary>The results pane's visible strip with its count line, and the part numbers of the selected rows.</summary>
        public static string ResultsStrip(ResultsGridCtrl results)
        {
            ToolStrip strip = new[] { "toolStripLibResults", "toolStripProjAndFavResults" }.Select(n => Find<ToolStrip>(results, n)).FirstOrDefault(t => t.Visible);
            string shown = strip == null ? "no results strip" : strip.Name + " \"" + strip.Items.Cast<ToolStripItem>().First(i => i.Name.StartsWith("toolStripLabelTotalFound")).Text + "\"";
            return shown + ", selected: " + string.Join(", ", Find<UltraGrid>(results).Selected.Rows.Cast<UltraGridRow>().Select(r => r.Cells["Part Number"].Text));
        }

        /// <summary>Clicks a combo box (the multi-select combo opens its list of check boxes).</summary>
        public static void OpenList(ComboBox combo)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(combo, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Port configuration: the port of Core 1 is made a routed interface, gets a new VLAN 20 "Voice"
        /// and the addresses 10.1.20.1/24 and 2001:db8:20::1/64; OK. Prints the port's settings as the host keeps them.
        /// </summary>
        public string ConfigurePort()
        {
            return ConfigurePort("Core 1/Gi1/0/3", "10.1.20.1");
        }

        /// <summary>The same with an address the dialog refuses (10.1.300.1): the port keeps none.</summary>
        public string ConfigurePortWithBadAddress()
        {
            return ConfigurePort("Core 1/Gi1/0/4", "10.1.300.1");
        }

        public static string ConfigurePort(string devicePort, string address)
        {
            RunHost(new[] {
                UserScript.On<PortConfigForm>(f =>
                {
                    Find<CheckBox>(f, "checkBoxSwitchedInterface").Checked = false;
                    Find<TabControl>(f, "tabControl").SelectedTab = Find<TabPage>(f, "tabPageVLAN");
                    OpenList(Find<ZenviNo.MultiSelectCombo>(Find<PortVlanCtrl>(f), "multiSelectComboVlans"));
                }),
                UserScript.On<ZenviNo.MultiSelectCombo.MultiSelectForm>(f =>
                {
                    CheckedListBox list = Find<CheckedListBox>(f);
                    list.SetItemChecked(list.Items.IndexOf("20"), true);
                    f.Close();
                }),
                UserScript.On<PortConfigForm>(f =>
                {
                    UserScript.Post(Find<Button>(Find<PortVlanCtrl>(f), "buttonAdd"));
                }),
                UserScript.On<PortConfigForm>(f =>
                {
                    Find<TabControl>(f, "tabControl").SelectedTab = Find<TabPage>(f, "tabPageIPv4");
                    UserScript.Post(Find<Button>(Find<IPv4Ctrl>(f), "buttonNew"));
                }),
                UserScript.On<EditIPAddressForm>(f =>
                {
                    Find<TextBox>(f, "textBoxAddress").Text = address;
                    Find<TextBox>(f, "textBoxPrefix").Text = "24";
                    UserScript.Post(Find<Button>(f, "buttonOk"));
                }),
                // A refused address leaves the address dialog open: it is cancelled.
                top =>
                {
                    if (top is EditIPAddressForm) UserScript.Post(Find<Button>(top, "buttonCancel"));
                    return top is EditIPAddressForm || top is PortConfigForm;
                },
                UserScript.On<PortConfigForm>(f =>
                {
                    Find<TabControl>(f, "tabControl").SelectedTab = Find<TabPage>(f, "tabPageIPv6");
                    UserScript.Post(Find<Button>(Find<IPv6Ctrl>(f), "buttonNew"));
                }),
                UserScript.On<EditIPAddressForm>(f =>
                {
                    Find<TextBox>(f, "textBoxAddress").Text = "2001:db8:20::1";
                    Find<TextBox>(f, "textBoxPrefix").Text = "64";
                    UserScript.Post(Find<Button>(f, "buttonOk"));
                }),
                UserScript.On<PortConfigForm>(f => UserScript.Post(Find<Button>(f, "buttonOK"))) },
                null, "call", "NreDXClrHelperEx.dll", "Module1", "ShowPortsConfig", devicePort);
            HostPortConfig config = NativeHost.Project.FindPort(devicePort).Config;
            string result = devicePort + ": switched " + config.Switched + ", VLANs " + string.Join(",", config.Vlans.Ids)
                + ", IPv4 " + string.Join(",", config.IPv4.Addresses.Select(a => a.Address + "/" + a.Prefix))
                + ", IPv6 " + string.Join(",", config.IPv6.Addresses.Select(a => a.Address + "/" + a.Prefix));
            Console.WriteLine(result);
            return result;
        }

        /// <summary>
        /// Two ports of Access 1 (the one linked to Core 1 and a free one) configured together: the
        /// switched box is disabled as one port is linked, so they stay switched; aggregated into the
        /// first port channel (Yes to the reset warning); OK. Prints both ports.
        /// </summary>
        public string AggregatePorts()
        {
            string[] devicePorts = { "Access 1/Gi1/0/1", "Access 1/Gi1/0/3" };
            string switchedBox = null;
            RunHost(new[] {
                UserScript.On<PortConfigForm>(f =>
                {
                    CheckBox switched = Find<CheckBox>(f, "checkBoxSwitchedInterface");
                    switchedBox = switched.Enabled ? "enabled" : "disabled";
                    if (switched.Enabled) switched.Checked = false;
                }),
                UserScript.On<PortConfigForm>(f =>
                {
                    CheckBox aggregate = Find<CheckBox>(Find<PortGeneralCtrl>(f), "checkBoxAggregation");
                    aggregate.BeginInvoke((MethodInvoker)(() => aggregate.Checked = true));
                }),
                UserScript.On<PortConfigForm>(f => UserScript.Post(Find<Button>(f, "buttonOK"))) },
                "Yes", "call", "NreDXClrHelperEx.dll", "Module1", "ShowPortsConfig", string.Join(",", devicePorts));
            string result = "switched box " + switchedBox + "; " + string.Join("; ", devicePorts.Select(p =>
            {
                HostPortConfig config = NativeHost.Project.FindPort(p).Config;
                return p + ": switched " + config.Switched + ", group " + config.AggregateGroup;
            }));
            Console.WriteLine(result);
            return result;
        }

        /// <summary>
        /// Link configuration (the dialog 065 opens): the link from Core 1 to Edge is named "WAN uplink"
        /// and both its ends put in VLAN 20; OK. Prints the link and its ends.
        /// </summary>
        public string ConfigureLink()
        {
            RunHost(new[] {
                UserScript.On<LinkConfigForm>(f =>
                {
                    Find<TextBox>(f, "textBoxLinkName").Text = "WAN uplink";
                    Find<TabControl>(f).SelectedIndex = 1;
                    OpenList(Find<ZenviNo.MultiSelectCombo>(Find<PortVlanCtrl>(f), "multiSelectComboVlans"));
                }),
                UserScript.On<ZenviNo.MultiSelectCombo.MultiSelectForm>(f =>
                {
                    CheckedListBox list = Find<CheckedListBox>(f);
                    list.SetItemChecked(list.Items.IndexOf("20"), true);
                    f.Close();
                }),
                UserScript.On<LinkConfigForm>(f => UserScript.Post(Find<Button>(Find<PortVlanCtrl>(f), "buttonAdd"))),
                UserScript.On<LinkConfigForm>(f => UserScript.Post(Find<Button>(f, "buttonOK"))) },
                null, "call", "NreDXClrHelperEx.dll", "Module1", "ShowLinksConfig", "Edge");
            HostLink link = NativeHost.Project.FindPort("Edge/Gi0/0/0").Link;
            string result = "link \"" + link.Description + "\" " + link.MediaType + ": " + link.From.Device.Name + " " + link.From.Name
                + " VLANs " + string.Join(",", link.From.Config.Vlans.Ids) + ", " + link.To.Device.Name + " " + link.To.Name + " VLANs " + string.Join(",", link.To.Config.Vlans.Ids);
            Console.WriteLine(result);
            return result;
        }

        /// <summary>A button of a tool strip inside a control, by name.</summary>
        public static ToolStripItem Tool(Control root, string name)
        {
            foreach (ToolStrip strip in All<ToolStrip>(root))
            {
                ToolStripItem item = strip.Items[name];
                if (item != null) return item;
            }
            return null;
        }

        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        /// <summary>Finds in the project and selects every row found, then clicks Select: the devices are selected on their drawing.</summary>
        public static List<string> FindInProjectAndSelect(string text)
        {
            List<string> rows = null;
            RunHost(new[] { OnFrame(frame =>
            {
                FindCtrl find = Find<FindCtrl>(frame);
                ResultsGridCtrl results = Find<ResultsGridCtrl>(frame);
                TabControl tabs = Find<TabControl>(find, "tabControlFind");
                tabs.SelectedTab = Find<TabPage>(find, "tabPageProject");
                rows = FindOn(Find<FindInProject>(find), results, text);
                UltraGrid grid = Find<UltraGrid>(results);
                foreach (UltraGridRow row in grid.Rows) row.Selected = true;
                Tool(results, "toolStripButtonSelectProjAndFav").PerformClick();
                frame.Close();
            }) }, null, FindPanes);
            return rows;
        }

        /// <summary>The names of the shapes selected on the active drawing.</summary>
        public static List<string> Selected()
        {
            return DxAPI.Project.ActiveDrawing.GetSelectedShapes(Layer.DXAPI_LAYER_FOREGROUND).Select(s => s.Name).ToList();
        }

        /// <summary>
        /// Find in the project: "Core" finds the switch; Select selects it on the drawing. The pane opens
        /// again with the options the search saved (the Vendor box as it was left).
        /// </summary>
        public string FindInProject()
        {
            List<string> rows = FindInProjectAndSelect("Core");
            string result = "project results: " + string.Join("; ", rows) + "; selected: " + string.Join(", ", Selected());
            bool? vendor = null;
            RunHost(new[] { OnFrame(frame => { vendor = Find<FindInProjFavCtrl>(Find<FindInProject>(frame)).checkBoxVendor.Checked; frame.Close(); }) }, null, FindPanes);
            result += "; opened again, Vendor " + vendor;
            Console.WriteLine(result);
            return result;
        }

        /// <summary>The mistake: nothing typed; Find stays disabled and no results come.</summary>
        public string FindNothing()
        {
            bool enabled = true;
            List<string> rows = null;
            RunHost(new[] { OnFrame(frame =>
            {
                FindInLibrary page = Find<FindInLibrary>(frame);
                Find<FindWhatCtrl>(page).comboBoxFindWhat.Text = "";
                Application.DoEvents();
                enabled = Find<FindAdvancedButtonsCtrl>(page).buttonFind.Enabled;
                rows = FindOn(page, Find<ResultsGridCtrl>(frame), "");
                frame.Close();
            }) }, null, FindPanes);
            string result = "Find enabled: " + enabled + ", results: " + rows.Count;
            Console.WriteLine(result);
            return result;
        }

        /// <summary>The layers of the active drawing: name, objects, visible, printed.</summary>
        public static string LayersOfDrawing()
        {
            return string.Join("; ", DxAPI.Project.ActiveDrawing.GetLayerConstraints().Select(c => c.Name + " (" + c.Shapes.Count + " objects"
                + (c.Visible ? ", visible" : "") + (c.Printable ? ", printed" : "") + (c.Active ? ", active" : "") + ")"));
        }

        /// <summary>
        /// Layer properties: the drawing has no layer, so the dialog asks for one: "Cabling"; its Print
        /// box is cleared; OK.
        /// </summary>
        public string LayerProperties()
        {
            int result = 0;
            using (new UserScript(
                UserScript.On<NewLayerForm>(f =>
                {
                    Find<TextBox>(f).Text = "Cabling";
                    UserScript.Post(HostJobs.Find<Button>(f, "buttonOK"));
                }),
                UserScript.On<LayerPropertiesForm>(f =>
                {
                    DataGridView grid = Find<DataGridView>(f, "dataGridViewLayerProperties");
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Name"].Value == "Cabling");
                    grid.CurrentCell = row.Cells["Print"];
                    row.Cells["Print"].Value = false;
                    grid.EndEdit();
                    UserScript.Post(Find<Button>(f, "buttonOK"));
                })))
            {
                LayerPropertiesForm.Show(ref result);
            }
            string layers = "dialog " + (DialogResult)result + ", layers: " + LayersOfDrawing();
            Console.WriteLine(layers);
            return layers;
        }

        /// <summary>Layer properties: the layer "Cabling" is renamed "Wiring" in its name cell; OK. Prints the layers and any message.</summary>
        public string RenameLayer()
        {
            if (DxAPI.Project.ActiveDrawing.GetLayerConstraintByName("Cabling") == null)
                DxAPI.Project.ActiveDrawing.AddLayerConstraint("Cabling");
            int result = 0;
            List<string> messages;
            using (UserScript user = new UserScript(
                UserScript.On<LayerPropertiesForm>(f =>
                {
                    DataGridView grid = Find<DataGridView>(f, "dataGridViewLayerProperties");
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Name"].Value == "Cabling");
                    // Posted, so a message box the edit shows is answered by the script.
                    grid.BeginInvoke((MethodInvoker)(() =>
                    {
                        grid.CurrentCell = row.Cells["Name"];
                        grid.BeginEdit(true);
                        grid.EditingControl.Text = "Wiring";
                        grid.EndEdit();
                    }));
                }),
                UserScript.On<LayerPropertiesForm>(f => UserScript.Post(Find<Button>(f, "buttonOK")))))
            {
                LayerPropertiesForm.Show(ref result);
                messages = user.Messages;
            }
            string layers = "dialog " + (DialogResult)result + ", layers: " + LayersOfDrawing() + "; messages: " + string.Join(" ", messages);
            Console.WriteLine(layers);
            return layers;
        }

        /// <summary>
        /// Layer properties on the layers "Wiring", the active one, and "Access": the grid is sorted by
        /// name and Visible is cleared on "Wiring"; OK.
        /// </summary>
        public string HideLayerInSortedGrid()
        {
            DxAPI.Constraint wiring = DxAPI.Project.ActiveDrawing.AddLayerConstraint("Wiring");
            DxAPI.Project.ActiveDrawing.AddLayerConstraint("Access");
            wiring.SetActive(true, true);
            int result = 0;
            using (new UserScript(
                UserScript.On<LayerPropertiesForm>(f =>
                {
                    DataGridView grid = Find<DataGridView>(f, "dataGridViewLayerProperties");
                    grid.Sort(grid.Columns["Name"], System.ComponentModel.ListSortDirection.Ascending);
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Name"].Value == "Wiring");
                    grid.CurrentCell = row.Cells["Visible"];
                    row.Cells["Visible"].Value = false;
                    grid.EndEdit();
                    UserScript.Post(Find<Button>(f, "buttonOK"));
                })))
            {
                LayerPropertiesForm.Show(ref result);
            }
            string layers = "dialog " + (DialogResult)result + ", layers: " + LayersOfDrawing();
            Console.WriteLine(layers);
            return layers;
        }

        /// <summary>Layer assignment: Core 1, selected on the drawing, is put on the layer "Cabling" (made if missing).</summary>
        public string AssignLayer()
        {
            FindInProjectAndSelect("Core");
            if (DxAPI.Project.ActiveDrawing.GetLayerConstraintByName("Cabling") == null)
                DxAPI.Project.ActiveDrawing.AddLayerConstraint("Cabling");
            int result = 0;
            using (new UserScript(
                UserScript.On<LayerAssignmentForm>(f =>
                {
                    DataGridView grid = Find<DataGridView>(f, "dataGridViewLayerAssignment");
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Name"].Value == "Cabling");
                    grid.CurrentCell = row.Cells[0];
                    // The click on the check box marks the cell changed, which enables Assign.
                    typeof(DataGridView).GetMethod("OnCurrentCellDirtyStateChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(grid, new object[] { EventArgs.Empty });
                    row.Cells[0].Value = ((DataGridViewCheckBoxColumn)grid.Columns[0]).TrueValue;
                    grid.EndEdit();
                    UserScript.Post(Find<Button>(f, "buttonOK"));
                })))
            {
                LayerAssignmentForm.Show(ref result);
            }
            string layers = "dialog " + (DialogResult)result + ", layers: " + LayersOfDrawing();
            Console.WriteLine(layers);
            return layers;
        }

        /// <summary>
        /// Format shape: Core 1 is selected; on the Line tab its line width is set to 3 pt; OK. Prints the
        /// width the shape is drawn with.
        /// </summary>
        public string FormatShape()
        {
            FindInProjectAndSelect("Core");
            using (new UserScript(
                UserScript.On<FormatShapeForm>(f =>
                {
                    TabControl tabs = Find<TabControl>(f, "tabControl");
                    tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Text == "Line");
                    ComboBox width = All<ComboBox>(Find<LineStyleControl>(f)).First(c => c.Items.Contains("3 pt"));
                    width.SelectedItem = "3 pt";
                    UserScript.Post(Find<Button>(f, "buttonOK"));
                })))
            {
                FormatShapeForm.StartFormatShapeForm(DxAPI.Application.ActiveApplication.MainWindowHandle.ToInt32(), (int)DxAPIFormatType.Format_Shape);
            }
            Shape core = DxAPI.Project.ActiveDrawing.GetShapeList(Layer.DXAPI_LAYER_FOREGROUND).First(x => x.Name == "Core 1");
            string result = "Core 1 line width " + core.GStyle.LineWidth;
            Console.WriteLine(result);
            return result;
        }

        /// <summary>Clicks a cell of a grid where the user would, with the left button.</summary>
        public static void Click(UltraGrid grid, UltraGridCell cell)
        {
            grid.ActiveCell = cell;
            System.Drawing.Rectangle r = cell.GetUIElement().Rect;
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0) });
        }

        /// <summary>The protocols of the physical layer as the filter keeps them: name, shown, editable.</summary>
        public static string Protocols()
        {
            return string.Join("; ", DxAPI.Application.ActiveApplication.GetProtocols(1).Rows.Cast<DataRow>()
                .Select(r => r["Protocol"] + (true.Equals(r["View"]) ? " shown" : " hidden") + (true.Equals(r["Edit"]) ? " editable" : "")));
        }

        /// <summary>Protocol filter: the filter window lists the links' protocols; a click on Copper's View hides Copper links.</summary>
        public string ProtocolFilterHidesCopper()
        {
            string listed = null;
            RunHost(new[] { UserScript.On<ProtocolFilter>(window =>
            {
                UltraGrid grid = Find<UltraGrid>(window, "ultraGridProtocols");
                listed = string.Join(", ", grid.Rows.Cast<UltraGridRow>().Select(r => r.Cells["Protocol"].Text));
                Click(grid, grid.Rows.Cast<UltraGridRow>().First(r => r.Cells["Protocol"].Text == "Copper").Cells["View"]);
                if (!KeepOpen) ProtocolFilter.CloseProtocolFilter();
            }) }, null, "call", "SoldaLin.dll", "SoldaLin.ProtocolFilter", "InitProtocolFilter");
            string result = "listed: " + listed + "; now: " + Protocols();
            Console.WriteLine(result);
            return result;
        }

        /// <summary>
        /// Set discount: the BOM of the project (CampusBom.xml) in the dialog; 15% hardware discount for
        /// every item; Finish (and Yes to saving). Prints the discounts of the output XML.
        /// </summary>
        public string SetDiscount()
        {
            string output = null;
            using (UserScript user = new UserScript(
                UserScript.On<SetDiscountViewImpl>(f =>
                {
                    DiscountFieldsCtrl all = Find<DiscountFieldsCtrl>(f, "discountCtrlAll");
                    Find<NumericUpDown>(Find<DiscountField>(all, "discountHardwreCtrl")).Value = 15;
                    Find<Button>(all, "buttonApply").PerformClick();
                    UserScript.Post(Find<Button>(f, "bFinish"));
                })) { Answer = "Yes" })
            {
                SetDiscountViewImpl.Invoke(File.ReadAllText(Path.Combine(Dir, "CampusBom.xml")), 0, 0, ref output);
                foreach (string message in user.Messages) Console.WriteLine("message: " + message);
            }
            XElement discounts = output == null ? null : XElement.Parse(output);
            string result = discounts == null ? "no output" : "project hardware " + (string)discounts.Attribute("projectHardwareDiscount") + "; items: "
                + string.Join(", ", discounts.Elements("node").Select(x => (string)x.Attribute("modelCatalogNum") + "=" + (string)x.Attribute("discount")));
            Console.WriteLine(result);
            return result;
        }

        /// <summary>Technical support: subject, description, the project file, upload by FTP; Submit.</summary>
        public string TechSupport()
        {
            return TechSupport("Link down");
        }

        /// <summary>The mistake: no subject; the dialog says so and sends nothing.</summary>
        public string TechSupportWithoutSubject()
        {
            return TechSupport("");
        }

        private static string TechSupport(string subject)
        {
            List<string> messages;
            using (UserScript user = new UserScript(
                UserScript.On<TechSupportForm>(f =>
                {
                    Find<TextBox>(f, "tBoxSubject").Text = subject;
                    Find<TextBox>(f, "tBoxDescription").Text = "Core 1 loses its uplink.";
                    Find<CheckBox>(f, "checkBoxProjectFile").Checked = true;
                    Find<RadioButton>(f, "radioButtonFTP").Checked = true;
                    UserScript.Post(Find<Button>(f, "bSubmit"));
                }),
                top =>
                {
                    if (top is TechSupportForm) UserScript.Post(Find<Button>(top, "bCancel"));
                    return top is TechSupportForm;
                }) { Answer = "No" })
            {
                TechSupportForm.StartTechSupportForm();
                messages = user.Messages;
                // The dialog is kept in a static after it closes; disposed here, not by Mono's finalizer at exit.
                ((Form)typeof(TechSupportForm).GetField("s_TSupportForm", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))?.Dispose();
            }
            string result = "messages: " + string.Join(" | ", messages);
            Console.WriteLine(result);
            return result;
        }

        /// <summary>Cisco sign-in page of the preferences: user and password; Apply.</summary>
        public string CiscoLogin()
        {
            return CiscoLogin("ann", "secret");
        }

        /// <summary>The mistake: a user without a password is refused.</summary>
        public string CiscoLoginWithoutPassword()
        {
            return CiscoLogin("ann", "");
        }

        private static string CiscoLogin(string userName, string password)
        {
            List<string> messages;
            bool applyEnabled = false;
            string programs = null;
            using (CiscoServices.StandInServer cisco = CiscoServices.StandInServer.Start())
            {
                CiscoServices.StandInServer.TrustCertificate();
                // The CCW endpoints beside BeldeTia.dll, where the host's sign-in reads them.
                cisco.WriteCcwUrls(Dir);
                messages = RunHost(new[] {
                    OnFrame(page =>
                    {
                        CiscoLoginControl login = Find<CiscoLoginControl>(page);
                        Find<TextBox>(login, "textBoxUsername").Text = userName;
                        Find<TextBox>(login, "textBoxPassword").Text = password;
                        Button apply = Find<Button>(login, "buttonApply");
                        applyEnabled = apply.Enabled;
                        if (apply.Enabled) UserScript.Post(apply);
                    }),
                    OnFrame(page =>
                    {
                        programs = string.Join(", ", Find<ComboBox>(page, "comboBoxServiceProg").Items.Cast<object>());
                        CloseFrame(page);
                    }) }, "Yes", "call", "SoldaLin.dll", "HostPreferences", "Cisco");
            }
            string result = "apply " + (applyEnabled ? "enabled" : "disabled") + "; signed in: " + DxAPI.UploadServices.IsLoggedIn() + "; programs: " + programs
                + (messages.Count > 0 ? "; messages: " + string.Join(" | ", messages) : "");
            Console.WriteLine(result);
            return result;
        }

        /// <summary>
        /// Apply services: the host's service levels; the dialog over the project; the 8x5xNBD hardware
        /// level for one year (no software level) is applied to the whole project; OK. Prints the hardware level of each device.
        /// </summary>
        public string ApplyServices()
        {
            ServicesCommand.HandLevels(typeof(SoldaLin.ApplyServicesForm).Assembly);
            using (new UserScript(
                UserScript.On<SoldaLin.ApplyServicesForm>(f =>
                {
                    ComboBox level = Find<ComboBox>(f, "comboBoxHWSL");
                    level.SelectedItem = level.Items.Cast<object>().First(i => i.ToString() == "8x5xNBD");
                    Find<ComboBox>(f, "comboBoxHWPSel").SelectedItem = "1 year";
                    Find<ComboBox>(f, "comboBoxSWSL").SelectedItem = "None";
                    Find<ComboBox>(f, "comboBoxSWPSel").SelectedItem = "None";
                    Find<CheckBox>(f, "checkBoxRecursive").Checked = true;
                    Find<Button>(f, "buttonApplyServices").PerformClick();
                    UserScript.Post(Find<Button>(f, "buttonOK"));
                })))
            {
                SoldaLin.ApplyServicesForm.StartApplyServices((int)OperationScope.PROJECT);
            }
            string result = string.Join(", ", NativeHost.Project.Devices.Where(d => d.Parent != null && d.Parent.Entry == null)
                .Select(d => d.Name + "=" + (d.Attributes.FirstOrDefault(a => a.Name.EndsWith("Hardware service level"))?.Value ?? "-")));
            Console.WriteLine(result);
            return result;
        }

        /// <summary>Validate all: every device of the project listed and checked; Validate; Close.</summary>
        public string ValidateAll()
        {
            string statuses = null;
            using (new UserScript(
                UserScript.On<ValidateForm>(f =>
                {
                    UltraGrid grid = Find<UltraGrid>(f);
                    foreach (UltraGridRow row in grid.Rows) row.Cells[0].Value = true;
                    Find<Button>(f, "buttonValidate").PerformClick();
                    statuses = string.Join(", ", ((IValidateView)f).MainTable.Rows.Cast<DataRow>().Select(r => r[4] + " " + r[7]));
                    UserScript.Post(Find<Button>(f, "buttonClose"));
                })))
            {
                ValidatePresenter.ValidateAll(0);
            }
            Console.WriteLine("validated: " + statuses);
            return statuses;
        }
    }
}
