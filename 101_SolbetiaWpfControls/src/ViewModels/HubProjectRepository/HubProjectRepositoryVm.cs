/*
 * Holds the state and commands behind a paged view of hub projects. The host supplies callbacks
 * for fetching, searching, deleting and downloading, and the view model calls them and turns their
 * dynamic results into HubProject items split into pages. RefreshRepository fetches a page in a
 * task. Back on the dispatcher, it appends to or replaces ProjectList and rebuilds
 * PagedCollection, padding it with empty pages up to the reported total so that moving PageIndex
 * onto one of them fetches it. Search results replace the pages without touching ProjectList, so
 * clearing the criteria restores the loaded list. Dispose detaches the callbacks given to the
 * constructor.
 */
using DevExpress.XtraPrinting.Native;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model.HubProjectRepository;
using JalreTix;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Solbetia.WpfControls.Resources;

namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public class HubProjectRepositoryVm : ViewModelBase, IDisposable
    {
        private ICommand _removeHubProjectCommand;
        private ICommand _downloadHubProjectCommand;
        private ICommand _searchHubProjectCommand;
        private ICommand _refreshHubProjectCommand;
        private ICommand _closeHubProjectCommand;
        private HubProject _selectedHubProject;
        private int _pageIndex;
        private bool _searchMode;
        private string _searchCriteria;
        public event DelegateGetProjects EventGetProjects;
        public event DelegateSearchProject EventSearchProject;
        public event DelegateDeleteProject EventDeleteProject;
        public event DelegateDownloadProject EventDownloadProject;
        /// <summary>
        /// Minimum length, counted on the untrimmed criteria, at which RefreshData turns SearchMode
        /// on.
        /// </summary>
        private const int NumOfCharactersForSearch = 3;
        /// <summary>
        /// Used when the constructor receives a page size of zero or less.
        /// </summary>
        private const int PageSizeDefault = 15;
        /// <summary>
        /// Passed unchanged to the fetch callback with each request.
        /// </summary>
        private const int NumOfPagesInToken = 150;
        private bool _showStatus;
        private string _statusText;
        /// <summary>
        /// Scheduler of the calling thread's synchronization context; download continuations run on
        /// it so they can update status and close a window.
        /// </summary>
        private TaskScheduler _taskScheduler;
        /// <summary>
        /// Static, so every instance shares it; the download end log measures elapsed time from it.
        /// </summary>
        private static DateTime _startDownload;

        public HubProjectRepositoryVm(int pageSize, DelegateGetProjects delegateGetProjects,
            DelegateSearchProject delegateSearchProject,
            DelegateDeleteProject delegateDeleteProject,
            DelegateDownloadProject delegateDownloadProject)
        {
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException
            // when the current thread has no synchronization context, so the instance must be
            // built on such a thread.
            _taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // Each supplied delegate is both subscribed to its event and kept in a property, so
            // Dispose can remove exactly that delegate; a null delegate leaves its event without
            // subscribers, which the operations check.
            if (delegateGetProjects != null)
                this.EventGetProjects += this.DelegateGetProjects = delegateGetProjects;
            if (delegateSearchProject != null)
                this.EventSearchProject += this.DelegateSearchProject = delegateSearchProject;
            if (delegateDeleteProject != null)
                this.EventDeleteProject += this.DelegateDeleteProject = delegateDeleteProject;
            if (delegateDownloadProject != null)
                this.EventDownloadProject += this.DelegateDownloadProject = delegateDownloadProject;
            this.PageSize = pageSize > 0 ? pageSize : PageSizeDefault;
            ProjectList = new List<HubProject>();
            PagedCollection = new ObservableCollection<PageData>();
            this.SearchMode = false;
            // Dispatcher of the constructing thread; fetch results and the download callback are
            // marshalled through it.
            this.DispatcherMain = Dispatcher.CurrentDispatcher;
            // Runs with pageIndex 1 and bClear true, so the first page replaces any list.
            this.RefreshRepository();
        }

        /// <summary>
        /// Finds the page that contains the selected project and then, within it, the item whose Id
        /// matches ignoring case; delete uses both outputs to remove the item from that page.
        /// </summary>
        bool TryGetSelectedProject(out ObservableCollection<HubProject> list, out HubProject item)
        {
            list = null;
            item = null;
            if (this.SelectedHubProject == null)
                return false;
            list = this.PagedCollection.First(p => p.Contains(this.SelectedHubProject));

            if (list == null || list.Count == 0)
                return false;

            item = list.First(i => i.Id.Equals(this.SelectedHubProject.Id, StringComparison.InvariantCultureIgnoreCase));
            return (item != null);
        }

        private DelegateGetProjects DelegateGetProjects { get; }

        private DelegateSearchProject DelegateSearchProject { get; }

        private DelegateDeleteProject DelegateDeleteProject { get; }

        private DelegateDownloadProject DelegateDownloadProject { get; }

        /// <summary>
        /// One PageData per page, indexed like the 0-based PageIndex; pages not fetched yet are
        /// empty placeholders.
        /// </summary>
        public ObservableCollection<PageData> PagedCollection { get; }

        /// <summary>
        /// Every project loaded so far, in fetch order; search results are never stored here.
        /// </summary>
        public List<HubProject> ProjectList { get; set; }

        /// <summary>
        /// 0-based index of the shown page, while RefreshRepository takes a 1-based page number.
        /// </summary>
        public int PageIndex
        {
            get { return this._pageIndex; }
            set
            {
                if (value == this._pageIndex)
                {
                    return;
                }
                this._pageIndex = value;
                // A fetch is requested only when a fetch callback exists and the new page is not
                // the first, lies inside PagedCollection and is still empty.
                if (EventGetProjects != null && this._pageIndex > 0 && this.PageIndex < this.PagedCollection.Count && (this.PagedCollection[this._pageIndex] == null || this.PagedCollection[this._pageIndex].Count == 0))
                {
                    int pageIndex = this._pageIndex;
                    // Picks the 1-based page to fetch. Example with PageSize 15: moving to index 2
                    // with 15 items on index 1 fetches page 3; with 10 there it fetches page 2
                    // again, and RefreshRepository drops those 10 from ProjectList before
                    // appending.
                    if (this.PagedCollection[pageIndex - 1].Count == PageSize)
                        ++pageIndex;
                    // bClear false appends to ProjectList instead of replacing it.
                    RefreshRepository(pageIndex, false);
                }
                this.RaisePropertyChanged<int>((() => this.PageIndex));
            }
        }

        public HubProject SelectedHubProject
        {
            get { return this._selectedHubProject; }
            set
            {
                // While nothing is selected, even assigning null raises the change notification.
                if (_selectedHubProject != null && Equals(this._selectedHubProject, value))
                    return;
                this._selectedHubProject = value;
                this.RaisePropertyChanged<HubProject>(() => SelectedHubProject);
            }
        }

        /// <summary>
        /// Total reported by the last fetch; it sets the number of placeholder pages and caps
        /// PageIndex after a fetch.
        /// </summary>
        public int NumOfProjects { get; set; }

        public int PageSize { get; set; }

        public string SearchCriteria
        {
            get { return this._searchCriteria; }
            set
            {
                if (this._searchCriteria == value)
                    return;
                this._searchCriteria = value;
                this.RaisePropertyChanged<string>((() => this.SearchCriteria));
            }
        }

        public bool SearchMode
        {
            get { return this._searchMode; }
            set
            {
                if (this._searchMode == value)
                    return;
                this._searchMode = value;
                this.RaisePropertyChanged<bool>(() => this.SearchMode);
            }
        }

        public string StatusText
        {
            get { return this._statusText; }
            set
            {
                if (this._statusText == value)
                    return;
                this._statusText = value;
                this.RaisePropertyChanged<string>((() => this.StatusText));
            }
        }

        public bool ShowStatus
        {
            get { return this._showStatus; }
            set
            {
                if (this._showStatus == value)
                    return;
                this._showStatus = value;
                this.RaisePropertyChanged<bool>((() => this.ShowStatus));
            }
        }

        /// <summary>
        /// A null value is ignored and changes nothing.
        /// </summary>
        public void RefreshData(string criteriaValue)
        {
            if (criteriaValue == null)
                return;
            SearchCriteria = criteriaValue;
            // Resetting to false before recomputing means a criteria change while already in
            // search mode still raises SearchMode notifications, false then true.
            SearchMode = false;
            // Blank or whitespace criteria show the whole loaded list again, with the status
            // cleared and hidden.
            if (SearchCriteria.Trim().Equals(string.Empty))
            {
                UpdateStatus("", false);
                UpdateData(ProjectList, NumOfProjects);
            }
            // Counts untrimmed characters, so three spaces also switch search mode on.
            SearchMode = SearchCriteria.Length >= NumOfCharactersForSearch;
        }

        /// <summary>
        /// Both defaults clear and hide the status; every call is logged.
        /// </summary>
        private void UpdateStatus(string status = "", bool bShow = false)
        {
            StatusText = status;
            ShowStatus = bShow;
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Solbetia.WpfControls -UpdateStatus: " + StatusText);
        }

        public Dispatcher DispatcherMain { get; set; }

        public ICommand RemoveHubProjectCommand
        {
            get
            {
                return this._removeHubProjectCommand ??
                       (this._removeHubProjectCommand = new RelayCommand(param => this.RemoveHubProjectCommandExecute()));
            }
        }

        private void RemoveHubProjectCommandExecute()
        {
            ObservableCollection<HubProject> list;
            HubProject item;
            if (!TryGetSelectedProject(out list, out item))
                return;
            // Only an explicit No cancels the delete.
            if (MessageBox.Show(Resource.IDS_HUB_PROJECTS_DELETED_MESSAGE, Resource.IDS_HUB_CAPTION, MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.No))
                return;
            // With no subscriber the call yields null, which is not equal to true and is handled
            // as a failed delete.
            bool b =
            this.EventDeleteProject?.Invoke(this, item.Id) == true;
            if (!b)
            {
                // Uses UpdateStatus's default bShow, so the failure text is set with ShowStatus
                // false.
                this.UpdateStatus(Resource.IDS_HUB_PROJECTS_DELETED_FAILED);
                return;
            }
            UpdateStatus(string.Format(Resource.IDS_HUB_STATUS_PROJECTS_DELETED, item.Name));
            // The item is removed from its displayed page and from ProjectList.
            ProjectList.RemoveAll(p => p.Id.Equals(item.Id, StringComparison.InvariantCultureIgnoreCase));
            // Pages are not repacked, so this page can stay short until the next rebuild.
            list.Remove(item);
        }

        /// <summary>
        /// Rebuilds PagedCollection from projects, then pads it with empty pages so that its count
        /// covers total.
        /// </summary>
        private void UpdateData(IEnumerable<HubProject> projects, int total)
        {
            // Newest first by LastUpdate; projects without a date sort as DateTime.MaxValue and so
            // come before all dated ones.
            List<HubProject> projectList = projects.OrderByDescending(p => p.LastUpdate ?? DateTime.MaxValue).ToList();
            PagedCollection.Clear();
            int count = projectList.Count;
            while (projectList.ToList().Any())
            {
                // Each page takes up to PageSize items; the last page holds the remainder.
                IEnumerable<HubProject> pagedProjects = projectList.Take((PageSize > projectList.Count ? projectList.Count : PageSize));
                PagedCollection.Add(PageData.Create(pagedProjects));
                projectList = projectList.Skip(PageSize).ToList();
            }
            // Placeholder count is the ceiling of total / PageSize minus the pages already built.
            // Example: total 40, PageSize 15 and 15 projects loaded give one built page and 40/15
            // - 1 + 1 = 2 placeholders. A negative result adds none.
            int num = total % PageSize == 0 ? total / PageSize - PagedCollection.Count : total / PageSize - PagedCollection.Count + 1;
            // With no projects one empty page is still added, so the view always has a page.
            if (PagedCollection.Count == 0) num = 1;
            for (int i = 0; i < num; i++)
                PagedCollection?.Add(PageData.Create());  
        }

        /// <summary>
        /// Maps the callback's dynamic records onto HubProject; each member read here is bound at
        /// run time, so a record lacking one makes the binder throw.
        /// </summary>
        private static List<HubProject> ConvertData(IEnumerable<dynamic> projects)
        {
            IList<dynamic> projectsList = projects as IList<dynamic> ?? projects.ToList();
            List<HubProject> list = new List<HubProject>();
            foreach (dynamic project in projects)
            {
                // Name and Description come from ProjectData when it is non-null, else from the
                // record itself; the date prefers ModifyDate over LastUpdate.
                list.Add(new HubProject()
                {
                    Name = project.ProjectData?.Name ?? project.Name,
                    Id = project.Id,
                    CanBeDeletedByUser = project.CanBeDeletedByUser,
                    LastUpdate = project.ModifyDate ?? project.LastUpdate,
                    UserFullName = project.UpdateUserFullName,
                    Description = project.ProjectData?.Description ?? project.Description,
                    IsShared = project.IsShared,
                    IsUploadBeingProcessed = project.IsUploadBeingProcessed,
                    IsOutsideUpload = project.IsOutsideUpload
                });
            }
            return list;
        }

        /// <summary>
        /// One page of projects, observable so that removing an item updates the view.
        /// </summary>
        public class PageData : ObservableCollection<HubProject>
        {
            /// <summary>
            /// A null argument gives an empty page, used as a placeholder for pages not fetched
            /// yet.
            /// </summary>
            public static PageData Create(IEnumerable<HubProject> projects = null)
            {
                PageData res = new PageData();
                projects?.ForEach(p =>  res.Add(p));
                return res;
            }
        }

        public ICommand DownloadHubProjectCommand
        {
            get
            {
                return this._downloadHubProjectCommand ?? (this._downloadHubProjectCommand = new RelayCommand(param => this.DownloadHubProjectCommandExecute()));
            }
        }

        /// <summary>
        /// The bound command passes no control, so only a direct caller with winControl gets its
        /// window closed. SelectedHubProject must be set: if it is null, the exception thrown
        /// inside the task reaches the faulted branch below and its message is shown.
        /// </summary>
        public void DownloadHubProjectCommandExecute(UserControl winControl = null)
        {
            this.SearchMode = false;
            this.SearchCriteria = string.Empty;
            UpdateStatus(Resource.IDS_HUB_STATUS_PROJECT_DOWNLOADING, true);
            ShowStatus = true;
            // Recaptured on the calling thread so the continuation runs back on it.
            _taskScheduler     = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(() =>
            {
                // The download callback runs on the main dispatcher at Background priority; the
                // task only waits for it, and Dispatcher.Invoke rethrows its exceptions into the
                // task.
                DispatcherMain.Invoke(() =>
                {
                    _startDownload = DateTime.Now;
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format(Resource.IDS_HUB_DOWNLOAD_BEGIN_TIME_MSG, Resource.IDS_HUB_CAPTION, this.SelectedHubProject.Name));
                    this.EventDownloadProject?.Invoke(this, this.SelectedHubProject.Id, this.SelectedHubProject.Name);
                }, DispatcherPriority.Background);
            }).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    UpdateStatus(t.Exception?.GetBaseException().Message ?? string.Empty, true);
                    return;
                }
                // Elapsed time since the static start stamp, logged with the project name.
                TimeSpan dt = DateTime.Now - _startDownload;
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format(Resource.IDS_HUB_DOWNLOAD_END_TIME_MSG, Resource.IDS_HUB_CAPTION, this.SelectedHubProject.Name, dt));
                Disposed = true;
                if (winControl == null) return;
                // Window.GetWindow returns null for a control not hosted in a window, and then
                // nothing is closed.
                Window win = Window.GetWindow(winControl);
                win?.Close();

            }, _taskScheduler);
        }

        public ICommand SearchHubProjectCommand
        {
            get
            {
                return this._searchHubProjectCommand ?? (this._searchHubProjectCommand = new RelayCommand(param => this.SearchHubProjectCommandExecute()));
            }
        }

        /// <summary>
        /// Needs non-empty criteria and a search subscriber; otherwise nothing changes.
        /// </summary>
        public void SearchHubProjectCommandExecute()
        {
            if (string.IsNullOrEmpty(SearchCriteria))
                return;
            if (EventSearchProject == null)
                return;
            // A null result from the callback becomes an empty list.
            IEnumerable<dynamic> projects = EventSearchProject?.Invoke(this, SearchCriteria) ?? new List<HubProject>();
           
            List<HubProject> projectList = ConvertData(projects);
            // No results set a not-found message and any results clear the status; ShowStatus
            // stays false either way.
            UpdateStatus(projectList == null || projectList.Count == 0 ? string.Format(Resource.IDS_HUB_PROJECT_SEARCH_FAILED, SearchCriteria) : string.Empty);
            // Total equals the result count, so the only padding is the single empty page when
            // nothing is found.
            UpdateData(projectList, projectList?.Count ?? 0);
        }

        public ICommand RefreshHubProjectCommand
        {
            get
            {
                return this._refreshHubProjectCommand ??
                       (this._refreshHubProjectCommand = new RelayCommand(param => this.RefreshRepository()));
            }
        }

        /// <summary>
        /// pageIndex is 1-based; bClear true replaces ProjectList with the fetched page, and false
        /// appends to it.
        /// </summary>
        private void RefreshRepository(int pageIndex = 1, bool bClear = true)
        {
            if (EventGetProjects == null)
                return;
            // Any search is dropped because the pages are rebuilt from ProjectList.
            SearchMode = false;
            SearchCriteria = string.Empty;
            UpdateStatus(Resource.IDS_HUB_STATUS_PROJECT_REFRESHING, true);
            
            // When appending, the projects of the last loaded page, if it is short, are removed
            // from the end of ProjectList. The next fetch returns them again and they must not be
            // duplicated. A page left short by a delete before it is not taken for that page.
            if (!bClear && PagedCollection.Count > 0)
            {
                PageData t = this.PagedCollection.LastOrDefault(p => p.Count > 0);
                if (t != null && t.Count < PageSize)
                    ProjectList.RemoveRange(ProjectList.Count - t.Count, t.Count);
            }
            ShowStatus = true;

            // The fetch callback runs inside a task, and its projects and total count travel to
            // the continuation in a HubData.
            Task<HubData>.Factory.StartNew(() =>
            {
                int numProjects;
                IEnumerable<dynamic> projects = EventGetProjects.Invoke(this, pageIndex, this.PageSize, NumOfPagesInToken, out numProjects);
                HubData data = new HubData(projects, numProjects);
                return data;
            }).ContinueWith(t =>
            {
                // Reading t.Result rethrows a fetch exception, which faults this continuation and
                // triggers the OnlyOnFaulted one below.
                NumOfProjects = t.Result.NumProjects;
                IEnumerable<dynamic> projects = t.Result.Projects;
                // A null list counts as a failed fetch, with different text for the first page
                // than for later ones.
                if (projects == null)
                {
                    var msg = pageIndex == 1 ? Resource.IDS_HUB_FAILED_TO_RETRIEVED_PROJECTS : Resource.IDS_HUB_FAILED_TO_REFRESH_PROJECTS;
                    this.UpdateStatus(msg);
                }
                else
                    DispatcherMain.Invoke(() =>
                    {
                        // Conversion, list changes and page rebuilding run on the main dispatcher,
                        // so ProjectList and PagedCollection are only changed on that thread.
                        List<HubProject> projectList = ConvertData(projects);
                        if (projectList == null) return;
                        if (bClear)
                            ProjectList.Clear();
                        projectList.ToList().ForEach(p => ProjectList.Add(p));
                        UpdateData(ProjectList, NumOfProjects);
                        // Sets the 0-based index of the fetched page, capped at NumOfProjects /
                        // PageSize. Example: with 40 projects and PageSize 15, page 1 gives 0 and
                        // page 3 gives 40/15 = 2; with no projects it gives 0.
                        PageIndex = pageIndex <= NumOfProjects / PageSize ? pageIndex - 1 : NumOfProjects / PageSize;
                        // Clears and hides the refreshing status.
                        UpdateStatus();

                    }, DispatcherPriority.Background);
            }).ContinueWith(t =>
            {
                // Also runs when the dispatcher work throws, since Dispatcher.Invoke rethrows into
                // the continuation.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Solbetia.WpfControls -RefreshRepository: " + t.Exception?.GetBaseException().Message);
                this.UpdateStatus(pageIndex == 1 ? Resource.IDS_HUB_FAILED_TO_RETRIEVED_PROJECTS : Resource.IDS_HUB_FAILED_TO_REFRESH_PROJECTS);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        public ICommand CloseHubProjectCommand
        {
            get { return _closeHubProjectCommand ?? (_closeHubProjectCommand = new RelayCommand(param => CloseHubProjectCommandExecute())); }
        }

        /// <summary>
        /// Only disposes and detaches the callbacks; no window is closed here.
        /// </summary>
        public void CloseHubProjectCommandExecute()
        {
            Dispose();
        }
        /// <summary>
        /// Set by Dispose and after a successful download; once it is true, Dispose returns at
        /// once.
        /// </summary>
        public bool Disposed { get; set; }
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed)
                return;
            Disposed = true;
            if (!disposing)
                return;
            // Removes the same delegates that the constructor added.
            if (this.DelegateGetProjects != null)
                this.EventGetProjects -= this.DelegateGetProjects;
            if (this.DelegateSearchProject != null)
                this.EventSearchProject -= this.DelegateSearchProject;
            if (this.DelegateDeleteProject != null)
                this.EventDeleteProject -= this.DelegateDeleteProject;
            if (this.DelegateDownloadProject != null)
                this.EventDownloadProject -= this.DelegateDownloadProject;
            GC.SuppressFinalize(this);
            
        }
        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
