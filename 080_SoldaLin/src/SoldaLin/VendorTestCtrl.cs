using Infragistics.Win;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using ElterixAPI;
using System.Windows;
using Solbetia.WpfControls;
using System.Windows.Controls;
using System.Windows.Threading;
using SoldaLin.Controls;
using System.Windows.Media;

namespace SoldaLin
{
    /// <summary>
    /// Test control: a browser docked at the top shows a fixed page, with an Apply button under it.
    /// </summary>
    public class VendorTestCtrl : System.Windows.Forms.UserControl
    {

        public VendorTestCtrl()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Its Url is set in InitializeComponent, so the page starts loading as soon as the control
        /// is built.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser1;
        /// <summary>
        /// Apply has no Click handler attached, so it currently does nothing.
        /// </summary>
        private System.Windows.Forms.Button button1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the base class disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Top;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(5);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(369, 389);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.Url = new System.Uri("https://quotes-staging.example/QuoteBuilder/WizardFormDX.aspx", System.UriKind.Absolute);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(278, 410);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // VendorTestCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.webBrowser1);
            this.Name = "VendorTestCtrl";
            this.Size = new System.Drawing.Size(369, 445);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
