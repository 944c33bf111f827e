// Stands in for the native host's table view of a device tree (the "gdev" rows and fields the host
// keeps for a grid field of a form): for each device shown in the grid, a row device (the device's
// extension slot 11) whose customized fields are its cells, one per column of the table. A cell reads
// and writes a property or an attribute of the device its row stands for. A form's table field names
// its columns in the project file:
//   <Field Name=".." Type="DynamicTable" [Device=".."] [CloneEnabled CloneHidden ConfigureEnabled
//          RemoveEnabled DisableHierarchyView]>
//     <Column Caption=".." (Property="Name" | Attribute="Hostname") [Type="Text|Index|Money|Checkbox|
//             Date|LargeText"] [ReadOnly] [Hidden] [Values="a|b"] [FreeInput] [Separator="; "]
//             [Help=".."] [Hyperlink=".."] [SortType=".."] [Color="#rrggbb"] [NotifyEngine] />
//   </Field>
// The rows cover the field's device (the form's device unless named) and every device below it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Host
{
    /// <summary>The kinds of a table field, numbered as ElterixAPI.ItemType numbers them.</summary>
    public enum HostFieldKind
    {
        Text = 0,
        Index = 2,
        Money = 3,
        Checkbox = 4
    }

    /// <summary>A column of a table view: which value of a device it shows, and how.</summary>
    public class HostGridColumn : HostDevice
    {
        public HostGridColumn(HostGridView view, string caption) : base(view.Root.Project, null)
        {
            View = view;
            Caption = caption ?? "";
            Values = new List<string>();
            NotifyEngine = true;
            Index = HostGridView.NextIndex();
        }

        public HostGridView View { get; private set; }
        public string Caption { get; private set; }
        public string Key { get; set; }
        /// <summary>The device property shown (by name), or null when the column shows an attribute.</summary>
        public string Property { get; set; }
        public string Attribute { get; set; }
        public HostFieldKind Kind { get; set; }
        public bool IsDate { get; set; }
        public bool IsLargeText { get; set; }
        public bool ReadOnly { get; set; }
        public bool Hidden { get; set; }
        public List<string> Values { get; private set; }
        public bool FreeInput { get; set; }
        public string Separator { get; set; }
        public string Help { get; set; }
        public string Hyperlink { get; set; }
        public string SortType { get; set; }
        public Color? Color { get; set; }
        public bool NotifyEngine { get; set; }

        internal static HostGridColumn Read(HostGridView view, XElement x)
        {
            HostGridColumn c = new HostGridColumn(view, (string)x.Attribute("Caption"));
            c.Property = (string)x.Attribute("Property");
            c.Attribute = (string)x.Attribute("Attribute");
            c.Key = c.Property ?? c.Attribute ?? c.Caption;
            c.Name = c.Key;
            string type = (string)x.Attribute("Type") ?? "Text";
            c.IsDate = type == "Date";
            c.IsLargeText = type == "LargeText";
            HostFieldKind kind;
            c.Kind = Enum.TryParse(type, out kind) ? kind : HostFieldKind.Text;
            c.ReadOnly = (bool?)x.Attribute("ReadOnly") ?? false;
            c.Hidden = (bool?)x.Attribute("Hidden") ?? false;
            c.State = c.Hidden ? 2 : 0;
            if (x.Attribute("Values") != null) c.Values.AddRange(((string)x.Attribute("Values")).Split('|'));
            c.FreeInput = (bool?)x.Attribute("FreeInput") ?? false;
            c.Separator = (string)x.Attribute("Separator");
            c.Help = (string)x.Attribute("Help");
            c.Hyperlink = (string)x.Attribute("Hyperlink");
            c.SortType = (string)x.Attribute("SortType");
            if (x.Attribute("Color") != null) c.Color = ColorTranslator.FromHtml((string)x.Attribute("Color"));
            c.NotifyEngine = (bool?)x.Attribute("NotifyEngine") ?? true;
            return c;
        }
    }

    /// <summary>The row the table view keeps for a device: its cells, one per column.</summary>
    public class HostGridRow : HostDevice
    {
        public HostGridRow(HostGridView view, HostDevice owner) : base(owner.Project, null)
        {
            View = view;
            Owner = owner;
            Cells = new List<HostGridCell>();
            Index = HostGridView.NextIndex();
            Name = owner.Name;
        }

        public HostGridView View { get; private set; }
        /// <summary>The device the row stands for.</summary>
        public HostDevice Owner { get; private set; }
        public List<HostGridCell> Cells { get; private set; }
    }

    /// <summary>A cell of a row: the value of its column for the row's device.</summary>
    public class HostGridCell : HostDevice
    {
        public HostGridCell(HostGridRow row, HostGridColumn column) : base(row.Owner.Project, null)
        {
            Row = row;
            Column = column;
            Index = HostGridView.NextIndex();
            Name = column.Key;
            SelectedRowIndex = -1;
            State = column.ReadOnly ? 1 : column.Hidden ? 2 : 0;
            if (column.Values.Count > 0)
            {
                DataTable table = new DataTable(column.Key);
                table.Columns.Add("Value", typeof(string));
                foreach (string v in column.Values) table.Rows.Add(v);
                OptionalValues = table;
                ElterixContext = new HostApiContext(this);
            }
        }

        public HostGridRow Row { get; private set; }
        public HostGridColumn Column { get; private set; }
        public int SelectedRowIndex { get; set; }

        public HostDevice Device
        {
            get { return Row.Owner; }
        }

        /// <summary>
        /// The value as the grid reads it: a checkbox "1"/"0", a date as DateTime.ToBinary, a number
        /// in invariant form, text as it is; "" when the device has none.
        /// </summary>
        public string Value
        {
            get
            {
                object raw = Column.Property != null ? PropertyValue() : AttributeValue();
                string text = raw == null ? "" : Convert.ToString(raw, CultureInfo.InvariantCulture);
                if (Column.IsDate)
                {
                    DateTime date;
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                        ? date.ToBinary().ToString(CultureInfo.InvariantCulture) : "";
                }
                if (Column.Kind == HostFieldKind.Checkbox) return IsTrue(text) ? "1" : "0";
                return text;
            }
        }

        /// <summary>The value as the device holds it (an attribute's text, a property's value), "" when none.</summary>
        public string DeviceValue
        {
            get
            {
                object raw = Column.Property != null ? PropertyValue() : AttributeValue();
                return raw == null ? "" : Convert.ToString(raw, CultureInfo.InvariantCulture);
            }
        }

        private object PropertyValue()
        {
            HostProperty p = Device.FindProperty(Column.Property);
            return p == null ? null : p.Value;
        }

        private string AttributeValue()
        {
            HostAttribute a = Device.FindAttribute(Column.Attribute);
            return a == null ? null : a.Value;
        }

        internal static bool IsTrue(string text)
        {
            return text == "1" || text == "-1" || string.Equals(text, "True", StringComparison.OrdinalIgnoreCase)
                || string.Equals(text, "Yes", StringComparison.OrdinalIgnoreCase) || text == "Y";
        }

        /// <summary>
        /// Checks a value for the cell as the host's field does, and turns it into the form it keeps
        /// (see Value); null with the reason when the field does not take it.
        /// </summary>
        public string Check(string value, out string reason)
        {
            reason = null;
            value = value ?? "";
            if (Column.ReadOnly || State == 1)
            {
                reason = Column.Caption + " is read-only";
                return null;
            }
            if (Column.IsDate)
            {
                long binary;
                DateTime date;
                if (value.Length == 0) return "";
                if (long.TryParse(value, out binary)) return DateTime.FromBinary(binary).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                if (DateTime.TryParse(value, out date)) return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                reason = "'" + value + "' is not a date";
                return null;
            }
            switch (Column.Kind)
            {
                case HostFieldKind.Checkbox:
                    return IsTrue(value) ? "1" : "0";
                case HostFieldKind.Index:
                    int n;
                    if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) && n >= 0)
                        return n.ToString(CultureInfo.InvariantCulture);
                    reason = Column.Caption + " takes a whole number, not '" + value + "'";
                    return null;
                case HostFieldKind.Money:
                    double d;
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                        || double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                        return d.ToString(CultureInfo.InvariantCulture);
                    reason = Column.Caption + " takes an amount, not '" + value + "'";
                    return null;
            }
            if (Column.Values.Count > 0 && !Column.FreeInput && value.Length > 0)
            {
                IEnumerable<string> parts = Column.Separator == null ? new[] { value }
                    : value.Split(new[] { Column.Separator }, StringSplitOptions.None);
                string wrong = parts.FirstOrDefault(p => !Column.Values.Contains(p));
                if (wrong != null)
                {
                    reason = "'" + wrong + "' is not one of the values of " + Column.Caption;
                    return null;
                }
            }
            return value;
        }

        /// <summary>Writes a value already checked (see Check) into the device's property or attribute.</summary>
        public void Write(string value)
        {
            if (Column.Property != null)
            {
                HostProperty p = Device.FindProperty(Column.Property);
                int id = p != null ? p.Id : HostProperty.IdOf(Column.Property);
                object typed = value;
                double number;
                if ((Column.Kind == HostFieldKind.Index || Column.Kind == HostFieldKind.Money || (p != null && p.Value is double))
                    && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    typed = number;
                if (id > 0) Device.SetProperty(id, typed);
                else if (p != null) p.Value = typed;
            }
            else
            {
                string text = Column.Kind == HostFieldKind.Checkbox ? (value == "1" ? "True" : "False") : value;
                Device.AddAttribute(Column.Attribute, text);
                Device.Modified = true;
            }
        }
    }

    /// <summary>A table field's view of a device tree: its columns and a row per device.</summary>
    public class HostGridView
    {
        private static int nextIndex = 1000000;
        private static readonly List<HostGridView> views = new List<HostGridView>();

        public HostGridView(HostForm form, HostField field, HostDevice root)
        {
            Form = form;
            Field = field;
            Root = root;
            Columns = new List<HostGridColumn>();
            Rows = new List<HostGridRow>();
            CloneEnabled = true;
            ConfigureEnabled = true;
            RemoveEnabled = form == null || form.Removable;
        }

        public HostForm Form { get; private set; }
        public HostField Field { get; private set; }
        /// <summary>The device whose tree the view shows (the grid's binding context).</summary>
        public HostDevice Root { get; private set; }
        public List<HostGridColumn> Columns { get; private set; }
        public List<HostGridRow> Rows { get; private set; }
        public bool CloneEnabled { get; set; }
        public bool CloneHidden { get; set; }
        public bool ConfigureEnabled { get; set; }
        public bool RemoveEnabled { get; set; }
        public bool DisableHierarchyView { get; set; }
        /// <summary>The device from which the engine logs the changes the grid makes, or null while it logs none.</summary>
        public static HostDevice ChangeLogRoot { get; set; }

        /// <summary>Row and field devices take indexes of their own, above those of the project's devices.</summary>
        internal static int NextIndex()
        {
            lock (views) return ++nextIndex;
        }

        /// <summary>The views of a form's table fields, in field order.</summary>
        public static List<HostGridView> Of(HostForm form)
        {
            lock (views) return views.Where(v => v.Form == form).ToList();
        }

        public static HostGridView Of(HostField field)
        {
            lock (views) return views.LastOrDefault(v => v.Field == field);
        }

        /// <summary>The view whose root is the device, or null.</summary>
        public static HostGridView Rooted(HostDevice device)
        {
            lock (views) return views.LastOrDefault(v => v.Root == device);
        }

        /// <summary>A row, cell or column device of any view, by its index; null when none has it.</summary>
        public static HostDevice Find(int index)
        {
            lock (views)
            {
                foreach (HostGridView v in views)
                {
                    HostDevice d = (HostDevice)v.Columns.FirstOrDefault(c => c.Index == index)
                        ?? v.Rows.FirstOrDefault(r => r.Index == index);
                    if (d != null) return d;
                    foreach (HostGridRow r in v.Rows)
                    {
                        HostGridCell cell = r.Cells.FirstOrDefault(c => c.Index == index);
                        if (cell != null) return cell;
                    }
                }
                return null;
            }
        }

        /// <summary>Reads the table fields of a form's element (&lt;Field&gt;s with &lt;Column&gt;s) and makes their views.</summary>
        public static void Read(HostForm form, XElement formElement)
        {
            // The host has one project open: the views of one opened before go with it.
            lock (views) views.RemoveAll(v => form.Device == null || v.Root.Project != form.Device.Project);
            foreach (XElement f in formElement.Elements("Tab").SelectMany(t => t.Elements("Field")))
            {
                if (!f.Elements("Column").Any()) continue;
                HostField field = form.Fields.FirstOrDefault(x => x.Name == ((string)f.Attribute("Name") ?? ""));
                HostDevice root = f.Attribute("Device") != null && form.Device != null
                    ? form.Device.Project.FindDevice((string)f.Attribute("Device")) : form.Device;
                if (field == null || root == null) continue;
                HostGridView view = new HostGridView(form, field, root);
                view.CloneEnabled = (bool?)f.Attribute("CloneEnabled") ?? true;
                view.CloneHidden = (bool?)f.Attribute("CloneHidden") ?? false;
                view.ConfigureEnabled = (bool?)f.Attribute("ConfigureEnabled") ?? true;
                view.RemoveEnabled = (bool?)f.Attribute("RemoveEnabled") ?? view.RemoveEnabled;
                view.DisableHierarchyView = (bool?)f.Attribute("DisableHierarchyView") ?? false;
                foreach (XElement c in f.Elements("Column")) view.Columns.Add(HostGridColumn.Read(view, c));
                view.AddRows(root);
                lock (views) views.Add(view);
            }
        }

        /// <summary>Makes the rows of a device and of every device below it that has none yet.</summary>
        public void AddRows(HostDevice device)
        {
            foreach (HostDevice d in new[] { device }.Concat(device.GetSons(true)))
            {
                if (d.Extensions.ContainsKey(11)) continue;
                HostGridRow row = new HostGridRow(this, d);
                foreach (HostGridColumn c in Columns) row.Cells.Add(new HostGridCell(row, c));
                Rows.Add(row);
                d.Extensions[11] = row;
            }
        }
    }
}
