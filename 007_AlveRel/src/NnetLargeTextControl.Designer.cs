namespace AlveRel
{
    partial class NnetLargeTextControl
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
            this.m_textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_textBox
            // 
            this.m_textBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textBox.Location = new System.Drawing.Point(0, 0);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.ReadOnly = true;
            this.m_textBox.Size = new System.Drawing.Size(188, 22);
            this.m_textBox.TabIndex = 0;
            this.m_textBox.Text = "Double click here to view...";
            this.m_textBox.GotFocus += new System.EventHandler(this.m_textBox_GotFocus);
            this.m_textBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_textBox_MouseDoubleClick);
            this.m_textBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_textBox_MouseClick);
            // 
            // NnetLargeTextControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_textBox);
            this.Name = "NnetLargeTextControl";
            this.Size = new System.Drawing.Size(188, 22);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox m_textBox;

    }
}
