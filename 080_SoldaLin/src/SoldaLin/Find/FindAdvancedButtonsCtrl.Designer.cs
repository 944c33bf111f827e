using System.Drawing;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    partial class FindAdvancedButtonsCtrl 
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
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonFind
            // 
            this.buttonFind.Anchor = ((AnchorStyles.Top) | AnchorStyles.Right);
            this.buttonFind.BackColor = Color.FromArgb(12, 78, 117);
            this.buttonFind.Enabled = false;
            this.buttonFind.FlatStyle = FlatStyle.Flat;
            this.buttonFind.ForeColor = Color.White;
            this.buttonFind.Location = new System.Drawing.Point(90, 3);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(85, 25);
            this.buttonFind.TabIndex = 0;
            this.buttonFind.Text = "Find";
            this.buttonFind.UseVisualStyleBackColor = false;
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.Anchor = ((AnchorStyles.Top) | (AnchorStyles.Right));
            this.buttonAdvanced.BackColor = Color.FromArgb(12, 78, 117);
            this.buttonAdvanced.FlatStyle = FlatStyle.Flat;
            this.buttonAdvanced.ForeColor = Color.White;
            this.buttonAdvanced.Location = new System.Drawing.Point(3, 3);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(85, 25);
            this.buttonAdvanced.TabIndex = 1;
            this.buttonAdvanced.Text = "Advanced...";
            this.buttonAdvanced.UseVisualStyleBackColor = false;
            // 
            // FindAdvancedButtonsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.buttonAdvanced);
            this.Controls.Add(this.buttonFind);
            this.Name = "FindAdvancedButtonsCtrl";
            this.Size = new System.Drawing.Size(178, 36);
            this.ResumeLayout(false);

        }

        #endregion

        #region member Fields

        public Button buttonFind;
        public Button buttonAdvanced;

        #endregion
    }
}
