/*
 * Dialog for editing a table of seed routers in an embedded SeedRouterControl. The caller sets
 * Data, calls SetGridData to hand that table to the control, shows the form, then reads Data back.
 * After OK it holds the control's table once the control has validated it. After Cancel it is
 * null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace EADGUI
{
    public class SeedRouterFrm : Form
    {
        /// <summary>
        /// Table exchanged with the caller. It goes in through SetGridData and comes back set by
        /// the OK or Cancel handler.
        /// </summary>
        private System.Data.DataTable m_data = null;

        public SeedRouterFrm()
        {
            InitializeComponent();
        }

        public System.Data.DataTable Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// Must be called after Data is set and before the form is shown, or the grid stays empty.
        /// </summary>
        public void SetGridData()
        {
            seedRouterControl1.Data = m_data;
        }

        /// <summary>
        /// If the control rejects its data, the form stays open so the user can correct it.
        /// </summary>
        private void seedRouterOkButton_Click(object sender, EventArgs e) 
        {
            if (!seedRouterControl1.ValidateData())
            {
                return;
            }

            // Data must be non-null here, because Clear is called on it before the reference is
            // replaced with the control's table.
            Data.Clear();
            Data = (DataTable)seedRouterControl1.Data;
            this.Close();
        }

        private void seedRouterCancelButton_Click(object sender, EventArgs e)
        {
            // A null Data tells the caller the dialog was cancelled, since both buttons close the
            // form the same way.
            Data = null;
            this.Close();
        }

        private void seedRouterControl1_Load(object sender, EventArgs e)
        {

        }

        private void SeedRouterFrm_Load(object sender, EventArgs e)
        {
          
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel SeedRouterPanel;
        private SeedRouterControl seedRouterControl1;
        private System.Windows.Forms.Button seedRouterOkButton;
        private System.Windows.Forms.Button seedRouterCancelButton;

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
            this.SeedRouterPanel = new System.Windows.Forms.Panel();
            this.seedRouterCancelButton = new System.Windows.Forms.Button();
            this.seedRouterOkButton = new System.Windows.Forms.Button();
            this.seedRouterControl1 = new EADGUI.SeedRouterControl();
            this.SeedRouterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SeedRouterPanel
            // 
            this.SeedRouterPanel.Controls.Add(this.seedRouterCancelButton);
            this.SeedRouterPanel.Controls.Add(this.seedRouterOkButton);
            this.SeedRouterPanel.Controls.Add(this.seedRouterControl1);
            this.SeedRouterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SeedRouterPanel.Location = new System.Drawing.Point(0, 0);
            this.SeedRouterPanel.Name = "SeedRouterPanel";
            this.SeedRouterPanel.Size = new System.Drawing.Size(293, 310);
            this.SeedRouterPanel.TabIndex = 0;
            // 
            // seedRouterCancelButton
            // 
            this.seedRouterCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.seedRouterCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.seedRouterCancelButton.Location = new System.Drawing.Point(206, 275);
            this.seedRouterCancelButton.Name = "seedRouterCancelButton";
            this.seedRouterCancelButton.Size = new System.Drawing.Size(75, 23);
            this.seedRouterCancelButton.TabIndex = 2;
            this.seedRouterCancelButton.Text = "Cancel";
            this.seedRouterCancelButton.UseVisualStyleBackColor = true;
            this.seedRouterCancelButton.Click += new System.EventHandler(this.seedRouterCancelButton_Click);
            // 
            // seedRouterOkButton
            // 
            this.seedRouterOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.seedRouterOkButton.Location = new System.Drawing.Point(125, 275);
            this.seedRouterOkButton.Name = "seedRouterOkButton";
            this.seedRouterOkButton.Size = new System.Drawing.Size(75, 23);
            this.seedRouterOkButton.TabIndex = 1;
            this.seedRouterOkButton.Text = "OK";
            this.seedRouterOkButton.UseVisualStyleBackColor = true;
            this.seedRouterOkButton.Click += new System.EventHandler(this.seedRouterOkButton_Click);
            // 
            // seedRouterControl1
            // 
            this.seedRouterControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.seedRouterControl1.Data = null;
            this.seedRouterControl1.Location = new System.Drawing.Point(12, 12);
            this.seedRouterControl1.Name = "seedRouterControl1";
            this.seedRouterControl1.Size = new System.Drawing.Size(269, 257);
            this.seedRouterControl1.TabIndex = 0;
            // 
            // SeedRouterFrm
            // 
            this.AcceptButton = this.seedRouterOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.seedRouterCancelButton;
            this.ClientSize = new System.Drawing.Size(293, 310);
            this.Controls.Add(this.SeedRouterPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(230, 230);
            this.Name = "SeedRouterFrm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Seed Routers";
            this.Load += new System.EventHandler(this.SeedRouterFrm_Load);
            this.SeedRouterPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
