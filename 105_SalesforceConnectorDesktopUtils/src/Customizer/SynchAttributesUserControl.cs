/*
 * Runs step 2 of the wizard. Two list boxes split Salesforce objects into available and selected.
 * Two grids hold the attribute-to-field mappings of the selected object, one per direction.
 * CustomizerDataManager holds each object's mappings. When the user picks another selected object,
 * this control has the manager persist the grids, then load the new object. The manager fills the
 * grids back through InitGridsColumns, AddItemToGrid and AddMandatoryItems. CurrentBaseObjectInfo
 * turns the rows into dictionaries for it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuaraVo.ui.customizer;
using SalesforceConnector;
using static RenveRix.common.Consts.CustomizerBase;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// Step 2 of the Salesforce settings wizard: which Salesforce objects a project may be linked
    /// to, and for the selected one which project attributes are written to which fields
    /// (DesignXpert to Salesforce) and which fields are read into which attributes (Salesforce to
    /// DesignXpert). Every row holds the DesignXpert attribute, its group and the Salesforce field.
    /// </summary>
    public class SynchAttributesUserControl : ScreenBaseUserControl, IUserControl, CustomizerDataManager.ISyncFromSalesforceToDesignXpert
    {
        /// <summary>
        /// These column names also serve as keys for every column and cell lookup below.
        /// </summary>
        private const string ColumnDx = "DesignXpertAttribute", ColumnGroup = "Group", ColumnSf = "SalesforceField";
        private readonly CustomizerDataManager _dataManager;
        private readonly DataGridView _gridDx2Sf = new DataGridView();
        private readonly DataGridView _gridSf2Dx = new DataGridView();

        public ListBox ListBoxAvailableObjects = new ListBox();
        public ListBox ListBoxSelectedObjects = new ListBox();

        public SynchAttributesUserControl(CustomizerDataManager dataManager)
        {
            _dataManager = dataManager;
            Initialize("Synchronized Attributes", "(Step 2 of 5)");
            ListBoxAvailableObjects.Name = "ListBoxAvailableObjects";
            ListBoxAvailableObjects.SetBounds(12, 40, 180, 120);
            ListBoxSelectedObjects.Name = "ListBoxSelectedObjects";
            ListBoxSelectedObjects.SetBounds(240, 40, 180, 120);
            Button add = new Button { Text = ">", Name = "buttonAddObject" };
            add.SetBounds(200, 70, 32, 25);
            Button remove = new Button { Text = "<", Name = "buttonRemoveObject" };
            remove.SetBounds(200, 100, 32, 25);
            // Moving an object changes only the two lists. The grids follow the
            // SelectedIndexChanged handler below.
            add.Click += (s, e) => MoveObject(ListBoxAvailableObjects, ListBoxSelectedObjects);
            remove.Click += (s, e) => MoveObject(ListBoxSelectedObjects, ListBoxAvailableObjects);
            ListBoxSelectedObjects.SelectedIndexChanged += (s, e) =>
            {
                string selected = ListBoxSelectedObjects.SelectedItem as string;
                // Skips a null selection and a re-selection of the object already shown. The
                // current object's rows are persisted before the new object is loaded, because
                // loading refills the grids and unsaved edits would otherwise be lost.
                if (!string.IsNullOrEmpty(selected) && selected != _dataManager.CurrentSyncAttrScrrenSelectedObject)
                {
                    _dataManager.PersistCurrentSynchAttributesObjectData();
                    _dataManager.LoadObjectIntoSyncAttributesScreen(selected);
                }
            };
            InitGrid(_gridDx2Sf, "gridDesignXpert2Salesforce", 170);
            InitGrid(_gridSf2Dx, "gridSalesforce2DesignXpert", 330);
            Controls.AddRange(new Control[] { ListBoxAvailableObjects, add, remove, ListBoxSelectedObjects, _gridDx2Sf, _gridSf2Dx });
        }

        /// <summary>
        /// The third column is a combo box. Its choices are filled later by InitGridsColumns and
        /// AddItemToGrid.
        /// </summary>
        private static void InitGrid(DataGridView grid, string name, int top)
        {
            grid.Name = name;
            grid.SetBounds(12, top, 600, 150);
            grid.Columns.Add(ColumnDx, "DesignXpert attribute");
            grid.Columns.Add(ColumnGroup, "Group");
            grid.Columns.Add(new DataGridViewComboBoxColumn { Name = ColumnSf, HeaderText = "Salesforce field", FlatStyle = FlatStyle.Flat });
        }

        private static void MoveObject(ListBox from, ListBox to)
        {
            // Does nothing when no item is selected. The item is removed before it is added, so it
            // lives in one list only, appended at the end of the other.
            if (from.SelectedItem == null) return;
            object item = from.SelectedItem;
            from.Items.Remove(item);
            to.Items.Add(item);
        }

        /// <summary>
        /// Rows.Count includes the grid's empty new-row placeholder, since AllowUserToAddRows keeps
        /// its default of true here.
        /// </summary>
        public int GridDesignXpert2SalesforceNumRows { get { return _gridDx2Sf.Rows.Count; } }
        public int GridSalesforce2DesignXpertNumRows { get { return _gridSf2Dx.Rows.Count; } }

        /// <summary>
        /// The objects chosen for linking, as listed (labels or names)
        /// </summary>
        public List<string> SelectedSfObjects
        {
            get { return ListBoxSelectedObjects.Items.Cast<object>().Select(o => o.ToString()).ToList(); }
        }

        /// <summary>
        /// The dictionary's keys fill the selected list. An object is left out of the available
        /// list when either its name or its label is a key, so keys may be in either form. Without
        /// a SalesforceCore connector, the available list stays empty.
        /// </summary>
        public void InitSelectedObjects(Dictionary<string, string> selectedObjects)
        {
            ListBoxSelectedObjects.Items.Clear();
            ListBoxAvailableObjects.Items.Clear();
            foreach (string name in selectedObjects.Keys)
                ListBoxSelectedObjects.Items.Add(name);
            SalesforceCore core = FormCustomizer.CRM == null ? null : FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore;
            if (core == null) return;
            foreach (string label in core.ObjectsManager.GetAllObjectsLabel().Keys)
            {
                string name = core.ObjectsManager.GetObjectName(label);
                if (!selectedObjects.ContainsKey(name) && !selectedObjects.ContainsKey(label))
                    ListBoxAvailableObjects.Items.Add(label);
            }
        }

        public void Clear()
        {
            _gridDx2Sf.Rows.Clear();
            _gridSf2Dx.Rows.Clear();
        }

        /// <summary>
        /// Offers the object's fields in the Salesforce column of both grids
        /// </summary>
        public void InitGridsColumns(string baseObjectName)
        {
            // Expects FormCustomizer.CRM to hold a SalesforceCore. The field list replaces the
            // choices of both grids' Salesforce column.
            SalesforceCore core = FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore;
            string[] fields = core.ObjectsManager.GetObjectFields(baseObjectName).Keys.ToArray();
            foreach (DataGridView grid in new[] { _gridDx2Sf, _gridSf2Dx })
            {
                DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn)grid.Columns[ColumnSf];
                column.Items.Clear();
                column.Items.AddRange(fields);
            }
        }

        /// <summary>
        /// The fields always read into the project: the record id as "&lt;object&gt; Id" and, when
        /// the object has a Name field, its name as "&lt;object&gt; Name". Keyed by field name.
        /// </summary>
        public static Dictionary<string, string> GetMandatoryFields(string sfObjectName, string sysXmlPath, SalesforceCore core)
        {
            // Example: for "Opportunity" with a direct Name field, the result is Id → "Opportunity
            // Id" and Name → "Opportunity Name". Without a Name field, only the Id entry remains.
            Dictionary<string, string> fields = new Dictionary<string, string> { { "Id", sfObjectName + " Id" } };
            if (core.ObjectsManager.GetObjectDirectFields(sfObjectName).ContainsKey("Name"))
                fields.Add("Name", sfObjectName + " Name");
            return fields;
        }

        public void AddMandatoryItems(string sfBaseObjectName)
        {
            // Each mandatory field goes into the Salesforce-to-DesignXpert grid in the default
            // group. The dictionary value becomes the attribute and the key becomes the field. The
            // mandatory tag makes the row read-only.
            Dictionary<string, string> fields = GetMandatoryFields(sfBaseObjectName, null, FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore);
            foreach (KeyValuePair<string, string> field in fields)
                AddItemToGrid(SalesforceConsts.Customizer.SynchDirection.SalesforceToDesignXpert, field.Value,
                    SalesforceConsts.Customizer.DefaultDesignXpertGroupAttribute, field.Key, SalesforceConsts.Customizer.MandatoryTag);
        }

        public void AddItemToGrid(SalesforceConsts.Customizer.SynchDirection direction, string dxAttribute, string group, string sfField, string tag)
        {
            DataGridView grid = direction == SalesforceConsts.Customizer.SynchDirection.DesignXpertToSalesforce ? _gridDx2Sf : _gridSf2Dx;
            // A row with the same attribute and field pair is not added twice. The placeholder new
            // row is ignored.
            if (grid.Rows.Cast<DataGridViewRow>().Any(r => !r.IsNewRow && (string)r.Cells[ColumnDx].Value == dxAttribute && (string)r.Cells[ColumnSf].Value == sfField))
                return;
            DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn)grid.Columns[ColumnSf];
            // A combo cell's value must be among its column's items, or DataGridView raises a
            // DataError. A field missing from the list is therefore added first.
            if (!column.Items.Contains(sfField))
                column.Items.Add(sfField);
            int index = grid.Rows.Add(dxAttribute, group, sfField);
            grid.Rows[index].Tag = tag;
            grid.Rows[index].ReadOnly = tag == SalesforceConsts.Customizer.MandatoryTag;
        }

        /// <summary>
        /// The group of a DesignXpert attribute as shown in the grids; the default group when the
        /// attribute is not shown.
        /// </summary>
        public string GetAttrGroup(string dxAttribute)
        {
            // Searches the DesignXpert-to-Salesforce grid first. The first row for the attribute
            // with a non-empty group wins.
            foreach (DataGridView grid in new[] { _gridDx2Sf, _gridSf2Dx })
                foreach (DataGridViewRow row in grid.Rows)
                    if (!row.IsNewRow && (string)row.Cells[ColumnDx].Value == dxAttribute && !string.IsNullOrEmpty(row.Cells[ColumnGroup].Value as string))
                        return (string)row.Cells[ColumnGroup].Value;
            return SalesforceConsts.Customizer.DefaultDesignXpertGroupAttribute;
        }

        /// <summary>
        /// The mappings shown for the current object
        /// </summary>
        public CustomizerDataManager.BaseObjectInfo CurrentBaseObjectInfo
        {
            get
            {
                // Built anew on each read. DX2SF is keyed by attribute and lists fields, while
                // SF2DX is keyed by field and lists attributes. For example, rows ("Cost", g,
                // "Amount") and ("Price", g, "Amount") in the second grid give SF2DX["Amount"] =
                // ["Cost", "Price"].
                CustomizerDataManager.BaseObjectInfo info = new CustomizerDataManager.BaseObjectInfo { Name = _dataManager.CurrentSyncAttrScrrenSelectedObject };
                foreach (DataGridViewRow row in _gridDx2Sf.Rows)
                    Collect(row, info.DX2SF, ColumnDx, ColumnSf);
                foreach (DataGridViewRow row in _gridSf2Dx.Rows)
                    Collect(row, info.SF2DX, ColumnSf, ColumnDx);
                return info;
            }
        }

        private static void Collect(DataGridViewRow row, Dictionary<string, List<string>> into, string keyColumn, string valueColumn)
        {
            string key = row.Cells[keyColumn].Value as string, value = row.Cells[valueColumn].Value as string;
            // Skips the placeholder row and any row missing either side. A non-string cell value
            // counts as missing.
            if (row.IsNewRow || string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value)) return;
            if (!into.ContainsKey(key)) into.Add(key, new List<string>());
            into[key].Add(value);
        }

        public bool Validate()
        {
            // At least one object must be chosen to leave this step.
            if (ListBoxSelectedObjects.Items.Count > 0) return true;
            MessageBox.Show(this, "Select at least one Salesforce object.", "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        public bool Refresh() { return true; }
        public bool Show() { return true; }
        /// <summary>
        /// Stores the rows shown for the current object through the data manager before the wizard
        /// moves on.
        /// </summary>
        public bool Save() { _dataManager.PersistCurrentSynchAttributesObjectData(); return true; }
        public bool ShowRefreshButton { get { return false; } }
        public bool RefreshOnLoad { get { return false; } }
    }
}
