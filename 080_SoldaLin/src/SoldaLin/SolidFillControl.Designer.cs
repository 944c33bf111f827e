namespace SoldaLin
{
	partial class SolidFillControl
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
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelColor1 = new System.Windows.Forms.Label();
			this.colorPickerComboFill = new ZenviNo.ColorPickerCombo();
			this.scrollBarTransparency = new ZenviNo.scrollBarText();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelColor1
			// 
			this.labelColor1.AutoSize = true;
			this.labelColor1.Location = new System.Drawing.Point(9, 12);
			this.labelColor1.Name = "labelColor1";
			this.labelColor1.Size = new System.Drawing.Size(34, 13);
			this.labelColor1.TabIndex = 0;
			this.labelColor1.Text = "Color:";
			// 
			// colorPickerComboFill
			// 
			this.colorPickerComboFill.Automatic = "No Fill";
			this.colorPickerComboFill.Color = System.Drawing.Color.Transparent;
			this.colorPickerComboFill.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.colorPickerComboFill.DropDownHeight = 1;
			this.colorPickerComboFill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorPickerComboFill.FormattingEnabled = true;
			this.colorPickerComboFill.IntegralHeight = false;
			this.colorPickerComboFill.Location = new System.Drawing.Point(73, 8);
			this.colorPickerComboFill.MoreColors = "More Colors...";
			this.colorPickerComboFill.Name = "colorPickerComboFill";
			this.colorPickerComboFill.Size = new System.Drawing.Size(152, 21);
			this.colorPickerComboFill.TabIndex = 0;
			this.colorPickerComboFill.TabStop = false;
			this.colorPickerComboFill.Changed += new System.EventHandler(this.colorPickerComboFill_Changed);
			// 
			// scrollBarTransparency
			// 
			this.scrollBarTransparency.CallbackToken = 0;
			this.scrollBarTransparency.Location = new System.Drawing.Point(86, 54);
			this.scrollBarTransparency.Name = "percentageTrackBarTransparency";
			this.scrollBarTransparency.Size = new System.Drawing.Size(180, 23);
			this.scrollBarTransparency.TabIndex = 1;
			this.scrollBarTransparency.Value = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Transparency:";
			// 
			// SolidFillControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.scrollBarTransparency);
			this.Controls.Add(this.colorPickerComboFill);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelColor1);
			this.Name = "SolidFillControl";
			this.Size = new System.Drawing.Size(341, 182);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		private System.Windows.Forms.Label labelColor1;
		private ZenviNo.ColorPickerCombo colorPickerComboFill;
		private ZenviNo.scrollBarText scrollBarTransparency;
		private System.Windows.Forms.Label label1;
	}
}
