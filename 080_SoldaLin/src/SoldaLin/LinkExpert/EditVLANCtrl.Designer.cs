namespace SoldaLin.LinkExpert
{
    partial class EditVLANCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxLable = new System.Windows.Forms.TextBox();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.labelIPVPrefix = new System.Windows.Forms.Label();
            this.textBoxServiceName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownIdMin = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownIdMax = new System.Windows.Forms.NumericUpDown();
            this.labelIdRange = new System.Windows.Forms.Label();
            this.comboBoxColor = new ColorComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdMax)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxLable
            // 
            this.textBoxLable.Location = new System.Drawing.Point(94, 87);
            this.textBoxLable.Name = "textBoxLable";
            this.textBoxLable.Size = new System.Drawing.Size(172, 20);
            this.textBoxLable.TabIndex = 0;
            this.textBoxLable.TextChanged += new System.EventHandler(this.textBoxLable_TextChanged);
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.AutoSize = true;
            this.labelIPAddress.Location = new System.Drawing.Point(15, 89);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(67, 13);
            this.labelIPAddress.TabIndex = 4;
            this.labelIPAddress.Text = "VLAN Label:";
            // 
            // labelIPVPrefix
            // 
            this.labelIPVPrefix.AutoSize = true;
            this.labelIPVPrefix.Location = new System.Drawing.Point(15, 21);
            this.labelIPVPrefix.Name = "labelIPVPrefix";
            this.labelIPVPrefix.Size = new System.Drawing.Size(52, 13);
            this.labelIPVPrefix.TabIndex = 5;
            this.labelIPVPrefix.Text = "VLAN ID:";
            // 
            // textBoxServiceName
            // 
            this.textBoxServiceName.Location = new System.Drawing.Point(94, 54);
            this.textBoxServiceName.Name = "textBoxServiceName";
            this.textBoxServiceName.Size = new System.Drawing.Size(172, 20);
            this.textBoxServiceName.TabIndex = 0;
            this.textBoxServiceName.TextChanged += new System.EventHandler(this.textBoxServiceName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Service Name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "VLAN Color:";
            // 
            // numericUpDownIdMin
            // 
            this.numericUpDownIdMin.Location = new System.Drawing.Point(94, 21);
            this.numericUpDownIdMin.Maximum = new decimal(new int[] { 4096, 0, 0, 0 });
            this.numericUpDownIdMin.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownIdMin.Name = "numericUpDownIdMin";
            this.numericUpDownIdMin.Size = new System.Drawing.Size(63, 20);
            this.numericUpDownIdMin.TabIndex = 8;
            this.numericUpDownIdMin.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownIdMin.ValueChanged += new System.EventHandler(this.numericUpDownIdMin_ValueChanged);
            // 
            // numericUpDownIdMax
            // 
            this.numericUpDownIdMax.Location = new System.Drawing.Point(208, 21);
            this.numericUpDownIdMax.Maximum = new decimal(new int[] { 4096, 0, 0, 0 });
            this.numericUpDownIdMax.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownIdMax.Name = "numericUpDownIdMax";
            this.numericUpDownIdMax.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownIdMax.TabIndex = 9;
            this.numericUpDownIdMax.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownIdMax.ValueChanged += new System.EventHandler(this.numericUpDownIdMax_ValueChanged);
            // 
            // labelIdRange
            // 
            this.labelIdRange.AutoSize = true;
            this.labelIdRange.Location = new System.Drawing.Point(178, 25);
            this.labelIdRange.Name = "labelIdRange";
            this.labelIdRange.Size = new System.Drawing.Size(10, 13);
            this.labelIdRange.TabIndex = 10;
            this.labelIdRange.Text = "-";
            // 
            // comboBoxColor
            // 
            this.comboBoxColor.Extended = false;
            this.comboBoxColor.Location = new System.Drawing.Point(94, 120);
            this.comboBoxColor.Name = "comboBoxColor";
            this.comboBoxColor.SelectedColor = System.Drawing.Color.Black;
            this.comboBoxColor.Size = new System.Drawing.Size(172, 21);
            this.comboBoxColor.TabIndex = 6;
            this.comboBoxColor.ColorChanged += new ColorChangedHandler(this.comboBoxColor_ColorChanged);
            // 
            // EditVLANCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelIdRange);
            this.Controls.Add(this.numericUpDownIdMax);
            this.Controls.Add(this.numericUpDownIdMin);
            this.Controls.Add(this.comboBoxColor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelIPVPrefix);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelIPAddress);
            this.Controls.Add(this.textBoxServiceName);
            this.Controls.Add(this.textBoxLable);
            this.Name = "EditVLANCtrl";
            this.Size = new System.Drawing.Size(281, 168);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIdMax)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxLable;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.Label labelIPVPrefix;
        private System.Windows.Forms.TextBox textBoxServiceName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ColorComboBox comboBoxColor;
        private System.Windows.Forms.NumericUpDown numericUpDownIdMin;
        private System.Windows.Forms.NumericUpDown numericUpDownIdMax;
        private System.Windows.Forms.Label labelIdRange;
    }
}
