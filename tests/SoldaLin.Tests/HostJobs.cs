using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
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
    /// The host's part in the jobs of the desktop windows (080): each method opens a window from the
    /// entry the host calls, on the project the host has open, does what the user does in it (types,
    /// ticks, clicks), and prints what came of it. Made by the host program's `object` command
    /// (Host Office.xml object SoldaLin.Tests.dll SoldaLin.Tests.HostJobs FindInLibrary ...); the tests
    /// run the same methods. With KEEP_OPEN=1 in the environment the last window stays up for a look.
    /// </summary>
    public class HostJobs
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(HostJobs).Assembly.Location);
        private static readonly string AppData = Path.Combine(Path.GetTempPath(), "soldalin-" + Guid.NewGuid().ToString("N"));

        static HostJobs()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(AppData, true); } catch (IOException) { } };
            string library = Path.Combine(Dir, "Library.sqlite");
            if (!File.Exists(library))
            {
                using (var c = new SQLiteConnection("Data Source=" + library))
                using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Dir, "Library.sql")), c))
                {
                    c.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            string user = Path.Combine(AppData, "Solbetia", "DesignXpert");
            XNamespace ns = "Vendor-Pricelist";
            Directory.CreateDirectory(Path.Combine(user, "PriceList"));
            new XElement(ns + "PricelistSettings",
                new XElement(ns + "VendorPricelist", new XAttribute("VendorName", "Cisco"), new XAttribute("VendorId", 88), new XElement(ns + "PricelistId", 19)),
                new XElement(ns + "VendorPricelist", new XAttribute("VendorName", "HPE"), new XAttribute("VendorId", 12), new XElement(ns + "PricelistId", 2001)))
                .Save(Path.Combine(user, "PriceList", "pl.xml"));
            Directory.CreateDirectory(Path.Combine(user, "Favorites"));
            new XElement("Infolog", new XElement("OnlinePricing")).Save(Path.Combine(user, "Favorites", "Infolog.xml"));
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

        /// <summary>The host's find pane beside its find-results pane, as the host docks them.</summary>
        public static Form OpenFindPanes(out FindCtrl find, out ResultsGridCtrl results)
        {
            Form frame = new Form { Text = "Find", Width = 1100, Height = 700 };
            find = new FindCtrl { Dock = DockStyle.Left, Width = 300 };
            frame.Controls.Add(find);
            results = new ResultsGridCtrl { Dock = DockStyle.Fill, TabID = 1 };
            frame.Controls.Add(results);
            results.BringToFront();
            frame.Show();
            Application.DoEvents();
            return frame;
        }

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

        /// <summary>Find in the library: "C9300" lists the library's Catalyst 9300 items.</summary>
        public string FindInLibrary()
        {
            FindCtrl find;
            ResultsGridCtrl results;
            Form frame = OpenFindPanes(out find, out results);
            List<string> rows = FindOn(Find<FindInLibrary>(find), results, "C9300");
            Console.WriteLine("library results: " + string.Join("; ", rows));
            if (!KeepOpen) frame.Close();
            return rows.Count + " found";
        }

        /// <summary>The project's VLAN manager, as the host hands it to the port and link dialogs.</summary>
        public static unsafe VlanManager Vlans()
        {
            return VlanManager.Create(NativeHeap.Ptr(NativeHost.Project.Vlans));
        }

        /// <summary>Clicks a combo box (the multi-select combo opens its list of check boxes).</summary>
        public static void OpenList(ComboBox combo)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(combo, new object[] { EventArgs.Empty });
        }

        /// <summary>The settings of ports of a device ("Core 1/Gi1/0/3"), as the host hands them to the port dialog.</summary>
        public static unsafe List<PortConfig> Ports(params string[] devicePorts)
        {
            List<PortConfig> ports = new List<PortConfig>();
            foreach (string name in devicePorts)
            {
                HostPort port = NativeHost.Project.FindPort(name);
                ports.Add(new PortConfig((CPortConfig*)NativeHeap.Ptr(port.Config), (NreLinkDataPort*)NativeHeap.Ptr(port), HostLinkData.ContainerOf(port.Device)));
            }
            return ports;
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
            VlanManager vlans = Vlans();
            if (vlans.GetAssocAt("20") == null)
                vlans.AddNew(new VlanTemp { Id = 20, Lable = "Voice", ServiceName = "Voice" });
            using (UserScript user = new UserScript(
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
                UserScript.On<PortConfigForm>(f => UserScript.Post(Find<Button>(f, "buttonOK")))))
            {
                PortConfigForm.Show(Ports(devicePort), vlans, ELinkXpertMode.PortConfig);
                foreach (string message in user.Messages) Console.WriteLine("message: " + message);
            }
            HostPortConfig config = NativeHost.Project.FindPort(devicePort).Config;
            string result = devicePort + ": switched " + config.Switched + ", VLANs " + string.Join(",", config.Vlans.Ids)
                + ", IPv4 " + string.Join(",", config.IPv4.Addresses.Select(a => a.Address + "/" + a.Prefix))
                + ", IPv6 " + string.Join(",", config.IPv6.Addresses.Select(a => a.Address + "/" + a.Prefix));
            Console.WriteLine(result);
            return result;
        }

        /// <summary>
        /// Two ports of Access 1 (the one linked to Core 1 and a free one) configured together: made
        /// routed and aggregated into the first port channel (Yes to the reset warning); OK. Prints both ports.
        /// </summary>
        public string AggregatePorts()
        {
            string[] devicePorts = { "Access 1/Gi1/0/1", "Access 1/Gi1/0/3" };
            string switchedBox = null;
            using (UserScript user = new UserScript(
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
                UserScript.On<PortConfigForm>(f => UserScript.Post(Find<Button>(f, "buttonOK")))) { Answer = "Yes" })
            {
                PortConfigForm.Show(Ports(devicePorts), Vlans(), ELinkXpertMode.PortConfig);
                foreach (string message in user.Messages) Console.WriteLine("message: " + message);
            }
            string result = "switched box " + switchedBox + "; " + string.Join("; ", devicePorts.Select(p =>
            {
                HostPortConfig config = NativeHost.Project.FindPort(p).Config;
                return p + ": switched " + config.Switched + ", group " + config.AggregateGroup;
            }));
            Console.WriteLine(result);
            return result;
        }

        /// <summary>The links of a device, as the host hands them to the link dialog.</summary>
        public static unsafe List<LinkHelper> Links(string device)
        {
            return LinkHelper.internal_ConvertToLinks(HostLinkData.LinksOf(NativeHost.Project.FindDevice(device)), null, null);
        }

        /// <summary>
        /// Link configuration (the dialog 065 opens): the link from Core 1 to Edge is named "WAN uplink"
        /// and both its ends put in VLAN 20; OK. Prints the link and its ends.
        /// </summary>
        public string ConfigureLink()
        {
            VlanManager vlans = Vlans();
            if (vlans.GetAssocAt("20") == null)
                vlans.AddNew(new VlanTemp { Id = 20, Lable = "Voice", ServiceName = "Voice" });
            using (new UserScript(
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
                UserScript.On<LinkConfigForm>(f => UserScript.Post(Find<Button>(f, "buttonOK")))))
            {
                LinkConfigForm.Show(Links("Edge"), vlans, ELinkXpertMode.LinkConfig);
            }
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
            FindCtrl find;
            ResultsGridCtrl results;
            Form frame = OpenFindPanes(out find, out results);
            TabControl tabs = Find<TabControl>(find, "tabControlFind");
            tabs.SelectedTab = Find<TabPage>(find, "tabPageProject");
            List<string> rows = FindOn(Find<FindInProject>(find), results, text);
            UltraGrid grid = Find<UltraGrid>(results);
            foreach (UltraGridRow row in grid.Rows) row.Selected = true;
            Tool(results, "toolStripButtonSelectProjAndFav").PerformClick();
            frame.Close();
            return rows;
        }

        /// <summary>The names of the shapes selected on the active drawing.</summary>
        public static List<string> Selected()
        {
            return DxAPI.Project.ActiveDrawing.GetSelectedShapes(Layer.DXAPI_LAYER_FOREGROUND).Select(s => s.Name).ToList();
        }

        /// <summary>Find in the project: "Core" finds the switch; Select selects it on the drawing.</summary>
        public string FindInProject()
        {
            List<string> rows = FindInProjectAndSelect("Core");
            string result = "project results: " + string.Join("; ", rows) + "; selected: " + string.Join(", ", Selected());
            Console.WriteLine(result);
            return result;
        }

        /// <summary>The mistake: nothing typed; Find stays disabled and no results come.</summary>
        public string FindNothing()
        {
            FindCtrl find;
            ResultsGridCtrl results;
            Form frame = OpenFindPanes(out find, out results);
            FindInLibrary page = Find<FindInLibrary>(find);
            Find<FindWhatCtrl>(page).comboBoxFindWhat.Text = "";
            Application.DoEvents();
            bool enabled = Find<FindAdvancedButtonsCtrl>(page).buttonFind.Enabled;
            List<string> rows = FindOn(page, results, "");
            frame.Close();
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
            ProtocolFilter.InitProtocolFilter();
            Form window = Application.OpenForms.Cast<Form>().First(f => f is ProtocolFilter);
            Application.DoEvents();
            UltraGrid grid = Find<UltraGrid>(window, "ultraGridProtocols");
            string listed = string.Join(", ", grid.Rows.Cast<UltraGridRow>().Select(r => r.Cells["Protocol"].Text));
            Click(grid, grid.Rows.Cast<UltraGridRow>().First(r => r.Cells["Protocol"].Text == "Copper").Cells["View"]);
            if (!KeepOpen) ProtocolFilter.CloseProtocolFilter();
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
            bool applyEnabled;
            string programs;
            string folder = Path.Combine(AppData, "ccw");
            using (CiscoServices.StandInServer cisco = CiscoServices.StandInServer.Start())
            using (Form page = new Form { Text = "Preferences", Width = 700, Height = 700 })
            using (UserScript user = new UserScript() { Answer = "Yes" })
            {
                CiscoServices.StandInServer.TrustCertificate();
                string urls = cisco.WriteCcwUrls(folder);
                CiscoLoginControl login = new CiscoLoginControl { Dock = DockStyle.Fill };
                page.Controls.Add(login);
                page.Show();
                Application.DoEvents();
                Find<TextBox>(login, "textBoxUsername").Text = userName;
                Find<TextBox>(login, "textBoxPassword").Text = password;
                // What the host does at a Cisco sign-in: the CCW parameters go to the engine (as in stubs/Host/BribeTia/CCWCommands.cs).
                BribeTia.ParamsExplorer.SetCCWParamsToEngine(new BeldeTia.ConfigSetRequestParam
                {
                    UserName = userName,
                    Password = password,
                    CountryCode = "US",
                    ccw_ws_endpointAddress = new BeldeTia.CCWEngineOAGI.CCW_WS_EndpointAddress(urls) { ForceUSEExternalVCS = true },
                }, null);
                Button apply = Find<Button>(login, "buttonApply");
                applyEnabled = apply.Enabled;
                if (apply.Enabled) apply.PerformClick();
                Application.DoEvents();
                messages = user.Messages;
                programs = string.Join(", ", Find<ComboBox>(login, "comboBoxServiceProg").Items.Cast<object>());
                if (!KeepOpen) page.Close();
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
            ApplyServices services = NNetApplyServices.ApplyServices.ServiceManager;
            if (services.HWSerLevelList.Count == 0)
            {
                services.HWSerLevelList.Add(new ServiceLevel { Description = "8x5xNBD", Level = "SNT", ServiceID = "CISCO_HW_SNT" });
                services.HWSerLevelList.Add(new ServiceLevel { Description = "24x7x4", Level = "S2P", ServiceID = "CISCO_HW_S2P" });
                services.SWSerLevelList.Add(new ServiceLevel { Description = "Software support", Level = "SWSS", ServiceID = "CISCO_SW_SWSS" });
            }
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
