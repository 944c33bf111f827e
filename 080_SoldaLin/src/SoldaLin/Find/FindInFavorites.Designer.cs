namespace SoldaLin.Find
{
	partial class FindInFavorites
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
			// FindInFavorites
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "FindInFavorites";
			this.Load += new System.EventHandler(this.FindInFavorites_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FindInFavorites_HelpRequested_1);
			this.ResumeLayout(false);
		}
	}
}
