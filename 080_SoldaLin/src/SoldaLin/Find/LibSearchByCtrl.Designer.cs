namespace SoldaLin.Find
{
	partial class LibSearchByCtrl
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
			this.panelSearchBy = new System.Windows.Forms.Panel();
			this.labelSearchBy = new System.Windows.Forms.Label();
			this.checkBoxPartNum = new System.Windows.Forms.CheckBox();
			this.checkBoxName = new System.Windows.Forms.CheckBox();
			this.checkBoxDescrition = new System.Windows.Forms.CheckBox();
			this.panelSearchBy.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSearchBy
			// 
			this.panelSearchBy.AccessibleName = "";
			this.panelSearchBy.AutoSize = true;
			this.panelSearchBy.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelSearchBy.BackColor = System.Drawing.Color.Transparent;
			this.panelSearchBy.Controls.Add(this.labelSearchBy);
			this.panelSearchBy.Controls.Add(this.checkBoxPartNum);
			this.panelSearchBy.Controls.Add(this.checkBoxName);
			this.panelSearchBy.Controls.Add(this.checkBoxDescrition);
			this.panelSearchBy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSearchBy.Location = new System.Drawing.Point(0, 0);
			this.panelSearchBy.Name = "panelSearchBy";
			this.panelSearchBy.Size = new System.Drawing.Size(196, 91);
			this.panelSearchBy.TabIndex = 5;
			this.panelSearchBy.Tag = "";
			this.panelSearchBy.Text = "Search By";
			// 
			// labelSearchBy
			// 
			this.labelSearchBy.AutoSize = true;
			this.labelSearchBy.Location = new System.Drawing.Point(3, 3);
			this.labelSearchBy.Name = "labelSearchBy";
			this.labelSearchBy.Size = new System.Drawing.Size(59, 13);
			this.labelSearchBy.TabIndex = 1;
			this.labelSearchBy.Text = "Search By:";
			// 
			// checkBoxPartNum
			// 
			this.checkBoxPartNum.AutoSize = true;
			this.checkBoxPartNum.Location = new System.Drawing.Point(10, 25);
			this.checkBoxPartNum.Name = "checkBoxPartNum";
			this.checkBoxPartNum.Size = new System.Drawing.Size(85, 17);
			this.checkBoxPartNum.TabIndex = 0;
			this.checkBoxPartNum.Text = "Part Number";
			this.checkBoxPartNum.UseVisualStyleBackColor = true;
			this.checkBoxPartNum.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			// 
			// checkBoxName
			// 
			this.checkBoxName.AutoSize = true;
			this.checkBoxName.Location = new System.Drawing.Point(10, 48);
			this.checkBoxName.Name = "checkBoxName";
			this.checkBoxName.Size = new System.Drawing.Size(54, 17);
			this.checkBoxName.TabIndex = 0;
			this.checkBoxName.Text = "Name";
			this.checkBoxName.UseVisualStyleBackColor = true;
			this.checkBoxName.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			// 
			// checkBoxDescrition
			// 
			this.checkBoxDescrition.AutoSize = true;
			this.checkBoxDescrition.Location = new System.Drawing.Point(10, 71);
			this.checkBoxDescrition.Name = "checkBoxDescrition";
			this.checkBoxDescrition.Size = new System.Drawing.Size(79, 17);
			this.checkBoxDescrition.TabIndex = 0;
			this.checkBoxDescrition.Text = "Description";
			this.checkBoxDescrition.UseVisualStyleBackColor = true;
			this.checkBoxDescrition.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			// 
			// LibSearchByCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelSearchBy);
			this.Name = "LibSearchByCtrl";
			this.Size = new System.Drawing.Size(196, 91);
			this.panelSearchBy.ResumeLayout(false);
			this.panelSearchBy.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.Panel panelSearchBy;
		public System.Windows.Forms.CheckBox checkBoxPartNum;
		public System.Windows.Forms.CheckBox checkBoxName;
		public System.Windows.Forms.CheckBox checkBoxDescrition;
		private System.Windows.Forms.Label labelSearchBy;

	}
}
