namespace SoldaLin.Find
{
	partial class FindInLibCtrl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelFindIn;
		public System.Windows.Forms.CheckBox checkBoxDevices;
		public System.Windows.Forms.CheckBox checkBoxSpares;
		public System.Windows.Forms.CheckBox checkBoxServices;
		public System.Windows.Forms.CheckBox checkBoxComponents;
		private ZenviNo.MultiSelectCombo multiSelectCombo1;
		private System.Windows.Forms.Label labelFindIn;
		public System.Windows.Forms.CheckBox checkBoxRefurbished;
		public System.Windows.Forms.CheckBox checkBoxEOL;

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
			this.checkBoxDevices = new System.Windows.Forms.CheckBox();
			this.checkBoxSpares = new System.Windows.Forms.CheckBox();
			this.checkBoxServices = new System.Windows.Forms.CheckBox();
			this.checkBoxComponents = new System.Windows.Forms.CheckBox();
			this.panelFindIn = new System.Windows.Forms.Panel();
			this.checkBoxRefurbished = new System.Windows.Forms.CheckBox();
			this.labelFindIn = new System.Windows.Forms.Label();
			this.checkBoxEOL = new System.Windows.Forms.CheckBox();
			this.multiSelectCombo1 = new ZenviNo.MultiSelectCombo();
			this.panelFindIn.SuspendLayout();
			this.SuspendLayout();
			//
			// checkBoxDevices
			//
			this.checkBoxDevices.AutoSize = true;
			this.checkBoxDevices.Location = new System.Drawing.Point(10, 25);
			this.checkBoxDevices.Name = "checkBoxDevices";
			this.checkBoxDevices.Size = new System.Drawing.Size(65, 17);
			this.checkBoxDevices.TabIndex = 0;
			this.checkBoxDevices.Text = "Devices";
			this.checkBoxDevices.UseVisualStyleBackColor = true;
			this.checkBoxDevices.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			//
			// checkBoxSpares
			//
			this.checkBoxSpares.AutoSize = true;
			this.checkBoxSpares.Location = new System.Drawing.Point(10, 48);
			this.checkBoxSpares.Name = "checkBoxSpares";
			this.checkBoxSpares.Size = new System.Drawing.Size(59, 17);
			this.checkBoxSpares.TabIndex = 1;
			this.checkBoxSpares.Text = "Spares";
			this.checkBoxSpares.UseVisualStyleBackColor = true;
			this.checkBoxSpares.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			//
			// checkBoxServices
			//
			this.checkBoxServices.AutoSize = true;
			this.checkBoxServices.Location = new System.Drawing.Point(99, 25);
			this.checkBoxServices.Name = "checkBoxServices";
			this.checkBoxServices.Size = new System.Drawing.Size(67, 17);
			this.checkBoxServices.TabIndex = 2;
			this.checkBoxServices.Text = "Services";
			this.checkBoxServices.UseVisualStyleBackColor = true;
			this.checkBoxServices.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			//
			// checkBoxComponents
			//
			this.checkBoxComponents.AutoSize = true;
			this.checkBoxComponents.Location = new System.Drawing.Point(10, 71);
			this.checkBoxComponents.Name = "checkBoxComponents";
			this.checkBoxComponents.Size = new System.Drawing.Size(85, 17);
			this.checkBoxComponents.TabIndex = 3;
			this.checkBoxComponents.Text = "Components";
			this.checkBoxComponents.UseVisualStyleBackColor = true;
			this.checkBoxComponents.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			//
			// panelFindIn
			//
			this.panelFindIn.AutoSize = true;
			this.panelFindIn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelFindIn.Controls.Add(this.checkBoxEOL);
			this.panelFindIn.Controls.Add(this.checkBoxRefurbished);
			this.panelFindIn.Controls.Add(this.labelFindIn);
			this.panelFindIn.Controls.Add(this.multiSelectCombo1);
			this.panelFindIn.Controls.Add(this.checkBoxServices);
			this.panelFindIn.Controls.Add(this.checkBoxComponents);
			this.panelFindIn.Controls.Add(this.checkBoxDevices);
			this.panelFindIn.Controls.Add(this.checkBoxSpares);
			this.panelFindIn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFindIn.Location = new System.Drawing.Point(0, 0);
			this.panelFindIn.Name = "panelFindIn";
			this.panelFindIn.Size = new System.Drawing.Size(258, 130);
			this.panelFindIn.TabIndex = 5;
			this.panelFindIn.Text = "Find In";
			//
			// checkBoxRefurbished
			//
			this.checkBoxRefurbished.AutoSize = true;
			this.checkBoxRefurbished.Location = new System.Drawing.Point(99, 48);
			this.checkBoxRefurbished.Name = "checkBoxRefurbished";
			this.checkBoxRefurbished.Size = new System.Drawing.Size(83, 17);
			this.checkBoxRefurbished.TabIndex = 6;
			this.checkBoxRefurbished.Text = "Refurbished";
			this.checkBoxRefurbished.UseVisualStyleBackColor = true;
			this.checkBoxRefurbished.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			//
			// labelFindIn
			//
			this.labelFindIn.AutoSize = true;
			this.labelFindIn.Location = new System.Drawing.Point(3, 4);
			this.labelFindIn.Name = "labelFindIn";
			this.labelFindIn.Size = new System.Drawing.Size(42, 13);
			this.labelFindIn.TabIndex = 5;
			this.labelFindIn.Text = "Find In:";
			//
			// checkBoxEOL
			//
			this.checkBoxEOL.AutoSize = true;
			this.checkBoxEOL.Location = new System.Drawing.Point(99, 71);
			this.checkBoxEOL.Name = "checkBoxEOL";
			this.checkBoxEOL.Size = new System.Drawing.Size(47, 17);
			this.checkBoxEOL.TabIndex = 7;
			this.checkBoxEOL.Text = "EOL";
			this.checkBoxEOL.UseVisualStyleBackColor = true;
			this.checkBoxEOL.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			//
			// multiSelectCombo1
			//
			this.multiSelectCombo1.Caption = "Vendors";
			this.multiSelectCombo1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.multiSelectCombo1.DropDownHeight = 1;
			this.multiSelectCombo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.multiSelectCombo1.FormattingEnabled = true;
			this.multiSelectCombo1.IntegralHeight = false;
			this.multiSelectCombo1.Location = new System.Drawing.Point(9, 102);
			this.multiSelectCombo1.Name = "multiSelectCombo1";
			this.multiSelectCombo1.Size = new System.Drawing.Size(245, 21);
			this.multiSelectCombo1.TabIndex = 4;
			this.multiSelectCombo1.ItemChecked += new ZenviNo.MultiSelectCombo.EventComboItemChecked(this.ComboBoxCheckedChanged);
			//
			// FindInLibCtrl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelFindIn);
			this.Name = "FindInLibCtrl";
			this.Size = new System.Drawing.Size(258, 130);
			this.panelFindIn.ResumeLayout(false);
			this.panelFindIn.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
