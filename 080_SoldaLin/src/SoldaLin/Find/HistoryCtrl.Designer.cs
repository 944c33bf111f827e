namespace SoldaLin.Find
{
	partial class HistoryCtrl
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
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.queriesListLibrary = new UserQueriesList();
            this.queriesListProjects = new UserQueriesList();
            this.queriesListFavorites = new UserQueriesList();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.queriesListLibrary);
            this.flowLayoutPanel1.Controls.Add(this.queriesListProjects);
            this.flowLayoutPanel1.Controls.Add(this.queriesListFavorites);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(252, 582);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.flowLayoutPanel1_HelpRequested);
            // 
            // queriesListLibrary
            // 
            this.queriesListLibrary.Location = new System.Drawing.Point(3, 3);
            this.queriesListLibrary.Name = "queriesListLibrary";
            this.queriesListLibrary.Size = new System.Drawing.Size(238, 157);
            this.queriesListLibrary.TabIndex = 0;
            // 
            // queriesListProjects
            // 
            this.queriesListProjects.Location = new System.Drawing.Point(3, 166);
            this.queriesListProjects.Name = "queriesListProjects";
            this.queriesListProjects.Size = new System.Drawing.Size(238, 157);
            this.queriesListProjects.TabIndex = 0;
            // 
            // queriesListFavorites
            // 
            this.queriesListFavorites.Location = new System.Drawing.Point(3, 329);
            this.queriesListFavorites.Name = "queriesListFavorites";
            this.queriesListFavorites.Size = new System.Drawing.Size(238, 157);
            this.queriesListFavorites.TabIndex = 0;
            // 
            // HistoryCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "HistoryCtrl";
            this.Size = new System.Drawing.Size(252, 582);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
        private UserQueriesList queriesListLibrary;
        private UserQueriesList queriesListProjects;
        private UserQueriesList queriesListFavorites;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;


    }
}
