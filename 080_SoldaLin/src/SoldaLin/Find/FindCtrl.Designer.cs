using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    partial class FindCtrl
    {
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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.tabControlFind = new System.Windows.Forms.TabControl();
            this.tabPageLibrary = new System.Windows.Forms.TabPage();
            this.findInLibrary1 = new SoldaLin.Find.FindInLibrary();
            this.tabPageProject = new System.Windows.Forms.TabPage();
            this.findInProject1 = new SoldaLin.Find.FindInProject();
            this.tabPageFavorites = new System.Windows.Forms.TabPage();
            this.findInFavorites1 = new SoldaLin.Find.FindInFavorites();
            this.tabPageHistory = new System.Windows.Forms.TabPage();
            this.historyCtrl1 = new SoldaLin.Find.HistoryCtrl();
            this.tabControlFind.SuspendLayout();
            this.tabPageLibrary.SuspendLayout();
            this.tabPageProject.SuspendLayout();
            this.tabPageFavorites.SuspendLayout();
            this.tabPageHistory.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlFind
            // 
            this.tabControlFind.Controls.Add(this.tabPageLibrary);
            this.tabControlFind.Controls.Add(this.tabPageProject);
            this.tabControlFind.Controls.Add(this.tabPageFavorites);
            this.tabControlFind.Controls.Add(this.tabPageHistory);
            this.tabControlFind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFind.Location = new System.Drawing.Point(0, 0);
            this.tabControlFind.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlFind.Name = "tabControlFind";
            this.tabControlFind.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.tabControlFind.SelectedIndex = 0;
            this.tabControlFind.Size = new System.Drawing.Size(252, 613);
            this.tabControlFind.TabIndex = 0;
            this.tabControlFind.SelectedIndexChanged += new System.EventHandler(this.tabControlFind_SelectedIndexChanged);
            this.tabControlFind.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlFind_Selecting);
            // 
            // tabPageLibrary
            // 
            this.tabPageLibrary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.tabPageLibrary.ForeColor = Color.FromArgb(46, 59, 71);
            this.tabPageLibrary.Controls.Add(this.findInLibrary1);
            this.tabPageLibrary.Location = new System.Drawing.Point(4, 22);
            this.tabPageLibrary.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageLibrary.Name = "tabPageLibrary";
            this.tabPageLibrary.Size = new System.Drawing.Size(244, 587);
            this.tabPageLibrary.TabIndex = 0;
            this.tabPageLibrary.Text = Resource.IDS_FIND_CONTROL_TAB_LIBRARY;
            // 
            // findInLibrary1
            // 
            this.findInLibrary1._TAA = false;
            this.findInLibrary1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.findInLibrary1.Location = new System.Drawing.Point(0, 0);
            this.findInLibrary1.Name = "findInLibrary1";
            this.findInLibrary1.Size = new System.Drawing.Size(244, 587);
            this.findInLibrary1.TabIndex = 0;
            // 
            // tabPageProject
            // 
            this.tabPageProject.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.tabPageProject.ForeColor = Color.FromArgb(46, 59, 71);
            this.tabPageProject.Controls.Add(this.findInProject1);
            this.tabPageProject.Location = new System.Drawing.Point(4, 22);
            this.tabPageProject.Name = "tabPageProject";
            this.tabPageProject.Size = new System.Drawing.Size(244, 587);
            this.tabPageProject.TabIndex = 1;
            this.tabPageProject.Text = Resource.IDS_FIND_CONTROL_TAB_PROJECT;
            // 
            // findInProject1
            // 
            this.findInProject1._TAA = false;
            this.findInProject1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.findInProject1.Location = new System.Drawing.Point(0, 0);
            this.findInProject1.Name = "findInProject1";
            this.findInProject1.ShowHostName = true;
            this.findInProject1.ShowIPAddrMask = true;
            this.findInProject1.ShowMACAddr = true;
            this.findInProject1.Size = new System.Drawing.Size(244, 587);
            this.findInProject1.TabIndex = 0;
            // 
            // tabPageFavorites
            // 
            this.tabPageFavorites.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.tabPageFavorites.ForeColor = Color.FromArgb(46, 59, 71);
            this.tabPageFavorites.Controls.Add(this.findInFavorites1);
            this.tabPageFavorites.Location = new System.Drawing.Point(4, 22);
            this.tabPageFavorites.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageFavorites.Name = "tabPageFavorites";
            this.tabPageFavorites.Size = new System.Drawing.Size(244, 587);
            this.tabPageFavorites.TabIndex = 2;
            this.tabPageFavorites.Text = Resource.IDS_FIND_CONTROL_TAB_FAVORITES;
            // 
            // findInFavorites1
            // 
            this.findInFavorites1._TAA = false;
            this.findInFavorites1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.findInFavorites1.Location = new System.Drawing.Point(0, 0);
            this.findInFavorites1.Name = "findInFavorites1";
            this.findInFavorites1.ShowHostName = false;
            this.findInFavorites1.ShowIPAddrMask = false;
            this.findInFavorites1.ShowMACAddr = false;
            this.findInFavorites1.Size = new System.Drawing.Size(244, 584);
            this.findInFavorites1.TabIndex = 0;
            // 
            // tabPageHistory
            // 
            this.tabPageHistory.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.tabPageHistory.ForeColor = Color.FromArgb(46, 59, 71);
            this.tabPageHistory.Controls.Add(this.historyCtrl1);
            this.tabPageHistory.Location = new System.Drawing.Point(4, 22);
            this.tabPageHistory.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageHistory.Name = "tabPageHistory";
            this.tabPageHistory.Size = new System.Drawing.Size(244, 587);
            this.tabPageHistory.TabIndex = 3;
            this.tabPageHistory.Text = "Predefined";
            // 
            // historyCtrl1
            // 
            this.historyCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyCtrl1.Location = new System.Drawing.Point(0, 0);
            this.historyCtrl1.Name = "historyCtrl1";
            this.historyCtrl1.Size = new System.Drawing.Size(244, 587);
            this.historyCtrl1.TabIndex = 0;
            // 
            // FindCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.tabControlFind);
            this.Name = "FindCtrl";
            this.Size = new System.Drawing.Size(252, 613);
            this.Load += new System.EventHandler(this.FindCtrl_Load);
            this.Resize += new System.EventHandler(this.FindCtrl_Resize);
            this.HelpRequested += new HelpEventHandler(this.FindCtrl_HelpRequested);
            this.tabControlFind.ResumeLayout(false);
            this.tabPageLibrary.ResumeLayout(false);
            this.tabPageProject.ResumeLayout(false);
            this.tabPageFavorites.ResumeLayout(false);
            this.tabPageHistory.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        #region member Fields
        private TabPage tabPageLibrary;
        private TabPage tabPageProject;
        private TabPage tabPageFavorites;
        private TabPage tabPageHistory;

        private FindInLibrary findInLibrary1;
        private FindInProject findInProject1;
        private FindInFavorites findInFavorites1;
        private HistoryCtrl historyCtrl1;

        public TabControl tabControlFind;
        #endregion
    }
}
