namespace SoldaLin.LinkExpert
{
    partial class PortConfigForm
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
      this.panel1 = new System.Windows.Forms.Panel();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPageGeneral = new System.Windows.Forms.TabPage();
      this.generalCtrl = new SoldaLin.LinkExpert.PortGeneralCtrl(this._model);
      this.tabPageVLAN = new System.Windows.Forms.TabPage();
      this.VLANCtrl = new SoldaLin.LinkExpert.PortVlanCtrl(this._model);
      this.tabPageIPv4 = new System.Windows.Forms.TabPage();
      this.ipv4Ctrl = new SoldaLin.LinkExpert.IPv4Ctrl(this._model);
      this.tabPageIPv6 = new System.Windows.Forms.TabPage();
      this.ipv6Ctrl = new SoldaLin.LinkExpert.IPv6Ctrl(this._model);
      this.panel2 = new System.Windows.Forms.Panel();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tabPageGeneral.SuspendLayout();
      this.tabPageVLAN.SuspendLayout();
      this.tabPageIPv4.SuspendLayout();
      this.tabPageIPv6.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.tabControl);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(307, 319);
      this.panel1.TabIndex = 0;
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tabPageGeneral);
      this.tabControl.Controls.Add(this.tabPageVLAN);
      this.tabControl.Controls.Add(this.tabPageIPv4);
      this.tabControl.Controls.Add(this.tabPageIPv6);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Margin = new System.Windows.Forms.Padding(0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(307, 319);
      this.tabControl.TabIndex = 0;
      this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
      // 
      // tabPageGeneral
      // 
      this.tabPageGeneral.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageGeneral.Controls.Add(this.generalCtrl);
      this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
      this.tabPageGeneral.Margin = new System.Windows.Forms.Padding(0);
      this.tabPageGeneral.Name = "tabPageGeneral";
      this.tabPageGeneral.Size = new System.Drawing.Size(299, 293);
      this.tabPageGeneral.TabIndex = 0;
      this.tabPageGeneral.Text = SoldaLin.Resource.IDS_GENERAL_TAB;
      // 
      // generalCtrl
      // 
      this.generalCtrl.AutoSize = true;
      this.generalCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.generalCtrl.Location = new System.Drawing.Point(0, 0);
      this.generalCtrl.Name = "generalCtrl";
      this.generalCtrl.Size = new System.Drawing.Size(299, 293);
      this.generalCtrl.TabIndex = 0;
      this.generalCtrl.EnableApply += new SoldaLin.LinkExpert.EnableApplyEventHandler(this.generalCtrl_EnableApply);
      this.generalCtrl.SwitchinterfaceChanged += new SoldaLin.LinkExpert.SwitchedInterfaceChangedEventHandler(this.generalCtrl_SwitchinterfaceChanged);
      this.generalCtrl.AggregatedChanged += new SoldaLin.LinkExpert.AggregatedChangedEventHandler(this.generalCtrl_AggregatedChanged);
      // 
      // tabPageVLAN
      // 
      this.tabPageVLAN.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageVLAN.Controls.Add(this.VLANCtrl);
      this.tabPageVLAN.Location = new System.Drawing.Point(4, 22);
      this.tabPageVLAN.Margin = new System.Windows.Forms.Padding(0);
      this.tabPageVLAN.Name = "tabPageVLAN";
      this.tabPageVLAN.Size = new System.Drawing.Size(299, 293);
      this.tabPageVLAN.TabIndex = 1;
      this.tabPageVLAN.Text = SoldaLin.Resource.IDS_VLAN_TAB;
      // 
      // VLANCtrl
      // 
      this.VLANCtrl.AutoSize = true;
      this.VLANCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.VLANCtrl.Location = new System.Drawing.Point(0, 0);
      this.VLANCtrl.Name = "VLANCtrl";
      this.VLANCtrl.Size = new System.Drawing.Size(192, 74);
      this.VLANCtrl.TabIndex = 1;
      this.VLANCtrl.EnableApply += new SoldaLin.LinkExpert.EnableApplyEventHandler(this.VLANCtrl_EnableApply);
      // 
      // tabPageIPv4
      // 
      this.tabPageIPv4.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageIPv4.Controls.Add(this.ipv4Ctrl);
      this.tabPageIPv4.Location = new System.Drawing.Point(4, 22);
      this.tabPageIPv4.Margin = new System.Windows.Forms.Padding(0);
      this.tabPageIPv4.Name = "tabPageIPv4";
      this.tabPageIPv4.Size = new System.Drawing.Size(299, 293);
      this.tabPageIPv4.TabIndex = 4;
      this.tabPageIPv4.Text = "IPv4";
      // 
      // ipv4Ctrl
      // 
      this.ipv4Ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ipv4Ctrl.Location = new System.Drawing.Point(0, 0);
      this.ipv4Ctrl.Name = "ipv4Ctrl";
      this.ipv4Ctrl.Size = new System.Drawing.Size(192, 74);
      this.ipv4Ctrl.TabIndex = 3;
      this.ipv4Ctrl.EnableApply += new SoldaLin.LinkExpert.EnableApplyEventHandler(this.IPv4Ctrl_EnableApply);
      // 
      // tabPageIPv6
      // 
      this.tabPageIPv6.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageIPv6.Controls.Add(this.ipv6Ctrl);
      this.tabPageIPv6.Location = new System.Drawing.Point(4, 22);
      this.tabPageIPv6.Margin = new System.Windows.Forms.Padding(0);
      this.tabPageIPv6.Name = "tabPageIPv6";
      this.tabPageIPv6.Size = new System.Drawing.Size(299, 293);
      this.tabPageIPv6.TabIndex = 2;
      this.tabPageIPv6.Text = SoldaLin.Resource.IDS_IPV6_TAB;
      // 
      // ipv6Ctrl
      // 
      this.ipv6Ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ipv6Ctrl.Location = new System.Drawing.Point(0, 0);
      this.ipv6Ctrl.Name = "ipv6Ctrl";
      this.ipv6Ctrl.Size = new System.Drawing.Size(192, 74);
      this.ipv6Ctrl.TabIndex = 2;
      this.ipv6Ctrl.EnableApply += new SoldaLin.LinkExpert.EnableApplyEventHandler(this.IPv6Ctrl_EnableApply);
      // 
      // panel2
      // 
      this.panel2.AutoSize = true;
      this.panel2.Controls.Add(this.buttonOK);
      this.panel2.Controls.Add(this.buttonCancel);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel2.Location = new System.Drawing.Point(0, 319);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(307, 32);
      this.panel2.TabIndex = 0;
      // 
      // buttonOK
      // 
      this.buttonOK.Enabled = false;
      this.buttonOK.Location = new System.Drawing.Point(135, 6);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 0;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point(226, 6);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 0;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // PortConfigForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(307, 351);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.panel2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PortConfigForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Port Configuration";
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.portConfig_HelpRequested);
      this.panel1.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.tabPageGeneral.ResumeLayout(false);
      this.tabPageGeneral.PerformLayout();
      this.tabPageVLAN.ResumeLayout(false);
      this.tabPageVLAN.PerformLayout();
      this.tabPageIPv4.ResumeLayout(false);
      this.tabPageIPv6.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private PortGeneralCtrl generalCtrl;
        private PortVlanCtrl VLANCtrl;
        private IPv4Ctrl ipv4Ctrl;
        private IPv6Ctrl ipv6Ctrl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageVLAN;
        private System.Windows.Forms.TabPage tabPageIPv6;
        private System.Windows.Forms.TabPage tabPageIPv4;
        public System.Windows.Forms.TabControl tabControl;

    }
}
