// Stands in for what the native host's form (CGFormWnd / CContainerFormView) does for the grid field
// it shows through its event sink (NnetEventSink): it checks and writes the cells the user edits,
// runs the field's enter, exit and on-show events, keeps the refresh hint the grid asks for after a
// change, deletes and clones the devices of rows, and records what else the grid tells it (the active
// row, the properties dialog asked for, a CLR menu command, the field position).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Host
{
    public class HostGridForm
    {
        /// <summary>Refresh hints, numbered as NnetEventSink.RefreshHint numbers them.</summary>
        public const int HintAll = 0, HintNoRefresh = 1, HintThisRow = 2, HintThisRowAndSons = 3,
            HintThisRowAndParents = 4, HintExternal = 5;

        private static readonly Dictionary<HostForm, HostGridForm> forms = new Dictionary<HostForm, HostGridForm>();

        private HostGridForm(HostForm form)
        {
            Form = form;
            RefreshHintType = HintNoRefresh;
            Events = new List<string>();
            ShownDevices = new List<HostDevice>();
        }

        public HostForm Form { get; private set; }
        public int RefreshHintType { get; set; }
        public int WaitCursors { get; set; }
        public HostField ActiveField { get; set; }
        /// <summary>The device of the grid's active row, as the grid last reported it.</summary>
        public HostDevice ActiveRowDevice { get; set; }
        /// <summary>Devices whose rows the grid showed (their on-show event ran).</summary>
        public List<HostDevice> ShownDevices { get; private set; }
        /// <summary>What the form did for its grid, one line each, oldest first.</summary>
        public List<string> Events { get; private set; }
        public Point FieldPosition { get; set; }
        /// <summary>The managed control the host shows for the form's table field, once it made one.</summary>
        public object Control { get; set; }
        /// <summary>What the host does to show the rows again after it changed the tree (the control reloads).</summary>
        public Action Reload { get; set; }
        /// <summary>What the host does when the grid's active row changes: the control sets up the editor of its active cell.</summary>
        public Action CellTypeUpdate { get; set; }

        /// <summary>The grid's active row now shows this device (ActiveRowChanged).</summary>
        public void RowActivated(HostDevice device)
        {
            ActiveRowDevice = device;
            if (CellTypeUpdate != null) CellTypeUpdate();
        }

        public static HostGridForm Of(HostForm form)
        {
            if (form == null) return null;
            lock (forms)
            {
                HostGridForm f;
                if (!forms.TryGetValue(form, out f)) forms[form] = f = new HostGridForm(form);
                return f;
            }
        }

        private void Record(string line)
        {
            Events.Add(line);
            HostMainWindow.Report("Form " + Form.Name + ": " + line);
        }

        private static string Describe(HostGridCell cell)
        {
            return cell.Device.Name + "/" + cell.Column.Caption;
        }

        /// <summary>
        /// The user changed a cell (OnCellChanged): the form checks the value and writes it into the
        /// device. Gives the value the cell keeps: the new one, or the old one when refused.
        /// </summary>
        public bool CellChanged(int deviceIndex, string value, out string keptValue)
        {
            HostGridCell cell = HostGridView.Find(deviceIndex) as HostGridCell;
            keptValue = value;
            if (cell == null)
            {
                Record("no field #" + deviceIndex + " to change");
                return false;
            }
            return Change(cell, value, true, true, out keptValue);
        }

        /// <summary>ValidateData: checks a value for a field; with update it is written, with notify the row is refreshed.</summary>
        public bool Validate(HostDevice field, string value, bool update, bool notify)
        {
            HostGridCell cell = field as HostGridCell;
            if (cell == null) return false;
            string kept;
            if (!update)
            {
                string reason;
                return cell.Check(value, out reason) != null;
            }
            return Change(cell, value, notify, false, out kept);
        }

        private bool Change(HostGridCell cell, string value, bool notify, bool byUser, out string keptValue)
        {
            string reason;
            string stored = cell.Check(value, out reason);
            if (stored == null)
            {
                keptValue = cell.Value;
                Record("refused " + Describe(cell) + " = '" + value + "': " + reason);
                return false;
            }
            cell.Write(stored);
            keptValue = cell.Value;
            Form.RefreshHint = cell.Device;
            if (notify) RefreshHintType = HintThisRow;
            Record((byUser ? "cell " : "field ") + Describe(cell) + " = '" + stored + "'; " + cell.Device.Name + " now holds "
                + (cell.Column.Property ?? cell.Column.Attribute) + "=" + cell.DeviceValue);
            return true;
        }

        public bool FieldEnter(HostField field)
        {
            ActiveField = field;
            Record("field " + (field == null ? "(none)" : field.Name) + " entered");
            return true;
        }

        /// <summary>The field's exit event for a cell the user left; the engine runs when the column asks for it.</summary>
        public bool FieldExit(int deviceIndex, string value)
        {
            HostGridCell cell = HostGridView.Find(deviceIndex) as HostGridCell;
            if (cell == null) return false;
            Record("field exit " + Describe(cell) + " = '" + value + "'");
            return true;
        }

        /// <summary>The on-show event of rows: each index names a device or a row of a view.</summary>
        public bool Show(IEnumerable<int> indexes)
        {
            bool all = true;
            foreach (int index in indexes)
            {
                HostDevice d = HostGridView.Find(index) ?? (Form.Device == null ? null : Form.Device.Project.GetDevice(index));
                HostGridRow row = d as HostGridRow;
                if (row != null) d = row.Owner;
                if (d == null || d is HostGridCell || d is HostGridColumn)
                {
                    all = false;
                    continue;
                }
                if (!ShownDevices.Contains(d)) ShownDevices.Add(d);
            }
            return all;
        }

        /// <summary>Deletes the devices of the rows the user removed; the tree changed, so all rows refresh.</summary>
        public bool DeleteDevices(IEnumerable<HostDevice> devices)
        {
            List<HostDevice> list = devices.Where(d => d != null).Distinct().ToList();
            if (list.Count == 0 || list.Any(d => d.Parent == null || HostGridView.Rooted(d) != null))
            {
                Record("cannot delete " + string.Join(", ", list.Select(d => d.Name)));
                return false;
            }
            foreach (HostDevice d in list)
            {
                d.Remove();
                Record("deleted " + d.Name);
            }
            RefreshHintType = HintAll;
            if (Reload != null) Reload();
            return true;
        }

        /// <summary>Clones the device of the active row under its parent, with its attributes.</summary>
        public bool Clone()
        {
            HostDevice d = ActiveRowDevice;
            if (d == null || d.Parent == null || d.Entry == null)
            {
                Record("nothing to clone");
                return false;
            }
            HostDevice copy = d.Parent.Attach(d.Entry);
            copy.Name = d.Name + " (copy)";
            foreach (HostAttribute a in d.Attributes) copy.AddAttribute(a.Name, a.Value, a.Type);
            HostGridRow row = d.Extensions.ContainsKey(11) ? d.Extensions[11] as HostGridRow : null;
            if (row != null) row.View.AddRows(copy);
            Record("cloned " + d.Name + " as " + copy.Name);
            RefreshHintType = HintAll;
            if (Reload != null) Reload();
            return true;
        }

        public void Note(string line)
        {
            Record(line);
        }
    }
}
