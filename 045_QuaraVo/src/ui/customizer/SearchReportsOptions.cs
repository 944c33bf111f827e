/*
 * A small fixed-size dialog that asks whether reports are searched in the file system or in the
 * logical reports tree. The caller shows it, and after the OK button closes it with
 * DialogResult.OK, the caller reads SearchBy to get the choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuaraVo.ui.customizer
{
    public class SearchReportsOptions : Form
    {
        /// <summary>
        /// Gets the enum value from the options form.
        /// </summary>
        public enum SearchReportType 
        { 
            FileSystem = 0, 
            LogicalReportsTree = 1, 
        }

        private System.Windows.Forms.RadioButton radioButtonFileSystem;
        private System.Windows.Forms.RadioButton radioButtonLogicalTree;
        private System.Windows.Forms.Button button1;
        private System.ComponentModel.IContainer components = null;

        #region constructor
        public SearchReportsOptions()
        {
            InitializeComponent();
        }
        #endregion

        #region properties
        public SearchReportType SearchBy
        {
            get
            {
                // Any state other than the file-system button being checked maps to
                // LogicalReportsTree, including the case where neither button is checked.
                if (radioButtonFileSystem.Checked == true)
                    return SearchReportType.FileSystem;
                else
                    return SearchReportType.LogicalReportsTree;
            }
        }
        #endregion

        #region button1_Click
        private void button1_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.radioButtonFileSystem = new System.Windows.Forms.RadioButton();
            this.radioButtonLogicalTree = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButtonFileSystem
            // 
            this.radioButtonFileSystem.AutoSize = true;
            this.radioButtonFileSystem.Location = new System.Drawing.Point(12, 12);
            this.radioButtonFileSystem.Name = "radioButtonFileSystem";
            this.radioButtonFileSystem.Size = new System.Drawing.Size(159, 17);
            this.radioButtonFileSystem.TabIndex = 0;
            this.radioButtonFileSystem.TabStop = true;
            this.radioButtonFileSystem.Text = "Search reports in file system.";
            this.radioButtonFileSystem.UseVisualStyleBackColor = true;
            // 
            // radioButtonLogicalTree
            // 
            this.radioButtonLogicalTree.AutoSize = true;
            this.radioButtonLogicalTree.Location = new System.Drawing.Point(12, 35);
            this.radioButtonLogicalTree.Name = "radioButtonLogicalTree";
            this.radioButtonLogicalTree.Size = new System.Drawing.Size(197, 17);
            this.radioButtonLogicalTree.TabIndex = 1;
            this.radioButtonLogicalTree.TabStop = true;
            this.radioButtonLogicalTree.Text = "Search reports in logical reports tree.";
            this.radioButtonLogicalTree.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(74, 71);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // SearchReportsOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(236, 106);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.radioButtonLogicalTree);
            this.Controls.Add(this.radioButtonFileSystem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchReportsOptions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search Reports Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
