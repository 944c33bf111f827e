namespace EADGUI
{
    partial class NetworkTab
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkTab));
            this.excludeCheckBox = new System.Windows.Forms.CheckBox();
            this.includeCheckBox = new System.Windows.Forms.CheckBox();
            this.seedCheckBox = new System.Windows.Forms.CheckBox();
            this.excludeGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.excludeSubnetIPControl = new IPAddressControlLib.IPAddressControl();
            this.excludeRangeEndIPControl = new IPAddressControlLib.IPAddressControl();
            this.excludeRangeStartIPControl = new IPAddressControlLib.IPAddressControl();
            this.excludeDeleteButton = new System.Windows.Forms.Button();
            this.excludeList = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.adressesImageList = new System.Windows.Forms.ImageList(this.components);
            this.excludeSubnetAddButton = new System.Windows.Forms.Button();
            this.buttonsImageList = new System.Windows.Forms.ImageList(this.components);
            this.excludeRangeAddButton = new System.Windows.Forms.Button();
            this.excludeSubnetLabel = new System.Windows.Forms.Label();
            this.excludeRangeEndLabel = new System.Windows.Forms.Label();
            this.excludeRangeStartLabel = new System.Windows.Forms.Label();
            this.includeGroupBox = new System.Windows.Forms.GroupBox();
            this.btnIncludeAddressDialog = new System.Windows.Forms.Button();
            this.includeMaskIPControl = new IPAddressControlLib.IPAddressControl();
            this.includeRangeStartIPControl = new IPAddressControlLib.IPAddressControl();
            this.textBoxAdvancedIpRange = new System.Windows.Forms.TextBox();
            this.includeDeleteButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.includeRangeStartLabel = new System.Windows.Forms.Label();
            this.includeNetmaskLabel = new System.Windows.Forms.Label();
            this.includeSubnetIPControl = new IPAddressControlLib.IPAddressControl();
            this.includeRangeEndIPControl = new IPAddressControlLib.IPAddressControl();
            this.includeList = new System.Windows.Forms.ListView();
            this.adressColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonAddAdvancedIpRange = new System.Windows.Forms.Button();
            this.includeSubnetAddButton = new System.Windows.Forms.Button();
            this.includeRangeAddButton = new System.Windows.Forms.Button();
            this.includeSubnetLabel = new System.Windows.Forms.Label();
            this.includeRangeEndLabel = new System.Windows.Forms.Label();
            this.seedRouterlist = new System.Windows.Forms.ListBox();
            this.seedGroupBox = new System.Windows.Forms.GroupBox();
            this.seedRouterCtrlButton = new System.Windows.Forms.Button();
            this.seedDownButton = new System.Windows.Forms.Button();
            this.seedUpButton = new System.Windows.Forms.Button();
            this.hopsLabel = new System.Windows.Forms.Label();
            this.seedIPControl = new IPAddressControlLib.IPAddressControl();
            this.seedLabel = new System.Windows.Forms.Label();
            this.seedRouterDeleteButton = new System.Windows.Forms.Button();
            this.hopsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.seedRouterAddButton = new System.Windows.Forms.Button();
            this.toolTipNetworkTab = new System.Windows.Forms.ToolTip(this.components);
            this.excludeGroupBox.SuspendLayout();
            this.includeGroupBox.SuspendLayout();
            this.seedGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hopsNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // excludeCheckBox
            // 
            this.excludeCheckBox.AutoSize = true;
            this.excludeCheckBox.Location = new System.Drawing.Point(11, 275);
            this.excludeCheckBox.Name = "excludeCheckBox";
            this.excludeCheckBox.Size = new System.Drawing.Size(15, 14);
            this.excludeCheckBox.TabIndex = 4;
            this.excludeCheckBox.UseVisualStyleBackColor = true;
            this.excludeCheckBox.CheckedChanged += new System.EventHandler(this.excludeCheckBox_CheckedChanged);
            // 
            // includeCheckBox
            // 
            this.includeCheckBox.AutoSize = true;
            this.includeCheckBox.Location = new System.Drawing.Point(11, 134);
            this.includeCheckBox.Name = "includeCheckBox";
            this.includeCheckBox.Size = new System.Drawing.Size(15, 14);
            this.includeCheckBox.TabIndex = 2;
            this.includeCheckBox.UseVisualStyleBackColor = true;
            this.includeCheckBox.CheckedChanged += new System.EventHandler(this.includeCheckBox_CheckedChanged);
            // 
            // seedCheckBox
            // 
            this.seedCheckBox.AutoSize = true;
            this.seedCheckBox.Checked = true;
            this.seedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.seedCheckBox.Location = new System.Drawing.Point(11, 24);
            this.seedCheckBox.Name = "seedCheckBox";
            this.seedCheckBox.Size = new System.Drawing.Size(15, 14);
            this.seedCheckBox.TabIndex = 0;
            this.seedCheckBox.UseVisualStyleBackColor = true;
            this.seedCheckBox.CheckedChanged += new System.EventHandler(this.seedCheckBox_CheckedChanged);
            // 
            // excludeGroupBox
            // 
            this.excludeGroupBox.Controls.Add(this.label1);
            this.excludeGroupBox.Controls.Add(this.excludeSubnetIPControl);
            this.excludeGroupBox.Controls.Add(this.excludeRangeEndIPControl);
            this.excludeGroupBox.Controls.Add(this.excludeRangeStartIPControl);
            this.excludeGroupBox.Controls.Add(this.excludeDeleteButton);
            this.excludeGroupBox.Controls.Add(this.excludeList);
            this.excludeGroupBox.Controls.Add(this.excludeSubnetAddButton);
            this.excludeGroupBox.Controls.Add(this.excludeRangeAddButton);
            this.excludeGroupBox.Controls.Add(this.excludeSubnetLabel);
            this.excludeGroupBox.Controls.Add(this.excludeRangeEndLabel);
            this.excludeGroupBox.Controls.Add(this.excludeRangeStartLabel);
            this.excludeGroupBox.Enabled = false;
            this.excludeGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.excludeGroupBox.Location = new System.Drawing.Point(36, 239);
            this.excludeGroupBox.Name = "excludeGroupBox";
            this.excludeGroupBox.Size = new System.Drawing.Size(537, 138);
            this.excludeGroupBox.TabIndex = 5;
            this.excludeGroupBox.TabStop = false;
            this.excludeGroupBox.Text = "Exclude Addresses / Subnets";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(8, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(422, 31);
            this.label1.TabIndex = 10;
            this.label1.Text = "Note : In case of a contradiction between entries in the Include and Exclude list" +
    ", the exclude addresses will not be discovered";
            // 
            // excludeSubnetIPControl
            // 
            this.excludeSubnetIPControl.AllowInternalTab = false;
            this.excludeSubnetIPControl.AutoHeight = true;
            this.excludeSubnetIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.excludeSubnetIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.excludeSubnetIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.excludeSubnetIPControl.ForeColor = System.Drawing.SystemColors.WindowText;
            this.excludeSubnetIPControl.Location = new System.Drawing.Point(11, 68);
            this.excludeSubnetIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.excludeSubnetIPControl.Name = "excludeSubnetIPControl";
            this.excludeSubnetIPControl.ReadOnly = false;
            this.excludeSubnetIPControl.Size = new System.Drawing.Size(115, 20);
            this.excludeSubnetIPControl.TabIndex = 6;
            this.excludeSubnetIPControl.Text = "...";
            this.toolTipNetworkTab.SetToolTip(this.excludeSubnetIPControl, "Subnet to exclude from Seed discovery");
            this.excludeSubnetIPControl.TextChanged += new System.EventHandler(this.excludeSubnetIPControl_TextChanged);
            // 
            // excludeRangeEndIPControl
            // 
            this.excludeRangeEndIPControl.AllowInternalTab = false;
            this.excludeRangeEndIPControl.AutoHeight = true;
            this.excludeRangeEndIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.excludeRangeEndIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.excludeRangeEndIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.excludeRangeEndIPControl.ForeColor = System.Drawing.SystemColors.WindowText;
            this.excludeRangeEndIPControl.Location = new System.Drawing.Point(141, 31);
            this.excludeRangeEndIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.excludeRangeEndIPControl.Name = "excludeRangeEndIPControl";
            this.excludeRangeEndIPControl.ReadOnly = false;
            this.excludeRangeEndIPControl.Size = new System.Drawing.Size(115, 20);
            this.excludeRangeEndIPControl.TabIndex = 3;
            this.excludeRangeEndIPControl.Text = "...";
            this.toolTipNetworkTab.SetToolTip(this.excludeRangeEndIPControl, "Last IP address in range, leave empty for single device");
            this.excludeRangeEndIPControl.TextChanged += new System.EventHandler(this.excludeRangeEndIPControl_TextChanged);
            // 
            // excludeRangeStartIPControl
            // 
            this.excludeRangeStartIPControl.AllowInternalTab = false;
            this.excludeRangeStartIPControl.AutoHeight = true;
            this.excludeRangeStartIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.excludeRangeStartIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.excludeRangeStartIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.excludeRangeStartIPControl.ForeColor = System.Drawing.SystemColors.WindowText;
            this.excludeRangeStartIPControl.Location = new System.Drawing.Point(11, 31);
            this.excludeRangeStartIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.excludeRangeStartIPControl.Name = "excludeRangeStartIPControl";
            this.excludeRangeStartIPControl.ReadOnly = false;
            this.excludeRangeStartIPControl.Size = new System.Drawing.Size(115, 20);
            this.excludeRangeStartIPControl.TabIndex = 1;
            this.excludeRangeStartIPControl.Text = "...";
            this.toolTipNetworkTab.SetToolTip(this.excludeRangeStartIPControl, "First IP address in range");
            this.excludeRangeStartIPControl.TextChanged += new System.EventHandler(this.excludeRangeStartIPControl_TextChanged);
            // 
            // excludeDeleteButton
            // 
            this.excludeDeleteButton.Enabled = false;
            this.excludeDeleteButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.excludeDeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("excludeDeleteButton.Image")));
            this.excludeDeleteButton.Location = new System.Drawing.Point(507, 65);
            this.excludeDeleteButton.Name = "excludeDeleteButton";
            this.excludeDeleteButton.Size = new System.Drawing.Size(24, 23);
            this.excludeDeleteButton.TabIndex = 9;
            this.toolTipNetworkTab.SetToolTip(this.excludeDeleteButton, "Remove selected range/subnet from exclude list");
            this.excludeDeleteButton.UseVisualStyleBackColor = true;
            this.excludeDeleteButton.Click += new System.EventHandler(this.excludeDeleteButton_Click);
            // 
            // excludeList
            // 
            this.excludeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.excludeList.FullRowSelect = true;
            this.excludeList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.excludeList.HideSelection = false;
            this.excludeList.LabelWrap = false;
            this.excludeList.Location = new System.Drawing.Point(295, 31);
            this.excludeList.MultiSelect = false;
            this.excludeList.Name = "excludeList";
            this.excludeList.Size = new System.Drawing.Size(206, 57);
            this.excludeList.SmallImageList = this.adressesImageList;
            this.excludeList.TabIndex = 8;
            this.excludeList.UseCompatibleStateImageBehavior = false;
            this.excludeList.View = System.Windows.Forms.View.Details;
            this.excludeList.SelectedIndexChanged += new System.EventHandler(this.excludeList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 180;
            // 
            // adressesImageList
            // 
            this.adressesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("adressesImageList.ImageStream")));
            this.adressesImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.adressesImageList.Images.SetKeyName(0, "device");
            this.adressesImageList.Images.SetKeyName(1, "deviceGray");
            this.adressesImageList.Images.SetKeyName(2, "subnet");
            // 
            // excludeSubnetAddButton
            // 
            this.excludeSubnetAddButton.Enabled = false;
            this.excludeSubnetAddButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.excludeSubnetAddButton.ImageIndex = 3;
            this.excludeSubnetAddButton.ImageList = this.buttonsImageList;
            this.excludeSubnetAddButton.Location = new System.Drawing.Point(260, 65);
            this.excludeSubnetAddButton.Name = "excludeSubnetAddButton";
            this.excludeSubnetAddButton.Size = new System.Drawing.Size(24, 23);
            this.excludeSubnetAddButton.TabIndex = 7;
            this.toolTipNetworkTab.SetToolTip(this.excludeSubnetAddButton, "Add subnet to exclude list");
            this.excludeSubnetAddButton.UseVisualStyleBackColor = true;
            this.excludeSubnetAddButton.Click += new System.EventHandler(this.excludeSubnetAddButton_Click);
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
            this.buttonsImageList.Images.SetKeyName(5, "Grid.GIF");
            // 
            // excludeRangeAddButton
            // 
            this.excludeRangeAddButton.Enabled = false;
            this.excludeRangeAddButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.excludeRangeAddButton.ImageIndex = 3;
            this.excludeRangeAddButton.ImageList = this.buttonsImageList;
            this.excludeRangeAddButton.Location = new System.Drawing.Point(260, 31);
            this.excludeRangeAddButton.Name = "excludeRangeAddButton";
            this.excludeRangeAddButton.Size = new System.Drawing.Size(24, 23);
            this.excludeRangeAddButton.TabIndex = 4;
            this.toolTipNetworkTab.SetToolTip(this.excludeRangeAddButton, "Add range/device to exclude list");
            this.excludeRangeAddButton.UseVisualStyleBackColor = true;
            this.excludeRangeAddButton.Click += new System.EventHandler(this.excludeRangeAddButton_Click);
            // 
            // excludeSubnetLabel
            // 
            this.excludeSubnetLabel.AutoSize = true;
            this.excludeSubnetLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.excludeSubnetLabel.Location = new System.Drawing.Point(8, 53);
            this.excludeSubnetLabel.Name = "excludeSubnetLabel";
            this.excludeSubnetLabel.Size = new System.Drawing.Size(44, 13);
            this.excludeSubnetLabel.TabIndex = 5;
            this.excludeSubnetLabel.Text = "Subnet:";
            // 
            // excludeRangeEndLabel
            // 
            this.excludeRangeEndLabel.AutoSize = true;
            this.excludeRangeEndLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.excludeRangeEndLabel.Location = new System.Drawing.Point(138, 16);
            this.excludeRangeEndLabel.Name = "excludeRangeEndLabel";
            this.excludeRangeEndLabel.Size = new System.Drawing.Size(63, 13);
            this.excludeRangeEndLabel.TabIndex = 2;
            this.excludeRangeEndLabel.Text = "Range end:";
            // 
            // excludeRangeStartLabel
            // 
            this.excludeRangeStartLabel.AutoSize = true;
            this.excludeRangeStartLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.excludeRangeStartLabel.Location = new System.Drawing.Point(8, 16);
            this.excludeRangeStartLabel.Name = "excludeRangeStartLabel";
            this.excludeRangeStartLabel.Size = new System.Drawing.Size(65, 13);
            this.excludeRangeStartLabel.TabIndex = 0;
            this.excludeRangeStartLabel.Text = "Range start:";
            // 
            // includeGroupBox
            // 
            this.includeGroupBox.Controls.Add(this.btnIncludeAddressDialog);
            this.includeGroupBox.Controls.Add(this.includeMaskIPControl);
            this.includeGroupBox.Controls.Add(this.includeRangeStartIPControl);
            this.includeGroupBox.Controls.Add(this.textBoxAdvancedIpRange);
            this.includeGroupBox.Controls.Add(this.includeDeleteButton);
            this.includeGroupBox.Controls.Add(this.label3);
            this.includeGroupBox.Controls.Add(this.includeRangeStartLabel);
            this.includeGroupBox.Controls.Add(this.includeNetmaskLabel);
            this.includeGroupBox.Controls.Add(this.includeSubnetIPControl);
            this.includeGroupBox.Controls.Add(this.includeRangeEndIPControl);
            this.includeGroupBox.Controls.Add(this.includeList);
            this.includeGroupBox.Controls.Add(this.buttonAddAdvancedIpRange);
            this.includeGroupBox.Controls.Add(this.includeSubnetAddButton);
            this.includeGroupBox.Controls.Add(this.includeRangeAddButton);
            this.includeGroupBox.Controls.Add(this.includeSubnetLabel);
            this.includeGroupBox.Controls.Add(this.includeRangeEndLabel);
            this.includeGroupBox.Enabled = false;
            this.includeGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.includeGroupBox.Location = new System.Drawing.Point(36, 99);
            this.includeGroupBox.Name = "includeGroupBox";
            this.includeGroupBox.Size = new System.Drawing.Size(537, 134);
            this.includeGroupBox.TabIndex = 3;
            this.includeGroupBox.TabStop = false;
            this.includeGroupBox.Text = "Include Addresses / Subnets";
            // 
            // btnIncludeAddressDialog
            // 
            this.btnIncludeAddressDialog.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnIncludeAddressDialog.ImageIndex = 5;
            this.btnIncludeAddressDialog.ImageList = this.buttonsImageList;
            this.btnIncludeAddressDialog.Location = new System.Drawing.Point(507, 74);
            this.btnIncludeAddressDialog.Name = "btnIncludeAddressDialog";
            this.btnIncludeAddressDialog.Size = new System.Drawing.Size(24, 24);
            this.btnIncludeAddressDialog.TabIndex = 10;
            this.toolTipNetworkTab.SetToolTip(this.btnIncludeAddressDialog, "Edit include list");
            this.btnIncludeAddressDialog.UseVisualStyleBackColor = true;
            this.btnIncludeAddressDialog.Click += new System.EventHandler(this.btnIncludeAddressDialog_Click);
            // 
            // includeMaskIPControl
            // 
            this.includeMaskIPControl.AllowInternalTab = false;
            this.includeMaskIPControl.AutoHeight = true;
            this.includeMaskIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.includeMaskIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.includeMaskIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.includeMaskIPControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.includeMaskIPControl.Location = new System.Drawing.Point(141, 69);
            this.includeMaskIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.includeMaskIPControl.Name = "includeMaskIPControl";
            this.includeMaskIPControl.ReadOnly = false;
            this.includeMaskIPControl.Size = new System.Drawing.Size(115, 20);
            this.includeMaskIPControl.TabIndex = 8;
            this.includeMaskIPControl.Text = "...";
            this.toolTipNetworkTab.SetToolTip(this.includeMaskIPControl, "Subnet mask");
            this.includeMaskIPControl.TextChanged += new System.EventHandler(this.includeMaskIPControl_TextChanged);
            // 
            // includeRangeStartIPControl
            // 
            this.includeRangeStartIPControl.AllowInternalTab = false;
            this.includeRangeStartIPControl.AutoHeight = true;
            this.includeRangeStartIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.includeRangeStartIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.includeRangeStartIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.includeRangeStartIPControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.includeRangeStartIPControl.Location = new System.Drawing.Point(11, 30);
            this.includeRangeStartIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.includeRangeStartIPControl.Name = "includeRangeStartIPControl";
            this.includeRangeStartIPControl.ReadOnly = false;
            this.includeRangeStartIPControl.Size = new System.Drawing.Size(115, 20);
            this.includeRangeStartIPControl.TabIndex = 1;
            this.includeRangeStartIPControl.Text = "...";
            this.toolTipNetworkTab.SetToolTip(this.includeRangeStartIPControl, "First IP address in range");
            this.includeRangeStartIPControl.TextChanged += new System.EventHandler(this.includeRangeStartIPControl_TextChanged);
            // 
            // textBoxAdvancedIpRange
            // 
            this.textBoxAdvancedIpRange.Location = new System.Drawing.Point(11, 107);
            this.textBoxAdvancedIpRange.Name = "textBoxAdvancedIpRange";
            this.textBoxAdvancedIpRange.Size = new System.Drawing.Size(245, 20);
            this.textBoxAdvancedIpRange.TabIndex = 11;
            this.textBoxAdvancedIpRange.TextChanged += new System.EventHandler(this.textBoxAdvancedIpRange_TextChanged);
            // 
            // includeDeleteButton
            // 
            this.includeDeleteButton.Enabled = false;
            this.includeDeleteButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.includeDeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("includeDeleteButton.Image")));
            this.includeDeleteButton.Location = new System.Drawing.Point(507, 104);
            this.includeDeleteButton.Name = "includeDeleteButton";
            this.includeDeleteButton.Size = new System.Drawing.Size(24, 23);
            this.includeDeleteButton.TabIndex = 15;
            this.toolTipNetworkTab.SetToolTip(this.includeDeleteButton, "Remove selected range/subnet from include list");
            this.includeDeleteButton.UseVisualStyleBackColor = true;
            this.includeDeleteButton.Click += new System.EventHandler(this.includeDeleteButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Location = new System.Drawing.Point(8, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(99, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Advanced IP range";
            // 
            // includeRangeStartLabel
            // 
            this.includeRangeStartLabel.AutoSize = true;
            this.includeRangeStartLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.includeRangeStartLabel.Location = new System.Drawing.Point(8, 15);
            this.includeRangeStartLabel.Name = "includeRangeStartLabel";
            this.includeRangeStartLabel.Size = new System.Drawing.Size(65, 13);
            this.includeRangeStartLabel.TabIndex = 0;
            this.includeRangeStartLabel.Text = "Range start:";
            // 
            // includeNetmaskLabel
            // 
            this.includeNetmaskLabel.AutoSize = true;
            this.includeNetmaskLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.includeNetmaskLabel.Location = new System.Drawing.Point(139, 54);
            this.includeNetmaskLabel.Name = "includeNetmaskLabel";
            this.includeNetmaskLabel.Size = new System.Drawing.Size(36, 13);
            this.includeNetmaskLabel.TabIndex = 7;
            this.includeNetmaskLabel.Text = "Mask:";
            // 
            // includeSubnetIPControl
            // 
            this.includeSubnetIPControl.AllowInternalTab = false;
            this.includeSubnetIPControl.AutoHeight = true;
            this.includeSubnetIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.includeSubnetIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.includeSubnetIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.includeSubnetIPControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.includeSubnetIPControl.Location = new System.Drawing.Point(11, 69);
            this.includeSubnetIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.includeSubnetIPControl.Name = "includeSubnetIPControl";
            this.includeSubnetIPControl.ReadOnly = false;
            this.includeSubnetIPControl.Size = new System.Drawing.Size(115, 20);
            this.includeSubnetIPControl.TabIndex = 6;
            this.includeSubnetIPControl.Text = "...";
            this.toolTipNetworkTab.SetToolTip(this.includeSubnetIPControl, "Subnet to include in discovery");
            this.includeSubnetIPControl.TextChanged += new System.EventHandler(this.includeSubnetIPControl_TextChanged);
            // 
            // includeRangeEndIPControl
            // 
            this.includeRangeEndIPControl.AllowInternalTab = false;
            this.includeRangeEndIPControl.AutoHeight = true;
            this.includeRangeEndIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.includeRangeEndIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.includeRangeEndIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.includeRangeEndIPControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.includeRangeEndIPControl.Location = new System.Drawing.Point(141, 30);
            this.includeRangeEndIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.includeRangeEndIPControl.Name = "includeRangeEndIPControl";
            this.includeRangeEndIPControl.ReadOnly = false;
            this.includeRangeEndIPControl.Size = new System.Drawing.Size(115, 20);
            this.includeRangeEndIPControl.TabIndex = 3;
            this.includeRangeEndIPControl.Text = "...";
            this.toolTipNetworkTab.SetToolTip(this.includeRangeEndIPControl, "Last IP address in range, leave empty for single device");
            this.includeRangeEndIPControl.TextChanged += new System.EventHandler(this.includeRangeEndIPControl_TextChanged);
            // 
            // includeList
            // 
            this.includeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.adressColumn});
            this.includeList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.includeList.Location = new System.Drawing.Point(295, 31);
            this.includeList.MultiSelect = false;
            this.includeList.Name = "includeList";
            this.includeList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.includeList.Size = new System.Drawing.Size(206, 96);
            this.includeList.SmallImageList = this.adressesImageList;
            this.includeList.TabIndex = 13;
            this.includeList.UseCompatibleStateImageBehavior = false;
            this.includeList.View = System.Windows.Forms.View.Details;
            this.includeList.SelectedIndexChanged += new System.EventHandler(this.includeList_SelectedIndexChanged);
            // 
            // adressColumn
            // 
            this.adressColumn.Width = 180;
            // 
            // buttonAddAdvancedIpRange
            // 
            this.buttonAddAdvancedIpRange.Enabled = false;
            this.buttonAddAdvancedIpRange.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.buttonAddAdvancedIpRange.ImageIndex = 3;
            this.buttonAddAdvancedIpRange.ImageList = this.buttonsImageList;
            this.buttonAddAdvancedIpRange.Location = new System.Drawing.Point(260, 105);
            this.buttonAddAdvancedIpRange.Name = "buttonAddAdvancedIpRange";
            this.buttonAddAdvancedIpRange.Size = new System.Drawing.Size(24, 23);
            this.buttonAddAdvancedIpRange.TabIndex = 12;
            this.buttonAddAdvancedIpRange.UseVisualStyleBackColor = true;
            this.buttonAddAdvancedIpRange.Click += new System.EventHandler(this.buttonAddAdvancedIp_Click);
            // 
            // includeSubnetAddButton
            // 
            this.includeSubnetAddButton.Enabled = false;
            this.includeSubnetAddButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.includeSubnetAddButton.ImageIndex = 3;
            this.includeSubnetAddButton.ImageList = this.buttonsImageList;
            this.includeSubnetAddButton.Location = new System.Drawing.Point(260, 66);
            this.includeSubnetAddButton.Name = "includeSubnetAddButton";
            this.includeSubnetAddButton.Size = new System.Drawing.Size(24, 23);
            this.includeSubnetAddButton.TabIndex = 9;
            this.toolTipNetworkTab.SetToolTip(this.includeSubnetAddButton, "Add subnet to include list");
            this.includeSubnetAddButton.UseVisualStyleBackColor = true;
            this.includeSubnetAddButton.Click += new System.EventHandler(this.includeSubnetAddButton_Click);
            // 
            // includeRangeAddButton
            // 
            this.includeRangeAddButton.Enabled = false;
            this.includeRangeAddButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.includeRangeAddButton.ImageIndex = 3;
            this.includeRangeAddButton.ImageList = this.buttonsImageList;
            this.includeRangeAddButton.Location = new System.Drawing.Point(260, 30);
            this.includeRangeAddButton.Name = "includeRangeAddButton";
            this.includeRangeAddButton.Size = new System.Drawing.Size(24, 23);
            this.includeRangeAddButton.TabIndex = 4;
            this.toolTipNetworkTab.SetToolTip(this.includeRangeAddButton, "Add range/device to device list");
            this.includeRangeAddButton.UseVisualStyleBackColor = true;
            this.includeRangeAddButton.Click += new System.EventHandler(this.includeRangeAddButton_Click);
            // 
            // includeSubnetLabel
            // 
            this.includeSubnetLabel.AutoSize = true;
            this.includeSubnetLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.includeSubnetLabel.Location = new System.Drawing.Point(8, 54);
            this.includeSubnetLabel.Name = "includeSubnetLabel";
            this.includeSubnetLabel.Size = new System.Drawing.Size(44, 13);
            this.includeSubnetLabel.TabIndex = 5;
            this.includeSubnetLabel.Text = "Subnet:";
            // 
            // includeRangeEndLabel
            // 
            this.includeRangeEndLabel.AutoSize = true;
            this.includeRangeEndLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.includeRangeEndLabel.Location = new System.Drawing.Point(138, 15);
            this.includeRangeEndLabel.Name = "includeRangeEndLabel";
            this.includeRangeEndLabel.Size = new System.Drawing.Size(63, 13);
            this.includeRangeEndLabel.TabIndex = 2;
            this.includeRangeEndLabel.Text = "Range end:";
            // 
            // seedRouterlist
            // 
            this.seedRouterlist.FormattingEnabled = true;
            this.seedRouterlist.Location = new System.Drawing.Point(295, 14);
            this.seedRouterlist.Name = "seedRouterlist";
            this.seedRouterlist.Size = new System.Drawing.Size(206, 69);
            this.seedRouterlist.TabIndex = 6;
            this.seedRouterlist.SelectedIndexChanged += new System.EventHandler(this.seedRouterlist_SelectedIndexChanged);
            // 
            // seedGroupBox
            // 
            this.seedGroupBox.Controls.Add(this.seedRouterCtrlButton);
            this.seedGroupBox.Controls.Add(this.seedDownButton);
            this.seedGroupBox.Controls.Add(this.seedUpButton);
            this.seedGroupBox.Controls.Add(this.seedRouterlist);
            this.seedGroupBox.Controls.Add(this.hopsLabel);
            this.seedGroupBox.Controls.Add(this.seedIPControl);
            this.seedGroupBox.Controls.Add(this.seedLabel);
            this.seedGroupBox.Controls.Add(this.seedRouterDeleteButton);
            this.seedGroupBox.Controls.Add(this.hopsNumericUpDown);
            this.seedGroupBox.Controls.Add(this.seedRouterAddButton);
            this.seedGroupBox.Location = new System.Drawing.Point(36, 3);
            this.seedGroupBox.Name = "seedGroupBox";
            this.seedGroupBox.Size = new System.Drawing.Size(537, 90);
            this.seedGroupBox.TabIndex = 1;
            this.seedGroupBox.TabStop = false;
            this.seedGroupBox.Text = "Seed Router";
            // 
            // seedRouterCtrlButton
            // 
            this.seedRouterCtrlButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.seedRouterCtrlButton.ImageIndex = 5;
            this.seedRouterCtrlButton.ImageList = this.buttonsImageList;
            this.seedRouterCtrlButton.Location = new System.Drawing.Point(260, 60);
            this.seedRouterCtrlButton.Name = "seedRouterCtrlButton";
            this.seedRouterCtrlButton.Size = new System.Drawing.Size(24, 24);
            this.seedRouterCtrlButton.TabIndex = 5;
            this.toolTipNetworkTab.SetToolTip(this.seedRouterCtrlButton, "Edit include list");
            this.seedRouterCtrlButton.UseVisualStyleBackColor = true;
            this.seedRouterCtrlButton.Click += new System.EventHandler(this.seedRouterCtrlButton_Click);
            // 
            // seedDownButton
            // 
            this.seedDownButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.seedDownButton.Image = ((System.Drawing.Image)(resources.GetObject("seedDownButton.Image")));
            this.seedDownButton.Location = new System.Drawing.Point(507, 37);
            this.seedDownButton.Name = "seedDownButton";
            this.seedDownButton.Size = new System.Drawing.Size(24, 23);
            this.seedDownButton.TabIndex = 8;
            this.toolTipNetworkTab.SetToolTip(this.seedDownButton, "Move down");
            this.seedDownButton.UseVisualStyleBackColor = true;
            this.seedDownButton.Click += new System.EventHandler(this.seedDownButton_Click);
            // 
            // seedUpButton
            // 
            this.seedUpButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.seedUpButton.Image = ((System.Drawing.Image)(resources.GetObject("seedUpButton.Image")));
            this.seedUpButton.Location = new System.Drawing.Point(507, 14);
            this.seedUpButton.Name = "seedUpButton";
            this.seedUpButton.Size = new System.Drawing.Size(24, 23);
            this.seedUpButton.TabIndex = 7;
            this.toolTipNetworkTab.SetToolTip(this.seedUpButton, "Move up");
            this.seedUpButton.UseVisualStyleBackColor = true;
            this.seedUpButton.Click += new System.EventHandler(this.seedUpButton_Click);
            // 
            // hopsLabel
            // 
            this.hopsLabel.AutoSize = true;
            this.hopsLabel.Location = new System.Drawing.Point(139, 16);
            this.hopsLabel.Name = "hopsLabel";
            this.hopsLabel.Size = new System.Drawing.Size(35, 13);
            this.hopsLabel.TabIndex = 2;
            this.hopsLabel.Text = "Hops:";
            // 
            // seedIPControl
            // 
            this.seedIPControl.AllowInternalTab = false;
            this.seedIPControl.AutoHeight = true;
            this.seedIPControl.BackColor = System.Drawing.SystemColors.Window;
            this.seedIPControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.seedIPControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.seedIPControl.Location = new System.Drawing.Point(11, 34);
            this.seedIPControl.MinimumSize = new System.Drawing.Size(108, 20);
            this.seedIPControl.Name = "seedIPControl";
            this.seedIPControl.ReadOnly = false;
            this.seedIPControl.Size = new System.Drawing.Size(115, 20);
            this.seedIPControl.TabIndex = 1;
            this.seedIPControl.Text = "...";
            this.seedIPControl.TextChanged += new System.EventHandler(this.seedIPControl_TextChanged);
            // 
            // seedLabel
            // 
            this.seedLabel.AutoSize = true;
            this.seedLabel.Location = new System.Drawing.Point(8, 16);
            this.seedLabel.Name = "seedLabel";
            this.seedLabel.Size = new System.Drawing.Size(60, 13);
            this.seedLabel.TabIndex = 0;
            this.seedLabel.Text = "IP address:";
            // 
            // seedRouterDeleteButton
            // 
            this.seedRouterDeleteButton.Enabled = false;
            this.seedRouterDeleteButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.seedRouterDeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("seedRouterDeleteButton.Image")));
            this.seedRouterDeleteButton.Location = new System.Drawing.Point(507, 60);
            this.seedRouterDeleteButton.Name = "seedRouterDeleteButton";
            this.seedRouterDeleteButton.Size = new System.Drawing.Size(24, 23);
            this.seedRouterDeleteButton.TabIndex = 9;
            this.seedRouterDeleteButton.UseVisualStyleBackColor = true;
            this.seedRouterDeleteButton.Click += new System.EventHandler(this.seedRouterDeleteButton_Click);
            // 
            // hopsNumericUpDown
            // 
            this.hopsNumericUpDown.BackColor = System.Drawing.SystemColors.Window;
            this.hopsNumericUpDown.Location = new System.Drawing.Point(142, 34);
            this.hopsNumericUpDown.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.hopsNumericUpDown.Name = "hopsNumericUpDown";
            this.hopsNumericUpDown.Size = new System.Drawing.Size(43, 20);
            this.hopsNumericUpDown.TabIndex = 3;
            this.toolTipNetworkTab.SetToolTip(this.hopsNumericUpDown, "Set hop-count from the seed router");
            this.hopsNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // seedRouterAddButton
            // 
            this.seedRouterAddButton.Enabled = false;
            this.seedRouterAddButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.seedRouterAddButton.ImageIndex = 3;
            this.seedRouterAddButton.ImageList = this.buttonsImageList;
            this.seedRouterAddButton.Location = new System.Drawing.Point(260, 34);
            this.seedRouterAddButton.Name = "seedRouterAddButton";
            this.seedRouterAddButton.Size = new System.Drawing.Size(24, 23);
            this.seedRouterAddButton.TabIndex = 4;
            this.seedRouterAddButton.UseVisualStyleBackColor = true;
            this.seedRouterAddButton.Click += new System.EventHandler(this.seedRouterAddButton_Click);
            // 
            // NetworkTab
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.excludeCheckBox);
            this.Controls.Add(this.includeCheckBox);
            this.Controls.Add(this.seedCheckBox);
            this.Controls.Add(this.excludeGroupBox);
            this.Controls.Add(this.includeGroupBox);
            this.Controls.Add(this.seedGroupBox);
            this.Name = "NetworkTab";
            this.Size = new System.Drawing.Size(592, 387);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.NetworkTab_Layout);
            this.excludeGroupBox.ResumeLayout(false);
            this.excludeGroupBox.PerformLayout();
            this.includeGroupBox.ResumeLayout(false);
            this.includeGroupBox.PerformLayout();
            this.seedGroupBox.ResumeLayout(false);
            this.seedGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hopsNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

   }
}
