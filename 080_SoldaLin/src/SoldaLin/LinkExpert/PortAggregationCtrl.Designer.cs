namespace SoldaLin.LinkExpert
{
    partial class PortAggregationCtrl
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
        	this.comboBoxAggregGroup = new System.Windows.Forms.ComboBox();
        	this.labelAggrGroup = new System.Windows.Forms.Label();
        	this.checkBoxAggregation = new System.Windows.Forms.CheckBox();
        	this.SuspendLayout();
        	// 
        	// comboBoxAggregGroup
        	// 
        	this.comboBoxAggregGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.comboBoxAggregGroup.FormattingEnabled = true;
        	this.comboBoxAggregGroup.Location = new System.Drawing.Point(50, 31);
        	this.comboBoxAggregGroup.Name = "comboBoxAggregGroup";
        	this.comboBoxAggregGroup.Size = new System.Drawing.Size(217, 21);
        	this.comboBoxAggregGroup.TabIndex = 5;
        	this.comboBoxAggregGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxAggregGroup_SelectedIndexChanged);
        	// 
        	// labelAggrGroup
        	// 
        	this.labelAggrGroup.AutoSize = true;
        	this.labelAggrGroup.Location = new System.Drawing.Point(5, 37);
        	this.labelAggrGroup.Name = "labelAggrGroup";
        	this.labelAggrGroup.Size = new System.Drawing.Size(39, 13);
        	this.labelAggrGroup.TabIndex = 6;
        	this.labelAggrGroup.Text = "Group:";
        	// 
        	// checkBoxAggregation
        	// 
        	this.checkBoxAggregation.AutoSize = true;
        	this.checkBoxAggregation.Checked = true;
        	this.checkBoxAggregation.CheckState = System.Windows.Forms.CheckState.Indeterminate;
        	this.checkBoxAggregation.Location = new System.Drawing.Point(5, 8);
        	this.checkBoxAggregation.Name = "checkBoxAggregation";
        	this.checkBoxAggregation.Size = new System.Drawing.Size(83, 17);
        	this.checkBoxAggregation.TabIndex = 2;
        	this.checkBoxAggregation.Text = "Aggregation";
        	this.checkBoxAggregation.UseVisualStyleBackColor = true;
        	this.checkBoxAggregation.CheckedChanged += new System.EventHandler(this.checkBoxAggregation_CheckedChanged);
        	// 
        	// PortAggregationCtrl
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.checkBoxAggregation);
        	this.Controls.Add(this.comboBoxAggregGroup);
        	this.Controls.Add(this.labelAggrGroup);
        	this.Name = "PortAggregationCtrl";
        	this.Size = new System.Drawing.Size(274, 59);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxAggregGroup;
        private System.Windows.Forms.Label labelAggrGroup;
        private System.Windows.Forms.CheckBox checkBoxAggregation;
    }
}
