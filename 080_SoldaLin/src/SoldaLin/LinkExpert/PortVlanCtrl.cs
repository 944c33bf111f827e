/*
 * A WinForms page for editing the VLAN membership and trunk mode of the ports in
 * Model.Ports2Update. It keeps a working set of VLANs that starts as the VLANs all those ports
 * already share. The user can add to that set from the combo, remove rows from the grid, or toggle
 * trunk, and each change is mirrored into the grid's DataTable. LoadCtrl fills the combo and
 * builds the table before the grid can show rows. UpdateCtr writes the set back to each port: it
 * adds the working VLANs, removes dropped shared ones, then applies the trunk state. countFree
 * limits additions to the VLAN container's maximum in trunk mode and to one VLAN otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenviNo;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public class PortVlanCtrl : BasePortPageCtrl
    {
        /// <summary>
        /// Working set keyed by VLAN id as a string; it is null until Show, ShowMultiplePortConfig
        /// or the Vlans property fills it from MatchVlans.
        /// </summary>
        private Dictionary<string, Vlan> _vlans;

        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private VLANGridCtrl gridCtrl;
        private Button buttonAdd;
        private Button buttonRemove;
        private CheckBox checkBoxTrunk;
        private MultiSelectCombo multiSelectComboVlans;
        private Button buttonNew;
        private Button buttonVLANMgr;

        public PortVlanCtrl(IPortModel model) : base(model)
        {
            InitializeComponent();

            buttonNew.Visible = false;
        }

        public override bool Init()
        {
            if (!base.Init())
                return false;

            // The combo stays enabled only while room is left; for example, in access mode with
            // one VLAN already present, countFree is 1 - 1 = 0, so the combo is disabled.
            multiSelectComboVlans.Enabled = countFree > 0;
            buttonAdd.Enabled = EnableAdd;
            return true;
        }

        /// <summary>
        /// Rebuilds the combo from the manager's full VLAN dictionary, one item per VLAN with its
        /// numeric id as text; returns false without touching the combo when the manager, its
        /// dictionary or the item list is missing.
        /// </summary>
        private bool LoadVlanCombo()
        {
            var vlanManager = VlanManager;
            if (vlanManager == null)
                return false;

            Dictionary<string, Vlan> vlansList = VlanManager.VlansDict;
            if (vlansList == null || multiSelectComboVlans.CheckableItems == null)
                return false;

            // Clears all old items first so repeated loads do not add duplicate entries.
            multiSelectComboVlans.CheckableItems.RemoveRange(0, multiSelectComboVlans.CheckableItems.Count);
            foreach (var item in vlansList)
                multiSelectComboVlans.CheckableItems.Add(new ElterixCheckedListboxItem(item.Value.Id.ToString()));

            return true;
        }

        /// <summary>
        /// The working set comes from MatchVlans over Model.Ports2Update, not from portConfig's own
        /// list; portConfig only supplies the trunk flag.
        /// </summary>
        public override bool Show(PortConfig portConfig)
        {
            if (portConfig?.Vlans == null || Model == null)
                return false;

            _vlans = MatchVlans();

            // An aggregated model forces trunk on and locks the box.
            checkBoxTrunk.CheckState = (portConfig.Vlans.Trunk || Model.Aggregated) ? CheckState.Checked : CheckState.Unchecked;
            checkBoxTrunk.Enabled = !Model.Aggregated;

            return true;
        }

        public override bool ShowMultiplePortConfig()
        {
            if (Model == null || Model.PortsList == null)
                return false;

            _vlans = MatchVlans();

            int count = 0, Count_ag = 0;
            foreach (var item in Model.PortsList)
            {
                if (item.Vlans.Trunk) count++;
                if (item.General.Aggregated) Count_ag++;
            }
            // Tri-state result: for example, three ports with one trunk gives Indeterminate, and
            // UpdatePort then leaves every port's trunk flag and list untouched.
            if (count == 0) checkBoxTrunk.CheckState = CheckState.Unchecked;
            else if (count == Model.PortsList.Count) checkBoxTrunk.CheckState = CheckState.Checked;
            else checkBoxTrunk.CheckState = CheckState.Indeterminate;

            return true;
        }

        /// <summary>
        /// Fills the combo, reuses the grid's table or builds one whose wrapper column holds the
        /// Vlan object itself, fills its rows from the working set and hands it to the grid; it
        /// stops with false if the combo or rows cannot be loaded.
        /// </summary>
        public override bool LoadCtrl()
        {
            if (!LoadVlanCombo())
                return false;

            var table = gridCtrl.DTbl;

            if (table == null)
            {
                table = new DataTable();
                table.Columns.Add(Resource.IDS_WRAPPER, typeof(object));
                table.Columns.Add(Resource.IDS_VLAN_ID, typeof(int));
                table.Columns.Add(Resource.IDS_VLAN_SERVICE_NAME, typeof(string));
                table.Columns.Add(Resource.IDS_VLAN_LABLE, typeof(string));
                table.Columns[Resource.IDS_WRAPPER].ReadOnly = true;
                table.Columns[Resource.IDS_VLAN_ID].ReadOnly = true;
                table.Columns[Resource.IDS_VLAN_LABLE].ReadOnly = true;
                table.Columns[Resource.IDS_VLAN_SERVICE_NAME].ReadOnly = true;
            }

            if (!UpdateGrid(table))
                return false;

            // Link and port aggregation modes always edit trunks, so the box is checked and
            // locked.
            if (Model.ConfigMode == ELinkXpertMode.LinkAggrConfig || Model.ConfigMode == ELinkXpertMode.PortAggrConfig)
            {
                checkBoxTrunk.Enabled = false;
                checkBoxTrunk.CheckState = CheckState.Checked;
            }

            return gridCtrl.LoadGrid(table);
        }

        /// <summary>
        /// Returns the VLANs from the manager that every port in Ports2Update also has. The inner
        /// loop breaks at the first port lacking the key, so i reaches the port count only if all
        /// ports have it. For example, ports A{10,20} and B{10} give {10}. With an empty port list,
        /// i and the count are both 0, so every manager VLAN matches.
        /// </summary>
        Dictionary<string, Vlan> MatchVlans()
        {
            var matchVlans = new Dictionary<string, Vlan>();
            var list = VlanManager.VlansDict;
            if(list != null && list.Count > 0 && Model != null && Model.Ports2Update != null)
            {
                foreach (var item in list)
                {
                    int i = 0;
                    foreach (var port in Model.Ports2Update)
                    {
                        Vlan tmpVlan;
                        if (port.Vlans == null || port.Vlans.GetVlansDict(VlanManager) == null || !port.Vlans.GetVlansDict(VlanManager).TryGetValue(item.Key, out tmpVlan))
                            break;
                        i++;
                    }
                    Vlan existVlan;
                    if (i == Model.Ports2Update.Count && !matchVlans.TryGetValue(item.Key, out existVlan))
                        matchVlans.Add(item.Key, item.Value);
                }
            }
            return matchVlans;
        }

        /// <summary>
        /// Rebuilds all rows from the working set, falling back to the grid's own table; rows
        /// follow the dictionary's enumeration order.
        /// </summary>
        public override bool UpdateGrid(DataTable table = null)
        {
            if (gridCtrl == null) return false;

            if (table == null)
                table = gridCtrl.DTbl;

            if (table == null || table.Rows == null || Vlans == null)
                return false;

            table.Rows.Clear();
            foreach (var item in Vlans)
            {
                DataRow row = table.NewRow();
                row[Resource.IDS_WRAPPER] = item.Value;

                row[Resource.IDS_VLAN_ID] = item.Value.Id;
                row[Resource.IDS_VLAN_LABLE] = item.Value.Lable;
                row[Resource.IDS_VLAN_SERVICE_NAME] = item.Value.ServiceName;
                table.Rows.Add(row);
            }
            gridCtrl.Update();
            return true;
        }

        /// <summary>
        /// The shared baseline is taken once before any port changes, so every port is compared
        /// with the same set rather than one altered by earlier ports.
        /// </summary>
        public override void UpdateCtr()
        {
            var matchVlans = new Dictionary<string, Vlan>(MatchVlans());
            if (Model != null && Model.Ports2Update != null)
            {
                foreach (var item in Model.Ports2Update)
                    UpdatePort(item, matchVlans);
            }
        }

        /// <summary>
        /// This overload does nothing and reports false; writes go through the overload that takes
        /// the shared baseline.
        /// </summary>
        public override bool UpdatePort(PortConfig port)
        {
            return false;
        }

        /// <summary>
        /// Applies the working set to one port in three steps: add, remove, then trunk. For
        /// example, with baseline {10,20} and working set {10,30}, it calls AddNew for 10 and 30
        /// and removes 20. VLANs the port had outside the baseline are left alone.
        /// </summary>
        public bool UpdatePort(PortConfig port, Dictionary<string, Vlan> matchVlans)
        {
            if (port == null || Vlans == null)
                return false;

            var vlanCont = port.Vlans;
            if (vlanCont == null)
                return false;

            //ADD
            foreach (var item in Vlans)
            {
                if (item.Value != null)
                    vlanCont.AddNew(item.Value.Id.ToString(), Model?.VlanManager);
            }

            //REMOVE
            if (matchVlans != null)
            {
                foreach (var item in matchVlans)
                {
                    Vlan tmpVlan;
                    // Only VLANs that were shared and are no longer in the working set are
                    // removed.
                    if (item.Value != null && !Vlans.TryGetValue(item.Key, out tmpVlan))
                        vlanCont.Remove(item.Key);
                }
            }

            // Indeterminate means mixed selections, so trunk mode and the list are kept per port.
            if (checkBoxTrunk.CheckState != CheckState.Indeterminate)
            {
                Dictionary<string, Vlan> vlanItems = vlanCont?.GetVlansDict(VlanManager);

                // Turning a trunk port into an access port with more than one VLAN keeps just one
                // of them. It keeps the first key of the working set, or the port's own first key
                // if the set is empty, and removes the rest.
                if (vlanCont.Trunk && checkBoxTrunk.CheckState == CheckState.Unchecked
                    && vlanItems != null && vlanItems.Count > 1)
                {
                    string id;
                    if (Vlans.Count > 0)
                    {
                        var enumerator = Vlans.Keys.GetEnumerator();
                        enumerator.MoveNext();
                        id = enumerator.Current as string;
                    }
                    else
                    {
                        var enumerator = vlanItems.Keys.GetEnumerator();
                        enumerator.MoveNext();
                        id = enumerator.Current as string;
                    }

                    if (!string.IsNullOrEmpty(id))
                    {
                        foreach (var item in vlanItems)
                        {
                            if (item.Key != id)
                                vlanCont.Remove(item.Key);
                        }
                    }
                }
                vlanCont.Trunk = (checkBoxTrunk.CheckState == CheckState.Checked);
            }
            return true;
        }

        #region Controls Events

        /// <summary>
        /// Add is refused outright when not in trunk mode and the grid already has more than one
        /// row.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (Vlans == null)
                return;

            Int32 countGrid = gridCtrl.Count;
            if (checkBoxTrunk.CheckState != CheckState.Checked && countGrid > 1)
                return;

            var vlanManager = VlanManager;
            if (vlanManager == null)
                return;

            //Add Vlans
            int free = countFree;
            // Rejects a selection larger than the room left; for example, with free = 1 and two
            // items checked, the single-VLAN message is shown and nothing is added.
            if (countVanSelected > free)
            {
                string txt;
                if (free > 1) txt = "Additional VLANs cannot be added.";
                else if (free == 1) txt ="Only one VLAN can be added";
                else txt = "Additional VLANs cannot be added.";

                System.Windows.Forms.MessageBox.Show(txt);
                return;
            }

            // Each checked item is resolved by its text through the manager, and ids already in
            // the set are skipped; the ports themselves change only later, in UpdateCtr.
            foreach (var item in multiSelectComboVlans.CheckableItems)
            {
                if (item.Checked)
                {
                    Vlan vlan = vlanManager.GetAssocAt(item.Text);
                    if (vlan != null)
                    {
                        Vlan tmpVlan;
                        if (!Vlans.TryGetValue(vlan.Id.ToString(), out tmpVlan))
                            Vlans.Add(vlan.Id.ToString(), vlan);
                    }
                }
            }

            UpdateGrid();

            // Clearing the checks makes countVanSelected 0, so EnableAdd below turns Add off.
            foreach (var item in multiSelectComboVlans.CheckableItems)
                item.Checked = false;

            FireEnableApply(true);
            multiSelectComboVlans.Enabled = countFree > 0;
            buttonAdd.Enabled = EnableAdd;
        }

        /// <summary>
        /// The grid returns numeric ids, and their string form matches the keys used when VLANs are
        /// added to the set.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            var selected = gridCtrl.GetSelected();
            if (selected == null || Vlans == null)
                return;

            foreach (int vlanId in selected)
            {
                string vlanLbl = vlanId.ToString();
                if (Vlans.ContainsKey(vlanLbl))
                    Vlans.Remove(vlanLbl);
            }

            UpdateGrid();
            UpdateRemoveEdit();

            FireEnableApply(true);
            multiSelectComboVlans.Enabled = countFree > 0;
            buttonAdd.Enabled = EnableAdd;
        }

        /// <summary>
        /// Leaving trunk mode with several VLANs keeps only the first in enumeration order,
        /// re-keyed by its id, so the grid shows a single access VLAN.
        /// </summary>
        private void checkBoxTrunk_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTrunk.CheckState != CheckState.Checked && Vlans != null && Vlans.Count > 1)
            {
                Vlan vlan;

                string first;
                var enumerator = Vlans.Keys.GetEnumerator();
                enumerator.MoveNext();
                first = enumerator.Current as string;
                if (string.IsNullOrEmpty(first))
                    return;

                vlan = Vlans[first];
                if (vlan == null)
                    return;

                Vlans.Clear();
                Vlans[vlan.Id.ToString()] = vlan;
                UpdateGrid();
            }

            FireEnableApply(true);
            multiSelectComboVlans.Enabled = countFree > 0;
            buttonAdd.Enabled = EnableAdd;
        }

        /// <summary>
        /// Opens the editor with the trunk state, the grid's ids and the manager's free id. Each
        /// VLAN the manager accepts is added to the combo and written at once to every port's
        /// container, unlike Add, which waits for UpdateCtr. The working-set entry is replaced by
        /// the port's Vlan, so the last port's object is the one kept.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            var vlanManager = VlanManager;
            if (vlanManager == null || Model == null || Model.Ports2Update == null)
                return;

            List<int> ids = gridCtrl.GetVlansIDs();
            List<IVlan> vlanConfigs = null;
            using (EditVLANForm form = new EditVLANForm(checkBoxTrunk.CheckState == CheckState.Checked, ids, VlanManager, vlanManager.FreeVlanId, null))
            {
                if (DialogResult.OK != form.ShowDialog())
                    return;

                vlanConfigs = form.Vlans;
            }

            if (vlanConfigs == null || vlanConfigs.Count == 0)
                return;

            foreach (var item in vlanConfigs)
            {
                var newVlan = vlanManager.AddNew(item);
                if (newVlan != null)
                {
                    string id = item.Id.ToString();
                    multiSelectComboVlans.CheckableItems.Add(new ElterixCheckedListboxItem(id));
                    foreach (var port in Model.Ports2Update)
                    {
                        if(port.Vlans != null)
                        {
                            Vlan vlan = port.Vlans.AddNew(id, Model?.VlanManager);
                            if (vlan != null)
                            {
                                Vlan existingVlan;
                                if (Vlans.TryGetValue(id, out existingVlan))
                                    Vlans.Remove(id);
                                Vlans.Add(id, vlan);
                            }
                        }
                    }
                }
            }

            UpdateGrid();

            FireEnableApply(true);
            buttonAdd.Enabled = EnableAdd;
        }

        private void buttonVLANMgr_Click(object sender, EventArgs e)
        {
            VLANMgrForm.ShowCtrl(VlanManager);
        }

        #endregion

        #region Helper Fucntions

        public void UpdateRemoveEdit()
        {
            buttonRemove.Enabled = EnableRemove;
        }

        #endregion

        #region Event Handlers

        void gridCtrl_SelectedChanged(object sender)
        {
            UpdateRemoveEdit();
        }

        /// <summary>
        /// A newly checked item always enables Add; when an item is cleared and the count reads 1,
        /// it is treated as the last checked item and Add is disabled.
        /// </summary>
        void multiSelectComboVlans_ItemChecked(object sender, int itemIdx, CheckState newState)
        {
            if (newState == CheckState.Checked)
            {
                buttonAdd.Enabled = true;
                return;
            }

            if (countVanSelected == 1)
                buttonAdd.Enabled = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A non-null aggregation port forces trunk on and locks the box, while null unlocks it;
        /// Init then recomputes the combo and Add state.
        /// </summary>
        public override PortConfig AggregPort
        {
            get
            {
                return base.AggregPort;
            }
            set
            {
                base.AggregPort = value;
                if (value != null)
                    checkBoxTrunk.CheckState = CheckState.Checked;
                checkBoxTrunk.Enabled = (value == null);
                Init();
            }
        }

        bool EnableNew
        {
            get {
                return false;
            }
        }
        bool EnableAdd
        {
            get {
                return (countVanSelected > 0);
            }
        }
        bool EnableEdit
        {
            get
            {
                if (Model == null || (Model.SinglePort == null && !Model.Aggregated))
                    return false;

                var selected = gridCtrl.GetSelected();
                return (selected != null && selected.Count == 1);
            }
        }
        bool EnableRemove
        {
            get
            {
                var selected = gridCtrl.GetSelected();
                return (selected != null && selected.Count > 0);
            }
        }

        /// <summary>
        /// Can go negative, for example 1 - 2 = -1 in access mode with two VLANs, and any value of
        /// 0 or less disables the combo.
        /// </summary>
        public int countFree
        {
            get
            {
                if (checkBoxTrunk.CheckState == CheckState.Checked)
                    return VlanContainer.GetMaxLimit() - MaxNofVlansInPorts;
                else
                    return 1 - MaxNofVlansInPorts;
            }
        }

        /// <summary>
        /// The largest VLAN count among the ports, plus the net pending change in the grid (rows
        /// minus shared VLANs). For example, ports A{10,20,30} and B{10} share {10}; after adding
        /// 40 the grid has 2 rows, giving 3 + 2 - 1 = 4, which is A's count once saved.
        /// </summary>
        int MaxNofVlansInPorts
        {
            get
            {
                if (Model == null || Model.Ports2Update == null)
                    return 0;

                int max = 0;
                foreach (var item in Model.Ports2Update)
                {
                    var vlans = item.Vlans?.GetVlansDict(VlanManager);
                    if (item.Vlans != null && vlans != null && vlans.Count > max)
                        max = vlans.Count;
                }

                return max + gridCtrl.Count - MatchVlans().Count;
            }
        }

        public int countVanSelected
        {
            get
            {
                int count = 0;
                foreach (var item in multiSelectComboVlans.CheckableItems)
                    if (item.Checked) count++;
                return count;
            }
        }

        /// <summary>
        /// Lazily fills the working set on first read, so the handlers above see the shared VLANs
        /// even before Show has run.
        /// </summary>
        Dictionary<string, Vlan> Vlans
        {
            get
            {
                if (_vlans == null)
                    _vlans = MatchVlans();
                return _vlans;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container when present, then lets the base class release the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the trunk box starts Indeterminate, Add and Remove start disabled until
        /// something is selected, and the VLAN Mgr button is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.buttonAdd = new Button();
            this.buttonRemove = new Button();
            this.checkBoxTrunk = new CheckBox();
            this.multiSelectComboVlans = new MultiSelectCombo();
            this.buttonNew = new Button();
            this.buttonVLANMgr = new Button();
            this.gridCtrl = new VLANGridCtrl();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(502, 432);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Enabled = false;
            this.buttonAdd.Location = new Point(161, 161);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(65, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Enabled = false;
            this.buttonRemove.Location = new Point(230, 161);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(65, 23);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            // 
            // checkBoxTrunk
            // 
            this.checkBoxTrunk.AutoSize = true;
            this.checkBoxTrunk.Checked = true;
            this.checkBoxTrunk.CheckState = CheckState.Indeterminate;
            this.checkBoxTrunk.Location = new Point(6, 3);
            this.checkBoxTrunk.Name = "checkBoxTrunk";
            this.checkBoxTrunk.Size = new Size(54, 17);
            this.checkBoxTrunk.TabIndex = 2;
            this.checkBoxTrunk.Text = "Trunk";
            this.checkBoxTrunk.UseVisualStyleBackColor = true;
            this.checkBoxTrunk.CheckedChanged += new EventHandler(this.checkBoxTrunk_CheckedChanged);
            // 
            // multiSelectComboVlans
            // 
            this.multiSelectComboVlans.Caption = "Select";
            this.multiSelectComboVlans.DrawMode = DrawMode.OwnerDrawFixed;
            this.multiSelectComboVlans.DropDownHeight = 1;
            this.multiSelectComboVlans.DropDownStyle = ComboBoxStyle.DropDownList;
            this.multiSelectComboVlans.FormattingEnabled = true;
            this.multiSelectComboVlans.IntegralHeight = false;
            this.multiSelectComboVlans.Location = new Point(3, 163);
            this.multiSelectComboVlans.Name = "multiSelectComboVlans";
            this.multiSelectComboVlans.Size = new Size(151, 21);
            this.multiSelectComboVlans.TabIndex = 5;
            this.multiSelectComboVlans.ItemChecked += new MultiSelectCombo.EventComboItemChecked(this.multiSelectComboVlans_ItemChecked);
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new Point(230, 189);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new Size(65, 23);
            this.buttonNew.TabIndex = 6;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new EventHandler(this.buttonNew_Click);
            // 
            // buttonVLANMgr
            // 
            this.buttonVLANMgr.Location = new Point(161, 189);
            this.buttonVLANMgr.Name = "buttonVLANMgr";
            this.buttonVLANMgr.Size = new Size(65, 23);
            this.buttonVLANMgr.TabIndex = 6;
            this.buttonVLANMgr.Text = "VLAN Mgr";
            this.buttonVLANMgr.UseVisualStyleBackColor = true;
            this.buttonVLANMgr.Visible = false;
            this.buttonVLANMgr.Click += new EventHandler(this.buttonVLANMgr_Click);
            // 
            // gridCtrl
            // 
            this.gridCtrl.AutoSize = true;
            this.gridCtrl.DTbl = null;
            this.gridCtrl.Location = new Point(3, 26);
            this.gridCtrl.Name = "gridCtrl";
            this.gridCtrl.Size = new Size(291, 126);
            this.gridCtrl.TabIndex = 0;
            this.gridCtrl.SelectedChanged += new SelectedChangedEventHandler(this.gridCtrl_SelectedChanged);
            // 
            // PortVlanCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.buttonVLANMgr);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.multiSelectComboVlans);
            this.Controls.Add(this.checkBoxTrunk);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.gridCtrl);
            this.Name = "PortVlanCtrl";
            this.Size = new Size(301, 217);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
