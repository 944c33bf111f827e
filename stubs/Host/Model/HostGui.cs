// Stands in for the native host's windows: its main window (CGMainHostWnd: menu commands posted to it
// by path, its progress bar, the in-place busy mode, its fixed controls), the busy indicator it shows
// over long operations, and the form it shows for a device (CGFormWnd / CContainerFormView: update and
// change-logging state, refresh hint, its fields and advisor tabs). Windows carry handles as HWNDs do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Host
{
    public class HostWindow
    {
        private static readonly Dictionary<int, HostWindow> byHandle = new Dictionary<int, HostWindow>();
        private static int nextHandle = 0x10010;

        public HostWindow(string id, HostWindow parent)
        {
            Id = id ?? "";
            Parent = parent;
            Children = new List<HostWindow>();
            if (parent != null) parent.Children.Add(this);
            lock (byHandle)
            {
                Handle = nextHandle;
                nextHandle += 4;
                byHandle[Handle] = this;
            }
        }

        public int Handle { get; private set; }
        public string Id { get; private set; }
        public HostWindow Parent { get; private set; }
        public List<HostWindow> Children { get; private set; }

        /// <summary>The window's native object (a CWnd): its handle (m_hWnd) sits at byte 32.</summary>
        public unsafe void* Pointer()
        {
            void* p = NativeHeap.Ptr(this);
            *(int*)((byte*)p + 32) = Handle;
            return p;
        }

        public static HostWindow FromHandle(int handle)
        {
            HostWindow w;
            lock (byHandle) return byHandle.TryGetValue(handle, out w) ? w : null;
        }

        /// <summary>The first window below this one (depth first) whose id is the given one, ignoring case.</summary>
        public HostWindow Find(string id)
        {
            foreach (HostWindow child in Children)
            {
                if (string.Equals(child.Id, id, StringComparison.OrdinalIgnoreCase)) return child;
                HostWindow found = child.Find(id);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class HostMainWindow : HostWindow
    {
        /// <summary>The message that runs the menu command whose path (a MenuCommandPath*) is in wParam.</summary>
        public const uint WM_MENU_COMMAND_BY_PATH = 11053u;
        private readonly Queue<KeyValuePair<uint, IntPtr>> messages = new Queue<KeyValuePair<uint, IntPtr>>();

        private HostMainWindow(HostProject project) : base("MainWindow", null)
        {
            Project = project;
            Internal = true;
            Menu = new List<string> { "File\\&New", "File\\&Open", "File\\&Save", "File\\E&xit", "Reports\\&Print Report",
                "Reports\\&Bill of Materials", "Home\\Requests\\&Edit Request", "Tools\\&Validate All" };
            ExecutedCommands = new List<string>();
            AddQuantityEdit = new HostWindow("AddQuantityEdit", this);
            NavigationCombo = new HostWindow("NavigationCombo", this);
            NavigationTree = new HostWindow("NavigationTree", this);
            Form = HostForm.Load(project, this);
        }

        /// <summary>The main window of the running host, or null when the host shows none.</summary>
        public static HostMainWindow Instance { get; private set; }

        public static HostMainWindow Open(HostProject project)
        {
            Instance = new HostMainWindow(project);
            return Instance;
        }

        public static void Close()
        {
            Instance = null;
        }

        public HostProject Project { get; private set; }
        /// <summary>True when the host runs in its own main window, false when it runs as another program's dialog.</summary>
        public bool Internal { get; set; }
        public bool Closed { get; private set; }
        public bool ProgressDisabled { get; set; }
        /// <summary>How many in-place operations (busy mode) are running, and how many ran in all.</summary>
        public int InPlaceOperations { get; private set; }
        public int InPlaceOperationsRun { get; private set; }
        public List<string> Menu { get; private set; }
        public List<string> ExecutedCommands { get; private set; }
        public HostWindow AddQuantityEdit { get; private set; }
        public HostWindow NavigationCombo { get; private set; }
        public HostWindow NavigationTree { get; private set; }
        /// <summary>The form open in the main window (from the project file's &lt;Form&gt;), or null.</summary>
        public HostForm Form { get; private set; }

        public void BeginOperationInPlace()
        {
            InPlaceOperations++;
            InPlaceOperationsRun++;
        }

        public void EndOperationInPlace()
        {
            if (InPlaceOperations > 0) InPlaceOperations--;
        }

        /// <summary>PostMessage: queues the message for the window's loop; false once the window is closed.</summary>
        public bool Post(uint message, IntPtr wParam)
        {
            lock (messages)
            {
                if (Closed) return false;
                messages.Enqueue(new KeyValuePair<uint, IntPtr>(message, wParam));
                return true;
            }
        }

        /// <summary>The window's message loop turn: handles every queued message; returns how many.</summary>
        public unsafe int DispatchMessages()
        {
            int count = 0;
            while (true)
            {
                KeyValuePair<uint, IntPtr> m;
                lock (messages)
                {
                    if (messages.Count == 0) return count;
                    m = messages.Dequeue();
                }
                count++;
                // A MenuCommandPath holds its path as a CString (4 bytes); the handler frees it.
                if (m.Key == WM_MENU_COMMAND_BY_PATH && m.Value != IntPtr.Zero)
                {
                    string path = new string(NativeHeap.Chars(*(int*)m.Value));
                    NativeHeap.Free((void*)m.Value);
                    RunMenuCommand(path);
                }
            }
        }

        /// <summary>Runs the menu command at a path such as "File\Exit" ('&amp;' marks a mnemonic and may be left out).</summary>
        public bool RunMenuCommand(string path)
        {
            string wanted = Plain(path);
            string item = Menu.FirstOrDefault(i => Plain(i) == wanted);
            if (item == null)
            {
                Report("Main window: no menu command " + path);
                return false;
            }
            ExecutedCommands.Add(item.Replace("&", ""));
            Report("Main window: ran menu command " + item.Replace("&", ""));
            if (wanted == "file\\exit") Closed = true;
            return true;
        }

        private static string Plain(string path)
        {
            return (path ?? "").Replace("&", "").Trim().ToLowerInvariant();
        }

        internal static void Report(string line)
        {
            Console.WriteLine(line);
            NativeHost.Log(line);
        }
    }

    /// <summary>The busy indicator the host shows over a long operation: caption, message, Cancel button.</summary>
    public class HostBusyIndicator
    {
        public HostBusyIndicator(string caption, string message, int parentHandle)
        {
            Caption = caption ?? "";
            Message = message ?? "";
            ParentHandle = parentHandle;
            Messages = new List<string>();
        }

        /// <summary>The indicator on screen, or null.</summary>
        public static HostBusyIndicator Current { get; private set; }

        public string Caption { get; private set; }
        public string Message { get; private set; }
        public int ParentHandle { get; private set; }
        /// <summary>Set when the user pressed Cancel.</summary>
        public bool Canceled { get; set; }
        public List<string> Messages { get; private set; }

        public static HostBusyIndicator Show(string caption, string message, int parentHandle)
        {
            Hide();
            Current = new HostBusyIndicator(caption, message, parentHandle);
            HostMainWindow.Report("Busy indicator shown: " + Current.Caption + (Current.Message.Length > 0 ? " - " + Current.Message : ""));
            return Current;
        }

        /// <summary>Closes the indicator on screen; false when none was shown.</summary>
        public static bool Hide()
        {
            if (Current == null) return false;
            HostMainWindow.Report("Busy indicator closed: " + Current.Caption);
            Current = null;
            return true;
        }

        public void SetMessage(string message)
        {
            Message = message ?? "";
            Messages.Add(Message);
        }
    }

    /// <summary>A form the host shows for a device, inside its container view; its fields sit on advisor tabs.</summary>
    public class HostForm : HostWindow
    {
        public HostForm(string name, HostWindow containerView) : base(name, containerView)
        {
            Enabled = true;
            Tabs = new List<HostAdvisorTab>();
        }

        public string Name { get { return Id; } }
        public HostDevice Device { get; set; }
        public bool Enabled { get; set; }
        public bool Removable { get; set; }
        public bool UpdateUI { get; set; }
        public bool InDDX { get; set; }
        public bool DropDownOpen { get; set; }
        public bool ChangeLogging { get; set; }
        public int UpdateDepth { get; set; }
        public int Repaints { get; set; }
        public int TreeRefreshes { get; set; }
        public int ToolbarRefreshes { get; set; }
        /// <summary>The device whose row the form shows changed (the refresh hint), or null.</summary>
        public HostDevice RefreshHint { get; set; }
        public List<HostAdvisorTab> Tabs { get; private set; }

        public IEnumerable<HostField> Fields
        {
            get { return Tabs.SelectMany(t => t.Fields); }
        }

        public HostAdvisorTab SelectedTab
        {
            get { return Tabs.FirstOrDefault(t => t.Selected); }
        }

        public bool SelectTab(string name)
        {
            HostAdvisorTab tab = Tabs.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (tab == null) return false;
            foreach (HostAdvisorTab t in Tabs) t.Selected = t == tab;
            return true;
        }

        /// <summary>
        /// Reads the project file's &lt;Form Name Device Removable RefreshHint&gt; of &lt;Tab Name Selected&gt;s of
        /// &lt;Field Name Type&gt;s, each with &lt;Row&gt;s of '|'-separated cells, &lt;DropDown Column&gt;
        /// lists and &lt;Action&gt; rows, or &lt;Column&gt;s of a table view (HostGridView). Null when the
        /// file has no form.
        /// </summary>
        public static HostForm Load(HostProject project, HostMainWindow main)
        {
            if (project == null || project.FilePath == null || !File.Exists(project.FilePath)) return null;
            XElement x = XDocument.Load(project.FilePath).Root.Element("Form");
            if (x == null) return null;
            HostForm form = new HostForm((string)x.Attribute("Name") ?? "Form", new HostWindow("ContainerView", main));
            form.Device = project.FindDevice((string)x.Attribute("Device") ?? "");
            form.Removable = (bool?)x.Attribute("Removable") ?? false;
            form.RefreshHint = project.FindDevice((string)x.Attribute("RefreshHint") ?? "");
            foreach (XElement t in x.Elements("Tab"))
            {
                HostAdvisorTab tab = new HostAdvisorTab((string)t.Attribute("Name") ?? "") { Selected = (bool?)t.Attribute("Selected") ?? false };
                form.Tabs.Add(tab);
                foreach (XElement f in t.Elements("Field"))
                    tab.Fields.Add(HostField.Read(f, form));
            }
            HostGridView.Read(form, x);
            return form;
        }
    }

    public class HostAdvisorTab
    {
        public HostAdvisorTab(string name)
        {
            Name = name;
            Fields = new List<HostField>();
        }

        public string Name { get; private set; }
        public bool Selected { get; set; }
        public List<HostField> Fields { get; private set; }
    }

    /// <summary>A field of a form: a table (its rows of cells, drop-down lists by column, action rows) or a single value.</summary>
    public class HostField : HostWindow
    {
        /// <summary>Field kinds, numbered as the host numbers them.</summary>
        public static readonly string[] Kinds = { "Unknown", "StaticTable", "DynamicTable", "EnhancedTable",
            "EnhancedDDropdown", "MultiselectDropdown", "Date", "Note", "CustomField" };

        public HostField(string name, int kind, HostWindow form) : base(name, form)
        {
            Kind = kind;
            Rows = new List<List<string>>();
            DropDowns = new Dictionary<int, List<string>>();
            ActionRows = new List<List<string>>();
            SelectedActionCell = new[] { -1, -1 };
            if (kind == 2) ActionList = new HostWindow("ActionList", this);
            if (kind == 3)
            {
                EnhancedTree = new HostWindow("EnhancedTree", this);
                BottomTable = new HostWindow("BottomTable", this);
            }
        }

        public string Name { get { return Id; } }
        public int Kind { get; private set; }
        public List<List<string>> Rows { get; private set; }
        public Dictionary<int, List<string>> DropDowns { get; private set; }
        public List<List<string>> ActionRows { get; private set; }
        public int[] SelectedActionCell { get; private set; }
        public HostWindow ActionList { get; private set; }
        public HostWindow EnhancedTree { get; private set; }
        public HostWindow BottomTable { get; private set; }

        public static string Cell(List<List<string>> rows, int column, int row)
        {
            if (row < 0 || row >= rows.Count || column < 0 || column >= rows[row].Count) return null;
            return rows[row][column];
        }

        /// <summary>Writes a cell; a table's rows are not made by writing. A column with a drop-down takes only its values.</summary>
        public bool SetCell(int column, int row, string value)
        {
            if (Cell(Rows, column, row) == null || value == null) return false;
            List<string> allowed;
            if (DropDowns.TryGetValue(column, out allowed) && !allowed.Contains(value)) return false;
            Rows[row][column] = value;
            return true;
        }

        internal static HostField Read(XElement x, HostWindow form)
        {
            int kind = Array.IndexOf(Kinds, (string)x.Attribute("Type") ?? "Unknown");
            HostField field = new HostField((string)x.Attribute("Name") ?? "", Math.Max(kind, 0), form);
            foreach (XElement r in x.Elements("Row")) field.Rows.Add(r.Value.Split('|').ToList());
            foreach (XElement r in x.Elements("Action")) field.ActionRows.Add(r.Value.Split('|').ToList());
            foreach (XElement d in x.Elements("DropDown"))
                field.DropDowns[(int?)d.Attribute("Column") ?? 0] = d.Value.Split('|').ToList();
            return field;
        }
    }
}
