namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    partial class BcxAdvisorWnd
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BcxAdvisorWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1782, 953);
            this.Name = "BcxAdvisorWnd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BCX Advisor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BcxAdvisorWnd_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BcxAdvisorWnd_FormClosed);
            this.Load += new System.EventHandler(this.BcxAdvisorWnd_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
