/*
 * Serves as the manual-mode publish-location sub-form, holding one landing page URL, and is placed
 * into GeneralSettingsScreen's panel. GetDataFromScreen and UpdateControl copy that text to and
 * from data.ManualPathCreationData. Validate runs cheap checks before loading the page in a hidden
 * browser form to confirm it is served by SharePoint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static RenveRix.common.Consts.CustomizerBase;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    public class ManualPublishLocationUserControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _landingPage;

        public ManualPublishLocationUserControl()
        {
            InitializeComponent();
        }

        internal void GetDataFromScreen(ref GeneralSettingsData data)
        {
            // Creates the nested settings object on first use, so callers may pass data that has
            // none.
            if (data.ManualPathCreationData == null)
            {
                data.ManualPathCreationData = new ManualPathCreationData();
            }
            data.ManualPathCreationData.LandingPage = _landingPage.Text;
        }

        /// <summary>
        /// Needs ManualPathCreationData to be non-null; GeneralSettingsScreen calls this only in
        /// that case.
        /// </summary>
        internal void UpdateControl(ref GeneralSettingsData data)
        {
            _landingPage.Text = data.ManualPathCreationData.LandingPage;
        }

        internal bool Validate(string sharePointSiteUrl, ref string errMsg)
        {
            if (string.IsNullOrEmpty(_landingPage.Text))
            {
                errMsg = "Landing page URL is mandatory";
                return false;
            }
            // Case-insensitive prefix test, so a site ending in /sites/a accepts a page starting
            // with /SITES/A/.
            if(!_landingPage.Text.ToLower().StartsWith(sharePointSiteUrl.ToLower()))
            {
                errMsg = $"Note: Landing page must be within the SharePoint site ('{sharePointSiteUrl}').";
                return false;
            }
            if (!ValidateUrl(_landingPage.Text))
            {
                errMsg = "Invalid SharePoint URL";
                return false;
            }
            return true;
        }

        /// <summary>
        /// An unparsable URL makes new Uri throw, which returns false. The dialog is reopened until
        /// it ends with a result other than None, and the page counts as SharePoint when a meta
        /// tag's content is exactly "Microsoft SharePoint".
        /// </summary>
        private bool ValidateUrl(string url)
        {
            try
            {
                var form = new HiddenSharePointWebBrowser(new Uri(url));

                form.DialogResult = DialogResult.None;
                while (form.ShowDialog() == DialogResult.None) ;
                var metaTags = form.TheWebBrowser.Document.GetElementsByTagName("meta");

                foreach (HtmlElement meta in metaTags)
                {
                    if (meta.GetAttribute("content") == "Microsoft SharePoint")
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Nothing on this form needs reloading.
        /// </summary>
        internal bool Refresh()
        {
            return true;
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
            this.label2 = new System.Windows.Forms.Label();
            this._landingPage = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 40;
            this.label2.Text = "Landing Page:";
            // 
            // _landingPage
            // 
            this._landingPage.Location = new System.Drawing.Point(109, 3);
            this._landingPage.Name = "_landingPage";
            this._landingPage.Size = new System.Drawing.Size(345, 20);
            this._landingPage.TabIndex = 42;
            // 
            // ManualPublishLocationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._landingPage);
            this.Controls.Add(this.label2);
            this.Name = "ManualPublishLocationUserControl";
            this.Size = new System.Drawing.Size(461, 113);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
