/*
 * Runs the wizard's inner page sequence: an ordered collection of tab containers, each holding a
 * page view model, with CurrentIndex marking the page shown. An install sequence gets License,
 * Prerequisites, Destination and Installation pages; uninstall and repair get a Close DesignXpert
 * page followed by Progress. Pages call back into this object to set the shared Next, Back, Close
 * and Refresh states, to navigate and to pass engine parameters. Moves past either end and all
 * window actions go on to the DesignXpertWizardViewModel. SetUninstallMode or SetRepairMode then
 * renames the progress tab and may drop the Close DesignXpert page.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using InstallerUI.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.ViewModel
{
    /// <summary>
    /// One tab in the inner sequence: its header text, an enabled flag and the page view model
    /// shown as its content. It raises no change notifications of its own, which is why header
    /// edits are followed by a PropertyChanged for the whole collection.
    /// </summary>
    public class TabItemContainer
    {
        public TabItemContainer()
        {
        }

        public string Header { get; set; }
        public bool Enabled { get; set; }
        public ViewModelBase Content { get; set; }
    }

    public class InnerControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Receives navigation past either end of the sequence, the progress start, engine
        /// parameters and window commands. It is null when the parameterless constructor is used.
        /// </summary>
        private readonly DesignXpertWizardViewModel _dxViewModel;
        private readonly string _installLocation;
        /// <summary>
        /// Set once in the constructor. True builds the install pages and false builds the
        /// uninstall/repair pages; StartProgressAction also reads it to decide whether to kill
        /// running processes first.
        /// </summary>
        private readonly bool _isInstallSequence;
        private readonly bool _skipPrereqsCheck;
        private bool _tabsEnabled;
        private LicenseControlViewModel _licenseVm;
        private PrerequisitesControlViewModel _prerequisitesVm;
        private InstallDirControlViewModel _installDirVm;
        private ProgressControlViewModel _progressVm;
        private CloseDxViewModel _closeDxVm;
        /// <summary>
        /// Position in InnerViewModels of the page being shown. The navigation methods keep it
        /// within 0..Count-1 and hand the move to the wizard rather than stepping outside that
        /// range.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Starts false, so Next stays disabled until a page enables it; Back, Close and Refresh
        /// start enabled.
        /// </summary>
        private bool _nextButtonEnabled;
        private bool _refreshButtonVisible;
        private ObservableCollection<TabItemContainer> _innerViewModels = new ObservableCollection<TabItemContainer>();
        private bool _backButtonEnabled = true;
        private bool _closeButtonEnabled = true;
        private bool _refreshButtonEnabled = true;

        /// <summary>
        /// Builds the install pages with no wizard view model, a null install location and the
        /// prerequisite skip off. Moves past either end are then dropped, and forwarded commands
        /// only log errors.
        /// </summary>
        public InnerControlViewModel()
        {
            InitInstallInnerVms();
        }

        public InnerControlViewModel(DesignXpertWizardViewModel dxViewModel, string installLocation, bool isInstallSequence, bool skipPrereqsCheck)
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                "Starting inner controls VM. <IsInstallSequence = {0}> <InstallLocation = {1}> <SkipPrereqsCheck = {2}>",
                isInstallSequence, installLocation, skipPrereqsCheck);

            _dxViewModel = dxViewModel;
            _installLocation = installLocation;
            _isInstallSequence = isInstallSequence;
            _skipPrereqsCheck = skipPrereqsCheck;

            // The page set is fixed here, and nothing later switches between the two sequences.
            if (_isInstallSequence)
            {
                InitInstallInnerVms();
            }
            else
            {
                InitUninstallRepairInnerVms();
            }
        }

        public bool TabsEnabled
        {
            get { return _tabsEnabled; }
            set
            {
                if (_tabsEnabled != value)
                {
                    _tabsEnabled = value;
                    RaisePropertyChanged(() => TabsEnabled);
                }
            }
        }

        public LicenseControlViewModel LicenseVm
        {
            get { return _licenseVm; }
            set
            {
                if (_licenseVm != value)
                {
                    _licenseVm = value;
                    RaisePropertyChanged(() => LicenseVm);
                }
            }
        }

        public PrerequisitesControlViewModel PrerequisitesVm
        {
            get { return _prerequisitesVm; }
            set
            {
                if (_prerequisitesVm != value)
                {
                    _prerequisitesVm = value;
                    RaisePropertyChanged(() => PrerequisitesVm);
                }
            }
        }

        public InstallDirControlViewModel InstallDirVm
        {
            get { return _installDirVm; }
            set
            {
                if (_installDirVm != value)
                {
                    _installDirVm = value;
                    RaisePropertyChanged(() => InstallDirVm);
                }
            }
        }

        public ProgressControlViewModel ProgressVm
        {
            get { return _progressVm; }
            set
            {
                if (_progressVm != value)
                {
                    _progressVm = value;
                    RaisePropertyChanged(() => ProgressVm);
                }
            }
        }

        public CloseDxViewModel CloseDxVm
        {
            get { return _closeDxVm; }
            set
            {
                if (_closeDxVm != value)
                {
                    _closeDxVm = value;
                    RaisePropertyChanged(() => CloseDxVm);
                }
            }
        }

        public ObservableCollection<TabItemContainer> InnerViewModels
        {
            get { return _innerViewModels; }
            set
            {
                if (_innerViewModels != value)
                {
                    _innerViewModels = value;
                    RaisePropertyChanged(() => InnerViewModels);
                }
            }
        }

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                if (_currentIndex != value)
                {
                    _currentIndex = value;
                    RaisePropertyChanged(() => CurrentIndex);
                }
            }
        }

        public bool NextButtonEnabled
        {
            get { return _nextButtonEnabled; }
            set
            {
                if (_nextButtonEnabled != value)
                {
                    _nextButtonEnabled = value;
                    RaisePropertyChanged(() => NextButtonEnabled);
                }
            }
        }

        public bool BackButtonEnabled
        {
            get { return _backButtonEnabled; }
            set
            {
                if (_backButtonEnabled != value)
                {
                    _backButtonEnabled = value;
                    RaisePropertyChanged(() => BackButtonEnabled);
                }
            }
        }

        public bool CloseButtonEnabled
        {
            get { return _closeButtonEnabled; }
            set
            {
                if (_closeButtonEnabled != value)
                {
                    _closeButtonEnabled = value;
                    RaisePropertyChanged(() => CloseButtonEnabled);
                }
            }
        }

        public bool RefreshButtonVisible
        {
            get { return _refreshButtonVisible; }
            set
            {
                if (_refreshButtonVisible != value)
                {
                    _refreshButtonVisible = value;
                    RaisePropertyChanged(() => RefreshButtonVisible);
                }
            }
        }

        public bool RefreshButtonEnabled
        {
            get { return _refreshButtonEnabled; }
            set
            {
                if (_refreshButtonEnabled != value)
                {
                    _refreshButtonEnabled = value;
                    RaisePropertyChanged(() => RefreshButtonEnabled);
                }
            }
        }

        /// <summary>
        /// Pages don't hold the wizard view model, so engine parameters reach it through this
        /// object; InstallDirControlViewModel sends its values this way.
        /// </summary>
        public void SetWixEngineParameter(string name, string value)
        {
            if (_dxViewModel != null)
            {
                _dxViewModel.SetWixEngineParameter(name, value);
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }

        /// <summary>
        /// For uninstall or repair, the listed processes are killed before the wizard starts the
        /// progress action. CloseDxVm is created only by InitUninstallRepairInnerVms, which runs
        /// under the same !_isInstallSequence condition.
        /// </summary>
        public void StartProgressAction()
        {
            if (!_isInstallSequence)
            {
                CloseDxVm.KillDxProcesses();
            }

            if (_dxViewModel != null)
            {
                _dxViewModel.StartProgressAction();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }

        /// <summary>
        /// Rebuilds the install pages in display order (0 License, 1 Prerequisites, 2 Destination,
        /// 3 Installation) and selects the first page. The field is replaced directly rather than
        /// through InnerViewModels, so the swap raises no notification; this is called only from
        /// the constructors, before any binding can read the collection. The time taken is logged.
        /// </summary>
        private void InitInstallInnerVms()
        {
            var stopwatch = new Stopwatch();

            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "%%% Starting to init install view models...");
            stopwatch.Start();

            _innerViewModels = new ObservableCollection<TabItemContainer>();

            LicenseVm = new LicenseControlViewModel(this);
            // Every tab starts with Enabled false; the shown page changes through CurrentIndex.
            InnerViewModels.Add(new TabItemContainer { Header = "License", Content = LicenseVm, Enabled = false });

            // Each page gets this object so it can drive the shared buttons and navigation through
            // InnerViewModelBase.
            PrerequisitesVm = new PrerequisitesControlViewModel(this, _skipPrereqsCheck);
            InnerViewModels.Add(new TabItemContainer { Header = "Prerequisites", Content = PrerequisitesVm, Enabled = false });

            InstallDirVm = new InstallDirControlViewModel(this, _installLocation);
            InnerViewModels.Add(new TabItemContainer { Header = "Destination", Content = InstallDirVm, Enabled = false });

            ProgressVm = new ProgressControlViewModel(this);
            InnerViewModels.Add(new TabItemContainer { Header = "Installation", Content = ProgressVm, Enabled = false });

            CurrentIndex = 0;

            stopwatch.Stop();
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "%%% Finished initing install view models: " + stopwatch.Elapsed);
        }

        /// <summary>
        /// Builds the uninstall/repair pages with Close DesignXpert at index 0 and Progress at
        /// index 1. DecideIfToShowCloseDxControl relies on this order, because it removes index 0
        /// when no listed process is running.
        /// </summary>
        private void InitUninstallRepairInnerVms()
        {
            _innerViewModels = new ObservableCollection<TabItemContainer>();

            CloseDxVm = new CloseDxViewModel(this);
            InnerViewModels.Add(new TabItemContainer { Header = "Close DesignXpert", Content = CloseDxVm, Enabled = false });

            ProgressVm = new ProgressControlViewModel(this);
            InnerViewModels.Add(new TabItemContainer { Header = "Progress", Content = ProgressVm, Enabled = false });

            CurrentIndex = 0;
        }

        /// <summary>
        /// Call once on an uninstall/repair sequence. It gives the progress tab the uninstall title
        /// and removes the Close DesignXpert page if nothing needs closing.
        /// </summary>
        public void SetUninstallMode()
        {
            SetUninstallHeaderTitle();
            DecideIfToShowCloseDxControl();
        }

        public void SetRepairMode()
        {
            SetRepairHeaderTitle();
            DecideIfToShowCloseDxControl();
        }

        /// <summary>
        /// Removes index 0, which holds the Close DesignXpert page only in the uninstall/repair
        /// sequence; once it is gone, Progress sits at index 0 and is the page shown. It assumes
        /// that page is still in the list, so a second call with nothing running would remove
        /// Progress as well. On an install sequence CloseDxVm is null, and the resulting exception
        /// is caught and logged.
        /// </summary>
        private void DecideIfToShowCloseDxControl()
        {
            try
            {
                if (!CloseDxVm.DeignXpertIsRunning())
                {
                    InnerViewModels.RemoveAt(0);
                    CurrentIndex = 0;
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying to decide if to remove CloseDx VM <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Finds the tab by content type rather than by index, so it works whether or not the Close
        /// DesignXpert page has been removed. TabItemContainer doesn't notify, so the new header is
        /// announced by raising PropertyChanged for InnerViewModels.
        /// </summary>
        private void SetRepairHeaderTitle()
        {
            try
            {
                var progressTabItemContainer = InnerViewModels.FirstOrDefault(tabItemContainer => tabItemContainer.Content is ProgressControlViewModel);

                if (progressTabItemContainer != null)
                {
                    progressTabItemContainer.Header = UiMessagesResource.PROGRESS_PAGE_TITLE_REPAIR;
                    RaisePropertyChanged(() => InnerViewModels);
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "ERROR: Failed to get progressTabItemContainer!");
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "<Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Same lookup and notification as SetRepairHeaderTitle, with the uninstall title.
        /// </summary>
        private void SetUninstallHeaderTitle()
        {
            try
            {
                var progressTabItemContainer = InnerViewModels.FirstOrDefault(tabItemContainer => tabItemContainer.Content is ProgressControlViewModel);

                if (progressTabItemContainer != null)
                {
                    progressTabItemContainer.Header = UiMessagesResource.PROGRESS_PAGE_TITLE_UNISTALL;
                    RaisePropertyChanged(() => InnerViewModels);
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "ERROR: Failed to get progressTabItemContainer!");
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "<Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Steps forward inside this sequence when it can; from the last page it asks the wizard
        /// for its next control instead. Example: an install sequence at index 3 gives nextIndex 4,
        /// which equals Count 4, so the wizard is asked and CurrentIndex stays 3. With no wizard
        /// view model the request is dropped.
        /// </summary>
        public void GoToNextUserControl()
        {
            try
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Need to go to next user control...");

                var nextIndex = CurrentIndex + 1;

                if (nextIndex < InnerViewModels.Count)
                {
                    CurrentIndex = nextIndex;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Debug, "There is no next user control - requisting parent next control...");

                    if (_dxViewModel != null)
                    {
                        _dxViewModel.GoToNextUserControl();
                    }
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying to go to next user control. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Counterpart of GoToNextUserControl: from index 0 the request goes to the wizard's
        /// previous control, so Back on the first inner page leaves this sequence.
        /// </summary>
        public void GoToPreviousUserControl()
        {
            try
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard, "Need to go to previous user control...");

                var previousIndex = CurrentIndex - 1;

                if (previousIndex >= 0)
                {
                    CurrentIndex = previousIndex;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Debug, "We are going to the previous control of the parent window.");

                    if (_dxViewModel != null)
                    {
                        _dxViewModel.GoToPreviousUserControl();
                    }
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying to go to previous user control. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Acts only when the current page is the Prerequisites page, and then re-runs its check;
        /// on any other page it does nothing. An out-of-range CurrentIndex throws in the indexer,
        /// and the exception is logged.
        /// </summary>
        public void RefreshButtonPresses()
        {
            try
            {
                var currentTabContainer = InnerViewModels[CurrentIndex];

                if (currentTabContainer != null)
                {
                    var prerequisitesVm = currentTabContainer.Content as PrerequisitesControlViewModel;

                    if (prerequisitesVm != null)
                    {
                        prerequisitesVm.CheckPrerequisitesRequested();
                    }
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get current tab container for CurrentIndex. <CurrentIndex = {0}>", CurrentIndex);
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while trying to go to previous user control. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// PrerequisitesControlViewModel uses this to get back onto the UI thread after its
        /// background check. The wizard view model must be present for this call.
        /// </summary>
        public void RunOnUiThread(Action body)
        {
            _dxViewModel.RunOnUiThread(body);
        }

        public void CloseUiAndExit()
        {
            if (_dxViewModel != null)
            {
                _dxViewModel.CloseUiAndExit();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }

        public void MinimizeWindow()
        {
            if (_dxViewModel != null)
            {
                _dxViewModel.MinimizeWindow();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }
    }
}
