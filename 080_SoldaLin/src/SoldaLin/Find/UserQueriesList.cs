/*
 * A user control that lists the saved query files for one find type and lets the user run, view,
 * create or delete them. LoadSettings must be called first: it sets findType, which LoadQueries
 * uses to filter subfolders, and then selects the All radio button. The list is rebuilt only from
 * the radio buttons' CheckedChanged handlers through FillList. FillList reads system queries from
 * a folder under the active application's path and user queries from a per-user folder. Each list
 * item carries a Query in its Tag, and the selection and button handlers read it back from there.
 * Running a query raises QueryRun for the host, View and New open AdvancedFindForm, and Delete
 * removes the file of a user query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenviNo;
using DxAPI;
using ObreLia;
using JalreTix;

namespace SoldaLin.Find
{
    public class UserQueriesList : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelQuery;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonView;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.ListView listViewQueries;
        private System.Windows.Forms.Label labelQueryName;
        private System.Windows.Forms.RadioButton radioAll;
        private System.Windows.Forms.RadioButton radioUser;
        private System.Windows.Forms.RadioButton radioSystem;
        private System.Windows.Forms.Button buttonNewQuery;

        /// <summary>
        /// Text colours that mark user and system queries, both on the radio buttons and on the
        /// items that LoadQueries adds.
        /// </summary>
        private Color _colorUser = Color.FromArgb(4687631);
        private Color _colorSystem = Color.FromArgb(26281);

        public FindType findType { get; private set; }

        #region Methods called by AdvancedFindForm

        public UserQueriesList()
        {
            InitializeComponent();

            // The button images are scaled only at run time. Reading this.Handle inside ScaleImage
            // forces the window handle to be created during construction.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                foreach (object control in panelQuery.Controls)
                {
                    if (control is Button)
                    {
                        (control as Button).Image = ScaleImage(this.Handle, (control as Button).Image);
                    }
                }
            }

            // add events for double click and selection
            this.listViewQueries.DoubleClick += new EventHandler(this.listView_DoubleClick);
            this.listViewQueries.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listView_SelectionChanged);

            AddToolTips();
        }

        private static Image ScaleImage(IntPtr win, Image image)
        {
            // ScaleImage returns a new bitmap only when both the width and the height grow. For
            // example, a 16×16 image scaled to 20×20 becomes a new 20×20 bitmap, while a result of
            // 16×16, or a growth in only one direction, returns the original image.
            int newWidth = DxAPI.Application.AlignUnitsToScaleX(win, image.Width);
            int newHeight = DxAPI.Application.AlignUnitsToScaleY(win, image.Height);

            if (newWidth > image.Width && newHeight > image.Height)
            {
                return new Bitmap(image, new Size(newWidth, newHeight));
            }
            else
            {
                return image;
            }
        }

        private void AddToolTips()
        {
            // initialize ToolTip objects
            ToolTip commonTips = new ToolTip();
            //set the delay time for ToolTip
            commonTips.AutoPopDelay = 5000;
            commonTips.InitialDelay = 1000;
            commonTips.ReshowDelay = 500;
            commonTips.ShowAlways = true;

            //set ToolTip for buttons
            commonTips.SetToolTip(this.buttonDelete, "Delete");
            commonTips.SetToolTip(this.buttonRun, "Run");
            commonTips.SetToolTip(this.buttonView, "View");
        }

        public void LoadSettings(FindType type)
        {
            // findType must be set before any radio button becomes checked, because FillList
            // filters folders by it.
            findType = type;
            SetTitle();
            this.radioUser.ForeColor = _colorUser;
            this.radioSystem.ForeColor = _colorSystem;

            // Filling happens through radioAll_CheckedChanged, and only when the Checked state
            // actually changes.
            this.radioAll.Select();
        }

        private void FillList()
        {
            // ListView.Clear removes all items, along with any columns. System queries are then
            // added before user queries, and the buttons are disabled because the selection is
            // gone.
            this.listViewQueries.Clear();

            if (this.radioAll.Checked || this.radioSystem.Checked)
            {
                LoadSystemQueries();
            }

            if (this.radioAll.Checked || this.radioUser.Checked)
            {
                LoadUserQueries();
            }
            this.buttonDelete.Enabled = false;
            this.buttonView.Enabled = false;
            this.buttonRun.Enabled = false;
        }

        /// <summary>
        /// load system defined queries for current findtype
        /// </summary>
        /// <returns></returns>
        private bool LoadSystemQueries()
        {
            // Without an active application there is no system folder, so nothing is added.
            // FillList ignores the false result.
            if (DxAPI.Application.ActiveApplication == null)
            {
                return false;
            }

            string modelID = DxAPI.Application.ActiveApplication.RunTimeID;
            // The path is built as AppPath + "\db\files\favorites\" + RunTimeID + "\". For
            // example, an AppPath of X and a RunTimeID of M1 give X\db\files\favorites\M1\.
            string pathSystem = DxAPI.Application.ActiveApplication.AppPath + "\\db\\files\\favorites\\" +
                                modelID + "\\";

            return LoadQueries(pathSystem, QueryType.System);
        }

        /// <summary>
        /// load user defined queries for current findtype
        /// </summary>
        /// <returns></returns>
        private bool LoadUserQueries()
        {
            string pathSystem = Solbetia.RoamingProfilesConfigurator.RoamingModel.UserDefinedQueriesPath + "\\";
            // The user folder is created if it is missing, so LoadQueries' existence check passes,
            // and an empty folder simply adds no items.
            if (!Directory.Exists(pathSystem))
            {
                Directory.CreateDirectory(pathSystem);
            }
            return LoadQueries(pathSystem , QueryType.User);
        }

        /// <summary>
        /// load queries of given path and type
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool LoadQueries(string folderPath, QueryType type)
        {
            // Only direct subfolders of folderPath are scanned, and only the files directly inside
            // them. The method returns true even when no file matched.
            if (folderPath == string.Empty)
            {
                return false;
            }
            
            if (!Directory.Exists(folderPath))
            {
                return false;
            }
            foreach (string subFolder in Directory.GetDirectories(folderPath))
            {
                // For a folder path, GetFileNameWithoutExtension yields the last segment, minus
                // anything after its last dot. That segment is mapped to a find type, and
                // subfolders for other find types are skipped.
                if (!(AdvancedFindForm.GetFindTypeFromDir(Path.GetFileNameWithoutExtension(subFolder)) == findType))
                {
                    continue;
                }
                foreach (string fileName in Directory.GetFiles(subFolder))
                {
                    // The extension on disk is lowercased but the resource value is not, so a
                    // match requires the resource string to be lowercase. An upper-case extension
                    // on disk then still matches.
                    if (Path.GetExtension(fileName).ToLower().Equals(Resource.IDS_ADVANCED_QUERY_EXT))
                    {
                        // Each item shows the file name without its extension, and keeps the full
                        // path in its Query for View and Delete.
                        Query search = new Query(type, findType, fileName, Path.GetFileNameWithoutExtension(fileName));
                        ListViewItem item = new ListViewItem();
                        item.Text = search.Name;
                        item.Tag = search;
                        item.ForeColor = (type == QueryType.System ? _colorSystem : _colorUser);
                        listViewQueries.Items.Add(item);
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// set title of tab when limit is per findtype
        /// </summary>
        /// <returns></returns>
        private bool SetTitle()
        {
            //if title is defined as for findtype
            switch (findType)
            {
                case FindType.FindInFavorites:
                    {
                        this.labelQueryName.Text = Resource.IDS_SUBFOLDER_FAVORITES + " Queries:";
                        break;
                    }
                case FindType.FindInLibrary:
                    {
                        this.labelQueryName.Text = Resource.IDS_SUBFOLDER_LIBRARY + " Queries:";
                        break;
                    }
                case FindType.FindInProject:
                    {
                        this.labelQueryName.Text = Resource.IDS_SUBFOLDER_PROJECT + " Queries:";
                        break;
                    }
                // For any other find type, the label keeps its designer text and false is
                // returned; LoadSettings ignores that result.
                default:
                    return false;
            }

            return true;
        }

        public void SetDeselected()
        {
            ListView.SelectedListViewItemCollection selectedItems = this.listViewQueries.SelectedItems;
            if (selectedItems == null || selectedItems.Count == 0)
            {
                return; //maybe not selected with one item
            }

            // MultiSelect is false, so the first selected item is the only one.
            selectedItems[0].Selected = false;

            this.buttonDelete.Enabled = false;
            this.buttonView.Enabled = false;
            this.buttonRun.Enabled = false;
        }
        #endregion

        #region event raiser and handler

        /// <summary>
        /// event raised when the user wants to run query
        /// </summary>
        public event EventHandlerQuery QueryRun;

        /// <summary>
        /// event raised when the user selected a query
        /// </summary>
        public event ListViewItemSelectionChangedEventHandler QueryListSelected;

        /// <summary>
        /// when selection of list is changed; enable/disable buttons accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_SelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The event fires for deselection as well as selection, so e.IsSelected turns the
            // buttons off again when an item loses its selection. Items without a Query in their
            // Tag are ignored.
            Query search = e.Item.Tag as Query;
            if (search == null)
            {
                return;
            }

            // Delete is enabled only for a selected query that is not a System query.
            this.buttonDelete.Enabled = e.IsSelected && (search.Type != QueryType.System) && (this.listViewQueries.Items.Count != 0);

            this.buttonView.Enabled = e.IsSelected && (this.listViewQueries.Items.Count != 0);
            this.buttonRun.Enabled = e.IsSelected && (this.listViewQueries.Items.Count != 0);
            // raise event when user selected a query
            if (QueryListSelected != null)
            {
                // Subscribers get the same arguments for both selection and deselection.
                QueryListSelected(this, e);
            }
        }

        /// <summary>
        /// when user double click on a query; raise event to run the query
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Double click on query");
            // A double-click goes through the Run path, so it needs exactly one selected query and
            // a QueryRun subscriber.
            buttonRun_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// given query is selected in the list
        /// </summary>
        /// <returns></returns>
        private Query GetSearchItem()
        {
            ListView.SelectedListViewItemCollection selectedItems = this.listViewQueries.SelectedItems;
            // Returns null unless exactly one item is selected, and also when that item's Tag is
            // not a Query.
            if (selectedItems == null || selectedItems.Count != 1)
            {
                return null; //maybe not selected with one item
            }

            return selectedItems[0].Tag as Query;
        }

        /// <summary>
        /// reload; runDialog or erase or replace a query of the list
        /// </summary>
        /// <param name="queryName"></param>
        /// <param name="filePath"></param>
        public void AddQuery(string queryName, string filePath)
        {
            ListView.ListViewItemCollection items = this.listViewQueries.Items;
            if (null == items)
            {
                return;
            }

            foreach (ListViewItem item in items)
            {
                // The names are compared ignoring case, so saving "Pumps" replaces an existing
                // "pumps" entry.
                if (item.Text.ToLower() == queryName.ToLower())
                {
                    items.Remove(item);
                }
            }

            // The new entry is always a User query for the current findType. It is appended
            // without the user colour that LoadQueries applies.
            Query search = new Query(QueryType.User, findType, filePath, queryName);

            ListViewItem newItem = new ListViewItem();
            newItem.Text = queryName;
            newItem.Tag = search;
            this.listViewQueries.Items.Add(newItem);

            // Right after an Add, the count is at least one, so the panel is enabled here.
            this.panelQuery.Enabled = (this.listViewQueries.Items.Count != 0);
        }

        #endregion

        #region control events

        /// <summary>
        /// delete button is clicked; delete the query from the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = this.listViewQueries.SelectedItems;
            if (selectedItems == null || selectedItems.Count != 1)
            {
                return;
            }

            Query search = selectedItems[0].Tag as Query;
            // System queries cannot be deleted, even if this handler is reached from code.
            if (search == null || search.Type == QueryType.System)
            {
                return;
            }

            string message = "Are you sure you want remove query \"" + search.Name +"\" ?";
            if (DialogResult.Yes != MessageBox.Show(
                    message, 
                    "Solbetia DesignXpert", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question))
            {
                return;
            }

            // The file is deleted before the item is removed, so if File.Delete throws, the item
            // stays in the list.
            File.Delete(search.Path);
            listViewQueries.Items.Remove(selectedItems[0]);
        }

        /// <summary>
        /// New button is clicked; open and load the advancedFind window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            // A blank query with no path and no name, passed to AdvancedFindForm as the starting
            // point for a new query.
            Query search = new Query(QueryType.User, findType, null, null);
            if (null == search)
            {
                return ;
            }

            AdvancedFindForm advancedFind = AdvancedFindForm.InitAdvancedFind(findType, true);
            // A null result from InitAdvancedFind ends the handler without doing anything else.
            if (advancedFind == null)
            {
                return;
            }

            advancedFind.LoadQuery(search);
        }

        /// <summary>
        /// view button is clicked; open and load the advancedFind window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonView_Click(object sender, EventArgs e)
        {
            Query search = GetSearchItem();
            if (search == null)
            {
                return;
            }

            // Opens the form with the query's own find type, which LoadQueries and AddQuery set to
            // this control's findType.
            AdvancedFindForm advancedFind = AdvancedFindForm.InitAdvancedFind(search.findType, true);
            if (advancedFind == null)
            {
                return;
            }

            advancedFind.LoadQuery(search);
        }

        /// <summary>
        /// run button is clicked; raise event to call runDialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRun_Click(object sender, EventArgs e)
        {
            Query search = GetSearchItem();
            if (search != null)
            {
                // QueryRun is invoked with no subscriber check, so the host must attach a handler
                // before Run, a double-click or the Run menu item is used.
                QueryRun(this, search);
            }
        }

        /// <summary>
        /// listview right is clicked; show the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewQueries_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens only when exactly one query is already selected, and it is built
                // fresh on every right-click.
                Query search = GetSearchItem();
                if (search == null)
                {
                    return ;
                }
                ContextMenuStrip oShortcuts = new ContextMenuStrip();

                // The menu items reuse the button handlers. Those handlers ignore the sender, so
                // the menu item can stand in for the button.
                oShortcuts.Items.Add("&Run", Resource.run, new EventHandler(buttonRun_Click));
                oShortcuts.Items.Add("&View", Resource.edit, new EventHandler(buttonView_Click));
                oShortcuts.Items.Add("&New", Resource.newquery, new EventHandler(buttonNew_Click));
                // Delete appears only for user queries, matching the check in buttonDelete_Click.
                if (search.Type != QueryType.System)
                {
                    oShortcuts.Items.Add("&Delete", Resource.delete, new EventHandler(buttonDelete_Click));
                }
                oShortcuts.Show(this.listViewQueries, e.X, e.Y);
            }
        }

        /// <summary>
        /// when radio button is clicked; set list to contain system query, user query or both
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioAll_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button being unchecked and the one being checked.
            // Testing Checked limits FillList to one run per switch.
            if (radioAll.Checked)
            {
                FillList();
            }
        }

        private void radioUser_CheckedChanged(object sender, EventArgs e)
        {
            if (radioUser.Checked)
            {
                FillList();
            }
        }

        private void radioSystem_CheckedChanged(object sender, EventArgs e)
        {
            if (radioSystem.Checked)
            {
                FillList();
            }
        }
        #endregion

        #region Component Designer generated code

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserQueriesList));
            this.panelQuery = new System.Windows.Forms.Panel();
            this.radioAll = new System.Windows.Forms.RadioButton();
            this.radioUser = new System.Windows.Forms.RadioButton();
            this.radioSystem = new System.Windows.Forms.RadioButton();
            this.labelQueryName = new System.Windows.Forms.Label();
            this.listViewQueries = new System.Windows.Forms.ListView();
            this.buttonNewQuery = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonView = new System.Windows.Forms.Button();
            this.buttonRun = new System.Windows.Forms.Button();
            this.panelQuery.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelQuery
            // 
            this.panelQuery.BackColor = System.Drawing.Color.Transparent;
            this.panelQuery.Controls.Add(this.radioAll);
            this.panelQuery.Controls.Add(this.radioUser);
            this.panelQuery.Controls.Add(this.radioSystem);
            this.panelQuery.Controls.Add(this.labelQueryName);
            this.panelQuery.Controls.Add(this.listViewQueries);
            this.panelQuery.Controls.Add(this.buttonNewQuery);
            this.panelQuery.Controls.Add(this.buttonDelete);
            this.panelQuery.Controls.Add(this.buttonView);
            this.panelQuery.Controls.Add(this.buttonRun);
            this.panelQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelQuery.Location = new System.Drawing.Point(0, 0);
            this.panelQuery.Name = "panelQuery";
            this.panelQuery.Size = new System.Drawing.Size(235, 157);
            this.panelQuery.TabIndex = 1;
            this.panelQuery.Tag = "listViewQueries";
            this.panelQuery.Text = " Queries";
            // 
            // radioAll
            // 
            this.radioAll.AutoSize = true;
            this.radioAll.Location = new System.Drawing.Point(135, 22);
            this.radioAll.Name = "radioAll";
            this.radioAll.Size = new System.Drawing.Size(36, 17);
            this.radioAll.TabIndex = 4;
            this.radioAll.TabStop = true;
            this.radioAll.Text = "All";
            this.radioAll.UseVisualStyleBackColor = true;
            this.radioAll.CheckedChanged += new System.EventHandler(this.radioAll_CheckedChanged);
            // 
            // radioUser
            // 
            this.radioUser.AutoSize = true;
            this.radioUser.Location = new System.Drawing.Point(78, 22);
            this.radioUser.Name = "radioUser";
            this.radioUser.Size = new System.Drawing.Size(47, 17);
            this.radioUser.TabIndex = 4;
            this.radioUser.TabStop = true;
            this.radioUser.Text = "User";
            this.radioUser.UseVisualStyleBackColor = true;
            this.radioUser.CheckedChanged += new System.EventHandler(this.radioUser_CheckedChanged);
            // 
            // radioSystem
            // 
            this.radioSystem.AutoSize = true;
            this.radioSystem.Location = new System.Drawing.Point(13, 22);
            this.radioSystem.Name = "radioSystem";
            this.radioSystem.Size = new System.Drawing.Size(59, 17);
            this.radioSystem.TabIndex = 4;
            this.radioSystem.TabStop = true;
            this.radioSystem.Text = "System";
            this.radioSystem.UseVisualStyleBackColor = true;
            this.radioSystem.CheckedChanged += new System.EventHandler(this.radioSystem_CheckedChanged);
            // 
            // labelQueryName
            // 
            this.labelQueryName.AutoSize = true;
            this.labelQueryName.Location = new System.Drawing.Point(3, 3);
            this.labelQueryName.Name = "labelQueryName";
            this.labelQueryName.Size = new System.Drawing.Size(22, 13);
            this.labelQueryName.TabIndex = 3;
            this.labelQueryName.Text = "xxx";
            // 
            // listViewQueries
            // 
            this.listViewQueries.FullRowSelect = true;
            this.listViewQueries.GridLines = true;
            this.listViewQueries.HideSelection = false;
            this.listViewQueries.Location = new System.Drawing.Point(10, 45);
            this.listViewQueries.MultiSelect = false;
            this.listViewQueries.Name = "listViewQueries";
            this.listViewQueries.Size = new System.Drawing.Size(189, 109);
            this.listViewQueries.TabIndex = 2;
            this.listViewQueries.Tag = "";
            this.listViewQueries.UseCompatibleStateImageBehavior = false;
            this.listViewQueries.View = System.Windows.Forms.View.List;
            this.listViewQueries.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewQueries_MouseDown);
            // 
            // buttonNewQuery
            // 
            this.buttonNewQuery.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonNewQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNewQuery.ForeColor = System.Drawing.Color.Transparent;
            this.buttonNewQuery.Image = Resource.newquery;
            this.buttonNewQuery.Location = new System.Drawing.Point(205, 42);
            this.buttonNewQuery.Name = "buttonNewQuery";
            this.buttonNewQuery.Size = new System.Drawing.Size(27, 28);
            this.buttonNewQuery.TabIndex = 1;
            this.buttonNewQuery.UseVisualStyleBackColor = true;
            this.buttonNewQuery.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.ForeColor = System.Drawing.Color.Transparent;
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.Location = new System.Drawing.Point(205, 129);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(27, 28);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonView
            // 
            this.buttonView.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonView.ForeColor = System.Drawing.Color.Transparent;
            this.buttonView.Image = ((System.Drawing.Image)(resources.GetObject("buttonView.Image")));
            this.buttonView.Location = new System.Drawing.Point(205, 100);
            this.buttonView.Name = "buttonView";
            this.buttonView.Size = new System.Drawing.Size(27, 28);
            this.buttonView.TabIndex = 1;
            this.buttonView.UseVisualStyleBackColor = true;
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // buttonRun
            // 
            this.buttonRun.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRun.ForeColor = System.Drawing.Color.Transparent;
            this.buttonRun.Image = ((System.Drawing.Image)(resources.GetObject("buttonRun.Image")));
            this.buttonRun.Location = new System.Drawing.Point(205, 71);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(27, 28);
            this.buttonRun.TabIndex = 0;
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // UserQueriesList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelQuery);
            this.Name = "UserQueriesList";
            this.Size = new System.Drawing.Size(235, 157);
            this.panelQuery.ResumeLayout(false);
            this.panelQuery.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// class contains information about a Query
    /// </summary>
    public class Query
    {
        /// <summary>
        /// Delete is allowed only for queries whose Type is not System.
        /// </summary>
        public QueryType Type { get; set; }

        public FindType findType { get; set; }

        /// <summary>
        /// The full path of the query file; it is null for a query started with New.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// The file name without its extension, or the name passed to AddQuery.
        /// </summary>
        public string Name { get; set; }

        public Query(QueryType type, FindType eFindType, string path, string name)
        {
            // The constructor stores its arguments as given; a null path or name is accepted.
            this.Type = type;
            this.findType = eFindType;
            this.Path = path;
            this.Name = name;
        }
    }
}
