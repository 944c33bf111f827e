/*
 * Backs the dialog for opening or creating a project. It holds the recent projects, the templates
 * and the current mode. The mode commands only swap the visible project list. The finishing
 * actions set SelectedFile and DxSelection, then close the window that hosts Control. Afterwards
 * the caller reads Cancelled, DxSelection and SelectedFile. Service mode trims both lists to the
 * default directory and gives no initial folder to the project browser. The constructor already
 * runs SetOpenMode, so a default template can fill in the result before any window exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model.DxOpenWindow;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using MessageBoxCheck = ZenraFen.MessageBoxCheck;
using ZenraFen;

namespace Solbetia.WpfControls.ViewModels.DxOpenWindow
{
    public class DxOpenProjectVm : ViewModelBase
    {
        private System.Collections.ObjectModel.ObservableCollection<DxProject> _projects;
        private System.Collections.ObjectModel.ObservableCollection<DxProject> _recentProjects;
        private System.Collections.ObjectModel.ObservableCollection<DxProject> _projectsOnlyNew;
        private System.Collections.ObjectModel.ObservableCollection<DxProject> _templates;

        private DxProject _selectedProject;
        private DxProject _selectedTemplate;
        private string _defaultProjectsFolder;
        private string _defaultTemplatesFolder;
        private string _designCentralName;

        /// <summary>
        /// Recent projects without duplicates. This stays null when the constructor receives no
        /// recent list.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DxProject> RecentProjects
        {
            get
            {
                return _recentProjects;
            }
            set
            {
                _recentProjects = value;
                this.RaisePropertyChanged(() => RecentProjects);
            }
        }

        /// <summary>
        /// A one-item list holding a placeholder with IsNewProject set. It is shown in the
        /// new-project and discovery modes.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DxProject> ProjectsOnlyNew
        {
            get
            {
                return _projectsOnlyNew;
            }
            set
            {
                _projectsOnlyNew = value;
                this.RaisePropertyChanged(() => ProjectsOnlyNew);
            }
        }

        /// <summary>
        /// The list the view currently shows. It is either the recent projects or the one-item
        /// new-project list, depending on the mode.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DxProject> Projects
        {
            get
            {
                return _projects;
            }
            set
            {
                _projects = value;
                this.RaisePropertyChanged(() => Projects);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<DxProject> Templates
        {
            get
            {
                return _templates;
            }
            set
            {
                _templates = value;
                this.RaisePropertyChanged(() => Templates);
            }
        }

        public DxProject SelectedProject
        {
            get { return _selectedProject; }
            set
            {
                _selectedProject = value;
                this.RaisePropertyChanged(() => SelectedProject);
            }
        }

        public DxProject SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                _selectedTemplate = value;
                this.RaisePropertyChanged(() => SelectedTemplate);
            }
        }

        public DxProjectMode ProjectMode
        {
            get
            {
                return _projectMode;
            }
            set
            {
                _projectMode = value;
                this.RaisePropertyChanged(() => ProjectMode);
            }
        }
        public string DesignCentralName
        {
            get { return _designCentralName; }
            set
            {
                _designCentralName = value;
                this.RaisePropertyChanged(() => DesignCentralName);
            }
        }

        public DxOpenSelection DxSelection
        {
            get; set;
        }

        public bool Cancelled
        {
            get; set;
        }

        /// <summary>
        /// The result path. It is set by a browse, by picking an item, or by a default template.
        /// </summary>
        public string SelectedFile
        {
            get; private set;
        }

        /// <summary>
        /// The view hosting this model. CloseWindow closes this control's parent window, so it must
        /// be set before any command can end the dialog.
        /// </summary>
        public UserControl Control
        {
            get; set;
        }
        public bool AdvisorMode
        {
            get;
        }
        protected bool DxAsServiceMode { get; set; }
        public Visibility DiscoveryVisible { get; set; }
        public Visibility DesignCentralVisible { get; }
        public Visibility ProjectRepositoryVisible { get; set; }
        public Visibility KStoreVisible { get; }

        private ICommand _newProjectCommand;
        /// <summary>
        /// Each command is created on first access and cached, so bindings always receive the same
        /// instance.
        /// </summary>
        public ICommand NewProjectCommand { get { return _newProjectCommand ?? (_newProjectCommand = new RelayCommand(param => NewProjectCommandExecute())); } }

        private ICommand _openNewProjectCommand;
        public ICommand OpenNewProjectCommand { get { return _openNewProjectCommand ?? (_openNewProjectCommand = new RelayCommand(param => OpenProjectCommandExecute())); } }

        private ICommand _openProjectRepositoryCommand;
        public ICommand OpenProjectRepositoryCommand { get { return _openProjectRepositoryCommand ?? (_openProjectRepositoryCommand = new RelayCommand(param => OpenProjectRepositoryCommandExecute())); } }

        private ICommand _dicoveryProjectCommand;
        public ICommand DicoveryProjectCommand { get { return _dicoveryProjectCommand ?? (_dicoveryProjectCommand = new RelayCommand(param => DicoveryProjectCommandExecute())); } }

        private ICommand _designCentralCommand;
        public ICommand DesignCentralCommand { get { return _designCentralCommand ?? (_designCentralCommand = new RelayCommand(param => DesignCentralCommandExecute())); } }

        private ICommand _projectBrowseCommand;
        public ICommand ProjectBrowseCommand { get { return _projectBrowseCommand ?? (_projectBrowseCommand = new RelayCommand(param => BrowseCommandExecute())); } }

        private ICommand _templateBrowseCommand;
        public ICommand TemplateBrowseCommand { get { return _templateBrowseCommand ?? (_templateBrowseCommand = new RelayCommand(param => BrowseCommandExecute(true))); } }

        private ICommand _kStoreCommand;
        public ICommand KStoreCommand { get { return _kStoreCommand ?? (_kStoreCommand = new RelayCommand(param => KStoreCommandExecute())); } }

        private ICommand _closeCommand;
        public ICommand CloseCommand { get { return _closeCommand ?? (_closeCommand = new RelayCommand(param => CloseCommandExecute())); } }

        /// <summary>
        /// Owner window handed to the file browser.
        /// </summary>
        internal System.Windows.Window view;
        private DxProjectMode _projectMode;

        public DxOpenProjectVm(
            System.Collections.Generic.IEnumerable<DxProject> recentProjects,
            System.Collections.Generic.IEnumerable<DxProject> templates,
            DxOpenFilter dxOpenFilter,
            bool bOpenProjMode = false,
            bool bAdvisorMode = false,
            string designCentralName = null,
            bool dxAsServiceMode = false,
            string defaultProjectsFolder = null,
            string defaultTemplatesFolder = null
            )
        {
            DxAsServiceMode = dxAsServiceMode;
            if (DxAsServiceMode)
            {
                // In service mode, only projects under the default directory are offered.
                UpdateListDxServiceMode(ref recentProjects);
                UpdateListDxServiceMode(ref templates);
            }
            // The placeholder item gives the new-project list a single entry to pick.
            ProjectsOnlyNew = new System.Collections.ObjectModel.ObservableCollection<DxProject>() { new DxProject() { IsNewProject = true } };
            if (recentProjects != null)
                RecentProjects = new System.Collections.ObjectModel.ObservableCollection<DxProject>(recentProjects.ToList().Distinct(new IgnoreCaseComparer()));
            Projects = RecentProjects;
            if (templates != null)
                Templates = new System.Collections.ObjectModel.ObservableCollection<DxProject>(templates.ToList().Distinct(new IgnoreCaseComparer()));

            Cancelled = false;
            AdvisorMode = bAdvisorMode;
            _defaultProjectsFolder = defaultProjectsFolder;
            _defaultTemplatesFolder = defaultTemplatesFolder;
            // Each button is visible only when its flag is set in the filter. For example, a
            // filter of Discover|KStore shows Discovery and KStore and hides Design Central and
            // Project Repository.
            DiscoveryVisible = (DxOpenFilter.Discover & dxOpenFilter).Equals(DxOpenFilter.Discover) ? Visibility.Visible : Visibility.Collapsed;
            KStoreVisible = (DxOpenFilter.KStore & dxOpenFilter).Equals(DxOpenFilter.KStore) ? Visibility.Visible : Visibility.Collapsed;
            DesignCentralVisible = (DxOpenFilter.DesignCentral & dxOpenFilter).Equals(DxOpenFilter.DesignCentral) ? Visibility.Visible : Visibility.Collapsed;
            // The resource default name is used when Design Central is hidden or no name is given.
            DesignCentralName = DesignCentralVisible.Equals(Visibility.Visible) && !string.IsNullOrEmpty(designCentralName) ? designCentralName : Resource.IDS_DX_OPEN_DESIGN_CENTRAL_DEFAULT_NAME;
            ProjectRepositoryVisible = (DxOpenFilter.ProjectRepository & dxOpenFilter).Equals(DxOpenFilter.ProjectRepository) ? Visibility.Visible : Visibility.Collapsed;
            // Runs last because it may call TryLoadDefaultTemplate. Control is still null at this
            // point, so no window closes, but SelectedFile and DxSelection may already be set.
            SetOpenMode(bOpenProjMode);
        }

        protected virtual void NewProjectCommandExecute()
        {
            ProjectMode = DxProjectMode.NewProject;
            Projects = ProjectsOnlyNew;
            // This may end the dialog at once if a default template is available.
            TryLoadDefaultTemplate();
        }

        protected virtual void OpenProjectCommandExecute()
        {
            ProjectMode = DxProjectMode.OpenProject;
            Projects = RecentProjects;
        }

        protected virtual void OpenProjectRepositoryCommandExecute()
        {
            ProjectMode = DxProjectMode.ProjectRepository;
            DxSelection = DxOpenSelection.ProjectRepository;
            CloseWindow();
        }

        protected virtual void DicoveryProjectCommandExecute()
        {
            ProjectMode = DxProjectMode.Discovery;
            // In advisor mode only the mode changes, and the shown list stays as it was.
            if (AdvisorMode)
                return;
            Projects = ProjectsOnlyNew;
            TryLoadDefaultTemplate();
        }

        protected virtual void DesignCentralCommandExecute()
        {
            ProjectMode = DxProjectMode.DesignCentral;
            DxSelection = DxOpenSelection.DesignCentral;
            CloseWindow();
        }

        protected virtual void KStoreCommandExecute()
        {
            ProjectMode = DxProjectMode.KStore;
            DxSelection = DxOpenSelection.DesignCentral;
            CloseWindow();
        }

        protected virtual void BrowseCommandExecute(bool bBrowseTemplate = false)
        {
            // Browsing for a template in open-project mode can first show the template warning.
            // Declining it aborts the browse.
            if (bBrowseTemplate && ProjectMode.Equals(DxProjectMode.OpenProject) && IsSupportShowTempalteWarningMsg() && !ShowTempalteWarningMsg())
                return;
            string selectedFile = null;
            var filter = bBrowseTemplate ? Resource.IDS_DX_OPEN_TEMPLATE_FILE_FILTER : Resource.IDS_DX_OPEN_PROJECT_FILE_FILTER;
            // If the file browser returns false, nothing changes and the dialog stays open.
            if (!ZenraFen.DXUtils.OpenFileBrowserWPF(this.view, filter, null, bBrowseTemplate ? GetTempalatesInitDir() : GetProjectsInitDir(), out selectedFile))
                return;
            SelectedFile = selectedFile;
            if (bBrowseTemplate)
            {
                // NewProject maps to NewProj, Discovery to NewEadProj, and every other mode to
                // OpenTemplate.
                DxSelection = ProjectMode.Equals(DxProjectMode.NewProject) ? DxOpenSelection.NewProj : (ProjectMode.Equals(DxProjectMode.Discovery) ? DxOpenSelection.NewEadProj : DxOpenSelection.OpenTemplate);
            }
            else
            {
                DxSelection = DxOpenSelection.OpenProj;
            }

            CloseWindow();
        }

        protected virtual void CloseCommandExecute()
        {
            CloseWindow();
            Cancelled = true;
        }

        protected void SetOpenMode(bool bOpenProj = false)
        {
            if (bOpenProj)
                OpenProjectCommandExecute();
            else
                NewProjectCommandExecute();
        }

        private string GetProjectsInitDir()
        {
            // Project browsing starts from the first existing folder among the shown projects.
            return GetInitialDirectory(Projects, _defaultProjectsFolder);
        }

        /// <summary>
        /// Ignores both the template list and service mode. It uses the default templates folder
        /// when it exists, otherwise the Personal folder.
        /// </summary>
        private string GetTempalatesInitDir()
        {
            var dir = _defaultTemplatesFolder;
            if (string.IsNullOrEmpty(dir) || !System.IO.Directory.Exists(dir))
                dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            return dir;
        }
        /// <summary>
        /// Returns null in service mode. Otherwise it takes the folder of the first project whose
        /// folder exists, then the default folder if it exists, then Personal. For example, if one
        /// project's folder is missing and the next one's exists, the second folder is returned.
        /// </summary>
        public string GetInitialDirectory(System.Collections.ObjectModel.ObservableCollection<DxProject> projects, string defaultFolder)
        {
            if (DxAsServiceMode)
                return null;

            string dir = projects?.Select(cur => {
                string path = null;
                if (!string.IsNullOrEmpty(cur.Path))
                    path = System.IO.Path.GetDirectoryName(cur.Path);
                // Directory.Exists returns false for null, so projects without a path are skipped.
                return System.IO.Directory.Exists(path) ? path : null;
            })?.FirstOrDefault(cur => !string.IsNullOrEmpty(cur));
            if (!string.IsNullOrEmpty(dir))
                return dir;
            dir = defaultFolder;
            if (string.IsNullOrEmpty(dir) || !System.IO.Directory.Exists(dir))
                dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            return dir;
        }

        public void CloseWindow()
        {
            Window parent = Control != null ? Window.GetWindow(Control) : null;

            if (parent != null)
                parent.Close();

            // Every way of closing through here counts as not cancelled; the close command sets
            // Cancelled true afterwards.
            Cancelled = false;
        }

        /// <summary>
        /// Ends the dialog as a new project only when OpenDefaultTemplate returns true with a
        /// non-empty path.
        /// </summary>
        protected void TryLoadDefaultTemplate()
        {
            string templatePath = null;
            if (!WpfControls.Utils.Utils.OpenDefaultTemplate(ref templatePath) || string.IsNullOrEmpty(templatePath))
                return;
            SelectedFile = templatePath;
            DxSelection = DxOpenSelection.NewProj;
            CloseWindow();
        }

        public void SelectProjectEvent(DxProject file, bool bTemplateSelected = false)
        {
            if (file == null)
                return;

            // The path is recorded before the mode checks, so it stays assigned even when the
            // template warning below is declined. In the repository, Design Central and KStore
            // modes, the window closes with this path and DxSelection is left unchanged.
            SelectedFile = file.Path;
            if (ProjectMode.Equals(DxProjectMode.NewProject))
            {
                if (file.IsNewProject)
                    SelectedFile = GetDefaultTemplate() ?? file.Path;
               
                DxSelection = DxOpenSelection.NewProj;
            }
            else if (ProjectMode.Equals(DxProjectMode.Discovery))
            {
                if (file.IsNewProject)
                    SelectedFile = GetDefaultTemplate() ?? file.Path;
               
                DxSelection = DxOpenSelection.NewEadProj;
            }
            else if (ProjectMode.Equals(DxProjectMode.OpenProject))
            {
                // Opening a template for editing asks for confirmation when the setting allows it.
                // Declining keeps the dialog open.
                if (bTemplateSelected && IsSupportShowTempalteWarningMsg() && !ShowTempalteWarningMsg())
                    return;
                DxSelection = bTemplateSelected ? DxOpenSelection.OpenTemplate : DxOpenSelection.OpenProj;
            }

            CloseWindow();
        }

        /// <summary>
        /// The warning is shown when the setting is missing, empty or equal to "true" ignoring
        /// case. For example, "True" gives true and "false" gives false.
        /// </summary>
        protected static bool IsSupportShowTempalteWarningMsg()
        {
            string projdata;
            ZenraFen.XmlConfigurationManager.TryGetData(ZenraFen.CONFIGURATION_GROUP_PARAMS.SYSTEM_PARAM, ZenraFen.CONFIGURATION_PARAMS.DX_OPEN_TEMPLATE_FOR_EDIT, out projdata);
            return string.IsNullOrEmpty(projdata) || projdata.ToLower().Equals("true");
        }

        protected static bool ShowTempalteWarningMsg()
        {
            var msgBox = new MessageBoxCheck(Resource.IDS_DX_OPEN_OPEN_TEMPLATE_FOR_EDIT, Resource.IDS_OPEN_TEMPLATE_CAPTION);
            msgBox.ShowDialog();
            var result = msgBox.Result;
            // The setting is stored as "false" when ShowAgain is true, which turns the warning off
            // for later calls.
            ZenraFen.XmlConfigurationManager.TrySetData(ZenraFen.CONFIGURATION_GROUP_PARAMS.SYSTEM_PARAM, ZenraFen.CONFIGURATION_PARAMS.DX_OPEN_TEMPLATE_FOR_EDIT, msgBox.ShowAgain ? "false" : "true");
            // Only Yes allows the template to be opened.
            return result.Equals(System.Windows.Forms.DialogResult.Yes);
        }

        /// <summary>
        /// Returns the path when that file exists, and null or empty when no path is configured.
        /// For a configured file that is missing, it asks the user: No gives null, and Yes gives an
        /// empty string. An empty string is not null, so callers using ?? keep it instead of
        /// falling back to the item's path.
        /// </summary>
        protected static string GetDefaultTemplate()
        {
            var templatePath = WpfControls.Utils.Utils.GetDefaultTemplatePath();

            if (!string.IsNullOrEmpty(templatePath) && System.IO.File.Exists(templatePath))
                return templatePath;

            // At this point File.Exists has already failed for any non-empty path, so this returns
            // only a null or empty path.
            if (string.IsNullOrEmpty(templatePath) || System.IO.File.Exists(templatePath))
                return templatePath;

            var message = string.Format(Resource.IDS_DX_OPEN_TEMPLATE_DOES_NOT_EXIST, templatePath);
            if (WpfControls.Utils.Utils.ShowMessageYesNo(message, Resource.IDS_DX_OPEN_CAPTION).Equals(System.Windows.Forms.DialogResult.No))
                return null;

            templatePath = string.Empty;

            return templatePath;
        }

        protected static void UpdateListDxServiceMode(ref IEnumerable<DxProject> list)
        {
            var dxDefaultDiorectory = ZenraFen.DXUtils.GetDxDefaultDirectory;
            // ToList builds the filtered list once, so later enumerations do not run IsSubfolder
            // again.
            list = list.Where(p => ZenraFen.DXUtils.IsSubfolder(dxDefaultDiorectory, p.Path)).ToList();
        }
    }
}
