namespace SoldaLin.Find
{
	partial class FindInProjFavCtrl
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
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.checkBoxVendor = new System.Windows.Forms.CheckBox();
            this.checkBoxDescription = new System.Windows.Forms.CheckBox();
            this.checkBoxPartNum = new System.Windows.Forms.CheckBox();
            this.checkBoxHostName = new System.Windows.Forms.CheckBox();
            this.checkBoxIPAddrMask = new System.Windows.Forms.CheckBox();
            this.checkBoxMAC = new System.Windows.Forms.CheckBox();
            this.panelFindInProject = new System.Windows.Forms.Panel();
            this.labelFindIn = new System.Windows.Forms.Label();
            this.panelFindInProject.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxName
            // 
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Location = new System.Drawing.Point(10, 25);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(54, 17);
            this.checkBoxName.TabIndex = 1;
            this.checkBoxName.Text = "Name";
            this.checkBoxName.UseVisualStyleBackColor = true;
            this.checkBoxName.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
            // 
            // checkBoxVendor
            // 
            this.checkBoxVendor.AutoSize = true;
            this.checkBoxVendor.Location = new System.Drawing.Point(10, 48);
            this.checkBoxVendor.Name = "checkBoxVendor";
            this.checkBoxVendor.Size = new System.Drawing.Size(60, 17);
            this.checkBoxVendor.TabIndex = 2;
            this.checkBoxVendor.Text = "Vendor";
            this.checkBoxVendor.UseVisualStyleBackColor = true;
            this.checkBoxVendor.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
            // 
            // checkBoxDescription
            // 
            this.checkBoxDescription.AutoSize = true;
            this.checkBoxDescription.Location = new System.Drawing.Point(10, 69);
            this.checkBoxDescription.Name = "checkBoxDescription";
            this.checkBoxDescription.Size = new System.Drawing.Size(79, 17);
            this.checkBoxDescription.TabIndex = 2;
            this.checkBoxDescription.Text = "Description";
            this.checkBoxDescription.UseVisualStyleBackColor = true;
            this.checkBoxDescription.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
            // 
            // checkBoxPartNum
            // 
            this.checkBoxPartNum.AutoSize = true;
            this.checkBoxPartNum.Location = new System.Drawing.Point(10, 94);
            this.checkBoxPartNum.Name = "checkBoxPartNum";
            this.checkBoxPartNum.Size = new System.Drawing.Size(83, 17);
            this.checkBoxPartNum.TabIndex = 2;
            this.checkBoxPartNum.Text = "Part number";
            this.checkBoxPartNum.UseVisualStyleBackColor = true;
            this.checkBoxPartNum.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
            // 
            // checkBoxHostName
            // 
            this.checkBoxHostName.AutoSize = true;
            this.checkBoxHostName.Location = new System.Drawing.Point(120, 25);
            this.checkBoxHostName.Name = "checkBoxHostName";
            this.checkBoxHostName.Size = new System.Drawing.Size(77, 17);
            this.checkBoxHostName.TabIndex = 2;
            this.checkBoxHostName.Text = "Host name";
            this.checkBoxHostName.UseVisualStyleBackColor = true;
            this.checkBoxHostName.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
            // 
            // checkBoxIPAddrMask
            // 
            this.checkBoxIPAddrMask.AutoSize = true;
            this.checkBoxIPAddrMask.Location = new System.Drawing.Point(120, 48);
            this.checkBoxIPAddrMask.Name = "checkBoxIPAddrMask";
            this.checkBoxIPAddrMask.Size = new System.Drawing.Size(106, 17);
            this.checkBoxIPAddrMask.TabIndex = 2;
            this.checkBoxIPAddrMask.Text = "IP address/mask";
            this.checkBoxIPAddrMask.UseVisualStyleBackColor = true;
            this.checkBoxIPAddrMask.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
            // 
            // checkBoxMAC
            // 
            this.checkBoxMAC.AutoSize = true;
            this.checkBoxMAC.Location = new System.Drawing.Point(120, 71);
            this.checkBoxMAC.Name = "checkBoxMAC";
            this.checkBoxMAC.Size = new System.Drawing.Size(89, 17);
            this.checkBoxMAC.TabIndex = 2;
            this.checkBoxMAC.Text = "MAC address";
            this.checkBoxMAC.UseVisualStyleBackColor = true;
            this.checkBoxMAC.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
            // 
            // panelFindInProject
            // 
            this.panelFindInProject.AutoSize = true;
            this.panelFindInProject.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelFindInProject.BackColor = System.Drawing.Color.Transparent;
            this.panelFindInProject.Controls.Add(this.labelFindIn);
            this.panelFindInProject.Controls.Add(this.checkBoxName);
            this.panelFindInProject.Controls.Add(this.checkBoxMAC);
            this.panelFindInProject.Controls.Add(this.checkBoxVendor);
            this.panelFindInProject.Controls.Add(this.checkBoxIPAddrMask);
            this.panelFindInProject.Controls.Add(this.checkBoxDescription);
            this.panelFindInProject.Controls.Add(this.checkBoxHostName);
            this.panelFindInProject.Controls.Add(this.checkBoxPartNum);
            this.panelFindInProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFindInProject.Location = new System.Drawing.Point(0, 0);
            this.panelFindInProject.Name = "panelFindInProject";
            this.panelFindInProject.Size = new System.Drawing.Size(256, 113);
            this.panelFindInProject.TabIndex = 3;
            this.panelFindInProject.Text = "Search By";
            // 
            // labelFindIn
            // 
            this.labelFindIn.AutoSize = true;
            this.labelFindIn.Location = new System.Drawing.Point(3, 3);
            this.labelFindIn.Name = "labelFindIn";
            this.labelFindIn.Size = new System.Drawing.Size(41, 13);
            this.labelFindIn.TabIndex = 3;
            this.labelFindIn.Text = "Find in:";
            // 
            // FindInProjFavCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelFindInProject);
            this.Name = "FindInProjFavCtrl";
            this.Size = new System.Drawing.Size(256, 113);
            this.panelFindInProject.ResumeLayout(false);
            this.panelFindInProject.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

        #endregion
        public System.Windows.Forms.CheckBox checkBoxHostName;
        public System.Windows.Forms.CheckBox checkBoxIPAddrMask;
        public System.Windows.Forms.CheckBox checkBoxMAC;
        public System.Windows.Forms.Panel panelFindInProject;
        public System.Windows.Forms.CheckBox checkBoxName;
        public System.Windows.Forms.CheckBox checkBoxVendor;
        public System.Windows.Forms.CheckBox checkBoxDescription;
        public System.Windows.Forms.CheckBox checkBoxPartNum;
        private System.Windows.Forms.Label labelFindIn;

    }
}
