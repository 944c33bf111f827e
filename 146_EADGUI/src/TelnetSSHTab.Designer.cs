namespace EADGUI
{
    partial class TelnetSSHTab
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox settingGroupBox;
        private System.Windows.Forms.NumericUpDown timeoutNumericUpDown;
        private System.Windows.Forms.NumericUpDown retriesNumericUpDown;
        private System.Windows.Forms.Label timeoutLabel;
        private System.Windows.Forms.Label retriesLabel;
        private System.Windows.Forms.Button upSettingsButton;
        private System.Windows.Forms.Button downSettingsButton;
        private System.Windows.Forms.CheckedListBox protocolsCheckedListBox;
        private System.Windows.Forms.GroupBox telnetGroupBox;
        private System.Windows.Forms.Label userTelnetLabel;
        private System.Windows.Forms.TextBox userTelnetTextBox;
        private System.Windows.Forms.TextBox enablePassTextBox;
        private System.Windows.Forms.Label confirmTelnetLabel;
        private System.Windows.Forms.TextBox passwordTelnetTextBox;
        private System.Windows.Forms.Label passwordTelnetLabel;
        private System.Windows.Forms.CheckBox preQueriesCheckBox;
        private System.Windows.Forms.ToolTip toolTipTelnetSSH;
        private System.Windows.Forms.Label usageOrderLabel;
        private System.Windows.Forms.GroupBox groupBoxOptions;
        private System.Windows.Forms.Button AddTelnetButton;
        private System.Windows.Forms.ListBox LoginSettingsListBox;
        private System.Windows.Forms.Button LoginSettingsDeleteButton;
        private System.Windows.Forms.Button LoginSettingsDownButton;
        private System.Windows.Forms.Button LoginSettingsUpButton;
        private System.Windows.Forms.ImageList buttonsImageList;
        private System.Windows.Forms.CheckBox telnetAllIpDevicesCheckBox;
        private System.Windows.Forms.Button customizeCommands;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TelnetSSHTab));
            this.settingGroupBox = new System.Windows.Forms.GroupBox();
            this.usageOrderLabel = new System.Windows.Forms.Label();
            this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.retriesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.retriesLabel = new System.Windows.Forms.Label();
            this.upSettingsButton = new System.Windows.Forms.Button();
            this.downSettingsButton = new System.Windows.Forms.Button();
            this.protocolsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.telnetGroupBox = new System.Windows.Forms.GroupBox();
            this.enablePassTextBox = new System.Windows.Forms.TextBox();
            this.confirmTelnetLabel = new System.Windows.Forms.Label();
            this.passwordTelnetTextBox = new System.Windows.Forms.TextBox();
            this.passwordTelnetLabel = new System.Windows.Forms.Label();
            this.userTelnetTextBox = new System.Windows.Forms.TextBox();
            this.userTelnetLabel = new System.Windows.Forms.Label();
            this.preQueriesCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTipTelnetSSH = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.customizeCommands = new System.Windows.Forms.Button();
            this.telnetAllIpDevicesCheckBox = new System.Windows.Forms.CheckBox();
            this.AddTelnetButton = new System.Windows.Forms.Button();
            this.buttonsImageList = new System.Windows.Forms.ImageList(this.components);
            this.LoginSettingsListBox = new System.Windows.Forms.ListBox();
            this.LoginSettingsDeleteButton = new System.Windows.Forms.Button();
            this.LoginSettingsDownButton = new System.Windows.Forms.Button();
            this.LoginSettingsUpButton = new System.Windows.Forms.Button();
            this.settingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).BeginInit();
            this.telnetGroupBox.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingGroupBox
            // 
            this.settingGroupBox.Controls.Add(this.usageOrderLabel);
            this.settingGroupBox.Controls.Add(this.timeoutNumericUpDown);
            this.settingGroupBox.Controls.Add(this.retriesNumericUpDown);
            this.settingGroupBox.Controls.Add(this.timeoutLabel);
            this.settingGroupBox.Controls.Add(this.retriesLabel);
            this.settingGroupBox.Controls.Add(this.upSettingsButton);
            this.settingGroupBox.Controls.Add(this.downSettingsButton);
            this.settingGroupBox.Controls.Add(this.protocolsCheckedListBox);
            this.settingGroupBox.Location = new System.Drawing.Point(11, 12);
            this.settingGroupBox.Name = "settingGroupBox";
            this.settingGroupBox.Size = new System.Drawing.Size(561, 97);
            this.settingGroupBox.TabIndex = 0;
            this.settingGroupBox.TabStop = false;
            this.settingGroupBox.Text = "Settings";
            // 
            // usageOrderLabel
            // 
            this.usageOrderLabel.AutoSize = true;
            this.usageOrderLabel.Location = new System.Drawing.Point(8, 19);
            this.usageOrderLabel.Name = "usageOrderLabel";
            this.usageOrderLabel.Size = new System.Drawing.Size(108, 13);
            this.usageOrderLabel.TabIndex = 0;
            this.usageOrderLabel.Text = "Protocol usage order:";
            // 
            // timeoutNumericUpDown
            // 
            this.timeoutNumericUpDown.BackColor = System.Drawing.SystemColors.Window;
            this.timeoutNumericUpDown.Increment = new decimal(new int[] { 500, 0, 0, 0 });
            this.timeoutNumericUpDown.Location = new System.Drawing.Point(341, 66);
            this.timeoutNumericUpDown.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.timeoutNumericUpDown.Minimum = new decimal(new int[] { 500, 0, 0, 0 });
            this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
            this.timeoutNumericUpDown.Size = new System.Drawing.Size(56, 20);
            this.timeoutNumericUpDown.TabIndex = 7;
            this.timeoutNumericUpDown.Value = new decimal(new int[] { 3000, 0, 0, 0 });
            // 
            // retriesNumericUpDown
            // 
            this.retriesNumericUpDown.BackColor = System.Drawing.SystemColors.Window;
            this.retriesNumericUpDown.Location = new System.Drawing.Point(341, 42);
            this.retriesNumericUpDown.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.retriesNumericUpDown.Name = "retriesNumericUpDown";
            this.retriesNumericUpDown.Size = new System.Drawing.Size(56, 20);
            this.retriesNumericUpDown.TabIndex = 5;
            this.retriesNumericUpDown.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.AutoSize = true;
            this.timeoutLabel.Location = new System.Drawing.Point(254, 68);
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.Size = new System.Drawing.Size(70, 13);
            this.timeoutLabel.TabIndex = 6;
            this.timeoutLabel.Text = "Timeout (ms):";
            // 
            // retriesLabel
            // 
            this.retriesLabel.AutoSize = true;
            this.retriesLabel.Location = new System.Drawing.Point(254, 44);
            this.retriesLabel.Name = "retriesLabel";
            this.retriesLabel.Size = new System.Drawing.Size(43, 13);
            this.retriesLabel.TabIndex = 4;
            this.retriesLabel.Text = "Retries:";
            // 
            // upSettingsButton
            // 
            this.upSettingsButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.upSettingsButton.Image = ((System.Drawing.Image)(resources.GetObject("upSettingsButton.Image")));
            this.upSettingsButton.Location = new System.Drawing.Point(166, 37);
            this.upSettingsButton.Name = "upSettingsButton";
            this.upSettingsButton.Size = new System.Drawing.Size(24, 23);
            this.upSettingsButton.TabIndex = 2;
            this.toolTipTelnetSSH.SetToolTip(this.upSettingsButton, "Move up");
            this.upSettingsButton.UseVisualStyleBackColor = true;
            this.upSettingsButton.Click += new System.EventHandler(this.upSettingsButton_Click);
            // 
            // downSettingsButton
            // 
            this.downSettingsButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.downSettingsButton.Image = ((System.Drawing.Image)(resources.GetObject("downSettingsButton.Image")));
            this.downSettingsButton.Location = new System.Drawing.Point(166, 60);
            this.downSettingsButton.Name = "downSettingsButton";
            this.downSettingsButton.Size = new System.Drawing.Size(24, 23);
            this.downSettingsButton.TabIndex = 3;
            this.toolTipTelnetSSH.SetToolTip(this.downSettingsButton, "Move down");
            this.downSettingsButton.UseVisualStyleBackColor = true;
            this.downSettingsButton.Click += new System.EventHandler(this.downSettingsButton_Click);
            // 
            // protocolsCheckedListBox
            // 
            this.protocolsCheckedListBox.CheckOnClick = true;
            this.protocolsCheckedListBox.FormattingEnabled = true;
            this.protocolsCheckedListBox.Location = new System.Drawing.Point(11, 37);
            this.protocolsCheckedListBox.Name = "protocolsCheckedListBox";
            this.protocolsCheckedListBox.Size = new System.Drawing.Size(149, 49);
            this.protocolsCheckedListBox.TabIndex = 1;
            this.toolTipTelnetSSH.SetToolTip(this.protocolsCheckedListBox, "Choose Telnet/SSH protocol to use and the order of usage");
            this.protocolsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.protocolsCheckedListBox_ItemCheck);
            // 
            // telnetGroupBox
            // 
            this.telnetGroupBox.Controls.Add(this.enablePassTextBox);
            this.telnetGroupBox.Controls.Add(this.confirmTelnetLabel);
            this.telnetGroupBox.Controls.Add(this.passwordTelnetTextBox);
            this.telnetGroupBox.Controls.Add(this.passwordTelnetLabel);
            this.telnetGroupBox.Controls.Add(this.userTelnetTextBox);
            this.telnetGroupBox.Controls.Add(this.userTelnetLabel);
            this.telnetGroupBox.Location = new System.Drawing.Point(11, 115);
            this.telnetGroupBox.Name = "telnetGroupBox";
            this.telnetGroupBox.Size = new System.Drawing.Size(276, 114);
            this.telnetGroupBox.TabIndex = 1;
            this.telnetGroupBox.TabStop = false;
            this.telnetGroupBox.Text = "Login Settings";
            // 
            // enablePassTextBox
            // 
            this.enablePassTextBox.Location = new System.Drawing.Point(115, 76);
            this.enablePassTextBox.Name = "enablePassTextBox";
            this.enablePassTextBox.Size = new System.Drawing.Size(112, 20);
            this.enablePassTextBox.TabIndex = 5;
            this.enablePassTextBox.UseSystemPasswordChar = true;
            // 
            // confirmTelnetLabel
            // 
            this.confirmTelnetLabel.AutoSize = true;
            this.confirmTelnetLabel.Location = new System.Drawing.Point(8, 79);
            this.confirmTelnetLabel.Name = "confirmTelnetLabel";
            this.confirmTelnetLabel.Size = new System.Drawing.Size(91, 13);
            this.confirmTelnetLabel.TabIndex = 4;
            this.confirmTelnetLabel.Text = "Enable password:";
            // 
            // passwordTelnetTextBox
            // 
            this.passwordTelnetTextBox.Location = new System.Drawing.Point(115, 49);
            this.passwordTelnetTextBox.Name = "passwordTelnetTextBox";
            this.passwordTelnetTextBox.Size = new System.Drawing.Size(112, 20);
            this.passwordTelnetTextBox.TabIndex = 3;
            this.passwordTelnetTextBox.UseSystemPasswordChar = true;
            this.passwordTelnetTextBox.TextChanged += new System.EventHandler(this.passwordTelnetTextBox_TextChanged);
            // 
            // passwordTelnetLabel
            // 
            this.passwordTelnetLabel.AutoSize = true;
            this.passwordTelnetLabel.Location = new System.Drawing.Point(8, 52);
            this.passwordTelnetLabel.Name = "passwordTelnetLabel";
            this.passwordTelnetLabel.Size = new System.Drawing.Size(56, 13);
            this.passwordTelnetLabel.TabIndex = 2;
            this.passwordTelnetLabel.Text = "Password:";
            // 
            // userTelnetTextBox
            // 
            this.userTelnetTextBox.Location = new System.Drawing.Point(115, 22);
            this.userTelnetTextBox.Name = "userTelnetTextBox";
            this.userTelnetTextBox.Size = new System.Drawing.Size(112, 20);
            this.userTelnetTextBox.TabIndex = 1;
            // 
            // userTelnetLabel
            // 
            this.userTelnetLabel.AutoSize = true;
            this.userTelnetLabel.Location = new System.Drawing.Point(8, 25);
            this.userTelnetLabel.Name = "userTelnetLabel";
            this.userTelnetLabel.Size = new System.Drawing.Size(58, 13);
            this.userTelnetLabel.TabIndex = 0;
            this.userTelnetLabel.Text = "Username:";
            // 
            // preQueriesCheckBox
            // 
            this.preQueriesCheckBox.AutoSize = true;
            this.preQueriesCheckBox.Location = new System.Drawing.Point(7, 19);
            this.preQueriesCheckBox.Name = "preQueriesCheckBox";
            this.preQueriesCheckBox.Size = new System.Drawing.Size(182, 17);
            this.preQueriesCheckBox.TabIndex = 0;
            this.preQueriesCheckBox.Text = "Query devices using Telnet/SSH";
            this.toolTipTelnetSSH.SetToolTip(this.preQueriesCheckBox, "Use predefined queries to retrieve device information");
            this.preQueriesCheckBox.UseVisualStyleBackColor = true;
            this.preQueriesCheckBox.CheckedChanged += new System.EventHandler(this.preQueriesCheckBox_CheckedChanged);
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.customizeCommands);
            this.groupBoxOptions.Controls.Add(this.telnetAllIpDevicesCheckBox);
            this.groupBoxOptions.Controls.Add(this.preQueriesCheckBox);
            this.groupBoxOptions.Location = new System.Drawing.Point(11, 236);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(530, 79);
            this.groupBoxOptions.TabIndex = 7;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Options";
            // 
            // customizeCommands
            // 
            this.customizeCommands.Location = new System.Drawing.Point(6, 43);
            this.customizeCommands.Name = "customizeCommands";
            this.customizeCommands.Size = new System.Drawing.Size(139, 23);
            this.customizeCommands.TabIndex = 1;
            this.customizeCommands.Text = "&Customize Commands...";
            this.customizeCommands.UseVisualStyleBackColor = true;
            this.customizeCommands.Click += new System.EventHandler(this.customizeCommands_Click);
            // 
            // telnetAllIpDevicesCheckBox
            // 
            this.telnetAllIpDevicesCheckBox.AutoSize = true;
            this.telnetAllIpDevicesCheckBox.Location = new System.Drawing.Point(7, 56);
            this.telnetAllIpDevicesCheckBox.Name = "telnetAllIpDevicesCheckBox";
            this.telnetAllIpDevicesCheckBox.Size = new System.Drawing.Size(305, 17);
            this.telnetAllIpDevicesCheckBox.TabIndex = 2;
            this.telnetAllIpDevicesCheckBox.Text = "Include unrecognized devices (may decrease performance)";
            this.telnetAllIpDevicesCheckBox.UseVisualStyleBackColor = true;
            this.telnetAllIpDevicesCheckBox.Visible = false;
            // 
            // AddTelnetButton
            // 
            this.AddTelnetButton.Enabled = false;
            this.AddTelnetButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.AddTelnetButton.ImageIndex = 3;
            this.AddTelnetButton.ImageList = this.buttonsImageList;
            this.AddTelnetButton.Location = new System.Drawing.Point(293, 161);
            this.AddTelnetButton.Name = "AddTelnetButton";
            this.AddTelnetButton.Size = new System.Drawing.Size(24, 23);
            this.AddTelnetButton.TabIndex = 2;
            this.AddTelnetButton.UseVisualStyleBackColor = true;
            this.AddTelnetButton.Click += new System.EventHandler(this.AddTelnetButton_Click);
            // 
            // buttonsImageList
            // 
            this.buttonsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("buttonsImageList.ImageStream")));
            this.buttonsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.buttonsImageList.Images.SetKeyName(0, "Delete.gif");
            this.buttonsImageList.Images.SetKeyName(1, "MoveDn.png");
            this.buttonsImageList.Images.SetKeyName(2, "MoveUp.png");
            this.buttonsImageList.Images.SetKeyName(3, "MoveNext.gif");
            this.buttonsImageList.Images.SetKeyName(4, "Excel1.JPG");
            // 
            // LoginSettingsListBox
            // 
            this.LoginSettingsListBox.FormattingEnabled = true;
            this.LoginSettingsListBox.Location = new System.Drawing.Point(323, 121);
            this.LoginSettingsListBox.Name = "LoginSettingsListBox";
            this.LoginSettingsListBox.Size = new System.Drawing.Size(218, 108);
            this.LoginSettingsListBox.TabIndex = 3;
            this.LoginSettingsListBox.SelectedIndexChanged += new System.EventHandler(this.LoginSettingsListBox_SelectedIndexChanged);
            // 
            // LoginSettingsDeleteButton
            // 
            this.LoginSettingsDeleteButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.LoginSettingsDeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("LoginSettingsDeleteButton.Image")));
            this.LoginSettingsDeleteButton.Location = new System.Drawing.Point(547, 206);
            this.LoginSettingsDeleteButton.Name = "LoginSettingsDeleteButton";
            this.LoginSettingsDeleteButton.Size = new System.Drawing.Size(24, 23);
            this.LoginSettingsDeleteButton.TabIndex = 6;
            this.LoginSettingsDeleteButton.UseVisualStyleBackColor = true;
            this.LoginSettingsDeleteButton.Click += new System.EventHandler(this.LoginSettingsDeleteButton_Click);
            // 
            // LoginSettingsDownButton
            // 
            this.LoginSettingsDownButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.LoginSettingsDownButton.Image = ((System.Drawing.Image)(resources.GetObject("LoginSettingsDownButton.Image")));
            this.LoginSettingsDownButton.Location = new System.Drawing.Point(547, 144);
            this.LoginSettingsDownButton.Name = "LoginSettingsDownButton";
            this.LoginSettingsDownButton.Size = new System.Drawing.Size(24, 23);
            this.LoginSettingsDownButton.TabIndex = 5;
            this.LoginSettingsDownButton.UseVisualStyleBackColor = true;
            this.LoginSettingsDownButton.Click += new System.EventHandler(this.LoginSettingsDownButton_Click);
            // 
            // LoginSettingsUpButton
            // 
            this.LoginSettingsUpButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.LoginSettingsUpButton.Image = ((System.Drawing.Image)(resources.GetObject("LoginSettingsUpButton.Image")));
            this.LoginSettingsUpButton.Location = new System.Drawing.Point(547, 121);
            this.LoginSettingsUpButton.Name = "LoginSettingsUpButton";
            this.LoginSettingsUpButton.Size = new System.Drawing.Size(24, 23);
            this.LoginSettingsUpButton.TabIndex = 4;
            this.LoginSettingsUpButton.UseVisualStyleBackColor = true;
            this.LoginSettingsUpButton.Click += new System.EventHandler(this.LoginSettingsUpButton_Click);
            // 
            // TelnetSSHTab
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.LoginSettingsDeleteButton);
            this.Controls.Add(this.LoginSettingsDownButton);
            this.Controls.Add(this.LoginSettingsUpButton);
            this.Controls.Add(this.LoginSettingsListBox);
            this.Controls.Add(this.AddTelnetButton);
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.telnetGroupBox);
            this.Controls.Add(this.settingGroupBox);
            this.Name = "TelnetSSHTab";
            this.Size = new System.Drawing.Size(592, 397);
            this.settingGroupBox.ResumeLayout(false);
            this.settingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).EndInit();
            this.telnetGroupBox.ResumeLayout(false);
            this.telnetGroupBox.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
