/*
 * Hosts the Find tab strip with library, project, favorites and predefined search panels and links
 * it to the host application. The constructor builds the tabs, drops the library and favorites
 * tabs for the essential and UA editions, and stores itself in a static field, so the static entry
 * points (idle processing, vendor refresh, rerun) act on the most recently built instance. A tab
 * can be selected only when a project is open, except the first and last tabs, and each selection
 * change activates the matching panel and, when the advanced find form exists, re-initialises that
 * form. Results and rerun requests reach listeners through events that panels raise via the
 * internal Fire methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NreAPI;
using MitaVel;
using DxAPI;

namespace SoldaLin.Find
{
    public partial class FindCtrl : UserControl
    {
        /// <summary>
        /// Raised with a results tab id; RerunQuery raises it for ids 1 and 2 in that order.
        /// </summary>
        public event FindResultsRerunEventHandler StartRerun;
        public event FindResultsEventHandler GotResults;
        public event IdleEventHandler OnIdle;

        /// <summary>
        /// Does nothing until a FindCtrl has been constructed and StartRerun has a subscriber.
        /// </summary>
        public static void RerunQuery()
        {
            if (s_FindCtrl != null && s_FindCtrl.StartRerun != null)
            {
                s_FindCtrl.StartRerun(s_FindCtrl, 1);
                s_FindCtrl.StartRerun(s_FindCtrl, 2);
            }
        }

        /// <summary>
        /// Lets a panel ask for a rerun of one results tab; with no subscribers the request is
        /// dropped.
        /// </summary>
        internal void FireRerunQuery(int nResTabId)
        {
            if (StartRerun != null)
                StartRerun(this, nResTabId);
        }

        /// <summary>
        /// Packs the table, query and tab id into FindResultsEventArgs, which derives the find type
        /// from the query's search type.
        /// </summary>
        internal void FireViewResults(DataTable dt, QueryObject queryObj, int nResTabId)
        {
            if (GotResults != null)
                GotResults(this, new FindResultsEventArgs(dt, nResTabId, queryObj));
        }


        /// <summary>
        /// Set on each construction; a later FindCtrl replaces the earlier one for every static
        /// member.
        /// </summary>
        private static FindCtrl s_FindCtrl;
        /// <summary>
        /// Set by SetEdition; in the reduced editions tab indexes map to FindType differently.
        /// </summary>
        private bool _essentialEdition = false;
        private bool _uaEdition = false;

        public FindCtrl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it removes tab pages the designer added.
            SetEdition();

            s_FindCtrl = this;
        }


        #region Edition Members

        /// <summary>
        /// Sets the edition.
        /// </summary>
        private void SetEdition()
        {
            // Without an active application the designed tabs remain and both edition flags stay
            // false.
            DxAPI.Application application = DxAPI.Application.ActiveApplication;
            if (application == null)
                return;
            
            DXEdition edition = application.ProductEdition;
            if (edition == DXEdition.EssentialEdition)
            {
                // Leaves Project at index 0 and Predefined at index 1, the layout the index
                // mapping in the selection code relies on.
                RemoveFavoritesAndLibraryTabPages();
                historyCtrl1.EssentialEdition = true;
            }
            else if (edition == DXEdition.UAEdition)
            {
                RemoveFavoritesAndLibraryTabPages();
                historyCtrl1.UAEdition = true;
            }
            this._essentialEdition = (edition == DXEdition.EssentialEdition);
            this._uaEdition = (edition == DXEdition.UAEdition);
        }

        /// <summary>
        /// Removes the favorites and library tab pages.
        /// </summary>
        private void RemoveFavoritesAndLibraryTabPages()
        {
            // The Contains checks make a repeated removal harmless.
            if (tabControlFind.Controls.Contains(tabPageFavorites))
                tabControlFind.Controls.Remove(tabPageFavorites);
            if (tabControlFind.Controls.Contains(tabPageLibrary))
                tabControlFind.Controls.Remove(tabPageLibrary);
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// Runs in a fixed order: panel buttons first, then the advanced form, then OnIdle
        /// subscribers. It returns true in every case.
        /// </summary>
        static public bool Application_Idle()
        {
            if (s_FindCtrl != null)
                s_FindCtrl.UpdateUI();
            AdvancedFindForm.Application_Idle();
            
            if (s_FindCtrl != null && s_FindCtrl.OnIdle != null)
                s_FindCtrl.OnIdle(s_FindCtrl, new EventArgs());
            
            return true;
        }

        public static void RefreshLibraryVendors()
        {
            // No-op before a FindCtrl exists.
            if (s_FindCtrl != null && s_FindCtrl.findInLibrary1 != null)
                s_FindCtrl.findInLibrary1.RefreshVendors();
        }


        /// <summary>
        /// Updates UI.
        /// </summary>
        private void UpdateUI()
        {
            // Every panel is refreshed, including panels whose tabs were removed in the reduced
            // editions.
            findInLibrary1.UpdateButtons();
            findInProject1.UpdateButtons();
            findInFavorites1.UpdateButtons();
            historyCtrl1.UpdateButtons();
        }

        /// <summary>
        /// called when selected tab is changed.
        /// updates the selected tab find ctrl 
        /// ( and also the advanced form type by create it if it exists )
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event args</param>
        private void tabControlFind_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(AdvancedFindForm.IsAdvancedFormExists())
            {
                // In the full edition SelectedIndex is cast straight to FindType; reduced editions map
                // Project and Predefined explicitly. The advanced form is only re-initialised if it already exists.
                FindType findType = (FindType)(tabControlFind.SelectedIndex);
                if (_essentialEdition || _uaEdition)
                    findType = tabControlFind.SelectedIndex == 0 ? FindType.FindInProject : FindType.SavedFind;
                AdvancedFindForm advForm = AdvancedFindForm.InitAdvancedFind(findType, true);
                if (advForm != null)
                {
                    // Logging only; when the form is null nothing is logged.
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Find Type changed to : " + advForm.Type.ToString());
                }
            }
            // The panel is activated whether or not the advanced form exists.
            FindCtrsAbs findCtrl = GetActiveFindCtrl();
            if (findCtrl != null)
                findCtrl.Activate();

        }


        /// <summary>
        /// called when selected tab is changing.
        /// In case there is no opened project, only the first and the last tabs can be selected.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void tabControlFind_Selecting(object sender, TabControlCancelEventArgs e)
        {
            DxAPI.Application application = DxAPI.Application.ActiveApplication;
            if (application != null)
            {
                // Example, full edition with no project: TabCount is 4, so indexes 0 (Library) and
                // 3 (Predefined) pass and 1 and 2 are cancelled.
                DxAPI.Project project = application.ActiveProject;
                // Without an open project, only the first and last tabs can be selected. With no active
                // application, every tab change is cancelled.
                if (project != null || e.TabPageIndex == 0 || e.TabPageIndex == tabControlFind.TabCount - 1)
                {
                    e.Cancel = false;
                    return;
                }
            }

            // cancel change of tab page
            e.Cancel = true;
        }
       

        /// <summary>
        /// called when the control is loaded.
        /// setting it’s settings.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event argument</param>
        private void FindCtrl_Load(object sender, EventArgs e)
        {
            // Runs on Load, after SetEdition has already pruned the tabs in the constructor.
            findInLibrary1.LoadSettings();
            findInProject1.LoadSettings();
            findInFavorites1.LoadSettings();
            historyCtrl1.LoadSettings();
        }


        /// <summary>
        /// called when the control is resized.
        /// Setting the horizantal/Vertical controls according to width/Height compare
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event args</param>
        private void FindCtrl_Resize(object sender, EventArgs e)
        {
            // Example: the designed 252 by 613 size takes the vertical branch; a square control
            // takes the horizontal one.
            if (this.Width < this.Height)
            {
                findInLibrary1.SetVerticalCtrl();
                findInProject1.SetVerticalCtrl();
                findInFavorites1.SetVerticalCtrl();
                historyCtrl1.SetVerticalCtrl();
            }
            else
            {
                findInLibrary1.SetHorizontalCtrl();
                findInProject1.SetHorizontalCtrl();
                findInFavorites1.SetHorizontalCtrl();
                historyCtrl1.SetHorizontalCtrl();
            }
        }

        /// <summary>
        /// called when the F1 button is pressed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="hlpevent">event args</param>
        private void FindCtrl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            DaldeTix.HelpManager.RunHelp("Search and Find Capabilities");
        }

        #endregion   

        #region Methods

        /// <summary>
        /// Gets the current find ctrl.
        /// </summary>
        /// <returns>FindInLibrary/FindInProject/FindInFavorites control</returns>
        public FindCtrsAbs GetActiveFindCtrl()
        {
            // Panels are found by comparing tab captions with resource strings, so captions and
            // these strings have to stay equal. The Predefined tab matches none and yields null.
            if (tabControlFind.SelectedTab == null)
                return null;

            if (tabControlFind.SelectedTab.Text == Resource.IDS_FIND_CONTROL_TAB_LIBRARY)
                return findInLibrary1;
            else if (tabControlFind.SelectedTab.Text == Resource.IDS_FIND_CONTROL_TAB_PROJECT)
                return findInProject1;
            else if (tabControlFind.SelectedTab.Text == Resource.IDS_FIND_CONTROL_TAB_FAVORITES && tabControlFind.Controls.Contains(tabPageFavorites))
                return findInFavorites1;
            return null;
        }

        public void SetActiveFindCtrl(FindType type)
        {
            // In the full edition the FindType value is used as the tab index. In the reduced
            // editions only FindInProject and SavedFind move the selection; any other type leaves
            // it unchanged.
            if (!_essentialEdition && !_uaEdition)
                tabControlFind.SelectedIndex = (int)type;
            else if (type == FindType.FindInProject)
                tabControlFind.SelectedIndex = 0;
            else if (type == FindType.SavedFind)
                tabControlFind.SelectedIndex = 1;


            // If the Selecting handler cancelled the change, the panel of the tab still selected
            // is the one activated.
            FindCtrsAbs findCtrl = GetActiveFindCtrl();
            if (findCtrl != null)
                findCtrl.Activate();
        }

        /// <summary>
        /// Returns the library panel even when its tab has been removed, unlike FavFindCtrl.
        /// </summary>
        public FindCtrsAbs LibFindCtrl
        {
            get { return findInLibrary1; }
        }

        public FindCtrsAbs ProjFindCtrl
        {
            get { return findInProject1; }
        }

        public FindCtrsAbs FavFindCtrl
        {
            get 
            {
                if (tabControlFind.Controls.Contains(tabPageFavorites))
                    return findInFavorites1;
                return null;
            }
        }

        public HistoryCtrl HistoryCtrl
        {
            get { return historyCtrl1; }
        }


        public static FindCtrl GetFindCtrl()
        {
            return s_FindCtrl;
        }

        public void Delete()
        {
            // SendWait sends the keystrokes to whichever control has focus and waits until they
            // are processed, so these edit commands act on the focused field.
            System.Windows.Forms.SendKeys.SendWait("{DELETE}");
        }
        
        public void Copy()
        {
            System.Windows.Forms.SendKeys.SendWait("^(c)");
        }
        
        public void Paste()
        {
            // Delete first removes any selected text, then Ctrl+V inserts the clipboard contents
            // in its place.
            System.Windows.Forms.SendKeys.SendWait("{DELETE}");
            System.Windows.Forms.SendKeys.SendWait("^(v)");
        }

        public void Cut()
        {
            System.Windows.Forms.SendKeys.SendWait("^(x)");
        }

        public void SetActiveTab(int findType)
        {
            FindType ft = IntToFindType(findType);
            // A favorites request is ignored when the reduced editions have removed that tab.
            if (ft == FindType.FindInFavorites && !tabControlFind.Controls.Contains(tabPageFavorites))
                return; 

            SetActiveFindCtrl(ft);
        }

        public void OnSlide(bool slideOuts)
        {
            // Only the hiding case is handled, and the history panel is left as it is.
            if (!slideOuts)
            {
                findInLibrary1.HideControls();
                findInFavorites1.HideControls();
                findInProject1.HideControls();
            }
        }

        private FindType IntToFindType(int findType)
        {
            FindType ft;
            try
            {
                // Any exception from the conversion is logged and the library type is used
                // instead.
                ft = (FindType)Enum.ToObject(typeof(FindType), findType);
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                ft = FindType.FindInLibrary;
            }

            return ft;
        }

        public void RunFind(MitaVel.QueryObject queryObj)
        {
            if (queryObj == null)
                return;
            // Search types other than Lib, Proj and Fav are ignored, as is Fav when the favorites
            // tab has been removed.
            if (queryObj.SearchType == "Lib")
                LibFindCtrl.RunFind(queryObj);
            else if (queryObj.SearchType == "Proj")
                ProjFindCtrl.RunFind(queryObj);
            else if (queryObj.SearchType == "Fav" && FavFindCtrl != null)
                FavFindCtrl.RunFind(queryObj);
        }

        public bool FindReplacement(Device device, FindType type, int nResultTabId)
        {
            string sType;

            // Any type outside library, project and favorites returns false without searching; the
            // other three map to the same codes RunFind dispatches on.
            switch (type)
            {
                case FindType.FindInLibrary:
                    sType = "Lib";

                    break;
                case FindType.FindInProject:
                    sType = "Proj";

                    break;
                case FindType.FindInFavorites:
                    sType = "Fav";

                    break;
                default:
                    return false;
            }

            DxAPI.FindResultsWrapper.FindReplacement(device,sType,nResultTabId);
            // Returns true once the call has been handed to the wrapper, whatever that call
            // produced.
            return true;
        }

        #endregion
    }
}
