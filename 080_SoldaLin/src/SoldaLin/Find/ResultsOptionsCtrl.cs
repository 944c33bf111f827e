/*
 * A small user control holding two public radio buttons under the label "List results in:", each
 * choosing one of two find-results lists; the control sets no initial choice and adds no handlers
 * of its own.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZenviNo;
using JalreTix;

namespace SoldaLin.Find
{
    public class ResultsOptionsCtrl : UserControl
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Panel groupBox1;
        /// <summary>
        /// The radio buttons are public, so code outside this control can read or set which one is
        /// checked.
        /// </summary>
        public RadioButton radioButtonResult1;
        public RadioButton radioButtonResult2;
        private Label labelResultsOptions;

        public ResultsOptionsCtrl()
        {
            InitializeComponent();
        }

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
            this.radioButtonResult1 = new System.Windows.Forms.RadioButton();
            this.radioButtonResult2 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.labelResultsOptions = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonResult1
            // 
            this.radioButtonResult1.AutoSize = true;
            this.radioButtonResult1.Location = new System.Drawing.Point(10, 24);
            this.radioButtonResult1.Name = "radioButtonResult1";
            this.radioButtonResult1.Size = new System.Drawing.Size(87, 17);
            this.radioButtonResult1.TabIndex = 0;
            this.radioButtonResult1.TabStop = true;
            this.radioButtonResult1.Text = "Find results 1";
            this.radioButtonResult1.UseVisualStyleBackColor = true;
            // 
            // radioButtonResult2
            // 
            this.radioButtonResult2.AutoSize = true;
            this.radioButtonResult2.Location = new System.Drawing.Point(10, 47);
            this.radioButtonResult2.Name = "radioButtonResult2";
            this.radioButtonResult2.Size = new System.Drawing.Size(87, 17);
            this.radioButtonResult2.TabIndex = 1;
            this.radioButtonResult2.TabStop = true;
            this.radioButtonResult2.Text = "Find results 2";
            this.radioButtonResult2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.labelResultsOptions);
            this.groupBox1.Controls.Add(this.radioButtonResult2);
            this.groupBox1.Controls.Add(this.radioButtonResult1);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(100, 67);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.Text = "Result Options";
            // 
            // labelResultsOptions
            // 
            this.labelResultsOptions.AutoSize = true;
            this.labelResultsOptions.Location = new System.Drawing.Point(3, 3);
            this.labelResultsOptions.Name = "labelResultsOptions";
            this.labelResultsOptions.Size = new System.Drawing.Size(70, 13);
            this.labelResultsOptions.TabIndex = 2;
            this.labelResultsOptions.Text = "List results in:";
            // 
            // ResultsOptionsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "ResultsOptionsCtrl";
            this.Size = new System.Drawing.Size(105, 72);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
