namespace SoldaLin
{
    partial class SelectedServicesCtrl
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
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxHWSL = new System.Windows.Forms.ComboBox();
            this.comboBoxHWPSel = new System.Windows.Forms.ComboBox();
            this.comboBoxSWSL = new System.Windows.Forms.ComboBox();
            this.comboBoxSWPSel = new System.Windows.Forms.ComboBox();
            this.labelInstName = new System.Windows.Forms.Label();
            this.labelPath = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.checkBoxRecursive = new System.Windows.Forms.CheckBox();
            this.buttonApplyServices = new System.Windows.Forms.Button();
            this.checkBoxToSelected = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelCategory = new System.Windows.Forms.Label();
            this.checkBoxOverrideExisting = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Path:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(450, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Source:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Hardware Service Level:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(450, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "HW Service Period Length:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 84);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Software Service Level:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(450, 84);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(136, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "SW Service Period Length:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(4, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 20);
            this.label8.TabIndex = 2;
            this.label8.Text = "Selected Device:";
            // 
            // comboBoxHWSL
            // 
            this.comboBoxHWSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHWSL.DropDownWidth = 317;
            this.comboBoxHWSL.FormattingEnabled = true;
            this.comboBoxHWSL.Location = new System.Drawing.Point(151, 54);
            this.comboBoxHWSL.Name = "comboBoxHWSL";
            this.comboBoxHWSL.Size = new System.Drawing.Size(293, 21);
            this.comboBoxHWSL.TabIndex = 3;
            this.comboBoxHWSL.SelectedIndexChanged += new System.EventHandler(this.comboBoxHWSL_SelectedIndexChanged);
            // 
            // comboBoxHWPSel
            // 
            this.comboBoxHWPSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHWPSel.FormattingEnabled = true;
            this.comboBoxHWPSel.Items.AddRange(new object[] {
            "None",
            "1 year",
            "2 years",
            "3 years",
            "4 years",
            "5 years"});
            this.comboBoxHWPSel.Location = new System.Drawing.Point(592, 54);
            this.comboBoxHWPSel.Name = "comboBoxHWPSel";
            this.comboBoxHWPSel.Size = new System.Drawing.Size(71, 21);
            this.comboBoxHWPSel.TabIndex = 3;
            this.comboBoxHWPSel.SelectedIndexChanged += new System.EventHandler(this.comboBoxHWPSel_SelectedIndexChanged);
            // 
            // comboBoxSWSL
            // 
            this.comboBoxSWSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSWSL.FormattingEnabled = true;
            this.comboBoxSWSL.Location = new System.Drawing.Point(151, 81);
            this.comboBoxSWSL.Name = "comboBoxSWSL";
            this.comboBoxSWSL.Size = new System.Drawing.Size(293, 21);
            this.comboBoxSWSL.TabIndex = 3;
            this.comboBoxSWSL.SelectedIndexChanged += new System.EventHandler(this.comboBoxSWSL_SelectedIndexChanged);
            // 
            // comboBoxSWPSel
            // 
            this.comboBoxSWPSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSWPSel.FormattingEnabled = true;
            this.comboBoxSWPSel.Items.AddRange(new object[] {
            "None",
            "1 year",
            "2 years",
            "3 years",
            "4 years",
            "5 years"});
            this.comboBoxSWPSel.Location = new System.Drawing.Point(592, 81);
            this.comboBoxSWPSel.Name = "comboBoxSWPSel";
            this.comboBoxSWPSel.Size = new System.Drawing.Size(71, 21);
            this.comboBoxSWPSel.TabIndex = 3;
            this.comboBoxSWPSel.SelectedIndexChanged += new System.EventHandler(this.comboBoxSWPSel_SelectedIndexChanged);
            // 
            // labelInstName
            // 
            this.labelInstName.AutoSize = true;
            this.labelInstName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInstName.ForeColor = System.Drawing.Color.Blue;
            this.labelInstName.Location = new System.Drawing.Point(147, 5);
            this.labelInstName.Name = "labelInstName";
            this.labelInstName.Size = new System.Drawing.Size(121, 20);
            this.labelInstName.TabIndex = 0;
            this.labelInstName.Text = "Instance Name:";
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(66, 30);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(32, 13);
            this.labelPath.TabIndex = 0;
            this.labelPath.Text = "Path:";
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(510, 30);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(44, 13);
            this.labelSource.TabIndex = 0;
            this.labelSource.Text = "Source:";
            // 
            // checkBoxRecursive
            // 
            this.checkBoxRecursive.AutoSize = true;
            this.checkBoxRecursive.Location = new System.Drawing.Point(669, 56);
            this.checkBoxRecursive.Name = "checkBoxRecursive";
            this.checkBoxRecursive.Size = new System.Drawing.Size(105, 17);
            this.checkBoxRecursive.TabIndex = 4;
            this.checkBoxRecursive.Text = "Apply recursively";
            this.checkBoxRecursive.UseVisualStyleBackColor = true;
            this.checkBoxRecursive.CheckedChanged += new System.EventHandler(this.checkBoxRecursive_CheckedChanged);
            // 
            // buttonApplyServices
            // 
            this.buttonApplyServices.Location = new System.Drawing.Point(693, 108);
            this.buttonApplyServices.Name = "buttonApplyServices";
            this.buttonApplyServices.Size = new System.Drawing.Size(86, 23);
            this.buttonApplyServices.TabIndex = 5;
            this.buttonApplyServices.Text = "Apply Services";
            this.buttonApplyServices.UseVisualStyleBackColor = true;
            this.buttonApplyServices.Click += new System.EventHandler(this.buttonApplyToSons_Click);
            // 
            // checkBoxToSelected
            // 
            this.checkBoxToSelected.AutoSize = true;
            this.checkBoxToSelected.Location = new System.Drawing.Point(669, 83);
            this.checkBoxToSelected.Name = "checkBoxToSelected";
            this.checkBoxToSelected.Size = new System.Drawing.Size(107, 17);
            this.checkBoxToSelected.TabIndex = 6;
            this.checkBoxToSelected.Text = "Apply to selected";
            this.checkBoxToSelected.UseVisualStyleBackColor = true;
            this.checkBoxToSelected.CheckedChanged += new System.EventHandler(this.checkBoxToSelected_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(450, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Category:";
            // 
            // labelCategory
            // 
            this.labelCategory.AutoSize = true;
            this.labelCategory.Location = new System.Drawing.Point(510, 10);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new System.Drawing.Size(52, 13);
            this.labelCategory.TabIndex = 7;
            this.labelCategory.Text = "Category:";
            // 
            // checkBoxOverrideExisting
            // 
            this.checkBoxOverrideExisting.AutoSize = true;
            this.checkBoxOverrideExisting.Location = new System.Drawing.Point(669, 29);
            this.checkBoxOverrideExisting.Name = "checkBoxOverrideExisting";
            this.checkBoxOverrideExisting.Size = new System.Drawing.Size(104, 17);
            this.checkBoxOverrideExisting.TabIndex = 8;
            this.checkBoxOverrideExisting.Text = "Override existing";
            this.checkBoxOverrideExisting.UseVisualStyleBackColor = true;
            // 
            // SelectedServicesCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.checkBoxOverrideExisting);
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxToSelected);
            this.Controls.Add(this.buttonApplyServices);
            this.Controls.Add(this.checkBoxRecursive);
            this.Controls.Add(this.comboBoxSWPSel);
            this.Controls.Add(this.comboBoxSWSL);
            this.Controls.Add(this.comboBoxHWPSel);
            this.Controls.Add(this.comboBoxHWSL);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelInstName);
            this.Name = "SelectedServicesCtrl";
            this.Size = new System.Drawing.Size(793, 140);
            this.ResumeLayout(false);
            this.PerformLayout();
            if (comboBoxHWSL.SelectedItem == null || comboBoxSWSL.SelectedItem == null)
                buttonApplyServices.Enabled = false;
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxHWSL;
        private System.Windows.Forms.ComboBox comboBoxHWPSel;
        private System.Windows.Forms.ComboBox comboBoxSWSL;
        private System.Windows.Forms.ComboBox comboBoxSWPSel;
        private System.Windows.Forms.Label labelInstName;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.CheckBox checkBoxRecursive;
        private System.Windows.Forms.Button buttonApplyServices;
        private System.Windows.Forms.CheckBox checkBoxToSelected;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.CheckBox checkBoxOverrideExisting;
    }
}
