using System.Drawing;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    partial class CustomOptionsCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.panelCustomOptions = new System.Windows.Forms.Panel();
            this.labelCustomOptions = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.panelCustomOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCustomOptions
            // 
            this.panelCustomOptions.AutoSize = true;
            this.panelCustomOptions.Controls.Add(this.labelCustomOptions);
            this.panelCustomOptions.Controls.Add(this.checkedListBox1);
            this.panelCustomOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCustomOptions.Location = new System.Drawing.Point(0, 0);
            this.panelCustomOptions.Name = "panelCustomOptions";
            this.panelCustomOptions.Size = new System.Drawing.Size(270, 108);
            this.panelCustomOptions.TabIndex = 2;
            this.panelCustomOptions.Text = "Custom Options";
            // 
            // labelCustomOptions
            // 
            this.labelCustomOptions.AutoSize = true;
            this.labelCustomOptions.Location = new System.Drawing.Point(3, 3);
            this.labelCustomOptions.Name = "labelCustomOptions";
            this.labelCustomOptions.Size = new System.Drawing.Size(84, 13);
            this.labelCustomOptions.TabIndex = 4;
            this.labelCustomOptions.Text = "Custom Options:";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.IntegralHeight = false;
            this.checkedListBox1.Location = new System.Drawing.Point(10, 25);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(244, 82);
            this.checkedListBox1.TabIndex = 3;
            // 
            // CustomOptionsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelCustomOptions);
            this.Name = "CustomOptionsCtrl";
            this.Size = new System.Drawing.Size(270, 108);
            this.panelCustomOptions.ResumeLayout(false);
            this.panelCustomOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region member Fields

        private System.Windows.Forms.Label labelCustomOptions;
        private Panel panelCustomOptions;
        public CheckedListBox checkedListBox1;
        #endregion
    }
}
