/*
 * Shows every VLAN of a VlanManager in a grid sorted by id, and lets the user add VLANs or edit
 * one through EditVLANForm. The grid is rebuilt from the manager's dictionary after each accepted
 * change, and UpdateButtons recomputes which buttons apply whenever the grid's selection changes.
 * Edits go to a VlanTemp copy and reach the manager's VLAN only when the edit dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    /// <summary>
    /// The project's VLAN manager: every VLAN of the project in a grid, with New (one VLAN, or a
    /// range of ids) and Edit (label, service name and colour of the one selected).
    /// </summary>
    public class VLANMgrForm : Form
    {
        private readonly VlanManager _vlanManager;
        private VLANGridCtrl gridCtrl;
        private Button buttonNew;
        private Button buttonEdit;
        private Button buttonClose;

        /// <summary>
        /// Shows the manager over the project's VLANs until the user closes it.
        /// </summary>
        public static void ShowCtrl(VlanManager vlanManager)
        {
            // With no manager nothing is shown; the using block disposes the form after its modal
            // run.
            if (vlanManager == null)
                return;
            using (VLANMgrForm form = new VLANMgrForm(vlanManager))
            {
                form.ShowDialog();
            }
        }

        public VLANMgrForm(VlanManager vlanManager)
        {
            _vlanManager = vlanManager;
            InitializeComponent();
            // The grid must exist before it is filled, so this follows InitializeComponent.
            UpdateGrid();
        }

        private void UpdateGrid()
        {
            DataTable table = new DataTable();
            // Columns are named by resource strings and rows are filled through the same names;
            // the first column holds the Vlan object itself.
            table.Columns.Add(Resource.IDS_WRAPPER, typeof(object));
            table.Columns.Add(Resource.IDS_VLAN_ID, typeof(int));
            table.Columns.Add(Resource.IDS_VLAN_SERVICE_NAME, typeof(string));
            table.Columns.Add(Resource.IDS_VLAN_LABLE, typeof(string));
            Dictionary<string, Vlan> vlans = _vlanManager.VlansDict;
            if (vlans != null)
            {
                // Rows follow ascending id whatever the dictionary order: ids 30, 10 and 20 are
                // listed as 10, 20, 30. A null dictionary yields an empty grid.
                foreach (Vlan vlan in vlans.Values.OrderBy(v => v.Id))
                {
                    DataRow row = table.NewRow();
                    row[Resource.IDS_WRAPPER] = vlan;
                    row[Resource.IDS_VLAN_ID] = vlan.Id;
                    row[Resource.IDS_VLAN_LABLE] = vlan.Lable;
                    row[Resource.IDS_VLAN_SERVICE_NAME] = vlan.ServiceName;
                    table.Rows.Add(row);
                }
            }
            gridCtrl.LoadGrid(table);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // New is off once the manager reports IsFull; Edit needs exactly one selected row.
            buttonNew.Enabled = !_vlanManager.IsFull;
            List<int> selected = gridCtrl.GetSelected();
            buttonEdit.Enabled = selected != null && selected.Count == 1;
        }

        private void gridCtrl_SelectedChanged(object sender)
        {
            UpdateButtons();
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            // New mode gets the ids already in the grid, the manager's FreeVlanId and no template;
            // every VLAN returned is added, and the grid is refreshed only after OK.
            using (EditVLANForm form = new EditVLANForm(true, gridCtrl.GetVlansIDs(), _vlanManager, _vlanManager.FreeVlanId, null))
            {
                if (form.ShowDialog() != DialogResult.OK || form.Vlans == null)
                    return;
                foreach (IVlan vlan in form.Vlans)
                    _vlanManager.AddNew(vlan);
            }
            UpdateGrid();
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            List<int> selected = gridCtrl.GetSelected();
            if (selected == null || selected.Count != 1)
                return;
            // The one selected value is looked up by its string form; an unknown key ends the
            // edit.
            Vlan vlan = _vlanManager.GetAssocAt(selected[0].ToString());
            if (vlan == null)
                return;
            // The dialog works on this copy, so cancelling leaves the VLAN untouched.
            VlanTemp edited = new VlanTemp { Id = vlan.Id, Lable = vlan.Lable, ServiceName = vlan.ServiceName, VlanColor = vlan.VlanColor };
            // The VLAN's own id is left out of the taken ids passed to the dialog.
            using (EditVLANForm form = new EditVLANForm(false, gridCtrl.GetVlansIDs().Where(id => id != vlan.Id).ToList(), _vlanManager, vlan.Id, edited))
            {
                if (form.ShowDialog() != DialogResult.OK || form.Vlans == null || form.Vlans.Count == 0)
                    return;
                IVlan result = form.Vlans[0];
                // Only label, service name and colour are written back; the id stays as it was.
                vlan.Lable = result.Lable;
                vlan.ServiceName = result.ServiceName;
                vlan.VlanColor = result.VlanColor;
            }
            UpdateGrid();
        }

        /// <summary>
        /// Close carries DialogResult OK and is both accept and cancel button, so Enter and Esc
        /// also close the manager.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridCtrl = new SoldaLin.LinkExpert.VLANGridCtrl();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // gridCtrl
            // 
            this.gridCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridCtrl.Location = new System.Drawing.Point(12, 12);
            this.gridCtrl.Name = "gridCtrl";
            this.gridCtrl.Size = new System.Drawing.Size(380, 260);
            this.gridCtrl.TabIndex = 0;
            this.gridCtrl.SelectedChanged += new SoldaLin.LinkExpert.SelectedChangedEventHandler(this.gridCtrl_SelectedChanged);
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNew.Location = new System.Drawing.Point(402, 12);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "New...";
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit.Location = new System.Drawing.Point(402, 41);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "Edit...";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(402, 249);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            // 
            // VLANMgrForm
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(489, 284);
            this.Controls.Add(this.gridCtrl);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.Name = "VLANMgrForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VLAN Manager";
            this.ResumeLayout(false);
        }
    }
}
