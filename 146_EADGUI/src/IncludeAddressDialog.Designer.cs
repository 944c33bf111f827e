using System.Windows.Forms;

namespace EADGUI
{
    partial class IncludeAddressDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.dgView = new System.Windows.Forms.DataGridView();
			this.clmFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmHostName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmTelnetSSHDeviceType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.clmProtocolOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.clmTelnetSSHUsername = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmTelnetSSHPassword = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmTelnetSSHEnablePassword = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgView)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(777, 278);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.OKButtonPressed);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(858, 278);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// pnlMain
			// 
			this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMain.Controls.Add(this.dgView);
			this.pnlMain.Location = new System.Drawing.Point(12, 12);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(921, 260);
			this.pnlMain.TabIndex = 2;
			// 
			// dgView
			// 
			this.dgView.AllowDrop = true;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.dgView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dgView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmFrom,
            this.clmTo,
            this.clmHostName,
            this.clmTelnetSSHDeviceType,
            this.clmProtocolOrder,
            this.clmTelnetSSHUsername,
            this.clmTelnetSSHPassword,
            this.clmTelnetSSHEnablePassword});
			this.dgView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgView.Location = new System.Drawing.Point(0, 0);
			this.dgView.Name = "dgView";
			this.dgView.ShowCellErrors = false;
			this.dgView.ShowRowErrors = false;
			this.dgView.Size = new System.Drawing.Size(921, 260);
			this.dgView.TabIndex = 0;
			this.dgView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_CellClick);
			this.dgView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_CellContentClick);
			this.dgView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgView_CellMouseClick);
			this.dgView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgView_DataError);
			this.dgView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgView_KeyDown);
			// 
			// clmFrom
			// 
			this.clmFrom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.clmFrom.HeaderText = "From Address";
			this.clmFrom.Name = "clmFrom";
			// 
			// clmTo
			// 
			this.clmTo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.clmTo.HeaderText = "To Address";
			this.clmTo.Name = "clmTo";
			// 
			// clmHostName
			// 
			this.clmHostName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.clmHostName.HeaderText = "Host Name";
			this.clmHostName.Name = "clmHostName";
			// 
			// clmTelnetSSHDeviceType
			// 
			this.clmTelnetSSHDeviceType.HeaderText = "Telnet/SSH Device Type";
			this.clmTelnetSSHDeviceType.Items.AddRange(new object[] {
            "Cisco",
            "N/A"});
			this.clmTelnetSSHDeviceType.Name = "clmTelnetSSHDeviceType";
			// 
			// clmProtocolOrder
			// 
			this.clmProtocolOrder.HeaderText = "Protocol Order";
			this.clmProtocolOrder.Items.AddRange(new object[] {
            "Telnet Only",
            "Telnet First",
            "SSH Only",
            "SSH First"});
			this.clmProtocolOrder.Name = "clmProtocolOrder";
			// 
			// clmTelnetSSHUsername
			// 
			this.clmTelnetSSHUsername.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.clmTelnetSSHUsername.HeaderText = "Telnet/SSH Username";
			this.clmTelnetSSHUsername.Name = "clmTelnetSSHUsername";
			this.clmTelnetSSHUsername.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.clmTelnetSSHUsername.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmTelnetSSHPassword
			// 
			this.clmTelnetSSHPassword.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.clmTelnetSSHPassword.HeaderText = "Telnet/SSH Password";
			this.clmTelnetSSHPassword.Name = "clmTelnetSSHPassword";
			// 
			// clmTelnetSSHEnablePassword
			// 
			this.clmTelnetSSHEnablePassword.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.clmTelnetSSHEnablePassword.HeaderText = "Telnet/SSH Enable Password";
			this.clmTelnetSSHEnablePassword.Name = "clmTelnetSSHEnablePassword";
			// 
			// IncludeAddressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(945, 313);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 280);
			this.Name = "IncludeAddressDialog";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Include Addresses Dialog";
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgView)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private Button btnOK;
        private Button btnCancel;
        private Panel pnlMain;
        private DataGridView dgView;
        private DataGridViewTextBoxColumn clmFrom;
        private DataGridViewTextBoxColumn clmTo;
        private DataGridViewTextBoxColumn clmHostName;
        private DataGridViewComboBoxColumn clmTelnetSSHDeviceType;
        private DataGridViewComboBoxColumn clmProtocolOrder;
		private DataGridViewTextBoxColumn clmTelnetSSHUsername;
		private DataGridViewTextBoxColumn clmTelnetSSHPassword;
		private DataGridViewTextBoxColumn clmTelnetSSHEnablePassword;
	}
}
