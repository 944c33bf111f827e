namespace SoldaLin.Find
{
	partial class FindCtrsAbs
	{
		private System.ComponentModel.IContainer components;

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
			this.SuspendLayout();
			//
			// FindCtrsAbs
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Name = "FindCtrsAbs";
			this.Size = new System.Drawing.Size(253, 521);
			this.ResumeLayout(false);
		}
	}
}
