namespace SoldaLin
{
    partial class CiscoLoginControl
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
            this.groupBoxCisco = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numericDuration = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.labelMessageLevel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxSftAppUpg = new System.Windows.Forms.ComboBox();
            this.comboBoxFieldEng = new System.Windows.Forms.ComboBox();
            this.comboBoxReplcamentProg = new System.Windows.Forms.ComboBox();
            this.comboBoxInstallCountry = new System.Windows.Forms.ComboBox();
            this.comboBoxMessagesLevel = new System.Windows.Forms.ComboBox();
            this.comboBoxServiceProg = new System.Windows.Forms.ComboBox();
            this.checkBoxOvrCCWServicesDflt = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowCiscoAutoAttach = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.LegacyUploadRadioButton = new System.Windows.Forms.RadioButton();
            this.CCWUploadRadioButton = new System.Windows.Forms.RadioButton();
            this.FailsafeUploadRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxELEarning = new System.Windows.Forms.CheckBox();
            this.checkBoxLMS = new System.Windows.Forms.CheckBox();
            this.checkBoxEDelivery = new System.Windows.Forms.CheckBox();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.numericUpDownTimeOut = new System.Windows.Forms.NumericUpDown();
            this.buttonApply = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTipVendorSpecific = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxCisco.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDuration)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOut)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxCisco
            // 
            this.groupBoxCisco.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxCisco.Controls.Add(this.groupBox2);
            this.groupBoxCisco.Controls.Add(this.groupBox1);
            this.groupBoxCisco.Controls.Add(this.textBoxUsername);
            this.groupBoxCisco.Controls.Add(this.textBoxPassword);
            this.groupBoxCisco.Controls.Add(this.numericUpDownTimeOut);
            this.groupBoxCisco.Controls.Add(this.buttonApply);
            this.groupBoxCisco.Controls.Add(this.label4);
            this.groupBoxCisco.Controls.Add(this.label3);
            this.groupBoxCisco.Controls.Add(this.label2);
            this.groupBoxCisco.Controls.Add(this.label1);
            this.groupBoxCisco.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxCisco.Location = new System.Drawing.Point(0, 0);
            this.groupBoxCisco.Name = "groupBoxCisco";
            this.groupBoxCisco.Size = new System.Drawing.Size(479, 423);
            this.groupBoxCisco.TabIndex = 0;
            this.groupBoxCisco.TabStop = false;
            this.groupBoxCisco.Text = "Cisco";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.numericDuration);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.labelMessageLevel);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.comboBoxSftAppUpg);
            this.groupBox2.Controls.Add(this.comboBoxFieldEng);
            this.groupBox2.Controls.Add(this.comboBoxReplcamentProg);
            this.groupBox2.Controls.Add(this.comboBoxInstallCountry);
            this.groupBox2.Controls.Add(this.comboBoxMessagesLevel);
            this.groupBox2.Controls.Add(this.comboBoxServiceProg);
            this.groupBox2.Controls.Add(this.checkBoxOvrCCWServicesDflt);
            this.groupBox2.Controls.Add(this.checkBoxAllowCiscoAutoAttach);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.LegacyUploadRadioButton);
            this.groupBox2.Controls.Add(this.CCWUploadRadioButton);
            this.groupBox2.Controls.Add(this.FailsafeUploadRadioButton);
            this.groupBox2.Location = new System.Drawing.Point(12, 193);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(454, 215);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Configuration && Services";
            // 
            // numericDuration
            // 
            this.numericDuration.Location = new System.Drawing.Point(321, 183);
            this.numericDuration.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericDuration.Minimum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericDuration.Name = "numericDuration";
            this.numericDuration.Size = new System.Drawing.Size(51, 20);
            this.numericDuration.TabIndex = 15;
            this.numericDuration.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericDuration.TextChanged += new System.EventHandler(this.numericDuration_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(318, 166);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(91, 13);
            this.label12.TabIndex = 14;
            this.label12.Text = "Duration (Months)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(166, 166);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(130, 13);
            this.label11.TabIndex = 13;
            this.label11.Text = "Software Application Upg,";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 166);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(107, 13);
            this.label10.TabIndex = 12;
            this.label10.Text = "Onsite Field Engineer";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(166, 125);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(142, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "Adv. HW. Replacment Prog.";
            // 
            // labelMessageLevel
            // 
            this.labelMessageLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMessageLevel.AutoSize = true;
            this.labelMessageLevel.Location = new System.Drawing.Point(331, 81);
            this.labelMessageLevel.Name = "labelMessageLevel";
            this.labelMessageLevel.Size = new System.Drawing.Size(82, 13);
            this.labelMessageLevel.TabIndex = 10;
            this.labelMessageLevel.Text = "Message Level:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 125);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Services Program";
            // 
            // comboBoxSftAppUpg
            // 
            this.comboBoxSftAppUpg.DisplayMember = "Key";
            this.comboBoxSftAppUpg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSftAppUpg.DropDownWidth = 150;
            this.comboBoxSftAppUpg.FormattingEnabled = true;
            this.comboBoxSftAppUpg.Location = new System.Drawing.Point(169, 183);
            this.comboBoxSftAppUpg.Name = "comboBoxSftAppUpg";
            this.comboBoxSftAppUpg.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSftAppUpg.TabIndex = 8;
            this.comboBoxSftAppUpg.ValueMember = "Value";
            this.comboBoxSftAppUpg.MouseHover += new System.EventHandler(this.comboBoxSftAppUpg_MouseHover);
            // 
            // comboBoxFieldEng
            // 
            this.comboBoxFieldEng.DisplayMember = "Key";
            this.comboBoxFieldEng.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFieldEng.DropDownWidth = 121;
            this.comboBoxFieldEng.FormattingEnabled = true;
            this.comboBoxFieldEng.Location = new System.Drawing.Point(17, 183);
            this.comboBoxFieldEng.Name = "comboBoxFieldEng";
            this.comboBoxFieldEng.Size = new System.Drawing.Size(121, 21);
            this.comboBoxFieldEng.TabIndex = 7;
            this.comboBoxFieldEng.ValueMember = "Value";
            this.comboBoxFieldEng.SelectedValueChanged += new System.EventHandler(this.comboBoxFieldEng_SelectedValueChanged);
            this.comboBoxFieldEng.MouseHover += new System.EventHandler(this.comboBoxFieldEng_MouseHover);
            // 
            // comboBoxReplcamentProg
            // 
            this.comboBoxReplcamentProg.DisplayMember = "Key";
            this.comboBoxReplcamentProg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReplcamentProg.DropDownWidth = 121;
            this.comboBoxReplcamentProg.FormattingEnabled = true;
            this.comboBoxReplcamentProg.Location = new System.Drawing.Point(169, 142);
            this.comboBoxReplcamentProg.Name = "comboBoxReplcamentProg";
            this.comboBoxReplcamentProg.Size = new System.Drawing.Size(121, 21);
            this.comboBoxReplcamentProg.TabIndex = 6;
            this.comboBoxReplcamentProg.ValueMember = "Value";
            this.comboBoxReplcamentProg.SelectedValueChanged += new System.EventHandler(this.comboBoxReplcamentProg_SelectedValueChanged);
            this.comboBoxReplcamentProg.MouseHover += new System.EventHandler(this.comboBoxReplcamentProg_MouseHover);
            // 
            // comboBoxInstallCountry
            // 
            this.comboBoxInstallCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInstallCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInstallCountry.FormattingEnabled = true;
            this.comboBoxInstallCountry.Location = new System.Drawing.Point(169, 51);
            this.comboBoxInstallCountry.Name = "comboBoxInstallCountry";
            this.comboBoxInstallCountry.Size = new System.Drawing.Size(276, 21);
            this.comboBoxInstallCountry.TabIndex = 1;
            // 
            // comboBoxMessagesLevel
            // 
            this.comboBoxMessagesLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMessagesLevel.DisplayMember = "Key";
            this.comboBoxMessagesLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMessagesLevel.DropDownWidth = 111;
            this.comboBoxMessagesLevel.Enabled = false;
            this.comboBoxMessagesLevel.FormattingEnabled = true;
            this.comboBoxMessagesLevel.Location = new System.Drawing.Point(334, 98);
            this.comboBoxMessagesLevel.Name = "comboBoxMessagesLevel";
            this.comboBoxMessagesLevel.Size = new System.Drawing.Size(111, 21);
            this.comboBoxMessagesLevel.TabIndex = 5;
            this.comboBoxMessagesLevel.ValueMember = "Value";
            this.comboBoxMessagesLevel.MouseHover += new System.EventHandler(this.comboBoxMessagesLevel_MouseHover);
            // 
            // comboBoxServiceProg
            // 
            this.comboBoxServiceProg.DisplayMember = "Key";
            this.comboBoxServiceProg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxServiceProg.DropDownWidth = 300;
            this.comboBoxServiceProg.FormattingEnabled = true;
            this.comboBoxServiceProg.Location = new System.Drawing.Point(17, 142);
            this.comboBoxServiceProg.Name = "comboBoxServiceProg";
            this.comboBoxServiceProg.Size = new System.Drawing.Size(121, 21);
            this.comboBoxServiceProg.TabIndex = 5;
            this.comboBoxServiceProg.ValueMember = "Value";
            this.comboBoxServiceProg.SelectedValueChanged += new System.EventHandler(this.comboBoxServiceProg_SelectedValueChanged);
            this.comboBoxServiceProg.MouseHover += new System.EventHandler(this.comboBoxServiceProg_MouseHover);
            // 
            // checkBoxOvrCCWServicesDflt
            // 
            this.checkBoxOvrCCWServicesDflt.AutoSize = true;
            this.checkBoxOvrCCWServicesDflt.Enabled = false;
            this.checkBoxOvrCCWServicesDflt.Location = new System.Drawing.Point(9, 104);
            this.checkBoxOvrCCWServicesDflt.Name = "checkBoxOvrCCWServicesDflt";
            this.checkBoxOvrCCWServicesDflt.Size = new System.Drawing.Size(176, 17);
            this.checkBoxOvrCCWServicesDflt.TabIndex = 4;
            this.checkBoxOvrCCWServicesDflt.Text = "Override CCW services defaults";
            this.checkBoxOvrCCWServicesDflt.UseVisualStyleBackColor = true;
            this.checkBoxOvrCCWServicesDflt.CheckedChanged += new System.EventHandler(this.checkBoxOvrCCWServicesDflt_CheckedChanged);
            this.checkBoxOvrCCWServicesDflt.MouseHover += new System.EventHandler(this.checkBoxOvrCCWServicesDflt_MouseHover);
            // 
            // checkBoxAllowCiscoAutoAttach
            // 
            this.checkBoxAllowCiscoAutoAttach.AutoSize = true;
            this.checkBoxAllowCiscoAutoAttach.Enabled = false;
            this.checkBoxAllowCiscoAutoAttach.Location = new System.Drawing.Point(9, 80);
            this.checkBoxAllowCiscoAutoAttach.Name = "checkBoxAllowCiscoAutoAttach";
            this.checkBoxAllowCiscoAutoAttach.Size = new System.Drawing.Size(303, 17);
            this.checkBoxAllowCiscoAutoAttach.TabIndex = 4;
            this.checkBoxAllowCiscoAutoAttach.Text = "Allow Cisco \'Auto Attach\' enabled by default in configurator";
            this.checkBoxAllowCiscoAutoAttach.UseVisualStyleBackColor = true;
            this.checkBoxAllowCiscoAutoAttach.MouseHover += new System.EventHandler(this.checkBoxAllowCiscoAutoAttach_MouseHover);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 38);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(136, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "CCW Services Preferences";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Ordering System:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(113, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Default Install Country:";
            // 
            // LegacyUploadRadioButton
            // 
            this.LegacyUploadRadioButton.AutoSize = true;
            this.LegacyUploadRadioButton.Location = new System.Drawing.Point(225, 13);
            this.LegacyUploadRadioButton.Name = "LegacyUploadRadioButton";
            this.LegacyUploadRadioButton.Size = new System.Drawing.Size(60, 17);
            this.LegacyUploadRadioButton.TabIndex = 1;
            this.LegacyUploadRadioButton.TabStop = true;
            this.LegacyUploadRadioButton.Text = "Legacy";
            this.LegacyUploadRadioButton.UseVisualStyleBackColor = true;
            this.LegacyUploadRadioButton.CheckedChanged += new System.EventHandler(this.LegacyUploadRadioButton_CheckedChanged);
            // 
            // CCWUploadRadioButton
            // 
            this.CCWUploadRadioButton.AutoSize = true;
            this.CCWUploadRadioButton.Location = new System.Drawing.Point(169, 13);
            this.CCWUploadRadioButton.Name = "CCWUploadRadioButton";
            this.CCWUploadRadioButton.Size = new System.Drawing.Size(50, 17);
            this.CCWUploadRadioButton.TabIndex = 0;
            this.CCWUploadRadioButton.TabStop = true;
            this.CCWUploadRadioButton.Text = "CCW";
            this.CCWUploadRadioButton.UseVisualStyleBackColor = true;
            this.CCWUploadRadioButton.CheckedChanged += new System.EventHandler(this.CCWUploadRadioButton_CheckedChanged);
            // 
            // FailsafeUploadRadioButton
            // 
            this.FailsafeUploadRadioButton.AutoSize = true;
            this.FailsafeUploadRadioButton.Enabled = false;
            this.FailsafeUploadRadioButton.Location = new System.Drawing.Point(291, 13);
            this.FailsafeUploadRadioButton.Name = "FailsafeUploadRadioButton";
            this.FailsafeUploadRadioButton.Size = new System.Drawing.Size(61, 17);
            this.FailsafeUploadRadioButton.TabIndex = 0;
            this.FailsafeUploadRadioButton.TabStop = true;
            this.FailsafeUploadRadioButton.Text = "Failsafe";
            this.FailsafeUploadRadioButton.UseVisualStyleBackColor = true;
            this.FailsafeUploadRadioButton.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.checkBoxELEarning);
            this.groupBox1.Controls.Add(this.checkBoxLMS);
            this.groupBox1.Controls.Add(this.checkBoxEDelivery);
            this.groupBox1.Location = new System.Drawing.Point(12, 126);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(454, 61);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Project Preferences";
            // 
            // checkBoxELEarning
            // 
            this.checkBoxELEarning.AutoSize = true;
            this.checkBoxELEarning.Location = new System.Drawing.Point(6, 19);
            this.checkBoxELEarning.Name = "checkBoxELEarning";
            this.checkBoxELEarning.Size = new System.Drawing.Size(198, 17);
            this.checkBoxELEarning.TabIndex = 14;
            this.checkBoxELEarning.TabStop = false;
            this.checkBoxELEarning.Text = "Enable Learning Credits Calculations";
            this.checkBoxELEarning.UseVisualStyleBackColor = true;
            // 
            // checkBoxLMS
            // 
            this.checkBoxLMS.AutoSize = true;
            this.checkBoxLMS.Location = new System.Drawing.Point(229, 19);
            this.checkBoxLMS.Name = "checkBoxLMS";
            this.checkBoxLMS.Size = new System.Drawing.Size(124, 17);
            this.checkBoxLMS.TabIndex = 19;
            this.checkBoxLMS.TabStop = false;
            this.checkBoxLMS.Text = "Enable LMS Offering";
            this.checkBoxLMS.UseVisualStyleBackColor = true;
            // 
            // checkBoxEDelivery
            // 
            this.checkBoxEDelivery.AutoSize = true;
            this.checkBoxEDelivery.Location = new System.Drawing.Point(6, 40);
            this.checkBoxEDelivery.Name = "checkBoxEDelivery";
            this.checkBoxEDelivery.Size = new System.Drawing.Size(172, 17);
            this.checkBoxEDelivery.TabIndex = 15;
            this.checkBoxEDelivery.TabStop = false;
            this.checkBoxEDelivery.Text = "Enable eDelivery Replacement";
            this.checkBoxEDelivery.UseVisualStyleBackColor = true;
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(113, 49);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(203, 20);
            this.textBoxUsername.TabIndex = 13;
            this.textBoxUsername.TextChanged += new System.EventHandler(this.textBoxUsername_TextChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(113, 75);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(203, 20);
            this.textBoxPassword.TabIndex = 12;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // numericUpDownTimeOut
            // 
            this.numericUpDownTimeOut.Location = new System.Drawing.Point(113, 104);
            this.numericUpDownTimeOut.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDownTimeOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTimeOut.Name = "numericUpDownTimeOut";
            this.numericUpDownTimeOut.Size = new System.Drawing.Size(61, 20);
            this.numericUpDownTimeOut.TabIndex = 11;
            this.numericUpDownTimeOut.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(241, 101);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 10;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(6, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(473, 36);
            this.label4.TabIndex = 4;
            this.label4.Text = "Enter your Cisco.com login credentials to gain access to Cisco online services including Price lists and Discovery Services.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Time out (seconds):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Password:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Username:";
            // 
            // CiscoLoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.groupBoxCisco);
            this.MinimumSize = new System.Drawing.Size(394, 205);
            this.Name = "CiscoLoginControl";
            this.Size = new System.Drawing.Size(479, 423);
            this.Load += new System.EventHandler(this.CiscoLoginControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CiscoLoginControl_Paint);
            this.groupBoxCisco.ResumeLayout(false);
            this.groupBoxCisco.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDuration)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOut)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxCisco;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.NumericUpDown numericUpDownTimeOut;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.CheckBox checkBoxEDelivery;
        private System.Windows.Forms.CheckBox checkBoxELEarning;
        private System.Windows.Forms.CheckBox checkBoxLMS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton LegacyUploadRadioButton;
        private System.Windows.Forms.RadioButton CCWUploadRadioButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxInstallCountry;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton FailsafeUploadRadioButton;
        private System.Windows.Forms.CheckBox checkBoxAllowCiscoAutoAttach;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxSftAppUpg;
        private System.Windows.Forms.ComboBox comboBoxFieldEng;
        private System.Windows.Forms.ComboBox comboBoxReplcamentProg;
        private System.Windows.Forms.ComboBox comboBoxServiceProg;
        private System.Windows.Forms.ToolTip toolTipVendorSpecific;
        private System.Windows.Forms.NumericUpDown numericDuration;
        private System.Windows.Forms.CheckBox checkBoxOvrCCWServicesDflt;
        private System.Windows.Forms.Label labelMessageLevel;
        private System.Windows.Forms.ComboBox comboBoxMessagesLevel;
    }
}
