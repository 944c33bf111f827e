namespace Solbetia.NnetUI.Apply_Discounts
{
    partial class DiscountFieldsCtrl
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
			this.panel2 = new System.Windows.Forms.Panel();
			this.labelCtrl = new System.Windows.Forms.GroupBox();
			this.comboBoxVendor = new System.Windows.Forms.ComboBox();
			this.labelVendor = new System.Windows.Forms.Label();
			this.buttonApply = new System.Windows.Forms.Button();
			this.discountHardwreCtrl = new DiscountField();
			this.discountSoftwareCtrl = new DiscountField();
			this.discountServiceCtrl = new DiscountField();
			this.discountSubscriptionCtrl = new DiscountField();
			this.panel2.SuspendLayout();
			this.labelCtrl.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.labelCtrl);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(905, 80);
			this.panel2.TabIndex = 31;
			// 
			// labelCtrl
			// 
			this.labelCtrl.Controls.Add(this.comboBoxVendor);
			this.labelCtrl.Controls.Add(this.labelVendor);
			this.labelCtrl.Controls.Add(this.buttonApply);
			this.labelCtrl.Controls.Add(this.discountHardwreCtrl);
			this.labelCtrl.Controls.Add(this.discountSoftwareCtrl);
			this.labelCtrl.Controls.Add(this.discountServiceCtrl);
			this.labelCtrl.Controls.Add(this.discountSubscriptionCtrl);
			this.labelCtrl.Location = new System.Drawing.Point(10, 8);
			this.labelCtrl.Name = "labelCtrl";
			this.labelCtrl.Size = new System.Drawing.Size(853, 64);
			this.labelCtrl.TabIndex = 17;
			this.labelCtrl.TabStop = false;
			this.labelCtrl.Text = "Global Setting Discount";
			// 
			// comboBoxVendor
			// 
			this.comboBoxVendor.BackColor = System.Drawing.SystemColors.Window;
			this.comboBoxVendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVendor.FormattingEnabled = true;
			this.comboBoxVendor.Location = new System.Drawing.Point(99, 25);
			this.comboBoxVendor.Name = "comboBoxVendor";
			this.comboBoxVendor.Size = new System.Drawing.Size(111, 21);
			this.comboBoxVendor.TabIndex = 76;
			this.comboBoxVendor.SelectedIndexChanged += new System.EventHandler(this.comboBoxVendor_SelectedIndexChanged);
			// 
			// labelVendor
			// 
			this.labelVendor.AutoSize = true;
			this.labelVendor.Location = new System.Drawing.Point(16, 28);
			this.labelVendor.Name = "labelVendor";
			this.labelVendor.Size = new System.Drawing.Size(81, 13);
			this.labelVendor.TabIndex = 75;
			this.labelVendor.Text = "Product Vendor";
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(758, 23);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(75, 23);
			this.buttonApply.TabIndex = 14;
			this.buttonApply.Text = "Apply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// discountHardwreCtrl
			//
			this.discountHardwreCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.discountHardwreCtrl.Discount = 0F;
			this.discountHardwreCtrl.InstanceName = "label1";
			this.discountHardwreCtrl.Location = new System.Drawing.Point(233, 18);
			this.discountHardwreCtrl.Name = "discountHardwreCtrl";
			this.discountHardwreCtrl.Size = new System.Drawing.Size(120, 38);
			this.discountHardwreCtrl.TabIndex = 11;
			// 
			// discountSoftwareCtrl
			//
			this.discountSoftwareCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.discountSoftwareCtrl.Discount = 0F;
			this.discountSoftwareCtrl.InstanceName = "label1";
			this.discountSoftwareCtrl.Location = new System.Drawing.Point(359, 18);
			this.discountSoftwareCtrl.Name = "discountSoftwareCtrl";
			this.discountSoftwareCtrl.Size = new System.Drawing.Size(120, 38);
			this.discountSoftwareCtrl.TabIndex = 12;
			// 
			// discountServiceCtrl
			//
			this.discountServiceCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.discountServiceCtrl.Discount = 0F;
			this.discountServiceCtrl.InstanceName = "label1";
			this.discountServiceCtrl.Location = new System.Drawing.Point(485, 18);
			this.discountServiceCtrl.Name = "discountServiceCtrl";
			this.discountServiceCtrl.Size = new System.Drawing.Size(120, 38);
			this.discountServiceCtrl.TabIndex = 13;
			// 
			// discountSubscriptionCtrl
			//
			this.discountSubscriptionCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.discountSubscriptionCtrl.Discount = 0F;
			this.discountSubscriptionCtrl.InstanceName = "label1";
			this.discountSubscriptionCtrl.Location = new System.Drawing.Point(611, 18);
			this.discountSubscriptionCtrl.Name = "discountSubscriptionCtrl";
			this.discountSubscriptionCtrl.Size = new System.Drawing.Size(140, 38);
			this.discountSubscriptionCtrl.TabIndex = 13;
			// 
			// DiscountFieldsCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Name = "DiscountFieldsCtrl";
			this.Size = new System.Drawing.Size(905, 80);
			this.panel2.ResumeLayout(false);
			this.labelCtrl.ResumeLayout(false);
			this.labelCtrl.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox labelCtrl;
        private DiscountField discountHardwreCtrl;
        private DiscountField discountSoftwareCtrl;
        private DiscountField discountServiceCtrl;
        private DiscountField discountSubscriptionCtrl;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.ComboBox comboBoxVendor;
        private System.Windows.Forms.Label labelVendor;
    }
}
