/*
 * Provides the project-scoped find panel on top of the shared find panel, adding an Advanced
 * button, a help hook and storage of its settings in a per-user XML file under the roaming
 * application-data folder. GetFindOptions takes the query built by the base class and marks it as
 * a project search before Find saves and runs it. SaveSettings writes InProj.nqr, and LoadSettings
 * reads it back. When the file is missing or is not well-formed XML, LoadSettings falls back to
 * defaults. Either way it finishes with the base LoadSettings, which refreshes the result choice,
 * the button states and the custom-options visibility.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using MitaVel;
using NNetDX.QueryBuilder;

namespace SoldaLin.Find
{
    public class FindInProject : FindInProjectAndFavorites
    {
        private System.ComponentModel.IContainer components = null;

        #region Ctor

        public FindInProject()
        {
            InitializeComponent();

            // The Advanced handler is attached here and not in the base constructor; the Find
            // button and text-change handlers come from the base constructor, which runs first.
            findAdvancedButtonsCtrl1.AdvancedButton.Click += new EventHandler(AdvancedButton_Click);
        }

        #endregion //Ctor

        private void AdvancedButton_Click(object sender, EventArgs e)
        {
            // With an active application the main window is refreshed first; with none, this step
            // is skipped and the query builder is still requested.
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app != null)
            {
                app.UpdateMainWindow();
            }


            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Advanced button clicked");

            // A false return from OpenQueryBuilder is reported to the user as an error dialog with
            // the IDS_INVALID_LIB text.
            if (!AdvancedFindForm.OpenQueryBuilder(FindType.FindInProject, true))
            {
                MessageBox.Show(Resource.IDS_INVALID_LIB, 
                    "Find", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The XML comes from the base chain, which appends the option flags, and is written as
        /// InProj.nqr; the folder is created first because XElement.Save does not create missing
        /// directories.
        /// </summary>
        public override void SaveSettings(QueryObject obj)
        {
            XElement rootElem = SaveSettingsToXML(obj);
            string strParentFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + @"\Solbetia\DesignXpert\Find Settings\";

            if (!Directory.Exists(strParentFolderPath))
            {
                Directory.CreateDirectory(strParentFolderPath);
            }

            rootElem.Save(strParentFolderPath + @"InProj.nqr");
        }

        public override QueryObject GetFindOptions()
        {
            QueryObject obj = base.GetFindOptions();
            // Replaces the search type on the object the base built, which is a
            // FavoritesQueryObject, so the cast in RunFind still holds.
            obj.SearchType = Resource.IDS_SEARCH_TYPE_PROJECT;

            return obj;
        }

        public override void LoadSettings()
        {
            // This path must stay identical to the folder plus file name that SaveSettings writes.
            string strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + @"\Solbetia\DesignXpert\Find Settings\InProj.nqr";
            if (!File.Exists(strPath))
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo(strPath + " Doesn't exist. Loading default settings");
                LoadDefaultSettings();
            }
            else
            {
                XElement root;
                // XElement.Load throws on a malformed file rather than returning null, so a
                // corrupt file is caught here and sent to the default branch.
                try
                {
                    root = XElement.Load(strPath);
                }
                catch (System.Xml.XmlException)
                {
                    root = null;
                }
                if (root == null)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning(strPath + " - Root element is missing. Loading default settings");
                    LoadDefaultSettings();
                }
                else
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Loading settings from: " + strPath);
                    LoadSettingsFromXML(root);
                }
            }
            // Runs after every branch, so result selection, button states and custom options are
            // refreshed whether settings came from the file or from defaults.
            base.LoadSettings();
        }

        protected override void LoadDefaultSettings()
        {
            // The three network-address boxes are cleared here because the shared defaults leave
            // them untouched.
            findInProjFavCtrl1.checkBoxMAC.Checked = false;
            findInProjFavCtrl1.checkBoxIPAddrMask.Checked = false;
            findInProjFavCtrl1.checkBoxHostName.Checked = false;
            base.LoadDefaultSettings();
        }

        public void SetVerticalCtrl()
        {
            // Passes the shared flow panel that holds all child controls to the inherited layout
            // switcher.
            SetVerticalCtrl(flowLayoutPanel1);
        }
        public void SetHorizontalCtrl()
        {
            SetHorizontalCtrl(flowLayoutPanel1);
        }
        
        private void FindInProject_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Pressing F1 on the panel opens help under the "FindInProject" topic.
            DaldeTix.HelpManager.RunHelp("FindInProject");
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "FindInProject";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FindInProject_HelpRequested);
            this.ResumeLayout(false);
        }
    }
}
