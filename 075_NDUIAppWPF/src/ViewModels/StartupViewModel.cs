/*
 * Drives the first page of the discovery wizard, where the user either creates a new project file
 * or opens an existing one. The choice is passed to the PocViewModel singleton, which does the
 * actual setup or loading. On success the path is stored in FileName and its folder is saved for
 * the next dialog, while IsNewFile decides whether the path appears as NewFileName or
 * ExistingFileName. Both commands are enabled only while the discovery state is Completed, Idle or
 * Stopped. When profiles are hidden, the Custom profile is selected after a file is accepted.
 */
using DevExpress.Mvvm;
using Microsoft.Win32;
using NDUIApp.WPF.Utils;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DiscoveryState = NDEngine.ViewModels.DiscoveryState;


namespace NDUIApp.WPF.ViewModels
{
    public class StartupViewModel : ViewModelBase, IDiscoveryPage
    {
        #region fields
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        string _fileName;

        /// <summary>
        /// This is static, so one setting applies to every instance; when it is false,
        /// UpdateDiscoveryConfiguration forces the Custom profile.
        /// </summary>
        public static bool ShowProfiles { set; get; } = true;

        bool _isNewFile = false;

        /// <summary>
        /// Supplies the owner window for the new-file dialog, while the file operations themselves
        /// go through PocViewModel.Instance.
        /// </summary>
        PocViewModel _containerModel = null;

        #endregion
        public StartupViewModel(PocViewModel containerModel)
        {
            _containerModel = containerModel;
            if (IsInDesignMode)
            {
                _fileName = @"c:\bla bla file name.sqlite";
            }

            // Both commands share one CanExecute check, so they are enabled and disabled together.
            NewDiscoveryProjectCommand = new DelegateCommand(OnNewDiscoveryProjectCommand, CanExecuteNewOrOpenProjectCommand);
            OpenExistingDiscoveryFileCommand = new DelegateCommand(OnOpenExistingDiscoveryFileCommand, CanExecuteNewOrOpenProjectCommand);

            // The start page can only move forward: Back is disabled, Next is labelled Settings,
            // and profile changes and the discovery panel are turned off.
            PageParams = new DiscoveryPageParams()
            {
                Title = "Welcome to Solbetia Discovery",
                CanChangeProfile = false,
                CanOpenDiscoveryPanel = false,
                CanImportExportSettings = true,
                CanGoToNextPage = true,
                NextButtonText = "Settings",
                CanGoToPreviousPage = false,
                BackButtonText = null
            };
        }

        public DiscoveryPageParams PageParams { set; get; }

        #region commands                                   

        public DelegateCommand NewDiscoveryProjectCommand { get; private set; }

        public DelegateCommand OpenExistingDiscoveryFileCommand { get; private set; }


        #endregion

