namespace SoldaLin
{
    partial class TechSupportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lSubject;
        private System.Windows.Forms.TextBox tBoxSubject;
        private System.Windows.Forms.Label lDesc;
        private System.Windows.Forms.TextBox tBoxDescription;
        private System.Windows.Forms.CheckBox checkBoxProjectFile;
        private System.Windows.Forms.CheckBox checkBoxDiscoveryData;
        private System.Windows.Forms.RadioButton radioButtonMail;
        private System.Windows.Forms.RadioButton radioButtonFTP;
        private System.Windows.Forms.Button bSubmit;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.GroupBox gBoxAttachFiles;
        private System.Windows.Forms.GroupBox gBoxOptions;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lSubject = new System.Windows.Forms.Label();
            this.tBoxSubject = new System.Windows.Forms.TextBox();
            this.lDesc = new System.Windows.Forms.Label();
            this.tBoxDescription = new System.Windows.Forms.TextBox();
            this.checkBoxProjectFile = new System.Windows.Forms.CheckBox();
            this.checkBoxDiscoveryData = new System.Windows.Forms.CheckBox();
            this.radioButtonMail = new System.Windows.Forms.RadioButton();
            this.radioButtonFTP = new System.Windows.Forms.RadioButton();
            this.bSubmit = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.gBoxAttachFiles = new System.Windows.Forms.GroupBox();
            this.gBoxOptions = new System.Windows.Forms.GroupBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.gBoxAttachFiles.SuspendLayout();
            this.gBoxOptions.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lSubject
            // 
            this.lSubject.AutoSize = true;
            this.lSubject.ForeColor = System.Drawing.Color.Blue;
            this.lSubject.Location = new System.Drawing.Point(3, 4);
            this.lSubject.Name = "lSubject";
            this.lSubject.Size = new System.Drawing.Size(46, 13);
            this.lSubject.TabIndex = 1;
            this.lSubject.Text = "Subject:";
            // 
            // tBoxSubject
            // 
            this.tBoxSubject.AcceptsTab = true;
            this.tBoxSubject.Location = new System.Drawing.Point(12, 20);
            this.tBoxSubject.Name = "tBoxSubject";
            this.tBoxSubject.Size = new System.Drawing.Size(296, 20);
            this.tBoxSubject.TabIndex = 1;
            this.tBoxSubject.TextChanged += new System.EventHandler(this.tBoxSubject_TextChanged);
            // 
            // lDesc
            // 
            this.lDesc.AutoSize = true;
            this.lDesc.ForeColor = System.Drawing.Color.Blue;
            this.lDesc.Location = new System.Drawing.Point(3, 43);
            this.lDesc.Name = "lDesc";
            this.lDesc.Size = new System.Drawing.Size(63, 13);
            this.lDesc.TabIndex = 3;
            this.lDesc.Text = "Description:";
            // 
            // tBoxDescription
            // 
            this.tBoxDescription.Location = new System.Drawing.Point(12, 59);
            this.tBoxDescription.Multiline = true;
            this.tBoxDescription.Name = "tBoxDescription";
            this.tBoxDescription.Size = new System.Drawing.Size(296, 114);
            this.tBoxDescription.TabIndex = 2;
            this.tBoxDescription.TextChanged += new System.EventHandler(this.tBoxDescription_TextChanged);
            // 
            // checkBoxProjectFile
            // 
            this.checkBoxProjectFile.AutoSize = true;
            this.checkBoxProjectFile.Checked = true;
            this.checkBoxProjectFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxProjectFile.Location = new System.Drawing.Point(6, 19);
            this.checkBoxProjectFile.Name = "checkBoxProjectFile";
            this.checkBoxProjectFile.Size = new System.Drawing.Size(75, 17);
            this.checkBoxProjectFile.TabIndex = 3;
            this.checkBoxProjectFile.Text = "Project file";
            this.checkBoxProjectFile.UseVisualStyleBackColor = true;
            this.checkBoxProjectFile.CheckedChanged += new System.EventHandler(this.checkBoxProjectFile_CheckedChanged);
            // 
            // checkBoxDiscoveryData
            // 
            this.checkBoxDiscoveryData.AutoSize = true;
            this.checkBoxDiscoveryData.Checked = true;
            this.checkBoxDiscoveryData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDiscoveryData.Location = new System.Drawing.Point(118, 19);
            this.checkBoxDiscoveryData.Name = "checkBoxDiscoveryData";
            this.checkBoxDiscoveryData.Size = new System.Drawing.Size(97, 17);
            this.checkBoxDiscoveryData.TabIndex = 4;
            this.checkBoxDiscoveryData.Text = "Discovery data";
            this.checkBoxDiscoveryData.UseVisualStyleBackColor = true;
            this.checkBoxDiscoveryData.CheckedChanged += new System.EventHandler(this.checkBoxDiscoveryData_CheckedChanged);
            // 
            // radioButtonMail
            // 
            this.radioButtonMail.AutoSize = true;
            this.radioButtonMail.Checked = true;
            this.radioButtonMail.Location = new System.Drawing.Point(9, 19);
            this.radioButtonMail.Name = "radioButtonMail";
            this.radioButtonMail.Size = new System.Drawing.Size(128, 17);
            this.radioButtonMail.TabIndex = 6;
            this.radioButtonMail.TabStop = true;
            this.radioButtonMail.Text = "Use Email attachment";
            this.radioButtonMail.UseVisualStyleBackColor = true;
            this.radioButtonMail.CheckedChanged += new System.EventHandler(this.radioButtonMail_CheckedChanged);
            // 
            // radioButtonFTP
            // 
            this.radioButtonFTP.AutoSize = true;
            this.radioButtonFTP.Location = new System.Drawing.Point(9, 43);
            this.radioButtonFTP.Name = "radioButtonFTP";
            this.radioButtonFTP.Size = new System.Drawing.Size(144, 17);
            this.radioButtonFTP.TabIndex = 7;
            this.radioButtonFTP.Text = "Use Solbetia FTP server";
            this.radioButtonFTP.UseVisualStyleBackColor = true;
            this.radioButtonFTP.CheckedChanged += new System.EventHandler(this.radioButtonFTP_CheckedChanged);
            // 
            // bSubmit
            // 
            this.bSubmit.Location = new System.Drawing.Point(152, 311);
            this.bSubmit.Name = "bSubmit";
            this.bSubmit.Size = new System.Drawing.Size(75, 23);
            this.bSubmit.TabIndex = 8;
            this.bSubmit.Text = "Submit";
            this.bSubmit.UseVisualStyleBackColor = true;
            this.bSubmit.Click += new System.EventHandler(this.bSubmit_Click);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(233, 311);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 9;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // gBoxAttachFiles
            // 
            this.gBoxAttachFiles.Controls.Add(this.checkBoxProjectFile);
            this.gBoxAttachFiles.Controls.Add(this.checkBoxDiscoveryData);
            this.gBoxAttachFiles.Location = new System.Drawing.Point(12, 178);
            this.gBoxAttachFiles.Name = "gBoxAttachFiles";
            this.gBoxAttachFiles.Size = new System.Drawing.Size(296, 52);
            this.gBoxAttachFiles.TabIndex = 10;
            this.gBoxAttachFiles.TabStop = false;
            this.gBoxAttachFiles.Text = "Attach Files";
            // 
            // gBoxOptions
            // 
            this.gBoxOptions.Controls.Add(this.radioButtonMail);
            this.gBoxOptions.Controls.Add(this.radioButtonFTP);
            this.gBoxOptions.Location = new System.Drawing.Point(12, 234);
            this.gBoxOptions.Name = "gBoxOptions";
            this.gBoxOptions.Size = new System.Drawing.Size(296, 66);
            this.gBoxOptions.TabIndex = 11;
            this.gBoxOptions.TabStop = false;
            this.gBoxOptions.Text = "Send Options";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 338);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(316, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(40, 17);
            this.toolStripStatusLabel1.Text = "           ";
            // 
            // TechSupportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 360);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.gBoxOptions);
            this.Controls.Add(this.gBoxAttachFiles);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSubmit);
            this.Controls.Add(this.tBoxDescription);
            this.Controls.Add(this.lDesc);
            this.Controls.Add(this.tBoxSubject);
            this.Controls.Add(this.lSubject);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TechSupportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contact Technical Support";
            this.Load += new System.EventHandler(this.TechSupportForm_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.TechSupportForm_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.TechSupportForm_HelpRequested);
            this.gBoxAttachFiles.ResumeLayout(false);
            this.gBoxAttachFiles.PerformLayout();
            this.gBoxOptions.ResumeLayout(false);
            this.gBoxOptions.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
