namespace SharePointConnectorDesktopUtils.ui.customizer
{
    partial class AutomaticPublishLocationUserControl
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
            this.labelWarnToSelectLibrary = new System.Windows.Forms.Label();
            this.uploadPathBuilderUserControl1 = new QuaraVo.ui.customizer.UploadPathBuilderUserControl();
            this.labelUploadPathBuilder = new System.Windows.Forms.Label();
            this.buttonAddAttribute = new System.Windows.Forms.Button();
            this.labelDesignXpertAttributes = new System.Windows.Forms.Label();
            this.textBoxNewAttribute = new System.Windows.Forms.TextBox();
            this.comboBoxVersionsType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxLibraries = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAddMissingAttributes = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelWarnToSelectLibrary
            // 
            this.labelWarnToSelectLibrary.AutoSize = true;
            this.labelWarnToSelectLibrary.ForeColor = System.Drawing.Color.Red;
            this.labelWarnToSelectLibrary.Location = new System.Drawing.Point(284, 4);
            this.labelWarnToSelectLibrary.Name = "labelWarnToSelectLibrary";
            this.labelWarnToSelectLibrary.Size = new System.Drawing.Size(179, 13);
            this.labelWarnToSelectLibrary.TabIndex = 44;
            this.labelWarnToSelectLibrary.Text = "Note: You must select default library.";
            this.labelWarnToSelectLibrary.Visible = false;
            // 
            // uploadPathBuilderUserControl1
            // 
            this.uploadPathBuilderUserControl1.Location = new System.Drawing.Point(4, 130);
            this.uploadPathBuilderUserControl1.Name = "uploadPathBuilderUserControl1";
            this.uploadPathBuilderUserControl1.Size = new System.Drawing.Size(622, 187);
            this.uploadPathBuilderUserControl1.TabIndex = 35;
            // 
            // labelUploadPathBuilder
            // 
            this.labelUploadPathBuilder.AutoSize = true;
            this.labelUploadPathBuilder.ForeColor = System.Drawing.Color.Navy;
            this.labelUploadPathBuilder.Location = new System.Drawing.Point(1, 114);
            this.labelUploadPathBuilder.Name = "labelUploadPathBuilder";
            this.labelUploadPathBuilder.Size = new System.Drawing.Size(101, 13);
            this.labelUploadPathBuilder.TabIndex = 43;
            this.labelUploadPathBuilder.Text = "Upload Path Builder";
            // 
            // buttonAddAttribute
            // 
            this.buttonAddAttribute.Location = new System.Drawing.Point(333, 68);
            this.buttonAddAttribute.Name = "buttonAddAttribute";
            this.buttonAddAttribute.Size = new System.Drawing.Size(50, 23);
            this.buttonAddAttribute.TabIndex = 40;
            this.buttonAddAttribute.Text = "Add";
            this.buttonAddAttribute.UseVisualStyleBackColor = true;
            this.buttonAddAttribute.Click += new System.EventHandler(this.buttonAddAttribute_Click);
            // 
            // labelDesignXpertAttributes
            // 
            this.labelDesignXpertAttributes.AutoSize = true;
            this.labelDesignXpertAttributes.ForeColor = System.Drawing.Color.Navy;
            this.labelDesignXpertAttributes.Location = new System.Drawing.Point(1, 55);
            this.labelDesignXpertAttributes.Name = "labelDesignXpertAttributes";
            this.labelDesignXpertAttributes.Size = new System.Drawing.Size(112, 13);
            this.labelDesignXpertAttributes.TabIndex = 42;
            this.labelDesignXpertAttributes.Text = "DesignXpert Attributes";
            // 
            // textBoxNewAttribute
            // 
            this.textBoxNewAttribute.Location = new System.Drawing.Point(142, 71);
            this.textBoxNewAttribute.Name = "textBoxNewAttribute";
            this.textBoxNewAttribute.Size = new System.Drawing.Size(185, 20);
            this.textBoxNewAttribute.TabIndex = 37;
            // 
            // comboBoxVersionsType
            // 
            this.comboBoxVersionsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVersionsType.FormattingEnabled = true;
            this.comboBoxVersionsType.Location = new System.Drawing.Point(110, 28);
            this.comboBoxVersionsType.Name = "comboBoxVersionsType";
            this.comboBoxVersionsType.Size = new System.Drawing.Size(168, 21);
            this.comboBoxVersionsType.TabIndex = 41;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(135, 13);
            this.label4.TabIndex = 34;
            this.label4.Text = "New DesignXpert Attribute:";
            // 
            // comboBoxLibraries
            // 
            this.comboBoxLibraries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLibraries.FormattingEnabled = true;
            this.comboBoxLibraries.Location = new System.Drawing.Point(110, 1);
            this.comboBoxLibraries.Name = "comboBoxLibraries";
            this.comboBoxLibraries.Size = new System.Drawing.Size(168, 21);
            this.comboBoxLibraries.TabIndex = 39;
            this.comboBoxLibraries.SelectedIndexChanged += new System.EventHandler(this.comboBoxLibraries_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 38;
            this.label3.Text = "Version Type:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 36;
            this.label2.Text = "Select Library:";
            // 
            // checkBoxAddMissingAttributes
            // 
            this.checkBoxAddMissingAttributes.AutoSize = true;
            this.checkBoxAddMissingAttributes.CheckAlign = System.Drawing.ContentAlignment.TopRight;
            this.checkBoxAddMissingAttributes.Location = new System.Drawing.Point(0, 95);
            this.checkBoxAddMissingAttributes.Name = "checkBoxAddMissingAttributes";
            this.checkBoxAddMissingAttributes.Size = new System.Drawing.Size(175, 17);
            this.checkBoxAddMissingAttributes.TabIndex = 45;
            this.checkBoxAddMissingAttributes.Text = "Add missing attributes to project";
            this.checkBoxAddMissingAttributes.UseVisualStyleBackColor = true;
            // 
            // AutomaticPublishLocationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxAddMissingAttributes);
            this.Controls.Add(this.labelWarnToSelectLibrary);
            this.Controls.Add(this.uploadPathBuilderUserControl1);
            this.Controls.Add(this.labelUploadPathBuilder);
            this.Controls.Add(this.buttonAddAttribute);
            this.Controls.Add(this.labelDesignXpertAttributes);
            this.Controls.Add(this.textBoxNewAttribute);
            this.Controls.Add(this.comboBoxVersionsType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxLibraries);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Name = "AutomaticPublishLocationUserControl";
            this.Size = new System.Drawing.Size(640, 329);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelWarnToSelectLibrary;
        private QuaraVo.ui.customizer.UploadPathBuilderUserControl uploadPathBuilderUserControl1;
        private System.Windows.Forms.Label labelUploadPathBuilder;
        private System.Windows.Forms.Button buttonAddAttribute;
        private System.Windows.Forms.Label labelDesignXpertAttributes;
        private System.Windows.Forms.TextBox textBoxNewAttribute;
        private System.Windows.Forms.ComboBox comboBoxVersionsType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxLibraries;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxAddMissingAttributes;
    }
}
