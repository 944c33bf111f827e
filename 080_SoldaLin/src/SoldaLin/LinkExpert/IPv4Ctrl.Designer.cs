namespace SoldaLin.LinkExpert
{
    partial class IPv4Ctrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.buttonNew = new System.Windows.Forms.Button();
      this.buttonEdit = new System.Windows.Forms.Button();
      this.buttonRemove = new System.Windows.Forms.Button();
      this.checkBoxDHCP = new System.Windows.Forms.CheckBox();
      this.gridCtrl = new SoldaLin.LinkExpert.IPvGridCtrl();
      this.multiSelectComboSubnets = new ZenviNo.MultiSelectCombo();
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
      this.buttonNew.Location = new System.Drawing.Point(73, 158);
      this.buttonNew.Name = "buttonNew";
      this.buttonNew.Size = new System.Drawing.Size(71, 23);
      this.buttonNew.TabIndex = 1;
      this.buttonNew.Text = "New";
      this.buttonNew.UseVisualStyleBackColor = true;
      this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
      // 
      // buttonEdit
      // 
      this.buttonEdit.Enabled = false;
      this.buttonEdit.Location = new System.Drawing.Point(148, 158);
      this.buttonEdit.Name = "buttonEdit";
      this.buttonEdit.Size = new System.Drawing.Size(71, 23);
      this.buttonEdit.TabIndex = 1;
      this.buttonEdit.Text = "Edit";
      this.buttonEdit.UseVisualStyleBackColor = true;
      this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
      // 
      // buttonRemove
      // 
      this.buttonRemove.Enabled = false;
      this.buttonRemove.Location = new System.Drawing.Point(223, 158);
      this.buttonRemove.Name = "buttonRemove";
      this.buttonRemove.Size = new System.Drawing.Size(71, 23);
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
      this.checkBoxDHCP.Location = new System.Drawing.Point(7, 2);
      this.checkBoxDHCP.Name = "checkBoxDHCP";
      this.checkBoxDHCP.Size = new System.Drawing.Size(56, 17);
      this.checkBoxDHCP.TabIndex = 2;
      this.checkBoxDHCP.Text = "DHCP";
      this.checkBoxDHCP.UseVisualStyleBackColor = true;
      this.checkBoxDHCP.CheckedChanged += new System.EventHandler(this.checkBoxDHCP_CheckedChanged);
      // 
      // gridCtrl
      // 
      this.gridCtrl.AutoSize = true;
      this.gridCtrl.Location = new System.Drawing.Point(4, 24);
      this.gridCtrl.Name = "gridCtrl";
      this.gridCtrl.Size = new System.Drawing.Size(290, 126);
      this.gridCtrl.TabIndex = 0;
      this.gridCtrl.SelectedChanged += new SoldaLin.LinkExpert.SelectedChangedEventHandler(this.gridCtrl_SelectedChanged);
      // 
      // multiSelectComboSubnets
      // 
      this.multiSelectComboSubnets.Caption = "Subnets";
      this.multiSelectComboSubnets.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.multiSelectComboSubnets.DropDownHeight = 1;
      this.multiSelectComboSubnets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.multiSelectComboSubnets.FormattingEnabled = true;
      this.multiSelectComboSubnets.IntegralHeight = false;
      this.multiSelectComboSubnets.Location = new System.Drawing.Point(132, 208);
      this.multiSelectComboSubnets.Name = "multiSelectComboSubnets";
      this.multiSelectComboSubnets.Size = new System.Drawing.Size(147, 21);
      this.multiSelectComboSubnets.TabIndex = 1;
      this.multiSelectComboSubnets.Visible = false;
      // 
      // IPv4Ctrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.multiSelectComboSubnets);
      this.Controls.Add(this.checkBoxDHCP);
      this.Controls.Add(this.buttonRemove);
      this.Controls.Add(this.buttonEdit);
      this.Controls.Add(this.buttonNew);
      this.Controls.Add(this.gridCtrl);
      this.Name = "IPv4Ctrl";
      this.Size = new System.Drawing.Size(299, 276);
      this.ResumeLayout(false);
      this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private IPvGridCtrl gridCtrl;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonRemove;
        private ZenviNo.MultiSelectCombo multiSelectComboSubnets;
        private System.Windows.Forms.CheckBox checkBoxDHCP;
    }
}
