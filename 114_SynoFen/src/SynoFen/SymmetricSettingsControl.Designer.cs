namespace SynoFen
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    partial class SymmetricSettingsControl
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
            this.label13 = new System.Windows.Forms.Label();
            this.infoPictureControl = new SynoFen.InfoPictureControl();
            this.hScrollBarNodeSpacing = new SynoFen.HScrollBarEx();
            System.Windows.Forms.Label labelMax;
            System.Windows.Forms.Label labelMin;
            labelMax = new System.Windows.Forms.Label();
            labelMin = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMax
            // 
            labelMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            labelMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelMax.Location = new System.Drawing.Point(271, 0);
            labelMax.Name = "labelMax";
            labelMax.Size = new System.Drawing.Size(28, 18);
            labelMax.TabIndex = 3;
            labelMax.Text = "Max";
            // 
            // labelMin
            // 
            labelMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            labelMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelMin.Location = new System.Drawing.Point(147, 0);
            labelMin.Name = "labelMin";
            labelMin.Size = new System.Drawing.Size(26, 18);
            labelMin.TabIndex = 2;
            labelMin.Text = "Min";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(76, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Node spacing:";
            // 
            // infoPictureControl
            // 
            this.infoPictureControl.Location = new System.Drawing.Point(88, 16);
            this.infoPictureControl.Name = "infoPictureControl";
            this.infoPictureControl.Size = new System.Drawing.Size(17, 17);
            this.infoPictureControl.TabIndex = 1;
            // 
            // hScrollBarNodeSpacing
            // 
            this.hScrollBarNodeSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBarNodeSpacing.Location = new System.Drawing.Point(150, 16);
            this.hScrollBarNodeSpacing.Maximum = 200;
            this.hScrollBarNodeSpacing.Minimum = -75;
            this.hScrollBarNodeSpacing.Name = "hScrollBarNodeSpacing";
            this.hScrollBarNodeSpacing.Size = new System.Drawing.Size(145, 16);
            this.hScrollBarNodeSpacing.TabIndex = 4;
            this.hScrollBarNodeSpacing.ValueChanged += new System.EventHandler(this.hScrollBarNodeSpacing_ValueChanged);
            // 
            // SymmetricSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.infoPictureControl);
            this.Controls.Add(this.hScrollBarNodeSpacing);
            this.Controls.Add(this.label13);
            this.Controls.Add(labelMax);
            this.Controls.Add(labelMin);
            this.Name = "SymmetricSettingsControl";
            this.Size = new System.Drawing.Size(301, 41);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label13;
        private HScrollBarEx hScrollBarNodeSpacing;
        private InfoPictureControl infoPictureControl;

    }
}
