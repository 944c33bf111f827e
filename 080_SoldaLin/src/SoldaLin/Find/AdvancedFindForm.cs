/*
 * Hosts one shared Advanced Find window, where a query is edited as grid rows, built into a tree
 * of query items and handed to the active find control to run, preview, save or export. Static
 * entry points create or reuse the single instance held in s_QueryForm, which is cleared when the
 * window closes. The query grid and the result-attribute grid are kept in step: attribute changes
 * rebuild the query object from the grid rows and reload the attribute grid. The Type property
 * passes the find type to both grids and sets the caption and the help topic. Queries are stored
 * as XML files under per-type subfolders of the user query path, and an idle hook refreshes which
 * toolbar buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using System.Xml.Linq;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Solbetia.RoamingProfilesConfigurator;
using JalreTix;
using DaldeTix;
using ZenviNo;
using MitaVel;

namespace SoldaLin.Find
{
    /// <summary>
    /// The constructor is private, so the form is created only through the static entry points, and
    /// s_QueryForm holds the live instance.
    /// </summary>
    public class AdvancedFindForm : Form
    {
 
        /// <summary>
        /// Wires the grid events, records the designed window size as the expanded size, then
        /// collapses the attribute grid so the form starts in its smaller layout. expandSize must
        /// be set before ExpandDisplayAttributes(false), which derives the collapsed size from it.
        /// </summary>
        private AdvancedFindForm()
        {
            InitializeComponent();
            
            queryGridCtrl1.AttributeChanged += new AttributeChangedEventHandler(queryGridCtrl_AttributeChanged);
            queryGridCtrl1.OnDisplayAttributes += new DisplayResultAttributes(queryGridCtrl_OnDisplayAttributes);
            resultAttrCtrl.RestorToDefault += new RestorToDefaultEventHandler(resultAttrCtrl_RestorToDefault);

            expandSize = new Size(Size.Width, Size.Height);
            ExpandDisplayAttributes(false);
            AddToolTips();
        }

        /// <summary>
        /// Prepares both grids for the given find type and fills the attribute grid. It returns
        /// false on any exception so that InitAdvancedFind can discard the half-built form.
        /// </summary>
        private bool Init(FindType type)
        {
            try
            {
                queryGridCtrl1.Init(type);
                resultAttrCtrl.Init(type);

                this.Type = type;
                // Type is set first because this handler passes m_FindType to the attribute grid.
                queryGridCtrl_AttributeChanged(null);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds tool tips to Find buttons
        /// </summary>
        private void AddToolTips()
        {
            ToolTip toolTip1 = new ToolTip();

          
            // Set up the delays for the ToolTip.
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            // Force the ToolTip text to be displayed whether or not the form is active.
            toolTip1.ShowAlways = true;
            toolTip1.SetToolTip(this.buttonFind, "Find");
            toolTip1.SetToolTip(this.buttonPreview, "Preview find results");

        }

        /// <summary>
        /// Reports whether the shared form exists; it is null again after the form closes or after
        /// a failed Init.
        /// </summary>
        public static bool IsAdvancedFormExists()
        {
            return s_QueryForm != null;
        }

        /// <summary>
        /// Returns the shared form, creating and initialising it on first use, or only retargeting
        /// its Type when it already exists. Returns null if Init fails. With Show true the form is
        /// shown owned by the host window; otherwise it is hidden but kept.
        /// </summary>
        public static AdvancedFindForm InitAdvancedFind(FindType type, bool Show = true)
        {
            if (s_QueryForm == null)
            {
                s_QueryForm = new AdvancedFindForm();
                if (!s_QueryForm.Init(type))
                    s_QueryForm = null;
            }
            else
                s_QueryForm.Type = type;

            if (s_QueryForm != null)
            {
                // The host application's main window becomes the owner, so the form stays above
                // it.
                WindowWrapper owner = new WindowWrapper(DxAPI.Application.ActiveApplication.MainWindowHandle);
                if (Show)
                {
                    // Hiding first lets Show(owner) run even if the form is already visible; the
                    // form is then re-enabled and made top level.
                    s_QueryForm.Visible = false;
                    s_QueryForm.Show(owner);
                    s_QueryForm.Enabled = true;
                    s_QueryForm.SetTopLevel(true);
                }
                else
                    s_QueryForm.Hide();
            }
            return s_QueryForm;
        }

        /// <summary>
        /// Opens the form for a find type and records whether it came from a search, so the Type
        /// setter can pick the help topic. Any exception, including a null form from a failed Init
        /// reaching form.Visible, gives false.
        /// </summary>
        public static bool OpenQueryBuilder(FindType type, bool searchSelected)
        {
            isFormOpenedFromSearch = searchSelected;
            try
            {
                AdvancedFindForm form = InitAdvancedFind(type, true);
                if (!form.Visible)
                    form.Show(null);
                // Assigning Type again reapplies the caption and help topic after the form is
                // shown.
                form.Type = type;
                form.Focus();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the shared form and fills both grids from a ready query object.
        /// </summary>
        public static void LoadPredefinedQuery(FindType findType, QueryObject obj)
        {
            AdvancedFindForm form = InitAdvancedFind(findType, true);
            form.LoadPredefinedQueryFromObject(findType, obj);
            if (!form.Visible)
                form.Show(null);
        }

        /// <summary>
        /// Loads the query grid and the attribute grid from the same object, then sets Type so that
        /// both grids and the caption follow findType.
        /// </summary>
        public void LoadPredefinedQueryFromObject(FindType findType, QueryObject obj)
        {
            queryGridCtrl1.LoadGrid(findType, obj);
            resultAttrCtrl.LoadGrid(obj, findType);
            Type = findType;
        }

        /// <summary>
        /// Idle hook that refreshes the toolbar state while the form exists; it returns true in
        /// every case.
        /// </summary>
        public static bool Application_Idle()
        {
            if (s_QueryForm != null)
                s_QueryForm.OnUpdateToolbarUI();
            return true;
        }

        public void OnUpdateToolbarUI()
        {
            UpdateBracketsButtons();
        }

        /// <summary>
        /// The query grid recomputes its bracket state first, because the Enable flags read next
        /// depend on it. Export and Save follow the same flag as Find, so a query that cannot run
        /// cannot be saved or exported either.
        /// </summary>
        private void UpdateBracketsButtons()
        {
            queryGridCtrl1.UpdateBrackets();
            toolStripButtonBrackets.Enabled = queryGridCtrl1.EnableAddBrackets;
            toolStripButtonRemoveBrackets.Enabled = queryGridCtrl1.EnableRemoveBrackets;
            toolStripButtonRemoveClause.Enabled = queryGridCtrl1.EnableRemoveClause;
            bool enableFind = queryGridCtrl1.EnableFindButton;
            buttonFind.Enabled = enableFind;
            toolStripButtonExport.Enabled = enableFind;
            toolStripButtonSave.Enabled = enableFind;
        }

        /// <summary>
        /// Raised by the attribute grid; resets every attribute to its default display settings.
        /// </summary>
        private void resultAttrCtrl_RestorToDefault(object sender)
        {
            RestoreToDefault();
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedFindForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStripAdvancedQuery = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBrackets = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveBrackets = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveClause = new System.Windows.Forms.ToolStripButton();
            this.queryGridCtrl1 = new SoldaLin.Find.QueryGridCtrl();
            this.resultAttrCtrl = new SoldaLin.Find.ResultsDispayAttrGridCtrl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonPreview = new System.Windows.Forms.Button();
            this.buttonFind = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStripAdvancedQuery.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.toolStripAdvancedQuery);
            this.tableLayoutPanel1.Controls.Add(this.queryGridCtrl1);
            this.tableLayoutPanel1.Controls.Add(this.resultAttrCtrl);
            this.tableLayoutPanel1.Controls.Add(this.panel1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Size = new System.Drawing.Size(863, 1060);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // toolStripAdvancedQuery
            // 
            this.toolStripAdvancedQuery.AutoSize = false;
            this.toolStripAdvancedQuery.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripAdvancedQuery.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAdvancedQuery.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAdvancedQuery.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripSeparator1,
            this.toolStripButtonBrackets,
            this.toolStripButtonRemoveBrackets,
            this.toolStripButtonRemoveClause});
            this.toolStripAdvancedQuery.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripAdvancedQuery.Location = new System.Drawing.Point(0, 0);
            this.toolStripAdvancedQuery.Name = "toolStripAdvancedQuery";
            this.toolStripAdvancedQuery.Size = new System.Drawing.Size(253, 31);
            this.toolStripAdvancedQuery.TabIndex = 0;
            this.toolStripAdvancedQuery.Text = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Image = Resource.Save;
            this.toolStripButtonSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonSave.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonSave.Text = "Save Query";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.Image = Resource.export;
            this.toolStripButtonExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(60, 28);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.Image = Resource.import;
            this.toolStripButtonImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(63, 28);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripButtonBrackets
            // 
            this.toolStripButtonBrackets.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBrackets.Image = Resource.AddBrackets;
            this.toolStripButtonBrackets.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBrackets.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBrackets.Name = "toolStripButtonBrackets";
            this.toolStripButtonBrackets.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonBrackets.Text = "Add brackets";
            this.toolStripButtonBrackets.ToolTipText = "Add brackets";
            this.toolStripButtonBrackets.Click += new System.EventHandler(this.toolStripButtonBrackets_Click);
            // 
            // toolStripButtonRemoveBrackets
            // 
            this.toolStripButtonRemoveBrackets.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemoveBrackets.Image = Resource.RemoveBrackets;
            this.toolStripButtonRemoveBrackets.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRemoveBrackets.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemoveBrackets.Name = "toolStripButtonRemoveBrackets";
            this.toolStripButtonRemoveBrackets.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonRemoveBrackets.Text = "Remove Brackets";
            this.toolStripButtonRemoveBrackets.Click += new System.EventHandler(this.toolStripButtonRemoveBrackets_Click);
            // 
            // toolStripButtonRemoveClause
            // 
            this.toolStripButtonRemoveClause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemoveClause.Image = Resource.RemoveClause;
            this.toolStripButtonRemoveClause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRemoveClause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemoveClause.Name = "toolStripButtonRemoveClause";
            this.toolStripButtonRemoveClause.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonRemoveClause.Text = "Remove Clause";
            this.toolStripButtonRemoveClause.Click += new System.EventHandler(this.toolStripButtonRemoveClause_Click);
            // 
            // queryGridCtrl1
            // 
            this.queryGridCtrl1.findType = FindType.FindInLibrary;
            this.queryGridCtrl1.Location = new System.Drawing.Point(3, 34);
            this.queryGridCtrl1.MinimumSize = new System.Drawing.Size(744, 250);
            this.queryGridCtrl1.Name = "queryGridCtrl1";
            this.queryGridCtrl1.Size = new System.Drawing.Size(853, 250);
            this.queryGridCtrl1.TabIndex = 1;
            // 
            // resultAttrCtrl
            // 
            this.resultAttrCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultAttrCtrl.findType = FindType.FindInLibrary;
            this.resultAttrCtrl.Location = new System.Drawing.Point(3, 290);
            this.resultAttrCtrl.Name = "resultAttrCtrl";
            this.resultAttrCtrl.Size = new System.Drawing.Size(853, 302);
            this.resultAttrCtrl.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonPreview);
            this.panel1.Controls.Add(this.buttonFind);
            this.panel1.Location = new System.Drawing.Point(3, 598);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(853, 35);
            this.panel1.TabIndex = 2;
            // 
            // buttonPreview
            // 
            this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPreview.Location = new System.Drawing.Point(639, 5);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(100, 23);
            this.buttonPreview.TabIndex = 1;
            this.buttonPreview.Text = "Preview Display";
            this.buttonPreview.UseVisualStyleBackColor = true;
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // buttonFind
            // 
            this.buttonFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFind.Location = new System.Drawing.Point(750, 5);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(100, 23);
            this.buttonFind.TabIndex = 0;
            this.buttonFind.Text = "Find";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // AdvancedFindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 643);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedFindForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Advanced Find";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvancedFindForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AdvancedFindForm_HelpRequested);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.toolStripAdvancedQuery.ResumeLayout(false);
            this.toolStripAdvancedQuery.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Shows or hides the attribute grid at the query grid's request.
        /// </summary>
        private void queryGridCtrl_OnDisplayAttributes(object sender, bool On)
        {
            if (On)
                ExpandDisplayAttributes(true);
            else
                ExpandDisplayAttributes(false);
        }

        /// <summary>
        /// Switches between the size recorded in the constructor and a collapsed size that is
        /// smaller by the attribute grid's height. For example, an expanded height of 700 with an
        /// attribute grid 302 high gives a collapsed height of 398.
        /// </summary>
        private void ExpandDisplayAttributes(bool On)
        {
            if (On)
            {
                Size = new Size(expandSize.Width, expandSize.Height);
                resultAttrCtrl.Show();
            }
            else
            {
                //Calculate colapse size only the first time the function is called
                if (colapsdeSize.Height == 0)
                    colapsdeSize = new Size(expandSize.Width, expandSize.Height - resultAttrCtrl.Height);

                // Because colapsdeSize is fixed on the first call, later changes to the attribute
                // grid's height do not change the collapsed size.
                resultAttrCtrl.Hide();
                Size = new Size(colapsdeSize.Width, colapsdeSize.Height);
            }
        }

        /// <summary>
        /// Rebuilds a query object from the current grid rows and the active find control's
        /// options, then reloads the attribute grid with it. It does nothing when there is no find
        /// control or no active one. Init also calls it, with a null sender.
        /// </summary>
        private void queryGridCtrl_AttributeChanged(object sender)
        {
            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return;
            FindCtrsAbs activeCtrl = ctrl.GetActiveFindCtrl();
            if (activeCtrl == null)
                return;

            QueryObject QObj = CreateQueryObject(activeCtrl);
            resultAttrCtrl.LoadGrid(QObj, m_FindType);

        }

        /// <summary>
        /// Clearing s_QueryForm makes the next InitAdvancedFind build a new form instead of reusing
        /// this closing one.
        /// </summary>
        private void AdvancedFindForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Closing Advanced Find Form");
            s_QueryForm = null;
        }
        /// <summary>
        /// Opens help for the topic chosen by the Type setter, and uses the generic caption while
        /// no topic has been set.
        /// </summary>
        private void AdvancedFindForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            String queryScreenCaption = "Advanced Find";
            if (this.FindScreenNameForReplaceHelp != "")
            {
                queryScreenCaption = FindScreenNameForReplaceHelp;
            }
            HelpManager.RunHelp(queryScreenCaption);
        }

        private void toolStripButtonBrackets_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("User clicked on add brackets button");
            queryGridCtrl1.AddBrackets();
            
        }

        private void toolStripButtonRemoveBrackets_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("User clicked on remove brackets button");
            queryGridCtrl1.RemoveBrackets();
        }

        private void toolStripButtonRemoveClause_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("User clicked on remove clause button");
            queryGridCtrl1.RemoveClause();
        }

        /// <summary>
        /// Imports a query file chosen by the user, takes its search type from the file and loads
        /// it through LoadQuery.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("User clicked on import button");

            OpenFileDialog dialog = new OpenFileDialog();
            
            dialog.Filter = string.Format(Resource.IDS_QUERY_FILE_FILTER, Resource.IDS_ADVANCED_QUERY_EXT);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = dialog.FileName;
                // GetSearchType returns an empty string when the file cannot be read or names no
                // search type, and the load still goes ahead with the current type.
                string searchType = GetSearchType(filePath);
                // The imported query uses the file's search type, or the form's current search
                // type when the file names none or the edition has no Favourites tab.
                FindType findType = m_FindType;
                if (searchType.Equals(Resource.IDS_SEARCH_TYPE_LIB))
                    findType = FindType.FindInLibrary;
                else if (searchType.Equals(Resource.IDS_SEARCH_TYPE_PROJECT))
                    findType = FindType.FindInProject;
                else if (searchType.Equals(Resource.IDS_SEARCH_TYPE_FAVORITES) && FindCtrl.GetFindCtrl()?.FavFindCtrl != null)
                    findType = FindType.FindInFavorites;
                // The query is named after the file, without its extension.
                Query query = new Query(QueryType.User, findType, filePath, Path.GetFileNameWithoutExtension(filePath));
                LoadQuery(query);
            }
        }

        /// <summary>
        /// Maps a query subfolder name, compared without regard to case, to a find type; any other
        /// name gives SavedFind.
        /// </summary>
        public static FindType GetFindTypeFromDir(string subDirName)
        {
            if (subDirName.Equals(Resource.IDS_SUBFOLDER_LIBRARY, StringComparison.OrdinalIgnoreCase))
                return FindType.FindInLibrary;

            if (subDirName.Equals(Resource.IDS_SUBFOLDER_PROJECT, StringComparison.OrdinalIgnoreCase))
                return FindType.FindInProject;

            if (subDirName.Equals(Resource.IDS_SUBFOLDER_FAVORITES, StringComparison.OrdinalIgnoreCase))
                return FindType.FindInFavorites;

            return FindType.SavedFind;
        }

        /// <summary>
        /// Reads the search-type attribute from the options child of the XML root. An unreadable
        /// file is logged and reported to the user. That case, a missing element and a missing
        /// attribute all return an empty string.
        /// </summary>
        public static string GetSearchType(string path)
        {
            XElement element = null;
            try
            {
                element = XElement.Load(path);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                MessageBox.Show("Unable to load find criteria due to internal error", "Find",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }

            var optionsReplace = element.Element(Resource.IDS_OPTIONS_COL);
            if (optionsReplace == null)
                return string.Empty;

            XAttribute value = optionsReplace.Attribute(Resource.IDS_SEARCH_TYPE);
            if (value == null)
                return string.Empty;

            return value.Value;
        }

        /// <summary>
        /// Exports the current query to a file chosen by the user, without adding it to the history
        /// list.
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("User clicked on export button");

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = string.Format(Resource.IDS_QUERY_FILE_FILTER, Resource.IDS_ADVANCED_QUERY_EXT);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                SaveQuery(dialog.FileName, false);
            }
        }

        /// <summary>
        /// Builds the folder for the current find type under the user query path and creates both
        /// levels if needed. The result ends with a backslash, so callers can append a file name
        /// directly. For a type with no subfolder, such as SavedFind, it logs a warning and returns
        /// the root folder.
        /// </summary>
        public String GetQueryFolderPath()
        {
            
            
            string userProfilePath = RoamingModel.UserDefinedQueriesPath + "\\";
         
            if (!Directory.Exists(userProfilePath))
                Directory.CreateDirectory(userProfilePath);

            string folderFileType = null;
            switch (Type)
            {
                case FindType.FindInLibrary:
                    folderFileType = Resource.IDS_SUBFOLDER_LIBRARY;
                    break;
                case FindType.FindInProject:
                    folderFileType = Resource.IDS_SUBFOLDER_PROJECT; 
                    break;
                case FindType.FindInFavorites:
                    folderFileType = Resource.IDS_SUBFOLDER_FAVORITES;
                    break;
            }

            if (string.IsNullOrEmpty(folderFileType))
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning("Search type invalid");
                return userProfilePath;
            }
            
            string queryFolderPath = string.Format("{0}{1}\\", userProfilePath, folderFileType);
            if( !Directory.Exists( queryFolderPath ) )
            {
                Directory.CreateDirectory( queryFolderPath );
            }

            return queryFolderPath;
        }
        
        /// <summary>
        /// Lists the names of queries already saved for this find type, then saves under the chosen
        /// name and adds the query to the history.
        /// </summary>
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            String QueryFolderPath = GetQueryFolderPath();
            string[] files = Directory.GetFiles(QueryFolderPath, "*" + Resource.IDS_ADVANCED_QUERY_EXT);
            for (int i = 0; i < files.Length; i++)
                files[i] = Path.GetFileNameWithoutExtension(files[i]);

            SaveQueryForm saveForm = new SaveQueryForm();
            saveForm.ExistingQueries.Items.Clear();
            saveForm.ExistingQueries.Items.AddRange(files);
            if (saveForm.ShowDialog() == DialogResult.OK)
            {
                // The chosen name has no extension yet; SaveQuery appends it.
                String fileSavePath = QueryFolderPath + saveForm.QueryName;
                SaveQuery(fileSavePath, true);
            }
        }

        /// <summary>
        /// Builds the query from the grids and runs it as a preview on the active find control. It
        /// does nothing when there is no active control.
        /// </summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("User clicked on Preview Display button");

            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return;
            FindCtrsAbs activeCtrl = ctrl.GetActiveFindCtrl();
            if (activeCtrl == null)
                return;
            QueryObject QObj = CreateQueryObject(activeCtrl);
            activeCtrl.RunPreveiwFind(QObj);
        }

        /// <summary>
        /// Same path as the preview, but runs the full find.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("User clicked on find button");

            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return;
            FindCtrsAbs activeCtrl = ctrl.GetActiveFindCtrl();
            if (activeCtrl == null)
                return;
            QueryObject QObj = CreateQueryObject(activeCtrl);
            activeCtrl.RunFind(QObj);
        }

        /// <summary>
        /// Loads a stored query. The query's find type picks the query object class and the find
        /// control. The object is filled from the query's XML file when it has a path; the control
        /// is made active, its settings are applied and the grids are filled. Returns false for a
        /// null query, no find control or an unsupported type such as SavedFind.
        /// </summary>
        public Boolean LoadQuery(Query query)
        {
            if (query == null)
                return false;

            FindCtrsAbs findCtrl = null;
            QueryObject QObj = null;
            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return false;

            switch (query.findType)
            {
                case FindType.FindInLibrary:
                    QObj = new LibQueryObject();
                    findCtrl = ctrl.LibFindCtrl;
                    break;

                case FindType.FindInProject:
                    QObj = new FavoritesQueryObject();
                    findCtrl = ctrl.ProjFindCtrl;
                    break;

                case FindType.FindInFavorites:
                    QObj = new FavoritesQueryObject();
                    findCtrl = ctrl.FavFindCtrl;
                    break;

                default:
                    return false;
            }

            // Without a path the query object keeps its default contents.
            if (QObj != null && query.Path != null)
                QObj.DeSerializeFromXML(query.Path);

            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Activating the matching control first keeps GetActiveFindCtrl, which find, preview
            // and save rely on, pointing at the control that receives these settings.
            ctrl.SetActiveFindCtrl(query.findType);

            /*This must be done before LoadPredefinedQuery.
            This will result LoadPredefinedQuery from Gui to be called with predefined flag set */
            findCtrl.LoadPredefinedSettings(QObj);

            LoadPredefinedQuery(query.findType, QObj);

            Cursor.Current = previousCursor;
            
            // Shows this instance after the grids are loaded.
            Show();
            return true;
        }

        /// <summary>
        /// Resets every attribute of the current query to its default: display name equal to its
        /// name, shown, no fixed result position (-1), and AutoReplace off where it has a value.
        /// Both grids are then reloaded from the updated object.
        /// </summary>
        private void RestoreToDefault()
        {
            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return;
            FindCtrsAbs activeCtrl = ctrl.GetActiveFindCtrl();
            if (activeCtrl == null)
                return;

            QueryObject QObj = CreateQueryObject(activeCtrl);
            if (null == QObj)
                return;

            Dictionary<string, AttributeProperty> props = QObj.GetAttributes();
            if (props == null)
                return;

            foreach (KeyValuePair<string, AttributeProperty> prop in props)
            {
                prop.Value.DisplayName = prop.Value.Name;
                prop.Value.Show = true;
                prop.Value.ResultIndex = -1;
                // AutoReplace is changed only when it holds a value, so attributes without that
                // option keep none.
                if (prop.Value.AutoReplace != null)
                    prop.Value.AutoReplace = false;
            }
            QObj.UpdateAttributes(props);

            queryGridCtrl1.LoadGrid(this.Type, QObj);
            resultAttrCtrl.LoadGrid(QObj, this.Type);
        }

        /// <summary>
        /// Writes the current query to XML, adding the query extension when the path does not
        /// already carry it. It records the query in the history when asked, then shows the file
        /// name as the query name.
        /// </summary>
        private void SaveQuery(string filePath, bool saveToHistory)
        {
            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return;
            FindCtrsAbs activeCtrl = ctrl.GetActiveFindCtrl();
            if (activeCtrl == null)
                return;
            // The extension counts as present only when its first occurrence starts four
            // characters before the end; otherwise it is appended.
            if (filePath.IndexOf(Resource.IDS_ADVANCED_QUERY_EXT) != (filePath.Length - 4))
                filePath += Resource.IDS_ADVANCED_QUERY_EXT;
            QueryObject QObj = CreateQueryObject(activeCtrl);

            QObj.SerializeToXML(filePath);
            String filename = Path.GetFileNameWithoutExtension(filePath);
            if (saveToHistory)
                ctrl.HistoryCtrl.AddQuery(filename, filePath, this.Type);
            // Refreshing the grids after saving keeps the displayed name and attributes in line
            // with the written file.
            queryGridCtrl1.queryName = filename;
            resultAttrCtrl.UpdateAttributes(QObj);
        }

        /// <summary>
        /// Starts from the active find control's options and adds the grid rows as a tree to
        /// AdvancedOptions. With no rows, the options are returned unchanged and the attribute grid
        /// is not updated.
        /// </summary>
        private QueryObject CreateQueryObject(FindCtrsAbs findInCtrl)
        {
            QueryObject QObj = findInCtrl.GetFindOptions();
            int nRowsCnt = queryGridCtrl1.Grid.Rows.Count;
            if (nRowsCnt == 0)
                return QObj;

            int i = 0;
            // Commits pending cell edits to the data table before its rows are read.
            queryGridCtrl1.Grid.UpdateData();
            BuildTreeRec(queryGridCtrl1.Grid, queryGridCtrl1.MainTbl, nRowsCnt, ref i, QObj.AdvancedOptions, 0);
            resultAttrCtrl.UpdateAttributes(QObj);
            return QObj;
        }

        /// <summary>
        /// Walks the grid rows from index i and adds one item per row to list. Because i is shared
        /// by reference across recursion levels, each row is consumed once. A row whose
        /// open-bracket text has '(' at position depth becomes a container, and a deeper call fills
        /// its children starting at that same row. A level ends after a row whose close-bracket
        /// text closes that depth.
        /// </summary>
        private void BuildTreeRec(UltraGrid ultraGrid, DataTable Source, int nRowsCnt, ref int i, List<QueryTreeItem> list, int depth)
        {
            while (i < nRowsCnt)
            {
                QueryTreeItem item = new QueryTreeItem();
                UltraGridRow row = ultraGrid.Rows[i];
                // Null rows and rows that do not map to a table row are skipped without a close
                // check.
                if (row == null)
                {
                    i++;
                    continue;
                }
                int itemInd = row.ListIndex;
                if (itemInd < 0 || Source.Rows.Count < (itemInd + 1))
                {
                    i++;
                    continue;
                }
                DataRow tblRow = Source.Rows[itemInd];
                if (tblRow == null)
                {
                    i++;
                    continue;
                }
                // An empty logic operator defaults to AND.
                item.LogicOperator = (tblRow[Resource.IDS_LOGIC_OPERATOR]).ToString().Equals(string.Empty) ? "AND" : (tblRow[Resource.IDS_LOGIC_OPERATOR]).ToString();
                // Example: a row with open text '((' and close text '))'. Depth 0 and depth 1 each
                // make a container and recurse on the same row, and depth 2 stores the row as a
                // leaf. The close check then returns from depth 2 and depth 1, and depth 0 moves
                // on to the next row.
                if (ShouldIndent(tblRow, depth)) // clause row
                {
                    item.CustomAttr = true;
                    BuildTreeRec(ultraGrid, Source, nRowsCnt, ref i, item.Items, depth + 1);
                }
                else
                {
                    item.BracketsOpen = (tblRow[Resource.IDS_BRACKET_OPEN].ToString());
                    item.AttrGroup = (tblRow[Resource.IDS_ATTR_GROUP].ToString());
                    item.AttrName = (tblRow[Resource.IDS_ATTR_NAME].ToString());
                    item.AttrName.Replace('.', '_');
                    item.Operator = (tblRow[Resource.IDS_OPERATOR].ToString());
                    item.AttrVal = (tblRow[Resource.IDS_ATTR_VALUE].ToString());
                    item.BracketsClose = (tblRow[Resource.IDS_BRACKET_CLOSE].ToString());
                    item.Unit = (tblRow[Resource.IDS_UNIT].ToString());                   
                }
                list.Add(item);

                // The close check reads row i, the row just added, so a container returns on the
                // same row where its nested level ended. At depth 0 it never returns early.
                if (i >= nRowsCnt || ShouldCloseIndent(ultraGrid.Rows[i], Source, depth))
                    return;
                i++;
            }
        }

        /// <summary>
        /// True when the open-bracket text has '(' at index depth, so '(' indents only at depth 0
        /// and '((' indents at depths 0 and 1. A cell value that is not a string counts as no
        /// bracket.
        /// </summary>
        private static bool ShouldIndent(DataRow tblRow, int depth)
        {
            string str = tblRow[Resource.IDS_BRACKET_OPEN] != null ? tblRow[Resource.IDS_BRACKET_OPEN] as string : string.Empty;
            if ( (str != null) && (!str.Equals(string.Empty) && str.Length >= (depth + 1) && str[depth] == '('))
                return true;
            return false;
        }

        /// <summary>
        /// True when the close-bracket text has ')' at position depth counted from its end; for
        /// '))' this holds at depths 1 and 2. Depth 0 is never closed here, and neither is a row
        /// with a negative list index.
        /// </summary>
        private static bool ShouldCloseIndent(UltraGridRow ultraGridRow, DataTable Source, int depth)
        {
            int itemInd = ultraGridRow.ListIndex;
            if (itemInd < 0)
                return false;
            DataRow tblRow = Source.Rows[itemInd];
            if (tblRow == null)
                return false;
            // check if the row is end of indent row
            string str = tblRow[Resource.IDS_BRACKET_CLOSE] != null ? tblRow[Resource.IDS_BRACKET_CLOSE] as string : string.Empty;
            if ( (str != null) && (!str.Equals(string.Empty) && str.Length >= (depth) && depth > 0 && str[str.Length - depth] == ')'))
                return true;
            return false;
        }

        /// <summary>
        /// Stores the find type and passes it to both grids when they exist. Library, project and
        /// favorites types set the caption and the help topic. SavedFind closes the form, and any
        /// other value leaves both unchanged. A form opened from search always uses the generic
        /// help topic.
        /// </summary>
        public FindType Type
        {
            get
            {
                return m_FindType;
            }

            set
            {

                m_FindType = value;
                if (queryGridCtrl1 != null)
                    queryGridCtrl1.findType = value;
                if (resultAttrCtrl != null)
                    resultAttrCtrl.findType = value;
               
                switch (value)
                {
                    case FindType.FindInLibrary:
                        this.Text = "Advanced Find In Library";
                        FindScreenNameForReplaceHelp = "Find Replacement in Library";

                        break;
                    case FindType.FindInProject:
                        this.Text = "Advanced Find In Project";
                        FindScreenNameForReplaceHelp = "Find Replacement in Open Projects";

                        break;
                    case FindType.FindInFavorites:
                        this.Text = "Advanced Find In Favorites";
                        FindScreenNameForReplaceHelp = "Find Replacement in Favorites";

                        break;
                    case FindType.SavedFind:
                        // Closing raises FormClosing, which clears s_QueryForm.
                        Close();
                        break;
                }
                if (isFormOpenedFromSearch)
                    FindScreenNameForReplaceHelp = "Advanced Find";
            }
        }

        /// <summary>
        /// Builds and shows a replacement query from plain parameters. The search type picks the
        /// query object and the find control. protocols become per-port items, and category and
        /// catalog add a category match and a part-number exclusion. An unknown search type, or no
        /// find control, does nothing.
        /// </summary>
        public static void RunReplace(string searchType, string protocols, string category, string catalog, int bEnableComponents, int nResultTabId)
        {
            QueryObject QObj = null;
            FindCtrsAbs activeCtrl = null;
            FindType findType = FindType.FindInLibrary;
            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return;

            if (searchType.Equals(Resource.IDS_SEARCH_TYPE_LIB))
            {
                QObj = new LibQueryObject();
                findType = FindType.FindInLibrary;
                activeCtrl = ctrl.LibFindCtrl;
                // Any nonzero flag turns components on.
                if (bEnableComponents != 0)
                    ((LibQueryObject)QObj).Components = true;
            }
            else
            {
                if (searchType.Equals(Resource.IDS_SEARCH_TYPE_PROJECT))
                {
                    QObj = new FavoritesQueryObject();
                    findType = FindType.FindInProject;
                    activeCtrl = ctrl.ProjFindCtrl;
                    // For projects, the Name option is turned on and Vendor is turned off.
                    QObj.Name = true;
                    ((FavoritesQueryObject)QObj).Vendor = false;

                }
                else
                {
                    if (searchType.Equals(Resource.IDS_SEARCH_TYPE_FAVORITES))
                    {
                        QObj = new FavoritesQueryObject();
                        findType = FindType.FindInFavorites;
                        activeCtrl = ctrl.FavFindCtrl;

                    }
                    else
                        return;
                }
            }

            List<QueryTreeItem> listTreeItem = new List<QueryTreeItem>();
            // protocols holds groups separated by '~', each written as 'names|value', with the
            // names separated by ' / '. For example, 'A / B|2~C|4' gives items A >= 2, B >= 2 and
            // C >= 4, all with the unit Ports. Groups without exactly one '|' are skipped.
            if (!string.IsNullOrEmpty(protocols))
            {
                string[] protocolGroups = protocols.Split(new char[] { '~' });
                if((protocolGroups != null) && (protocolGroups.Length > 0) )
                {
                    for (int i = 0; i < protocolGroups.Length; i++)
                    {
                        string[] protocolAttr = protocolGroups[i].Split(new char[] { '|' });
                        if ((protocolAttr != null) && (protocolAttr.Length == 2))
                        {
                            string[] protocol = protocolAttr[0].Trim().Replace(" / ", "@").Split(new char[] { '@' });
                            foreach (string prot in protocol)
                            {
                                QueryTreeItem itemProtocol = new QueryTreeItem();
                                itemProtocol.AttrGroup = "Protocols";
                                itemProtocol.AttrName = prot.Replace('@', '/');
                                itemProtocol.AttrVal = protocolAttr[1].Trim();
                                itemProtocol.LogicOperator = "AND";
                                itemProtocol.Operator = MitaVel.Resource.IDS_FIND_OPERATOR_BIGGER_EQUAL;
                                itemProtocol.Unit = "Ports";
                                listTreeItem.Add(itemProtocol);
                            }
                        }

                    }
                }
            }
            // The category item is added unconditionally, even for a null or empty category; the
            // same holds for the part-number item.
            QueryTreeItem itemVendor = new QueryTreeItem();
            itemVendor.AttrGroup = "Product";
            itemVendor.AttrName = "Category";
            itemVendor.AttrVal = category;
            itemVendor.LogicOperator = "AND";
            itemVendor.Operator = MitaVel.Resource.IDS_FIND_OPERATOR_EQUAL;
            listTreeItem.Add(itemVendor);

            QueryTreeItem itemName = new QueryTreeItem();
            itemName.AttrGroup = "Product";
            itemName.AttrName = "Part Number";
            itemName.AttrVal = catalog;
            itemName.LogicOperator = "AND";
            itemName.Operator = MitaVel.Resource.IDS_FIND_OPERATOR_NOT_EQUAL;
            listTreeItem.Add(itemName);

            QObj.AdvancedOptions = listTreeItem;

            // The control is activated and given its settings before the grids are filled, in the
            // same order as LoadQuery.
            ctrl.SetActiveFindCtrl(findType);
            activeCtrl.LoadPredefinedSettings(QObj);
            LoadPredefinedQuery(findType, QObj);
                        
            // LoadPredefinedQuery itself calls InitAdvancedFind with Show true, so each of these
            // three calls shows the form, and both LoadPredefinedQuery calls load QObj into it.
            InitAdvancedFind(findType, true);          
            
            LoadPredefinedQuery(findType, QObj);

            // Tab id 1 sets ResultTable to 2 and tab id 2 sets it to 1; other ids leave it
            // unchanged.
            if (nResultTabId == 1)
                activeCtrl.ResultTable = 2;
            else if (nResultTabId == 2)
                activeCtrl.ResultTable = 1;
        }

        /// <summary>
        /// Backing field for Type; the attribute handlers read it when loading the attribute grid.
        /// </summary>
        private FindType m_FindType;
        static bool isFormOpenedFromSearch;      // we must know if this is opened through Menu or from Search button AFTER this form is opened (not before)
        /// <summary>
        /// Help topic set by Type; it stays empty until a library, project or favorites type is
        /// assigned.
        /// </summary>
        String FindScreenNameForReplaceHelp = String.Empty;
        /// <summary>
        /// Window size at construction, used when the attribute grid is shown.
        /// </summary>
        System.Drawing.Size expandSize;
        /// <summary>
        /// Window size with the attribute grid hidden; a height of zero means it has not been
        /// computed yet.
        /// </summary>
        System.Drawing.Size colapsdeSize;

        /// <summary>
        /// The single live form, set by InitAdvancedFind and cleared on close or on a failed Init.
        /// </summary>
        private static AdvancedFindForm s_QueryForm;

        private System.ComponentModel.IContainer components;
        private QueryGridCtrl queryGridCtrl1;
        private ResultsDispayAttrGridCtrl resultAttrCtrl;
        private System.Windows.Forms.FlowLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonPreview;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStrip toolStripAdvancedQuery;
        private System.Windows.Forms.ToolStripButton toolStripButtonBrackets;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveBrackets;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveClause;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
