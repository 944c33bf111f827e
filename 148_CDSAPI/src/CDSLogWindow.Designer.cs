namespace CDSAPI
{
    partial class CDSLogWindow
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBoxLogWindow = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBoxLogWindow
            // 
            this.richTextBoxLogWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxLogWindow.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxLogWindow.Name = "richTextBoxLogWindow";
            this.richTextBoxLogWindow.Size = new System.Drawing.Size(685, 471);
            this.richTextBoxLogWindow.TabIndex = 0;
            this.richTextBoxLogWindow.Text = "";
            // 
            // CDSLogWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 471);
            this.Controls.Add(this.richTextBoxLogWindow);
            this.MaximizeBox = false;
            this.Name = "CDSLogWindow";
            this.Text = "CDSLogWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDSLogWindow_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBoxLogWindow;
    }
}
