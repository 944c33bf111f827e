/*
 * Presents and edits the IPv6 settings of one port or of several selected ports: a DHCP flag, a
 * flag for showing the link-local address, and a grid of fixed addresses. Show loads the boxes
 * from a single PortConfig, while ShowMultiplePortConfig merges the flags of every port in
 * Model.PortsList into checked, unchecked or indeterminate. LoadCtrl builds the grid's table once,
 * and UpdateGrid refills it from Model.PresentedPort. The New, Edit and Remove handlers apply a
 * change to every port in Model.Ports2Update, then refill the grid, recompute the button states
 * and call FireEnableApply(true). UpdatePort writes the checkbox states back to a port and skips
 * any box that is disabled or indeterminate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using NreAPI;

namespace SoldaLin.LinkExpert
{
    /// <summary>
    /// Port page for IPv6; the Model supplied to the constructor is what every handler below reads
    /// and writes.
    /// </summary>
    public class IPv6Ctrl : BasePortPageCtrl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Grid whose DataTable (DTbl) holds one row per address, with the IPvAddress object kept
        /// in the wrapper column next to its address and prefix.
        /// </summary>
        private IPvGridCtrl gridCtrl;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.CheckBox checkBoxDHCP;
        private System.Windows.Forms.GroupBox groupBoxLinklocalAddress;
        private System.Windows.Forms.TextBox textBoxLinkLocalAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxShow;

        public IPv6Ctrl(IPortModel model)
            : base(model)
        {
            InitializeComponent();
        }

        //  overrides
        //  .................................................................   ShowSinglePortConfig
        public override bool Show(PortConfig portConfig)
        {
            // Returns false and leaves every control as it was when there is no config or it has
            // no IPv6 part.
            if (portConfig == null || portConfig.IPv6 == null)
                return false;

            this.checkBoxDHCP.CheckState = portConfig.IPv6.DHCP ? CheckState.Checked : CheckState.Unchecked;

            // The grid and the New button follow the DHCP box and are enabled only while it is
            // unchecked.
            this.gridCtrl.Enabled = this.checkBoxDHCP.CheckState == CheckState.Unchecked;
            this.buttonNew.Enabled = this.checkBoxDHCP.CheckState == CheckState.Unchecked;

            this.checkBoxShow.CheckState = portConfig.IPv6.ShowLinkLocalAddress ? CheckState.Checked : CheckState.Unchecked;
            // The assignment sets Enabled and also tests it, so the address text is refreshed only
            // when Show is checked; otherwise the old text stays.
            if (this.textBoxLinkLocalAddress.Enabled = (this.checkBoxShow.CheckState == CheckState.Checked))
                this.textBoxLinkLocalAddress.Text = portConfig.IPv6.LinkLocalAddress;
            return true;
        }

        //  .................................................................   ShowMultiplePortConfig
        public override bool ShowMultiplePortConfig()
        {
            if (Model == null || Model.PortsList == null)
                return false;

            // Counts the ports with DHCP on. With 3 ports and 2 of them on, an aggregated set
            // shows Unchecked and a non-aggregated set shows Indeterminate.
            int dhcpcount = 0;
            foreach (PortConfig pext in Model.PortsList)
            {
                if (pext.IPv6.DHCP)
                    dhcpcount++;
            }
            if (dhcpcount == 0)
                checkBoxDHCP.CheckState = CheckState.Unchecked;
            else if (dhcpcount == Model.PortsList.Count)
                checkBoxDHCP.CheckState = CheckState.Checked;
            else if (Model.Aggregated)
                checkBoxDHCP.CheckState = CheckState.Unchecked;
            else
                checkBoxDHCP.CheckState = CheckState.Indeterminate;

            int showcount = 0;
            foreach (PortConfig pext in Model.PortsList)
            {
                if (pext.IPv6.ShowLinkLocalAddress)
                    showcount++;
            }
            // When several ports are selected and not aggregated, grid editing is locked whatever
            // the DHCP state is.
            gridCtrl.Enabled = Model.Aggregated && this.checkBoxDHCP.CheckState == CheckState.Unchecked;
            this.buttonNew.Enabled = Model.Aggregated && this.checkBoxDHCP.CheckState == CheckState.Unchecked;
            this.buttonRemove.Enabled = Model.Aggregated && EnableRemove;
            this.buttonEdit.Enabled = Model.Aggregated && EnableEdit;

            if (showcount == 0)
                checkBoxShow.CheckState = CheckState.Unchecked;
            else if (Model.PortsList.Count == showcount)
                checkBoxShow.CheckState = CheckState.Checked;
            else if (Model.Aggregated)
                checkBoxShow.CheckState = CheckState.Unchecked;
            else
                checkBoxShow.CheckState = CheckState.Indeterminate;

            // Only the first port's link-local address is shown, even when several ports are
            // selected.
            if (this.textBoxLinkLocalAddress.Enabled = (checkBoxShow.CheckState == CheckState.Checked))
                textBoxLinkLocalAddress.Text = Model.PortsList[0].IPv6.LinkLocalAddress;
            return true;
        }

        //  .................................................................   LoadCtrl
        public override bool LoadCtrl()
        {
            // The table is reused across calls; it is only created and given columns when the grid
            // has none yet.
            DataTable table = gridCtrl.DTbl;

            if (table == null)  //  first time
            {
                table = new DataTable();
                // The wrapper column stores the address object itself; all three columns are
                // read-only, so their values can't be changed after a row is added.
                table.Columns.Add(Resource.IDS_WRAPPER, Type.GetType("System.Object"));
                table.Columns.Add(Resource.IDS_IP_ADDRESS, Type.GetType("System.String"));
                table.Columns.Add(Resource.IDS_IP_PREFIX, Type.GetType("System.Int16"));

                table.Columns[Resource.IDS_WRAPPER].ReadOnly = true;
                table.Columns[Resource.IDS_IP_ADDRESS].ReadOnly = true;
                table.Columns[Resource.IDS_IP_PREFIX].ReadOnly = true;
            }
            // Rows are filled before LoadGrid gets the table, so the grid receives it already
            // populated.
            if (!UpdateGrid(table))
                return false;
            return gridCtrl.LoadGrid(table);
        }

        //  .................................................................   UpdateGrid
        public override bool UpdateGrid(DataTable table = null)
        {
            if (gridCtrl == null)
                return false;

            // A null argument means the grid's current table; LoadCtrl passes its new table before
            // that table is attached to the grid.
            if (table == null)
                table = gridCtrl.DTbl;
            if (table == null || table.Rows == null)    //  not expected
                return false;

            // Rows come only from the presented port, not from every port in the list.
            PortConfig pc = Model.PresentedPort;
            if (pc == null || pc.IPv6 == null || pc.IPv6.Addresses == null)
                return false;

            // Clears the table and rebuilds it, one row per entry of the Addresses dictionary in
            // enumeration order.
            table.Rows.Clear();
            foreach (KeyValuePair<string, IPvAddress> addrIteratorKV in pc.IPv6.Addresses)
            {
                IPvAddress addr = addrIteratorKV.Value;

                DataRow row = table.NewRow();
                row[Resource.IDS_WRAPPER] = addr;
                row[Resource.IDS_IP_ADDRESS] = addr.Address;
                row[Resource.IDS_IP_PREFIX] = addr.Prefix;
                table.Rows.Add(row);
            }
            gridCtrl.Update();

            return true;
        }

        //  .................................................................   UpdatePort
        public override bool UpdatePort(PortConfig port)
        {
            if (port == null)
                return false;

            IPv6Container ip6 = port.IPv6;
            if (ip6 == null)
               return false;

            // A disabled or indeterminate box leaves the port's value untouched, so in a mixed
            // selection each port keeps its own setting.
            if (this.checkBoxDHCP.Enabled && this.checkBoxDHCP.CheckState != CheckState.Indeterminate)
                ip6.DHCP = this.checkBoxDHCP.CheckState == CheckState.Checked;

            if (this.checkBoxShow.Enabled && this.checkBoxShow.CheckState != CheckState.Indeterminate)
                ip6.ShowLinkLocalAddress = (this.checkBoxShow.CheckState == CheckState.Checked);

            return true;
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            if (Model == null || Model.PortsList == null || Model.PortsList.Count == 0 || Model.PortsList[0] == null || Model.PortsList[0].IPv6 == null)
                return;
            // The first port is used as the reference for loading and for the dialog's validator.
            Model.PortsList[0].LoadIPvPorts(IPvType.IPV6);

            // The dialog fills newAddress in place; on OK that object is passed to Add for each
            // port to update.
            IPvTempAddress newAddress = new IPvTempAddress();
            EditIPAddressForm dlg = new EditIPAddressForm(IPvType.IPV6, Model.PortsList[0].IPv6.Validator, newAddress);

            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
            {
                if (Model.Ports2Update != null)
                {
                    foreach (PortConfig p in Model.Ports2Update)
                    {
                        if (p.IPv6 != null)
                            p.IPv6.Add(newAddress);
                    }
                }
                // Refreshes in this order: rows from the presented port, then button states, then
                // the change notification.
                UpdateGrid(null);
                UpdateRemoveEdit();
                FireEnableApply(true);
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            List<IPvAddress> selectedAddresses = this.gridCtrl.GetSelected();
            // Edit needs exactly one selected, non-null address.
            if (selectedAddresses == null || selectedAddresses.Count != 1 || selectedAddresses[0] == null ||
                Model == null || Model.PortsList == null || Model.PortsList[0] == null || Model.PortsList[0].IPv6 == null)
                return;

            IIPvAddress old = selectedAddresses[0];

            // The dialog works on a copy, so cancelling leaves the original address unchanged; on
            // OK each port replaces old with the edited values.
            IPvTempAddress editedAddress = new IPvTempAddress(old.Address, old.Prefix, old.MasterIP);
            EditIPAddressForm dlg = new EditIPAddressForm(IPvType.IPV6, Model.PortsList[0].IPv6.Validator, editedAddress);

            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
            {
                foreach (PortConfig p in Model.Ports2Update)
                {
                    if (p.IPv6 != null)
                        p.IPv6.Edit(old, editedAddress);
                }
                UpdateGrid(null);
                UpdateRemoveEdit();
                FireEnableApply(true);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            List<IPvAddress> selectedAddresses = this.gridCtrl.GetSelected();
            if (selectedAddresses == null || selectedAddresses.Count == 0 ||
                Model == null || Model.Ports2Update == null)
                return;

            // Each selected address is removed from every port by its address string, not by
            // object.
            foreach (IPvAddress oldAddr in selectedAddresses)
            {
                string removedIP = oldAddr.Address;
                foreach (PortConfig p in Model.Ports2Update)
                {
                    p.IPv6.Remove(removedIP);
                }
            }
            UpdateGrid(null);
            UpdateRemoveEdit();
            FireEnableApply(true);
        }

        private void checkBoxDHCP_CheckedChanged(object sender, EventArgs e)
        {
            if (Model == null || Model.Ports2Update == null)
                return;

            // CheckBox.Checked is true for both Checked and Indeterminate, so an indeterminate
            // DHCP box also disables the grid, but fixed addresses are cleared only when it is
            // fully Checked.
            bool gridEnabled = this.gridCtrl.Enabled = !this.checkBoxDHCP.Checked;
            if (gridEnabled == false && this.checkBoxDHCP.CheckState == CheckState.Checked)
            {
                foreach (PortConfig p in Model.Ports2Update)
                {
                    p.IPv6.RemoveAll(); // Remove the Fixed Address which is present before the DHCP.
                }
                // Empties the grid and then rebuilds it from the presented port, which now has no
                // addresses.
                this.gridCtrl.Empty();
                UpdateGrid(null);
            }

            // Buttons are recomputed when disabling, or when enabling with a single port or an
            // aggregated set; in a non-aggregated multi-port set they keep their previous state.
            if (gridEnabled == false ||
                gridEnabled == true && (Model.SinglePort != null || Model.Aggregated))
            {
                // New also stays disabled while the presented port reports its address list as
                // full.
                this.buttonNew.Enabled = gridEnabled && !IsFull;
                this.buttonEdit.Enabled = gridEnabled && EnableEdit;
                this.buttonRemove.Enabled = gridEnabled && EnableRemove;
            }

            FireEnableApply(true);
        }

        private void gridCtrl_SelectedChanged(object sender)
        {
            UpdateRemoveEdit();
        }

        private void checkBoxShow_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking Show displays the first port's link-local address; unticking it clears the
            // text.
            if (Model == null || Model.PortsList == null || Model.PortsList[0] == null || Model.PortsList[0].IPv6 == null)
                return;

            this.textBoxLinkLocalAddress.Enabled = (checkBoxShow.CheckState == CheckState.Checked);
            if (this.textBoxLinkLocalAddress.Enabled)
                this.textBoxLinkLocalAddress.Text = Model.PortsList[0].IPv6.LinkLocalAddress;
            else
                this.textBoxLinkLocalAddress.Text = "";
        }

        /// <summary>
        /// Called after any grid change or selection change so that Remove and Edit match the
        /// current selection.
        /// </summary>
        public void UpdateRemoveEdit()
        {
            this.buttonRemove.Enabled = EnableRemove;
            this.buttonEdit.Enabled = EnableEdit;
        }

        /// <summary>
        /// True only for a single port or an aggregated set with exactly one selected row.
        /// </summary>
        private bool EnableEdit
        {
            get
            {
                if (Model == null || (Model.SinglePort == null && !Model.Aggregated))
                    return false;
                List<IPvAddress> selectedAddresses = this.gridCtrl.GetSelected();
                return selectedAddresses != null && selectedAddresses.Count == 1;
            }
        }
        
        /// <summary>
        /// Like EnableEdit, except that any non-empty selection allows removal.
        /// </summary>
        private bool EnableRemove
        {
            get
            {
                if (Model == null || (Model.SinglePort == null && !Model.Aggregated))
                    return false;
                List<IPvAddress> selectedAddresses = this.gridCtrl.GetSelected();
                return selectedAddresses != null && selectedAddresses.Count > 0;
            }
        }

        /// <summary>
        /// A missing model or IPv6 config counts as full, which keeps New disabled.
        /// </summary>
        private bool IsFull
        {
            get
            {
                if (Model == null || Model.PresentedPort == null || Model.PresentedPort.IPv6 == null)
                    return true;
                return Model.PresentedPort.IPv6.IsFull;
            }
        }

        public override PortConfig AggregPort
        {
            get
            {
                return base.AggregPort;
            }

            // Resets both boxes to Unchecked; this can raise the CheckedChanged handlers above.
            // The buttons and grid are enabled only for a non-null port, and Init runs last.
            set { base.AggregPort = value;
                this.checkBoxDHCP.CheckState = CheckState.Unchecked;
                this.checkBoxShow.CheckState = CheckState.Unchecked;
                if (value != null)
                {
                    this.buttonNew.Enabled = true;
                    this.gridCtrl.Enabled = true;
                    this.buttonEdit.Enabled = EnableEdit;
                    this.buttonRemove.Enabled = EnableRemove;
                }
                Init();
            }
        }

        /// <summary>
        /// Disposes the designer container when one exists and then runs the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: both checkboxes start Indeterminate, and the buttons and address box
        /// start disabled until Show, ShowMultiplePortConfig or AggregPort set them.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.checkBoxDHCP = new System.Windows.Forms.CheckBox();
            this.groupBoxLinklocalAddress = new System.Windows.Forms.GroupBox();
            this.textBoxLinkLocalAddress = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxShow = new System.Windows.Forms.CheckBox();
            this.gridCtrl = new IPvGridCtrl();
            this.groupBoxLinklocalAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(502, 432);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // buttonNew
            // 
            this.buttonNew.Enabled = false;
            this.buttonNew.Location = new System.Drawing.Point(78, 251);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(69, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Location = new System.Drawing.Point(151, 251);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(69, 23);
            this.buttonEdit.TabIndex = 1;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Enabled = false;
            this.buttonRemove.Location = new System.Drawing.Point(224, 251);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(69, 23);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // checkBoxDHCP
            // 
            this.checkBoxDHCP.AutoSize = true;
            this.checkBoxDHCP.Checked = true;
            this.checkBoxDHCP.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxDHCP.Location = new System.Drawing.Point(8, 2);
            this.checkBoxDHCP.Name = "checkBoxDHCP";
            this.checkBoxDHCP.Size = new System.Drawing.Size(56, 17);
            this.checkBoxDHCP.TabIndex = 2;
            this.checkBoxDHCP.Text = "DHCP";
            this.checkBoxDHCP.UseVisualStyleBackColor = true;
            this.checkBoxDHCP.CheckedChanged += new System.EventHandler(this.checkBoxDHCP_CheckedChanged);
            // 
            // groupBoxLinklocalAddress
            // 
            this.groupBoxLinklocalAddress.Controls.Add(this.textBoxLinkLocalAddress);
            this.groupBoxLinklocalAddress.Controls.Add(this.label2);
            this.groupBoxLinklocalAddress.Controls.Add(this.checkBoxShow);
            this.groupBoxLinklocalAddress.Location = new System.Drawing.Point(5, 156);
            this.groupBoxLinklocalAddress.Name = "groupBoxLinklocalAddress";
            this.groupBoxLinklocalAddress.Size = new System.Drawing.Size(288, 89);
            this.groupBoxLinklocalAddress.TabIndex = 4;
            this.groupBoxLinklocalAddress.TabStop = false;
            this.groupBoxLinklocalAddress.Text = "Link Local Address";
            // 
            // textBoxLinkLocalAddress
            // 
            this.textBoxLinkLocalAddress.Enabled = false;
            this.textBoxLinkLocalAddress.Location = new System.Drawing.Point(68, 47);
            this.textBoxLinkLocalAddress.Name = "textBoxLinkLocalAddress";
            this.textBoxLinkLocalAddress.ReadOnly = true;
            this.textBoxLinkLocalAddress.Size = new System.Drawing.Size(209, 20);
            this.textBoxLinkLocalAddress.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Address:";
            // 
            // checkBoxShow
            // 
            this.checkBoxShow.AutoSize = true;
            this.checkBoxShow.Checked = true;
            this.checkBoxShow.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxShow.Location = new System.Drawing.Point(19, 25);
            this.checkBoxShow.Name = "checkBoxShow";
            this.checkBoxShow.Size = new System.Drawing.Size(53, 17);
            this.checkBoxShow.TabIndex = 0;
            this.checkBoxShow.Text = "Show";
            this.checkBoxShow.UseVisualStyleBackColor = true;
            this.checkBoxShow.CheckedChanged += new System.EventHandler(this.checkBoxShow_CheckedChanged);
            // 
            // gridCtrl
            // 
            this.gridCtrl.AutoSize = true;
            this.gridCtrl.Location = new System.Drawing.Point(5, 24);
            this.gridCtrl.Name = "gridCtrl";
            this.gridCtrl.Size = new System.Drawing.Size(288, 128);
            this.gridCtrl.TabIndex = 0;
            this.gridCtrl.SelectedChanged += new SelectedChangedEventHandler(this.gridCtrl_SelectedChanged);
            // 
            // IPv6Ctrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxLinklocalAddress);
            this.Controls.Add(this.checkBoxDHCP);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.gridCtrl);
            this.Name = "IPv6Ctrl";
            this.Size = new System.Drawing.Size(299, 277);
            this.groupBoxLinklocalAddress.ResumeLayout(false);
            this.groupBoxLinklocalAddress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
