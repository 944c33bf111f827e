namespace SharePointConnector.ui.customizer
{
  partial class GeneralSettingsScreen
  {
    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonGoSharePointURL = new System.Windows.Forms.Button();
      this.textBoxSharePointSiteURL = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.comboBoxVersionsType = new System.Windows.Forms.ComboBox();
      this.comboBoxLibraries = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.uploadPathBuilderUserControl1 = new QuaraVo.ui.customizer.UploadPathBuilderUserControl();
      this.buttonAddAttribute = new System.Windows.Forms.Button();
      this.textBoxNewAttribute = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.labelSharePointSite = new System.Windows.Forms.Label();
      this.labelDefaultDocumentLibrary = new System.Windows.Forms.Label();
      this.labelDesignXpertAttributes = new System.Windows.Forms.Label();
      this.labelUploadPathBuilder = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.numericUpDownStorageSize = new System.Windows.Forms.NumericUpDown();
      this.label6 = new System.Windows.Forms.Label();
      this.labelWarnToSelectLibrary = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageSize)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonGoSharePointURL
      // 
      this.buttonGoSharePointURL.Location = new System.Drawing.Point(339, 42);
      this.buttonGoSharePointURL.Name = "buttonGoSharePointURL";
      this.buttonGoSharePointURL.Size = new System.Drawing.Size(50, 23);
      this.buttonGoSharePointURL.TabIndex = 2;
      this.buttonGoSharePointURL.Text = "Login";
      this.buttonGoSharePointURL.UseVisualStyleBackColor = true;
      this.buttonGoSharePointURL.Click += new System.EventHandler(this.buttonGoSharePointURL_Click);
      // 
      // textBoxSharePointSiteURL
      // 
      this.textBoxSharePointSiteURL.ForeColor = System.Drawing.Color.Navy;
      this.textBoxSharePointSiteURL.Location = new System.Drawing.Point(45, 44);
      this.textBoxSharePointSiteURL.Name = "textBoxSharePointSiteURL";
      this.textBoxSharePointSiteURL.Size = new System.Drawing.Size(288, 20);
      this.textBoxSharePointSiteURL.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(7, 47);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(32, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "URL:";
      // 
      // comboBoxVersionsType
      // 
      this.comboBoxVersionsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxVersionsType.FormattingEnabled = true;
      this.comboBoxVersionsType.Location = new System.Drawing.Point(87, 115);
      this.comboBoxVersionsType.Name = "comboBoxVersionsType";
      this.comboBoxVersionsType.Size = new System.Drawing.Size(168, 21);
      this.comboBoxVersionsType.TabIndex = 3;
      // 
      // comboBoxLibraries
      // 
      this.comboBoxLibraries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxLibraries.FormattingEnabled = true;
      this.comboBoxLibraries.Location = new System.Drawing.Point(87, 88);
      this.comboBoxLibraries.Name = "comboBoxLibraries";
      this.comboBoxLibraries.Size = new System.Drawing.Size(168, 21);
      this.comboBoxLibraries.TabIndex = 2;
      this.comboBoxLibraries.SelectedIndexChanged += new System.EventHandler(this.comboBoxLibraries_SelectedIndexChanged);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(7, 118);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(72, 13);
      this.label3.TabIndex = 1;
      this.label3.Text = "Version Type:";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(7, 91);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(74, 13);
      this.label2.TabIndex = 0;
      this.label2.Text = "Select Library:";
      // 
      // uploadPathBuilderUserControl1
      // 
      this.uploadPathBuilderUserControl1.Location = new System.Drawing.Point(10, 239);
      this.uploadPathBuilderUserControl1.Name = "uploadPathBuilderUserControl1";
      this.uploadPathBuilderUserControl1.Size = new System.Drawing.Size(622, 194);
      this.uploadPathBuilderUserControl1.TabIndex = 0;
      // 
      // buttonAddAttribute
      // 
      this.buttonAddAttribute.Location = new System.Drawing.Point(339, 188);
      this.buttonAddAttribute.Name = "buttonAddAttribute";
      this.buttonAddAttribute.Size = new System.Drawing.Size(50, 23);
      this.buttonAddAttribute.TabIndex = 2;
      this.buttonAddAttribute.Text = "Add";
      this.buttonAddAttribute.UseVisualStyleBackColor = true;
      this.buttonAddAttribute.Click += new System.EventHandler(this.buttonAddAttribute_Click);
      // 
      // textBoxNewAttribute
      // 
      this.textBoxNewAttribute.Location = new System.Drawing.Point(148, 191);
      this.textBoxNewAttribute.Name = "textBoxNewAttribute";
      this.textBoxNewAttribute.Size = new System.Drawing.Size(185, 20);
      this.textBoxNewAttribute.TabIndex = 1;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(7, 194);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(135, 13);
      this.label4.TabIndex = 0;
      this.label4.Text = "New DesignXpert Attribute:";
      // 
      // labelSharePointSite
      // 
      this.labelSharePointSite.AutoSize = true;
      this.labelSharePointSite.ForeColor = System.Drawing.Color.Navy;
      this.labelSharePointSite.Location = new System.Drawing.Point(7, 24);
      this.labelSharePointSite.Name = "labelSharePointSite";
      this.labelSharePointSite.Size = new System.Drawing.Size(80, 13);
      this.labelSharePointSite.TabIndex = 26;
      this.labelSharePointSite.Text = "SharePoint Site";
      // 
      // labelDefaultDocumentLibrary
      // 
      this.labelDefaultDocumentLibrary.AutoSize = true;
      this.labelDefaultDocumentLibrary.ForeColor = System.Drawing.Color.Navy;
      this.labelDefaultDocumentLibrary.Location = new System.Drawing.Point(7, 70);
      this.labelDefaultDocumentLibrary.Name = "labelDefaultDocumentLibrary";
      this.labelDefaultDocumentLibrary.Size = new System.Drawing.Size(127, 13);
      this.labelDefaultDocumentLibrary.TabIndex = 27;
      this.labelDefaultDocumentLibrary.Text = "Default Document Library";
      // 
      // labelDesignXpertAttributes
      // 
      this.labelDesignXpertAttributes.AutoSize = true;
      this.labelDesignXpertAttributes.ForeColor = System.Drawing.Color.Navy;
      this.labelDesignXpertAttributes.Location = new System.Drawing.Point(7, 168);
      this.labelDesignXpertAttributes.Name = "labelDesignXpertAttributes";
      this.labelDesignXpertAttributes.Size = new System.Drawing.Size(112, 13);
      this.labelDesignXpertAttributes.TabIndex = 28;
      this.labelDesignXpertAttributes.Text = "DesignXpert Attributes";
      // 
      // labelUploadPathBuilder
      // 
      this.labelUploadPathBuilder.AutoSize = true;
      this.labelUploadPathBuilder.ForeColor = System.Drawing.Color.Navy;
      this.labelUploadPathBuilder.Location = new System.Drawing.Point(7, 223);
      this.labelUploadPathBuilder.Name = "labelUploadPathBuilder";
      this.labelUploadPathBuilder.Size = new System.Drawing.Size(101, 13);
      this.labelUploadPathBuilder.TabIndex = 29;
      this.labelUploadPathBuilder.Text = "Upload Path Builder";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(153, 144);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(26, 13);
      this.label7.TabIndex = 32;
      this.label7.Text = "MB.";
      // 
      // numericUpDownStorageSize
      // 
      this.numericUpDownStorageSize.Location = new System.Drawing.Point(87, 142);
      this.numericUpDownStorageSize.Name = "numericUpDownStorageSize";
      this.numericUpDownStorageSize.Size = new System.Drawing.Size(60, 20);
      this.numericUpDownStorageSize.TabIndex = 30;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(7, 144);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(67, 13);
      this.label6.TabIndex = 31;
      this.label6.Text = "Max file size:";
      // 
      // labelWarnToSelectLibrary
      // 
      this.labelWarnToSelectLibrary.AutoSize = true;
      this.labelWarnToSelectLibrary.ForeColor = System.Drawing.Color.Red;
      this.labelWarnToSelectLibrary.Location = new System.Drawing.Point(261, 91);
      this.labelWarnToSelectLibrary.Name = "labelWarnToSelectLibrary";
      this.labelWarnToSelectLibrary.Size = new System.Drawing.Size(179, 13);
      this.labelWarnToSelectLibrary.TabIndex = 33;
      this.labelWarnToSelectLibrary.Text = "Note: You must select default library.";
      this.labelWarnToSelectLibrary.Visible = false;
      // 
      // GeneralSettingsScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Controls.Add(this.labelWarnToSelectLibrary);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.numericUpDownStorageSize);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.uploadPathBuilderUserControl1);
      this.Controls.Add(this.labelUploadPathBuilder);
      this.Controls.Add(this.buttonAddAttribute);
      this.Controls.Add(this.labelDesignXpertAttributes);
      this.Controls.Add(this.textBoxNewAttribute);
      this.Controls.Add(this.comboBoxVersionsType);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.labelDefaultDocumentLibrary);
      this.Controls.Add(this.comboBoxLibraries);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.labelSharePointSite);
      this.Controls.Add(this.buttonGoSharePointURL);
      this.Controls.Add(this.textBoxSharePointSiteURL);
      this.Controls.Add(this.label1);
      this.Name = "GeneralSettingsScreen";
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.textBoxSharePointSiteURL, 0);
      this.Controls.SetChildIndex(this.buttonGoSharePointURL, 0);
      this.Controls.SetChildIndex(this.labelSharePointSite, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.label3, 0);
      this.Controls.SetChildIndex(this.comboBoxLibraries, 0);
      this.Controls.SetChildIndex(this.labelDefaultDocumentLibrary, 0);
      this.Controls.SetChildIndex(this.label4, 0);
      this.Controls.SetChildIndex(this.comboBoxVersionsType, 0);
      this.Controls.SetChildIndex(this.textBoxNewAttribute, 0);
      this.Controls.SetChildIndex(this.labelDesignXpertAttributes, 0);
      this.Controls.SetChildIndex(this.buttonAddAttribute, 0);
      this.Controls.SetChildIndex(this.labelUploadPathBuilder, 0);
      this.Controls.SetChildIndex(this.uploadPathBuilderUserControl1, 0);
      this.Controls.SetChildIndex(this.label6, 0);
      this.Controls.SetChildIndex(this.numericUpDownStorageSize, 0);
      this.Controls.SetChildIndex(this.label7, 0);
      this.Controls.SetChildIndex(this.labelWarnToSelectLibrary, 0);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageSize)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button buttonGoSharePointURL;
    private System.Windows.Forms.TextBox textBoxSharePointSiteURL;
    private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxVersionsType;
        private System.Windows.Forms.ComboBox comboBoxLibraries;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonAddAttribute;
        private System.Windows.Forms.TextBox textBoxNewAttribute;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelSharePointSite;
        private System.Windows.Forms.Label labelDefaultDocumentLibrary;
        private System.Windows.Forms.Label labelDesignXpertAttributes;
        private System.Windows.Forms.Label labelUploadPathBuilder;
        private QuaraVo.ui.customizer.UploadPathBuilderUserControl uploadPathBuilderUserControl1;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.NumericUpDown numericUpDownStorageSize;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelWarnToSelectLibrary;
    }
}
