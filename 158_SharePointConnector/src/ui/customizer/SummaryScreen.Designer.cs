namespace SharePointConnector.ui.customizer
{
    partial class SummaryScreen
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelGeneralSettings = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSharepointSiteValue = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelLibraryValue = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelVersionTypeValue = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelUploadPathValue = new System.Windows.Forms.Label();
            this.labelAttachments = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonShowProjectFileMetadata = new System.Windows.Forms.Button();
            this.labelProjectFileDescriptionValue = new System.Windows.Forms.Label();
            this.labelConfigSetsDescriptionValue = new System.Windows.Forms.Label();
            this.buttonConfigSetsMetadata = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.attachmentsSummaryUserControl1 = new QuaraVo.ui.customizer.AttachmentsSummaryUserControl();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labelMaxFileSizeValue = new System.Windows.Forms.Label();
            this.checkBoxIncludeConfigSets = new System.Windows.Forms.CheckBox();
            this.labelConfigSetsShowMode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelGeneralSettings
            // 
            this.labelGeneralSettings.AutoSize = true;
            this.labelGeneralSettings.ForeColor = System.Drawing.Color.Navy;
            this.labelGeneralSettings.Location = new System.Drawing.Point(4, 24);
            this.labelGeneralSettings.Name = "labelGeneralSettings";
            this.labelGeneralSettings.Size = new System.Drawing.Size(85, 13);
            this.labelGeneralSettings.TabIndex = 22;
            this.labelGeneralSettings.Text = "General Settings";
            this.labelGeneralSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "SharePoint Site:";
            // 
            // labelSharepointSiteValue
            // 
            this.labelSharepointSiteValue.AutoSize = true;
            this.labelSharepointSiteValue.Location = new System.Drawing.Point(96, 41);
            this.labelSharepointSiteValue.Name = "labelSharepointSiteValue";
            this.labelSharepointSiteValue.Size = new System.Drawing.Size(35, 13);
            this.labelSharepointSiteValue.TabIndex = 24;
            this.labelSharepointSiteValue.Text = "label2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Library:";
            // 
            // labelLibraryValue
            // 
            this.labelLibraryValue.AutoSize = true;
            this.labelLibraryValue.Location = new System.Drawing.Point(96, 59);
            this.labelLibraryValue.Name = "labelLibraryValue";
            this.labelLibraryValue.Size = new System.Drawing.Size(41, 13);
            this.labelLibraryValue.TabIndex = 26;
            this.labelLibraryValue.Text = "Library:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Version Type:";
            // 
            // labelVersionTypeValue
            // 
            this.labelVersionTypeValue.AutoSize = true;
            this.labelVersionTypeValue.Location = new System.Drawing.Point(96, 77);
            this.labelVersionTypeValue.Name = "labelVersionTypeValue";
            this.labelVersionTypeValue.Size = new System.Drawing.Size(72, 13);
            this.labelVersionTypeValue.TabIndex = 28;
            this.labelVersionTypeValue.Text = "Version Type:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 29;
            this.label4.Text = "Upload Path:";
            // 
            // labelUploadPathValue
            // 
            this.labelUploadPathValue.AutoSize = true;
            this.labelUploadPathValue.Location = new System.Drawing.Point(96, 95);
            this.labelUploadPathValue.Name = "labelUploadPathValue";
            this.labelUploadPathValue.Size = new System.Drawing.Size(69, 13);
            this.labelUploadPathValue.TabIndex = 30;
            this.labelUploadPathValue.Text = "Upload Path:";
            // 
            // labelAttachments
            // 
            this.labelAttachments.AutoSize = true;
            this.labelAttachments.ForeColor = System.Drawing.Color.Navy;
            this.labelAttachments.Location = new System.Drawing.Point(4, 134);
            this.labelAttachments.Name = "labelAttachments";
            this.labelAttachments.Size = new System.Drawing.Size(66, 13);
            this.labelAttachments.TabIndex = 31;
            this.labelAttachments.Text = "Attachments";
            this.labelAttachments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(4, 151);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 32;
            this.label5.Text = "Project File";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(180, 151);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "Description:";
            // 
            // buttonShowProjectFileMetadata
            // 
            this.buttonShowProjectFileMetadata.Location = new System.Drawing.Point(99, 146);
            this.buttonShowProjectFileMetadata.Name = "buttonShowProjectFileMetadata";
            this.buttonShowProjectFileMetadata.Size = new System.Drawing.Size(75, 22);
            this.buttonShowProjectFileMetadata.TabIndex = 36;
            this.buttonShowProjectFileMetadata.Text = "Properties...";
            this.buttonShowProjectFileMetadata.UseVisualStyleBackColor = true;
            this.buttonShowProjectFileMetadata.Click += new System.EventHandler(this.buttonShowProjectFileMetadata_Click_1);
            // 
            // labelProjectFileDescriptionValue
            // 
            this.labelProjectFileDescriptionValue.AutoSize = true;
            this.labelProjectFileDescriptionValue.Location = new System.Drawing.Point(249, 151);
            this.labelProjectFileDescriptionValue.Name = "labelProjectFileDescriptionValue";
            this.labelProjectFileDescriptionValue.Size = new System.Drawing.Size(35, 13);
            this.labelProjectFileDescriptionValue.TabIndex = 37;
            this.labelProjectFileDescriptionValue.Text = "label7";
            // 
            // labelConfigSetsDescriptionValue
            // 
            this.labelConfigSetsDescriptionValue.AutoSize = true;
            this.labelConfigSetsDescriptionValue.Location = new System.Drawing.Point(249, 176);
            this.labelConfigSetsDescriptionValue.Name = "labelConfigSetsDescriptionValue";
            this.labelConfigSetsDescriptionValue.Size = new System.Drawing.Size(35, 13);
            this.labelConfigSetsDescriptionValue.TabIndex = 41;
            this.labelConfigSetsDescriptionValue.Text = "label7";
            // 
            // buttonConfigSetsMetadata
            // 
            this.buttonConfigSetsMetadata.Location = new System.Drawing.Point(99, 171);
            this.buttonConfigSetsMetadata.Name = "buttonConfigSetsMetadata";
            this.buttonConfigSetsMetadata.Size = new System.Drawing.Size(75, 22);
            this.buttonConfigSetsMetadata.TabIndex = 40;
            this.buttonConfigSetsMetadata.Text = "Properties...";
            this.buttonConfigSetsMetadata.UseVisualStyleBackColor = true;
            this.buttonConfigSetsMetadata.Click += new System.EventHandler(this.buttonConfigSetsMetadata_Click_1);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(180, 176);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 39;
            this.label8.Text = "Description:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(4, 176);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = "ConfigSets File";
            // 
            // attachmentsSummaryUserControl1
            // 
            this.attachmentsSummaryUserControl1.Location = new System.Drawing.Point(2, 254);
            this.attachmentsSummaryUserControl1.Name = "attachmentsSummaryUserControl1";
            this.attachmentsSummaryUserControl1.Size = new System.Drawing.Size(643, 88);
            this.attachmentsSummaryUserControl1.TabIndex = 42;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(4, 235);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 13);
            this.label7.TabIndex = 43;
            this.label7.Text = "Reports";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(4, 112);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 13);
            this.label10.TabIndex = 44;
            this.label10.Text = "Max File Size:";
            // 
            // labelMaxFileSizeValue
            // 
            this.labelMaxFileSizeValue.AutoSize = true;
            this.labelMaxFileSizeValue.Location = new System.Drawing.Point(96, 112);
            this.labelMaxFileSizeValue.Name = "labelMaxFileSizeValue";
            this.labelMaxFileSizeValue.Size = new System.Drawing.Size(41, 13);
            this.labelMaxFileSizeValue.TabIndex = 45;
            this.labelMaxFileSizeValue.Text = "label11";
            // 
            // checkBoxIncludeConfigSets
            // 
            this.checkBoxIncludeConfigSets.AutoSize = true;
            this.checkBoxIncludeConfigSets.Enabled = false;
            this.checkBoxIncludeConfigSets.Location = new System.Drawing.Point(99, 200);
            this.checkBoxIncludeConfigSets.Name = "checkBoxIncludeConfigSets";
            this.checkBoxIncludeConfigSets.Size = new System.Drawing.Size(137, 17);
            this.checkBoxIncludeConfigSets.TabIndex = 46;
            this.checkBoxIncludeConfigSets.Text = "Include ConfigSets File.";
            this.checkBoxIncludeConfigSets.UseVisualStyleBackColor = true;
            // 
            // labelConfigSetsShowMode
            // 
            this.labelConfigSetsShowMode.AutoSize = true;
            this.labelConfigSetsShowMode.Location = new System.Drawing.Point(96, 220);
            this.labelConfigSetsShowMode.Name = "labelConfigSetsShowMode";
            this.labelConfigSetsShowMode.Size = new System.Drawing.Size(41, 13);
            this.labelConfigSetsShowMode.TabIndex = 47;
            this.labelConfigSetsShowMode.Text = "label11";
            // 
            // SummaryScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.labelConfigSetsShowMode);
            this.Controls.Add(this.checkBoxIncludeConfigSets);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labelMaxFileSizeValue);
            this.Controls.Add(this.attachmentsSummaryUserControl1);
            this.Controls.Add(this.labelConfigSetsDescriptionValue);
            this.Controls.Add(this.buttonConfigSetsMetadata);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.labelProjectFileDescriptionValue);
            this.Controls.Add(this.buttonShowProjectFileMetadata);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelAttachments);
            this.Controls.Add(this.labelUploadPathValue);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelVersionTypeValue);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelLibraryValue);
            this.Controls.Add(this.labelGeneralSettings);
            this.Controls.Add(this.labelSharepointSiteValue);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Name = "SummaryScreen";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.labelSharepointSiteValue, 0);
            this.Controls.SetChildIndex(this.labelGeneralSettings, 0);
            this.Controls.SetChildIndex(this.labelLibraryValue, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.labelVersionTypeValue, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.labelUploadPathValue, 0);
            this.Controls.SetChildIndex(this.labelAttachments, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.buttonShowProjectFileMetadata, 0);
            this.Controls.SetChildIndex(this.labelProjectFileDescriptionValue, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.buttonConfigSetsMetadata, 0);
            this.Controls.SetChildIndex(this.labelConfigSetsDescriptionValue, 0);
            this.Controls.SetChildIndex(this.attachmentsSummaryUserControl1, 0);
            this.Controls.SetChildIndex(this.labelMaxFileSizeValue, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.checkBoxIncludeConfigSets, 0);
            this.Controls.SetChildIndex(this.labelConfigSetsShowMode, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelGeneralSettings;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSharepointSiteValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelLibraryValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelVersionTypeValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelUploadPathValue;
        private System.Windows.Forms.Label labelAttachments;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonShowProjectFileMetadata;
        private System.Windows.Forms.Label labelProjectFileDescriptionValue;
        private System.Windows.Forms.Label labelConfigSetsDescriptionValue;
        private System.Windows.Forms.Button buttonConfigSetsMetadata;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private QuaraVo.ui.customizer.AttachmentsSummaryUserControl attachmentsSummaryUserControl1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label labelMaxFileSizeValue;
        private System.Windows.Forms.CheckBox checkBoxIncludeConfigSets;
        private System.Windows.Forms.Label labelConfigSetsShowMode;
    }
}