        /// <summary>
        /// False for null or empty paths, which is what FileName becomes after a refused create or
        /// open.
        /// </summary>
        public bool HasSelectedFile { get => !string.IsNullOrEmpty(FileName); }
        public string FileName
        {
            get => _fileName; set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    RaisePropertyChanged(nameof(FileName));
                    RaisePropertyChanged(nameof(HasSelectedFile));
                    // NewFileName and ExistingFileName derive from FileName, so their
                    // notifications are raised along with it.
                    RaisePropertiesChanged(nameof(NewFileName), nameof(ExistingFileName));
                }
            }
        }

        /// <summary>
        /// Unlike FileName, this notifies even when the value is unchanged.
        /// </summary>
        public bool IsNewFile
        {
            get => _isNewFile; set
            {
                _isNewFile = value;
                RaisePropertiesChanged(nameof(IsNewFile));
                RaisePropertiesChanged(nameof(NewFileName), nameof(ExistingFileName));
            }
        }

        /// <summary>
        /// Exactly one of NewFileName and ExistingFileName carries the path. Example: after an
        /// open, IsNewFile is false, so ExistingFileName returns the path and NewFileName returns
        /// an empty string.
        /// </summary>
        public string NewFileName
        {
            get
            {
                if (!IsNewFile)
                    return string.Empty;

                return FileName;
            }
        }

        public string ExistingFileName
        {
            get
            {
                if (IsNewFile)
                    return string.Empty;

                return FileName;
            }
        }





        private void OnNewDiscoveryProjectCommand()
        {
            try
            {
                var diag = new SaveFileDialog()
                {
                    Filter = LocalAppSetting.FileDialogFilter,
                    CheckFileExists = false,
                    Title = "Create new Discovery Project file",
                    InitialDirectory = LocalAppSetting.InitalProjectDirectory,
                    AddExtension = true
                };

                // The dialog is owned by the container's window; a cancelled dialog returns false
                // and leaves FileName as it was.
                if (diag.ShowDialog(_containerModel.CurWindow) == true)
                {
                    // FileName is set only after PocViewModel accepts the file; a refused file
                    // clears it instead of keeping the previous path.
                    if (PocViewModel.Instance.InitNewDiscoveryFile(diag.FileName))
                    {
                        FileName = diag.FileName;
                        // The folder of the accepted file becomes the starting folder for both
                        // dialogs next time.
                        LocalAppSetting.InitalProjectDirectory = System.IO.Path.GetDirectoryName(FileName);
                        IsNewFile = true;
                        UpdateDiscoveryConfiguration();
                    }
                    else
                        FileName = null;
                }


            }
            catch (Exception e)
            {
                // Any exception from the dialog or the file setup is logged and reported in a
                // message box instead of escaping the command.
                _log.Error("Failed to create new discovery file", e);
                MessageBox.Show("Failed to create new discovery file:" + e.Message, "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void UpdateDiscoveryConfiguration()
        {
            //New files are created using custom discovery mode

            if (!ShowProfiles && PocViewModel.Instance != null)
            {
                // Applies only while profiles are hidden; UpdateCanGoToNextPage then re-evaluates
                // navigation with the new profile.
                PocViewModel.Instance.SelectedProfile = NDEngine.General.Profiles.Custom;
                PocViewModel.Instance.UpdateCanGoToNextPage();
            }

        }

        private void OnOpenExistingDiscoveryFileCommand()
        {
            try
            {
                var diag = new OpenFileDialog()
                {
                    Filter = LocalAppSetting.FileDialogFilter,
                    Title = "Open Existing Discovery Project",
                    CheckFileExists = true,
                    InitialDirectory = LocalAppSetting.InitalProjectDirectory
                };

                // This dialog is shown without an owner window, unlike the one for new files.
                if (diag.ShowDialog() == true)
                {
                    if (PocViewModel.Instance.OpenExistingDiscoveryFile(diag.FileName))
                    {
                        FileName = diag.FileName;
                        IsNewFile = false;
                        LocalAppSetting.InitalProjectDirectory = System.IO.Path.GetDirectoryName(FileName);
                        UpdateDiscoveryConfiguration();
                    }
                    else
                        FileName = null;
                }


            }
            catch (Exception e)
            {
                _log.Error("Failed to load existing file", e);
                MessageBox.Show("Failed to load existing file:" + e.Message, "Solbetia Discovery", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// In design mode the commands are always enabled; with no PocViewModel instance they stay
        /// disabled.
        /// </summary>
        private bool CanExecuteNewOrOpenProjectCommand()
        {
            if (IsInDesignMode)
                return true;
            if(PocViewModel.Instance == null)
                return false;
            return PocViewModel.Instance.CurrentDiscoveryState == DiscoveryState.Completed ||
                PocViewModel.Instance.CurrentDiscoveryState == DiscoveryState.Idle ||
                PocViewModel.Instance.CurrentDiscoveryState == DiscoveryState.Stopped;
        }


    }
}
