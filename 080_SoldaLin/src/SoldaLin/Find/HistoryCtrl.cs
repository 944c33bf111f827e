/*
 * Hosts three saved-query lists (library, project, favorites) in one flow panel and links them to
 * the find controls. Selecting an item in one list clears the others, so at most one list shows a
 * selection. Running a query from any list loads the saved query from its file into the matching
 * find control, opens an advanced find form to load it, runs the search and closes the form. The
 * edition properties take the favorites and library lists out of the panel or put them back, and
 * UpdateButtons enables lists by whether a project is open.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SoldaLin.Find
{
    public partial class HistoryCtrl : UserControl
    {        
        /// <summary>
        /// Every list routes its QueryRun to RunQuery_Click and its selection changes to
        /// QueryList_Selected; the order of these subscriptions has no effect.
        /// </summary>
        public HistoryCtrl()
        {
            InitializeComponent();
            queriesListLibrary.QueryRun += new EventHandlerQuery(RunQuery_Click);
            queriesListProjects.QueryRun += new EventHandlerQuery(RunQuery_Click);
            queriesListFavorites.QueryListSelected += new ListViewItemSelectionChangedEventHandler(QueryList_Selected);
            queriesListLibrary.QueryListSelected += new ListViewItemSelectionChangedEventHandler(QueryList_Selected);
            queriesListFavorites.QueryRun += new EventHandlerQuery(RunQuery_Click);
            queriesListProjects.QueryListSelected += new ListViewItemSelectionChangedEventHandler(QueryList_Selected);
        }

        /// <summary>
        /// Reads true only when both the favorites and library lists are in the panel.
        /// </summary>
        public bool EssentialEdition
        {
            get
            {
                return ( this.flowLayoutPanel1.Controls.Contains(queriesListFavorites) && this.flowLayoutPanel1.Controls.Contains(queriesListLibrary) );
            }
            set
            {
                if (value)
                {
                    if(!flowLayoutPanel1.Controls.Contains(queriesListFavorites))
                    {
                        // Controls.Add appends, so after a removal the panel reads projects,
                        // favorites, library, not the designer order.
                        flowLayoutPanel1.Controls.Add(queriesListFavorites);
                        flowLayoutPanel1.Controls.Add(queriesListLibrary);
                        return;
                    }
                }
                if(flowLayoutPanel1.Controls.Contains(queriesListFavorites))
                {
                    flowLayoutPanel1.Controls.Remove(queriesListFavorites);
                    flowLayoutPanel1.Controls.Remove(queriesListLibrary);
                }
            }
        }

        /// <summary>
        /// Uses the same rule and the same two lists as EssentialEdition, so setting one changes
        /// what the other reads.
        /// </summary>
        public bool UAEdition
        {
            get
            {
                return (this.flowLayoutPanel1.Controls.Contains(queriesListFavorites) && this.flowLayoutPanel1.Controls.Contains(queriesListLibrary));
            }
            set
            {
                if (value)
                {
                    if (!flowLayoutPanel1.Controls.Contains(queriesListFavorites))
                    {
                        flowLayoutPanel1.Controls.Add(queriesListFavorites);
                        flowLayoutPanel1.Controls.Add(queriesListLibrary);
                        return;
                    }
                }
                if (flowLayoutPanel1.Controls.Contains(queriesListFavorites))
                {
                    flowLayoutPanel1.Controls.Remove(queriesListFavorites);
                    flowLayoutPanel1.Controls.Remove(queriesListLibrary);
                }
            }
        }

        /// <summary>
        /// Acts only when an item becomes selected; deselection events pass through with no effect.
        /// </summary>
        private void QueryList_Selected(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UserQueriesList list = sender as UserQueriesList;
            if(e.IsSelected)
            {
                // The selected list's findType decides which other two lists get cleared; a list
                // with any other findType clears none.
                switch (list.findType)
                {
                    case FindType.FindInFavorites:
                        {
                            this.queriesListLibrary.SetDeselected();
                            this.queriesListProjects.SetDeselected();
                            break;
                        }
                    case FindType.FindInLibrary:
                        {
                            this.queriesListFavorites.SetDeselected();
                            this.queriesListProjects.SetDeselected();
                            break;
                        }
                    case FindType.FindInProject:
                        {
                            this.queriesListFavorites.SetDeselected();
                            this.queriesListLibrary.SetDeselected();
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Both the query object type and the target find control come from the sending list's
        /// findType, while the advanced form and the active control below use query.findType.
        /// </summary>
        private void RunQuery_Click( object sender, Query query )
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Run Query clicked");
            FindCtrsAbs findCtrs = null;
            MitaVel.QueryObject queryObj = null;
            // Without a find control there is nowhere to load or run the query, so the click does
            // nothing.
            FindCtrl findCtrl = FindCtrl.GetFindCtrl();
            if (findCtrl == null)
                return;
            UserQueriesList queryList = sender as UserQueriesList;

            if (queryList == null)
                return;
            switch (queryList.findType)
            {
                case FindType.FindInFavorites:
                {
                    queryObj = new MitaVel.FavoritesQueryObject();
                    findCtrs = findCtrl.FavFindCtrl;
                    break;
                }
                case FindType.FindInLibrary:
                {
                    queryObj = new MitaVel.LibQueryObject();
                    findCtrs = findCtrl.LibFindCtrl;
                    break;
                }
                case FindType.FindInProject:
                {
                    queryObj = new MitaVel.FavoritesQueryObject();
                    findCtrs = findCtrl.ProjFindCtrl;
                    break;
                }
            }
            // A findType outside the three cases leaves both values null and ends the click here.
            if(queryObj == null || findCtrs == null)
                return;
            try
            {
                this.Refresh();
                // The saved query file at query.Path fills queryObj, which is then pushed into the
                // chosen find control's settings.
                queryObj.DeSerializeFromXML(query.Path);
                findCtrs.LoadPredefinedSettings(queryObj);
                this.Refresh();
            }
            catch (Exception)
            {
                // A failure in loading shows an error box but does not end the method.
                MessageBox.Show("Unable to load find query due to internal error", "Find", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The form is made without being shown, loads the query, makes the matching find
            // control active, and is closed once the search has run.
            AdvancedFindForm advancedFindForm = AdvancedFindForm.InitAdvancedFind(query.findType, false);
            advancedFindForm.LoadPredefinedQueryFromObject(query.findType, queryObj);
            findCtrl.SetActiveFindCtrl(query.findType);
            advancedFindForm.Refresh();
            findCtrs.Refresh();
            findCtrs.RunFind(queryObj);
            findCtrs.Refresh();
            advancedFindForm.Close();
        }

        /// <summary>
        /// Each list loads the saved queries for its own FindType.
        /// </summary>
        public void LoadSettings()
        {
            queriesListLibrary.LoadSettings(FindType.FindInLibrary);
            queriesListProjects.LoadSettings(FindType.FindInProject);
            queriesListFavorites.LoadSettings(FindType.FindInFavorites);
        }

        /// <summary>
        /// Routes the new query to the list for findType; any other value adds nothing.
        /// </summary>
        public void AddQuery(string queryName, string filePath, FindType findType)
        {
            switch (findType)
            {
                case FindType.FindInFavorites:
                {
                    this.queriesListFavorites.AddQuery(queryName, filePath);
                    break;
                }
                case FindType.FindInLibrary:
                {
                    this.queriesListLibrary.AddQuery(queryName, filePath);
                    break;
                }
                case FindType.FindInProject:
                {
                    this.queriesListProjects.AddQuery(queryName, filePath);
                    break;
                }
            }
        }

        /// <summary>
        /// No wrapping with auto scroll keeps the lists in one column that scrolls.
        /// </summary>
        public void SetVerticalCtrl()
        {
            flowLayoutPanel1.AutoScroll = true;
            flowLayoutPanel1.WrapContents = false;
        }

        /// <summary>
        /// Wrapping without scrolling lets the lists flow into more columns when the panel is
        /// short.
        /// </summary>
        public void SetHorizontalCtrl()
        {
            flowLayoutPanel1.AutoScroll = false;
            flowLayoutPanel1.WrapContents = true;
        }

        /// <summary>
        /// Favorites and project lists are enabled only while a project is open; the library list
        /// is never changed here, and with no active application nothing changes.
        /// </summary>
        public void UpdateButtons()
        {
            DxAPI.Application dxApp = (DxAPI.Application) DxAPI.Application.ActiveApplication;
            if (dxApp != null)
            {
                DxAPI.Project project = (DxAPI.Project)dxApp.ActiveProject;
                this.queriesListFavorites.Enabled = project != null;
                this.queriesListProjects.Enabled = project != null;
            }  
        }

        /// <summary>
        /// F1 on the panel opens the help topic for predefined queries.
        /// </summary>
        private void flowLayoutPanel1_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            DaldeTix.HelpManager.RunHelp("FindInPredifined");
        }
    }
}
