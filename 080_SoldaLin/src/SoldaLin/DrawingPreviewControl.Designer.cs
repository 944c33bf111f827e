namespace SoldaLin
{
    partial class DrawingPreviewControl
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
            this.components = new System.ComponentModel.Container();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.timerPreview = new System.Windows.Forms.Timer(this.components);
            this.timerLoadPreview = new System.Windows.Forms.Timer(this.components);
            this.timerBackupClose = new System.Windows.Forms.Timer(this.components);
            this.panelPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPreview
            // 
            this.panelPreview.Controls.Add(this.pictureBoxPreview);
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Location = new System.Drawing.Point(0, 0);
            this.panelPreview.Margin = new System.Windows.Forms.Padding(7);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(210, 165);
            this.panelPreview.TabIndex = 1;
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxPreview.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(210, 165);
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.MouseLeave += new System.EventHandler(this.pictureBoxPreview_MouseLeave);
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            // 
            // timerPreview
            // 
            this.timerPreview.Interval = 500;
            this.timerPreview.Tick += new System.EventHandler(this.timerPreview_Tick);
            // 
            // timerLoadPreview
            // 
            this.timerLoadPreview.Interval = 300;
            this.timerLoadPreview.Tick += new System.EventHandler(this.timerLoadPreview_Tick);
            // 
            // timerBackupClose
            // 
            this.timerBackupClose.Interval = 10000;
            this.timerBackupClose.Tick += new System.EventHandler(this.timerBackupClose_Tick);
            // 
            // DrawingPreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelPreview);
            this.MaximumSize = new System.Drawing.Size(210, 320);
            this.MinimumSize = new System.Drawing.Size(210, 10);
            this.Name = "DrawingPreviewControl";
            this.Size = new System.Drawing.Size(210, 165);
            this.panelPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelPreview;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.Timer timerPreview;
        private System.Windows.Forms.Timer timerLoadPreview;
        private System.Windows.Forms.Timer timerBackupClose;

    }
}
