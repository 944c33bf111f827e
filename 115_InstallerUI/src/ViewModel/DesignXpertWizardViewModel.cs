#region

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using InstallerUI.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion // using block

namespace InstallerUI.ViewModel
{
    /// <summary>
    /// DesignXpert company main view model.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DesignXpertWizardViewModel : ViewModelBase
    {
        private readonly object _progressLockObj = new object();
        readonly BootstrapperApplication _bootstrapper;
        private static Engine _engine;

        [Import] private IUIInteractionService _interactionService;

        private LaunchAction _installAction;
        private CurrentInstallState _currentState;
        private ExistingInstallState _alreadyInstalled;
        private readonly bool _runSilently;
        private bool _redirectedToFinish;
        private readonly bool _ignoreExistingCd;
        private readonly bool _skipPrerequisitesCheck;
        private readonly bool _skipSupportedOsCheck;
        readonly Dictionary<string, string> _commandLineArgsDictionary;
        private string _installLocation;

        private int _executePhase;
        public const string INSTALL_DIR_ARG_NAME = "USERSELECTEDINSTALLDIR";
        public const string EXECUTE_PHASE_NAME = "ExecutePhase";
        public const string SOLBETIA_DIR_NAME = "Solbetia";
        public const string SKIP_NETEDIT_REGSERVER_STR = "SKIP_NETEDIT_REGSERVER";
        public const string SKIP_PREREQUISITES_CHECK_STR = "SKIP_PREREQUISITES_CHECK";
        public const string IGNORE_EXISTING_CD_STR = "IGNORE_EXISTING_CD";
        public const string SKIP_SUPPORTED_OS_CHECK_STR = "SKIP_SUPPORTED_OS_CHECK";
        public const string SKIP_GET_PERMISSION_GROUPS_ERROR_STR = "SKIP_GET_PERMISSION_GROUPS_ERROR";
        public const string SKIP_REGSVR32_ERROR_STR = "SKIP_REGSVR32_ERROR";

        // ANYSERVER should only be used for Windows 2000 and later
        private const Int32 OS_ANYSERVER = 29;

        /// <summary>
        /// Checks to see if the specified os is present on the installed system.
        /// MSDN documentation misleads that exported function by ordinal (OS_ANYSERVER) can be imported only by PowerShell script
        /// Later Google search reveals that this is legit.
        /// This function is used to check if current OS is server OS.
        /// </summary>
        [DllImport(@"shlwapi.dll", SetLastError = true, EntryPoint = "#437")]
        private static extern bool IsOS(int os);

        #region Ctors

        /// <summary>
        /// Ctor used by design time.
        /// </summary>
        public DesignXpertWizardViewModel()
        {
            _installLocation = Path.Combine(GetDefaultInstallDir(), SOLBETIA_DIR_NAME);

            InitInstallVms();
        }
        
        /// <summary>
        /// Ctor used by runtime by MEF. bootstraper and engine are parsed as params,
        ///also commands are parsed so we can decide what screens to show.
        /// </summary>
        /// <param name="bootstrapper"></param>
        /// <param name="engine"></param>
        [ImportingConstructor]
        public DesignXpertWizardViewModel(BootstrapperApplication bootstrapper, Engine engine)
        {
            _bootstrapper = bootstrapper;
            _engine = engine;

            _installAction = LaunchAction.Install;

            if (_bootstrapper.Command.Action == LaunchAction.Uninstall)
            {
                _installAction = LaunchAction.Uninstall;
            }

            LogMessage(LogLevel.Standard, "<BootstrapperAction = {0}> <_installAction = {1}>", _bootstrapper.Command.Action, _installAction);
            
            SetExecutePhase(1);
            
            //detection of silent parameters
            _runSilently = (_bootstrapper.Command.Display != Display.Full && _bootstrapper.Command.Display != Display.Passive);

            RegisterToBootstrapperEvent();

            var commandLineArgs = _bootstrapper.Command.GetCommandLineArgs();
            _commandLineArgsDictionary = FillCommandLineArgsDictionary(commandLineArgs);

            SetInitialInstallDir();
            SetSkipNeteditRegServerVal();
            SetSkipErrorsOnGetPermissionGroups();
            SetSkipErrorsRegSvr32();

            _ignoreExistingCd = IsIgnoreExistingCd();
            _skipPrerequisitesCheck = IsSkipPrerequisitesCheck();
            _skipSupportedOsCheck = ShouldSkipSupportedOsCheck();
            
            InitInstallVms();
        }

        private void SetExecutePhase(int executePhase)
        {
            this._executePhase = executePhase;
            SetWixEngineParameter(EXECUTE_PHASE_NAME, this._executePhase.ToString());
        }

        private bool IsIgnoreExistingCd()
        {
            bool shouldIgnoreExistiongCd = false;
            try
            {
                shouldIgnoreExistiongCd = _commandLineArgsDictionary.ContainsKey(IGNORE_EXISTING_CD_STR);
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Standard, "Exception while trying to check if should skip checking for existing install. <Exception = {0}>", ex);
            }

            LogMessage(LogLevel.Standard, "IgnoreExistingCd ? '{0}'", shouldIgnoreExistiongCd);

            return shouldIgnoreExistiongCd;
        }

        private Dictionary<string, string> FillCommandLineArgsDictionary(string[] commandLineArgs)
        {
            // Keys compare case-insensitively, so "usersElectedInstallDir=..." and
            // "USERSELECTEDINSTALLDIR=..." both match the constant names.
            var argsDictionary = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            try
            {
                // With no arguments the empty dictionary is still returned, not null. Every later
                // ContainsKey and TryGetValue call relies on that.
                if (commandLineArgs == null || !commandLineArgs.Any())
                {
                    LogMessage(LogLevel.Standard, "No command line arguments were supplied.");
                    return argsDictionary;
                }

                foreach (var arg in commandLineArgs)
                {
                    // Arguments are split on every '=', and empty pieces are dropped, so only an
                    // exact "name=value" pair keeps its value. For example "A=B=C" yields three
                    // pieces and is stored whole as a key with an empty value.
                    var splitArg = arg.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitArg.Length == 2)
                    {
                        LogMessage(LogLevel.Standard, "Found command line parameter: <ArgName = {0}> <ArgVal = {1}>", splitArg[0], splitArg[1]);
                        // Dictionary.Add throws on a duplicate key, and keys compare
                        // case-insensitively, so passing "a=1" and "A=2" together makes this
                        // throw. The catch below rethrows, which fails the constructor.
                        argsDictionary.Add(splitArg[0], splitArg[1]);
                    }
                    else
                    {
                        LogMessage(LogLevel.Standard, "Found param that is not name-val pair. Adding it as key to the dictionary: <ArgName = {0}>", arg);
                        // A bare flag such as SKIP_PREREQUISITES_CHECK lands here. The flag checks
                        // later only use ContainsKey, so the empty value has no effect on them.
                        argsDictionary.Add(arg, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to fill dictionary from the command line parameters. <Exception = {0}>", ex);
                throw;
            }
            return argsDictionary;
        }

        private void SetInitialInstallDir()
        {
            try
            {
                string requestedInstallDir;
                _commandLineArgsDictionary.TryGetValue(INSTALL_DIR_ARG_NAME, out requestedInstallDir);
                
                if (string.IsNullOrEmpty(requestedInstallDir) || string.IsNullOrWhiteSpace(requestedInstallDir))
                {
                    requestedInstallDir = GetDefaultInstallDir();
                }

                //add solbetia directory to the install dir
                requestedInstallDir = Path.Combine(requestedInstallDir, SOLBETIA_DIR_NAME);

                _installLocation = requestedInstallDir;
                SetWixEngineParameter(INSTALL_DIR_ARG_NAME, requestedInstallDir);
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Error - Exception while trying to set the install location. <Exception = {0}>", ex);
            }
        }

        private string GetDefaultInstallDir()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);
        }
        
        private void SetSkipNeteditRegServerVal()
        {
            try
            {
                var skipNeteditRegisteration = _commandLineArgsDictionary.ContainsKey(SKIP_NETEDIT_REGSERVER_STR);
                SetWixEngineParameter(SKIP_NETEDIT_REGSERVER_STR, skipNeteditRegisteration ? "1" : "0");
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to set the skip netedit registration flag. <Exception = {0}>", ex);
            }
        }

        private void SetSkipErrorsOnGetPermissionGroups()
        {
            try
            {
                var shouldFailOnGetGroupNamesError = _commandLineArgsDictionary.ContainsKey(SKIP_GET_PERMISSION_GROUPS_ERROR_STR);
                SetWixEngineParameter(SKIP_GET_PERMISSION_GROUPS_ERROR_STR, shouldFailOnGetGroupNamesError ? "1" : "0");
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to set fail on get group names error flag. <Exception = {0}>", ex);
            }
        }

        private void SetSkipErrorsRegSvr32()
        {
            try
            {
                var shouldFailOnRegsvr32Error = _commandLineArgsDictionary.ContainsKey(SKIP_REGSVR32_ERROR_STR);
                SetWixEngineParameter(SKIP_REGSVR32_ERROR_STR, shouldFailOnRegsvr32Error ? "1" : "0");
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to set fail on regsvr32 error flag. <Exception = {0}>", ex);
            }
        }

        private bool IsSkipPrerequisitesCheck()
        {
            bool skipPrerequisitesCheck = false;
            try
            {
                skipPrerequisitesCheck = _commandLineArgsDictionary.ContainsKey(SKIP_PREREQUISITES_CHECK_STR);
            }
            catch(Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to get the skip prerequisites flag. <Exception = {0}>", ex);
            }

            LogMessage(LogLevel.Standard, "SkipPrereqCheck ? '{0}'", skipPrerequisitesCheck);

            return skipPrerequisitesCheck;
        }
        
        private bool ShouldSkipSupportedOsCheck()
        {
            bool shouldSkipSupportedOsCheck = false;
        
            try
            {
                shouldSkipSupportedOsCheck = _commandLineArgsDictionary.ContainsKey(SKIP_SUPPORTED_OS_CHECK_STR);
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to get the skip supported OS check flag. <Exception = {0}>", ex);
            }

            LogMessage(LogLevel.Standard, "ShouldSkipSupportedOsCheck = '{0}'", shouldSkipSupportedOsCheck);

            return shouldSkipSupportedOsCheck;
        }

        #endregion // Ctors block
        #region Bootstrapper event

        /// <summary>
        /// Registers to all bootstrapper events we wish to handle.
        /// </summary>
        private void RegisterToBootstrapperEvent()
        {
            _bootstrapper.DetectBegin += OnDetectBegin;
            _bootstrapper.DetectRelatedBundle += OnBundleRelatedDetected;
            _bootstrapper.DetectRelatedMsiPackage += OnDetectRelatedMsiPackage;
            _bootstrapper.DetectComplete += OnDetectCompleted;
            _bootstrapper.Elevate += OnElevate;
            _bootstrapper.PlanComplete += OnPlanCompleted;
            _bootstrapper.Error += OnError;
            _bootstrapper.ApplyBegin += OnApplyBegin;
            _bootstrapper.ExecutePackageBegin += OnExecutePackageBegin;
            _bootstrapper.ExecutePackageComplete += OnExecutePackageComplete;
            _bootstrapper.ExecuteProgress += OnExecuteProgress;
            _bootstrapper.ExecuteComplete += OnExcuteComplete;
            _bootstrapper.ApplyComplete += OnApplyComplete;

            SetupEventHandlersForLogging();
        }

        /// <summary>
        /// Event raised when the user needs to grant permissions using the UAC shield.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="e">Event args.</param>
        private void OnElevate(object sender, ElevateEventArgs e)
        {
            LogMessage(LogLevel.Standard, "Elevate event was called. <Result = {0}> ", e.Result);
        }

        /// <summary>
        /// Event raised when detect has begun.
        /// Current method does checks to see if cd is installed in order to avoid installing it again.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnDetectBegin(object sender, DetectBeginEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "DetectBegin started: {0}", JsonConvert.SerializeObject(ea, Formatting.Indented, new InstallerStringEnumConverter()));

            //if we are in phase 2 - we can skip all the *custom* operations in this detect phase
            if (_executePhase == 2)
            {
                //the only time we can reach execute phase 2 is after we have executed uninstallation
                // - the detect finds that we are still installed and runs all the code where it checks that we 
                // - shouldn't install by default - so we skip this
                LogMessage(LogLevel.Standard, "We are in phase 2 - skipping *custom* OnDetectBegin functionality...");
                return;
            }

            // When the same bundle is already installed, only an uninstall command switches to the
            // uninstall or repair screens. Any other action is blocked later in OnDetectCompleted
            // through _alreadyInstalled.
            if (ea.Installed)
            {
                //in case this installer is already installed - we should check if this is uninstall action (meaning the user has called the uninstall)
                if (_bootstrapper.Command.Action == LaunchAction.Uninstall)
                {
                    LogMessage(LogLevel.Standard, "Detected that the SAME bundle is installed and uninstall command was invoked! <Action = {0}>", _bootstrapper.Command.Action);

                    //start the uninstall/repair view models - depending on the request of the user
                    InitUninstallRepairVms();

                    //attempt to perform the uninstallation
                    SetExecutePhase(2);
                }
                else
                {
                    //in case the bundle is already installed - should show error message that the same bundle is already installed
                    LogMessage(LogLevel.Standard, "Detected that the SAME bundle is installed and we are not in uninstall action! <Action = {0}>", _bootstrapper.Command.Action);
                    _alreadyInstalled = ExistingInstallState.NewCd;
                }

                return;
            }


            //check for 2 existing registry of DesignXpert - if they exist - should not be able to install
            if (IsOldCdInstalled())
            {
                _alreadyInstalled = ExistingInstallState.OldCd;
            }
        }

        /// <summary>
        /// Method that checks if old design xpert is installed.
        /// </summary>
        /// <returns>True in case design xpert is installed, false otherwise</returns>
        private bool IsOldCdInstalled()
        {
            try
            {
                List<String> regKeysToCheck = new List<string>();
                regKeysToCheck.Add(@"{562CF12C-2235-42C7-89D9-D4836F0D3D7A}");
                regKeysToCheck.Add(@"{6E96AB56-8B86-459D-83B1-62170FFF847F}");
                
                // The first key that exists is enough to report an old install. Any exception
                // during the lookup counts as "not installed", so setup is not blocked.
                foreach (var regKeyCode in regKeysToCheck)
                {
                    //HEY DERE, !!! DO NOT FORGET !!!
                    //This path is x32, but if we ever decide that design xpert should be 64becy, 
                    //then this will have to be changed. but for now - only x32.
                    var cdRegistryAddress = Path.Combine(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", regKeyCode);

                    LogMessage(LogLevel.Standard, "Starting to check if registry key exists. <RegistryKey = {0}>", cdRegistryAddress);
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(cdRegistryAddress))
                    {
                        if (key != null)
                        {
                            LogMessage(LogLevel.Standard, "**** Registry key exists - Old CD is installed! <RegistryKey = {0}>", cdRegistryAddress);
                            return true;
                        }
                    }
                    LogMessage(LogLevel.Standard, "Registry key does NOT exist. <RegistryKey = {0}>", cdRegistryAddress);
                }

                LogMessage(LogLevel.Standard, "Old CD install NOT detected!");
                return false;
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to check if old CD is installed - assuming its not installed. <Exception = {0}>", ex);
                return false;
            }
        }

        /// <summary>
        /// Event raised during the detect bootstrapper phase
        /// if this bundle is updating an existing bundle.
        /// Current method raises a flag if CD is already installed.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnBundleRelatedDetected(object sender, DetectRelatedBundleEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Detected Related Bundle: {0}", JsonConvert.SerializeObject(ea, Formatting.Indented, new InstallerStringEnumConverter()));

            //if we are in phase 2 - we can skip all the *custom* operations in this detect phase
            if (_executePhase == 2)
            {
                //the only time we can reach execute phase 2 is after we have executed uninstallation
                // - the detect finds that we are still installed and runs all the code where it checks that we 
                // - shouldn't install by default - so we skip this
                LogMessage(LogLevel.Standard, "We are in phase 2 - skipping *custom* OnBundleRelatedDetected functionality...");
                return;
            }

            // Any related bundle, including an older or newer version of this one, marks the
            // product as installed. OnDetectCompleted then refuses to go on unless
            // IGNORE_EXISTING_CD was given.
            _alreadyInstalled = ExistingInstallState.NewCd;
        }
        
        /// <summary>
        /// Event raised during the detect bootstrapper phase
        /// if this package is updating an existing package.(Different Version)
        /// Current method only log the fact another version found.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnDetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Detect Related MSI Package (Different version of the same package detected): \r\n{0}", JsonConvert.SerializeObject(ea, Formatting.Indented, new InstallerStringEnumConverter()));
        }

        /// <summary>
        /// Event raised when detect bootstrapper phase has completed
        /// This method starts the current installation actual plan.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnDetectCompleted(object sender, DetectCompleteEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Detect Complete. <Command action = {0}> <DetectData = {1}>", _bootstrapper.Command.Action, JsonConvert.SerializeObject(ea, new InstallerStringEnumConverter()));

            // A negative status is an HRESULT failure. Zero or above counts as a successful
            // detect.
            if (ea.Status >= 0)
            {
                //this is the "execution" part of phase 2 of uninstall - we will proceed as usual from here
                if (_executePhase == 2 && _currentState == CurrentInstallState.ApplyStarted)
                {
                    LogMessage(LogLevel.Standard, "Phase 2 detect completed - starting actual {0} action...", _installAction);

                    // This plans the same action again. OnPlanCompleted then applies it, and
                    // because the phase is 2, OnApplyComplete finishes instead of looping.
                    this.StartProgressAction();
                    return;
                }

                // The OS check comes before the existing-install check, so an unsupported OS is
                // reported even when the product is already installed.
                if (!_skipSupportedOsCheck && !IsSupportedOs())
                {
                    LogMessage(LogLevel.Standard, "Not supported OS - redirecting to finish page...");
                    this.RedirectToFinish(GetFinishTitleMessage(false),
                                          this.GetInnerFinishMessage(ErrorCodes.NoSupportedOs),
                                          ErrorCodes.NoSupportedOs);
                    if (!_runSilently)
                    {
                        // The UI is shown only after RedirectToFinish has queued the finish page,
                        // so the first visible page is the error page.
                        _interactionService.RunOnUIThread(() => _interactionService.CanShowUi());
                    }

                    return;
                }

                // _alreadyInstalled is set during detect, by OnDetectBegin or
                // OnBundleRelatedDetected. IGNORE_EXISTING_CD skips this block entirely.
                if (_alreadyInstalled != ExistingInstallState.NotInstalled && !_ignoreExistingCd)
                {
                    LogMessage(LogLevel.Standard, "DesignXpert is already installed - redirecting to finish page...");

                    this.RedirectToFinish(GetFinishTitleMessage(false),
                                          this.GetInnerFinishMessage(ErrorCodes.AnotherCdInstalled),
                                          ErrorCodes.AnotherCdInstalled);

                    if (!_runSilently)
                    {
                        _interactionService.RunOnUIThread(() => _interactionService.CanShowUi());
                    }
                }
                else
                {
                    if (!_runSilently)
                    {
                        // The interactive flow returns here. From this point the user starts the
                        // action through the start page or the uninstall/repair page.
                        _interactionService.CanShowUi();
                        return;
                    }

                    //else we should run silently - this is silent setup - start the requested action
                    LogMessage(LogLevel.Standard, "Silent setup is invoked! <Display = {0}> <Action = {1}>", _bootstrapper.Command.Display, _installAction);
                    var success = true;
                    // After an earlier redirect, the exit code and the finish page are already
                    // set, so no action is started a second time.
                    if (!_redirectedToFinish)
                    {
                        //if we haven't redirected to finish page - means we can continue the setup (because there were no errors)
                        success = StartSilentAction();
                    }
                    //else we redirected to finish page - and the uninstall will be started from there

                    if (!success)
                    {
                        LogMessage(LogLevel.Error, "We are in silent mode and an error occured - exiting the installer...");
                        this.RedirectToFinish(null, null, ErrorCodes.GeneralError);
                    }
                }
            }
            else
            {
                LogMessage(LogLevel.Error, "Error on detect completed: Status != 0 (Status = {0})", ea.Status);
                this.RedirectToFinish(GetFinishTitleMessage(false), this.GetInnerFinishMessage(ErrorCodes.GeneralError), ErrorCodes.GeneralError);
            }
        }

        private bool IsSupportedOs()
        {
            try
            {
                var os = System.Environment.OSVersion; // eg. System.PlatformID.Win32NT
                var vs = os.Version;                    // eg. 6.3.9600.0 for Windows 8.1
                // The version is written as major.minor: 6.1 is Windows 7 and 6.0 is Vista.
                // Anything below 6.1 is rejected. For example, 6.3 passes this check.
                if (vs.Major < 6 || (vs.Major == 6 && vs.Minor < 1))
                {
                    LogMessage(LogLevel.Standard, "OS version is under windows 7 - this is not supported OS");
                    return false;
                }

                // The shlwapi function is imported by ordinal 437, with OS_ANYSERVER = 29. A
                // server edition of a supported version is rejected here.
                if (IsOS(OS_ANYSERVER))
                {
                    LogMessage(LogLevel.Standard, "This is server OS (according to IsOS) - this is not supported OS");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // If the check throws, the OS is treated as supported and setup continues.
                LogMessage(LogLevel.Standard, "Exception while trying to check if its supported OS <Exception = {0}>", ex);
            }

            return true;
        }

        /// <summary>
        /// Starts a silent action - installation/repair/uninstall
        /// </summary>
        /// <returns>True on success, false on error</returns>
        private bool StartSilentAction()
        {
            var success = true;

            switch (_installAction)
            {
                case LaunchAction.Uninstall:
                    LogMessage(LogLevel.Standard, "Silent uninstall is invoked!");
                    this.StartUninstall();
                    break;
                case LaunchAction.Install:
                    LogMessage(LogLevel.Standard, "Silent install is invoked!");

                    // SKIP_PREREQUISITES_CHECK is passed in so a silent install can bypass this
                    // gate.
                    var prereq = new PrerequisitesControlViewModel(this._skipPrerequisitesCheck);

                    //check if all prerequisites are installed - in case they are install the package, if not - return error to bootstrapper
                    if (prereq.AreAllPrerequisitesInstalled())
                    {
                        LogMessage(LogLevel.Standard, "All prerequisites are installed - starting the install.");
                        this.StartInstall();
                    }   
                    else
                    {
                        LogMessage(LogLevel.Standard, "Missing prerequisites - can't start the install.");
                        success = false;
                    }
                    break;
                // Repair and every other action are not handled silently. They return false, and
                // OnDetectCompleted then exits with GeneralError.
                default:
                    LogMessage(LogLevel.Error, "Unknown action - will exit <_installAction = {0}>", _installAction);
                    success = false;
                    break;
            }

            return success;
        }
        
        /// <summary>
        /// Event raised when plan has been completed.
        /// Current method starts the actual installation task.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnPlanCompleted(object sender, PlanCompleteEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Plan Complete... <Status = {0}>", ea.Status);

            // Apply needs the main window handle as the parent for the engine's elevation and UI
            // prompts.
            if (ea.Status >= 0)
            {
                _engine.Apply(_interactionService.GetMainWindowHandle());
            }
            else
            {
                LogMessage(LogLevel.Error, "Error in Plan Complete (Status = {0})", ea.Status);
                this.RedirectToFinish(GetFinishTitleMessage(false), this.GetInnerFinishMessage(ErrorCodes.GeneralError), ErrorCodes.GeneralError);
            }
        }

        /// <summary>
        /// Event raised during the plan bootstrapper phase
        /// if an error has occurred.
        /// Only log the error on arrival.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnError(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs ea)
        {
            LogMessage(LogLevel.Error, "---- ERROR: error occured. \r\n <ErrorData = {0}>", JsonConvert.SerializeObject(ea, Formatting.Indented, new InstallerStringEnumConverter()));
            var isWixError = ea.ErrorType == ErrorType.WindowsInstaller;

            // The finish page is forced only before Apply begins. Once Apply has started, errors
            // are reported through package completion and rollback instead.
            if (_currentState == CurrentInstallState.NotStarted)
            {
                var errorCode = isWixError ? ErrorCodes.WixErr : ErrorCodes.WixException;
                this.RedirectToFinish(GetFinishTitleMessage(false), this.GetInnerFinishMessage(errorCode), errorCode);
            }
        }

        /// <summary>
        /// Event raised when apply has started.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnApplyBegin(object sender, ApplyBeginEventArgs ea)
        {
            LogMessage(LogLevel.Verbose, "ApplyBegin called - starting the apply!");
            _currentState = CurrentInstallState.ApplyStarted;
        }

        /// <summary>
        /// Event raised right before a package has been executed.
        /// </summary>
        /// <param name="sender">Event sender - usually the engine</param>
        /// <param name="ea">ExecutePackageBeginEventArgs containing basic info about the package</param>
        private void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Starting to execute package - {0} <ShouldExecute = {1}>", ea.PackageId, ea.ShouldExecute);
            var package = GetPackageById(ea.PackageId);
            var packageName = ea.PackageId;
            var actionString = this.GetDisplayAction();
            if (package != null)
            {
                packageName = package.DisplayName;
                //meaning we are running or dotnetfx package - mark it as running (while install/uninstall are irrelevant)
                if (package.Type == BootstrapperApplicationData.PackageType.Exe)
                {
                    // Exe packages are shown as "Running" because their install or uninstall
                    // direction is not meaningful to the user.
                    actionString = "Running";
                }
            }

            // Package events arrive on an engine thread, so view-model updates are sent to the UI
            // thread.
            this._interactionService.RunOnUIThread(() =>
            {
                if (InnerVm != null && InnerVm.ProgressVm != null)
                {
                    InnerVm.ProgressVm.CurrentPackage = string.Format("{0} {1}", actionString, packageName);
                }
                else
                {
                    LogMessage(LogLevel.Error, "InnerVm.ProgressVm is not valid - can't set current package!");
                }
            });
        }
        
        /// <summary>
        /// Event raised after a package has been executed.
        /// </summary>
        /// <param name="sender">Event sender - usually the engine</param>
        /// <param name="ea">ExecutePackageCompleteEventArgs containing basic info about the completed package's execution</param>
        private void OnExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Finished executing package - {0} <PackageData = {1}>", ea.PackageId, JsonConvert.SerializeObject(ea, new InstallerStringEnumConverter()));

            // Only an exact success result counts as success, and anything else starts the
            // rollback state. The first failure switches to InRollback, and every later package
            // completion is then logged as a rollback step.
            var packageExecutedSuccessfully = ea.Status == (int) ResultHresult.Success;

            // Once in rollback, this state never returns to normal within this run.
            if (_currentState != CurrentInstallState.InRollback)
            {
                //we are not trying to rollback - meaning this is the normal install/uninstall actions - NOT rollbacks
                //if we are not executing the rollback - it means that the state should be update to start rollback of it wasn't executed successfully
                if (!packageExecutedSuccessfully)
                {
                    LogMessage(LogLevel.Error, "Error - Executing package '{0}' failed!", ea.PackageId);
                    _currentState = CurrentInstallState.InRollback;

                    this._interactionService.RunOnUIThread(() =>
                    {
                        if (InnerVm != null && InnerVm.ProgressVm != null)
                        {
                            InnerVm.ProgressVm.ProgressGeneralStatus = UiMessagesResource.PROGRESS_PAGE_ROLLBACK_GENERAL_STATUS;
                        }
                        else
                        {
                            LogMessage(LogLevel.Error, "InnerVm.ProgressVm is not valid - can't set progress general status!");
                        }
                    });
                }
            }
            else
            {
                //we are rolling back - just log the status
                LogMessage(LogLevel.Standard, "Rollback package completed. <PackageId = {0}> <RollbackSuccessForPackage = {1}>", ea.PackageId, packageExecutedSuccessfully);
                if (!packageExecutedSuccessfully)
                {
                    //this is very bad - we couldn't rollback current package - after rollback everything is done, the installer exits and there is a failed install
                    LogMessage(LogLevel.Error, "Error: We have failed to rollback a package! <PackageId = {0}>", ea.PackageId);
                }
            }

            this._interactionService.RunOnUIThread(() =>
            {
                if (InnerVm != null && InnerVm.ProgressVm != null)
                {
                    InnerVm.ProgressVm.CurrentPackage = string.Empty;
                }
                else
                {
                    LogMessage(LogLevel.Error, "InnerVm.ProgressVm is not valid - can't clear current package!");
                }
            });
        }

        /// <summary>
        /// Event raised during the execution phase of the engine
        /// to notify progress.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="ea">Event args.</param>
        private void OnExecuteProgress(object sender, ExecuteProgressEventArgs ea)
        {
            // Progress is set directly on the engine thread rather than through RunOnUIThread. The
            // lock serializes concurrent progress callbacks.
            lock (_progressLockObj)
            {
                if (InnerVm != null && InnerVm.ProgressVm != null)
                {
                    InnerVm.ProgressVm.Progress = ea.OverallPercentage;
                }
                else
                {
                    LogMessage(LogLevel.Error, "InnerVm.ProgressVm is not valid - can't set progress!");
                }
            }
        }

        /// <summary>
        /// Event raised when the execution phase  has completed 
        /// to notify the final outcome of the execution.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="ea">Event args.</param>
        private void OnExcuteComplete(object sender, ExecuteCompleteEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Execute Complete! (Setting the progress bar to 100%)");
            this._interactionService.RunOnUIThread(() =>
            {
                if (InnerVm != null && InnerVm.ProgressVm != null)
                {
                    InnerVm.ProgressVm.Progress = 100;
                }
                else
                {
                    LogMessage(LogLevel.Error, "InnerVm.ProgressVm is not valid - can't set progress!");
                }
            });
        }

        /// <summary>
        /// Event raised when all apply operation has completed.
        /// </summary>
        /// <param name="sender">Bootstrapper object.</param>
        /// <param name="ea">Event args.</param>
        private void OnApplyComplete(object sender, ApplyCompleteEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Finished all packages! <Phase = {0}> <Result = {1}> <Status = {2}> <Restart = {3}>", _executePhase, ea.Result, ea.Status, ea.Restart);
            var exceptionOccured = false;

            try
            {
                // A successful phase 1 never finishes the setup: it starts a second detect. A failed
                // phase 1 or an Apply in phase 2 reaches the finish flow, so an install applies twice.
                if (_executePhase == 1 && ea.Status == 0)
                {
                    this.StartExecutePhase2();
                    return;
                }

                this.FinishedExecutePhase2(ea);
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception in OnApplyComplete! <Exception = {0}>", ex);
                exceptionOccured = true;
            }

            // An exception in either phase ends on the finish page with GeneralError instead of
            // leaving the wizard stuck on the progress page.
            if (exceptionOccured)
            {
                this.RedirectToFinish(GetFinishTitleMessage(false), GetInnerFinishMessage(ErrorCodes.GeneralError), ErrorCodes.GeneralError);
            }
        }

        private void FinishedExecutePhase2(ApplyCompleteEventArgs ea)
        {
            LogMessage(LogLevel.Standard, "Phase 2 completed.");

            this._currentState = CurrentInstallState.ApplyCompleted;

            // Only a status of exactly zero counts as success. A failure sets the exit code here,
            // because the interactive path below does not call RedirectToFinish.
            var applySuccess = ea.Status == 0;
            if (!applySuccess)
            {
                _interactionService.SetExitCode(ErrorCodes.GeneralError);
            }

            if (!_runSilently)
            {
                //this is the normal flow - the user used our gui (meaning he is running the installer without silent parameters) just go to finish page
                this._interactionService.RunOnUIThread(() =>
                {
                    FinishVm.FinishTitleText = this.GetFinishTitleMessage(applySuccess);
                    var errorCode = applySuccess ? ErrorCodes.Success : ErrorCodes.GeneralError;
                    FinishVm.InnerFinishText = this.GetInnerFinishMessage(errorCode);
                    // The progress view model is used here without a null check, unlike the other
                    // handlers.
                    InnerVm.ProgressVm.CurrentPackage = UiMessagesResource.PROGRESS_PAGE_DONE_STATUS;
                    this.InnerVm.GoToNextUserControl();
                });
            }
            else
            {
                //this is the silent flow - close the applicaiton manually
                LogMessage(LogLevel.Standard, "Since we are running silently - We are closing the UI...");
                _interactionService.CloseUIAndExit();
            }
        }

        /// <summary>
        /// Starts the second phase of execution.
        /// </summary>
        private void StartExecutePhase2()
        {
            LogMessage(LogLevel.Standard, "Completed phase 1 - Starting phase 2...");
            // The phase has to be set before Detect. The detect handlers read _executePhase to
            // skip their custom checks, and OnDetectCompleted uses it to restart the action.
            this.SetExecutePhase(2);
            this._interactionService.RunOnUIThread(() =>
            {
                this.InnerVm.ProgressVm.CurrentPackage = UiMessagesResource.PROGRESS_PAGE_DONE_CLEANUP;
                this.InnerVm.ProgressVm.Progress = 0;
            });
            
            _engine.Detect(this._interactionService.GetMainWindowHandle());
        }

        /// <summary>
        /// Repair and any other action fall through to the generic title.
        /// </summary>
        private string GetFinishTitleMessage(bool applySuccess)
        {
            if (applySuccess)
            {
                if (_installAction == LaunchAction.Install)
                {
                    return UiMessagesResource.FINISH_PAGE_TITLE_INSTALL_SUCCESS;
                }
                else if (_installAction == LaunchAction.Uninstall)
                {
                    return UiMessagesResource.FINISH_PAGE_TITLE_UNINSTALL_SUCCESS;
                }
            }
            else
            {
                if (_installAction == LaunchAction.Install)
                {
                    return UiMessagesResource.FINISH_PAGE_TITLE_INSTALL_FAIL;
                }
                else if (_installAction == LaunchAction.Uninstall)
                {
                    return UiMessagesResource.FINISH_PAGE_TITLE_UNINSTALL_FAIL;
                }
            }

            LogMessage(LogLevel.Error, "Unknow setup action! <Action = {0}> <ApplySuccess = {1}>", _installAction, applySuccess);
            return UiMessagesResource.FINISH_PAGE_TITLE_GENERIC;
        }

        /// <summary>
        /// Error codes that are not listed here, including GeneralError and the Wix codes, all show
        /// the unknown-problem text.
        /// </summary>
        private string GetInnerFinishMessage(ErrorCodes errorCode)
        {
            if (errorCode == ErrorCodes.Success)
            {
                return UiMessagesResource.FINISH_PAGE_DESCRIPTION;
            }
            else if (errorCode == ErrorCodes.NotAdmin)
            {
                return UiMessagesResource.FINISH_PAGE_INNER_TEXT_FAIL_REASON_ADMIN_PROBLEM;
            }
            else if (errorCode == ErrorCodes.AnotherCdInstalled)
            {
                return UiMessagesResource.UNINSTALL_REPAIR_PAGE_DIFFERENT_BUNDLE_INSTALLED;
            }
            else if (errorCode == ErrorCodes.NoSupportedOs)
            {
                return UiMessagesResource.FINISH_PAGE_INNER_TEXT_FAIL_NOT_SUPPORTED_OS;
            }
            else
            {
                return UiMessagesResource.FINISH_PAGE_INNER_TEXT_FAIL_REASON_UNKNOWN_PROBLEM;
            }
        }
        #endregion // bootstrapper event functions block
        #region Action members

        /// <summary>
        /// Starts the execution planning, executing and 
        /// finally showing the progress display.
        /// This is what triggers other bootstrapper events to be called as a result
        /// of planning and executing numerous actions.
        /// </summary>
        public void StartProgressAction()
        {
            LogMessage(LogLevel.Standard, "Starting progress action! <Action = {0}>", _installAction);

            switch (_installAction)
            {
                case LaunchAction.Uninstall:
                    StartUninstall();
                    break;
                case LaunchAction.Install:
                    StartInstall();
                    break;
                case LaunchAction.Repair:
                    StartRepair();
                    break;
                default:
                    this.RedirectToFinish(GetFinishTitleMessage(false), GetInnerFinishMessage(ErrorCodes.GeneralError), ErrorCodes.GeneralError);
                    LogMessage(LogLevel.Error, "Unknown action!!!! <Action = {0}", _installAction);
                    break;
            }
        }
        
        /// <summary>
        /// Starts the install process and show the progress screen accordingly
        /// </summary>
        public void StartInstall()
        {
            LogMessage(LogLevel.Standard, "Install command was called!");

            _installAction = LaunchAction.Install;

            // Plan is asynchronous. OnPlanCompleted applies the plan, so the UI text set below can
            // appear after planning has already started.
            _engine.Plan(LaunchAction.Install);
            this._interactionService.RunOnUIThread(() =>
            {
                if (InnerVm != null && InnerVm.ProgressVm != null)
                {
                    InnerVm.ProgressVm.ProgressTitle = UiMessagesResource.PROGRESS_PAGE_TITLE_NEW;
                    InnerVm.ProgressVm.ProgressGeneralStatus = UiMessagesResource.PROGRESS_PAGE_INSTALL_GENERAL_STATUS;
                    InnerVm.ProgressVm.CurrentPackage = UiMessagesResource.PROGRESS_INSTALL_PACKAGE_PREPARATION;
                }
                else
                {
                    LogMessage(LogLevel.Error, "Progress view model is not initialized! <InnerVm = {0}>", InnerVm);
                }
            });
        }

        /// <summary>
        /// Starts the uninstall process and show the progress screen accordingly
        /// </summary>
        public void StartUninstall()
        {
            LogMessage(LogLevel.Standard, "Uninstall command was called!");

            _installAction = LaunchAction.Uninstall;

            _engine.Plan(LaunchAction.Uninstall);
            this._interactionService.RunOnUIThread(() =>
                {
                    InnerVm.ProgressVm.ProgressTitle = UiMessagesResource.PROGRESS_PAGE_TITLE_UNISTALL;
                    InnerVm.ProgressVm.ProgressGeneralStatus = UiMessagesResource.PROGRESS_PAGE_UNINSTALL_GENERAL_STATUS;
                    InnerVm.ProgressVm.CurrentPackage = UiMessagesResource.PROGRESS_UNINSTALL_PACKAGE_PREPARATION;
                });
        }

        /// <summary>
        /// Starts the repair process and show the progress screen accordingly
        /// </summary>
        public void StartRepair()
        {
            LogMessage(LogLevel.Standard, "Repair command was called!");
            _engine.Plan(LaunchAction.Repair);

            this._interactionService.RunOnUIThread(() =>
                {
                    InnerVm.ProgressVm.ProgressTitle = UiMessagesResource.PROGRESS_PAGE_TITLE_REPAIR;
                    InnerVm.ProgressVm.ProgressGeneralStatus = UiMessagesResource.PROGRESS_PAGE_REPAIR_GENERAL_STATUS;
                    InnerVm.ProgressVm.CurrentPackage = UiMessagesResource.PROGRESS_REPAIR_PACKAGE_PREPARATION;
                });
        }

        /// <summary>
        /// Start uninstall inner progress user controll.
        /// </summary>
        public void StartUninstallRequestedByUser()
        {
            LogMessage(LogLevel.Standard, "Uninstall command was called (selected by user)!");

            _installAction = LaunchAction.Uninstall;

            // This only switches the inner view model into uninstall mode and moves to the next
            // page. The engine is not planned here.
            InnerVm.SetUninstallMode();
            GoToNextUserControl();
        }

        /// <summary>
        /// Start repair inner progress user controll.
        /// </summary>
        public void StartRepairRequestedByUser()
        {
            LogMessage(LogLevel.Standard, "Repair command was called (selected by user)!");
            // Repair is stored as the action. StartProgressAction then plans it through
            // StartRepair.
            _installAction = LaunchAction.Repair;
            InnerVm.SetRepairMode();
            GoToNextUserControl();
        }
        #endregion // Action members

        #region User controls members

        private FinishControlViewModel _finishVm;
        public FinishControlViewModel FinishVm
        {
            get { return _finishVm; }
            set
            {
                if (_finishVm != value)
                {
                    _finishVm = value;
                    this.RaisePropertyChanged(() => FinishVm);
                }
            }
        }

        private InnerControlViewModel _innerVm;
        public InnerControlViewModel InnerVm
        {
            get { return _innerVm; }
            set
            {
                if (_innerVm != value)
                {
                    _innerVm = value;
                    this.RaisePropertyChanged(() => InnerVm);
                }
            }
        }

        private StartControlViewModel _startVm;
        public StartControlViewModel StartVm
        {
            get { return _startVm; }
            set
            {
                if (_startVm != value)
                {
                    _startVm = value;
                    this.RaisePropertyChanged(() => StartVm);
                }
            }
        }
        
        private UninstallRepairViewModel _uninstallRepairVm;
        public UninstallRepairViewModel UninstallRepairVm
        {
            get { return _uninstallRepairVm; }
            set
            {
                if (_uninstallRepairVm != value)
                {
                    _uninstallRepairVm = value;
                    this.RaisePropertyChanged(() => UninstallRepairVm);
                }
            }
        }

        List<ViewModelBase> _vms = new List<ViewModelBase>();
        private void InitInstallVms()
        {
            try
            {
                // The page order in _vms is what drives navigation: start, inner, finish.
                // GoToFinishControl always assumes finish is the last entry.
                _vms = new List<ViewModelBase>();

                StartVm = new StartControlViewModel(this);
                _vms.Add(StartVm);

                InnerVm = new InnerControlViewModel(this, _installLocation, true, _skipPrerequisitesCheck);
                _vms.Add(InnerVm);

                FinishVm = new FinishControlViewModel(this);
                _vms.Add(FinishVm);

                // Clearing CurrentVm makes GoToNextUserControl show the first page of the new
                // list.
                CurrentVm = null;
                GoToNextUserControl();
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to start uninstall screens <Exception = {0}>", ex);
            }
        }
        
        private void InitUninstallRepairVms()
        {
            try
            {
                //load ui in UI thread
                _interactionService.RunOnUIThread(() =>
                    {
                        LogMessage(LogLevel.Standard, "Starting to load uninstall view models");
                        
                        _vms = new List<ViewModelBase>();
                        UninstallRepairVm = new UninstallRepairViewModel(this);
                        _vms.Add(UninstallRepairVm);

                        InnerVm = new InnerControlViewModel(this, _installLocation, false, _skipPrerequisitesCheck);
                        _vms.Add(InnerVm);

                        FinishVm = new FinishControlViewModel(this);
                        _vms.Add(FinishVm);

                        CurrentVm = null;
                        GoToNextUserControl();

                        LogMessage(LogLevel.Standard, "Finished loading uninstall view models");

                        // The UI is shown only after the uninstall pages are built, so the install
                        // start page never shows for an uninstall.
                        _interactionService.CanShowUi();
                    });
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to start uninstall screens <Exception = {0}>", ex);
            }
        }
        
        /// <summary>
        /// The current user control we are 'navigating'.
        /// </summary>
        private ViewModelBase _currentVm;
        public ViewModelBase CurrentVm
        {
            get { return _currentVm; }
            set
            {
                if (_currentVm != value)
                {
                    _currentVm = value;
                    this.RaisePropertyChanged(() => CurrentVm);
                }
            }
        }

        public void GoToNextUserControl()
        {
            try
            {
                if (CurrentVm == null)
                {
                    //no current user control - go to first user control
                    LogMessage(LogLevel.Debug, "currentUserControl is null - starting at start page");
                    // On an empty list this sets CurrentVm to null without throwing.
                    CurrentVm = _vms.FirstOrDefault();
                }
                else
                {
                    LogMessage(LogLevel.Standard, "Need to go to next user control...");

                    //find it's index in the list
                    var currentVmIndex = _vms.IndexOf(CurrentVm);

                    //if we are not in the last user control - need to go to next user control
                    if (currentVmIndex < _vms.Count - 1)
                    {
                        CurrentVm = _vms[currentVmIndex + 1];
                        LogMessage(LogLevel.Debug, "Setting next user control - (User control index = {0})", currentVmIndex + 1);
                    }
                    else
                    {
                        LogMessage(LogLevel.Error, "There is not next user control - We are not supposed to be here!");
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to go to next user control. <Exception = {0}>", ex);
            }
        }

        public void GoToPreviousUserControl()
        {
            try
            {
                //in case there is no current user control - go to first user control
                if (CurrentVm == null)
                {
                    LogMessage(LogLevel.Standard, "_currentUserControl is null - we are not supposed to be here! (Setting the first user control)");
                    CurrentVm = _vms.FirstOrDefault();
                }
                else
                {
                    LogMessage(LogLevel.Standard, "Need to go to previous user control...");
                    //find it's index in the list
                    var currentVmIndex = _vms.IndexOf(CurrentVm);

                    //if we are not in the first user control - need to go to prev user control
                    if (currentVmIndex > 0)
                    {
                        CurrentVm = _vms[currentVmIndex - 1];
                        LogMessage(LogLevel.Debug, "Setting previous user control - {0}", CurrentVm.ToString());
                    }
                    else
                    {
                        LogMessage(LogLevel.Error, "We are at the first control - We are not supposed to ask for previous control here (doing nothing)!");
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to go to previous user control. <Exception = {0}>", ex);
            }
        }

        public void GoToFinishControl()
        {
            LogMessage(LogLevel.Standard, "Need to go to finish user control...");
            try
            {
                // On an empty list, Count - 1 is -1 and the indexer throws. That exception is only
                // logged.
                CurrentVm = _vms[_vms.Count - 1];
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to go to finish user control. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Closes the user interface.
        /// </summary>
        public void CloseUiAndExit()
        {
            _interactionService.CloseUIAndExit();
        }

        /// <summary>
        /// Minimize the user interface.
        /// </summary>
        public void MinimizeWindow()
        {
            _interactionService.MinimizeWindow();
        }
        #endregion // User controls members

        #region Private members

        private void RedirectToFinish(string title, string innerMessage, ErrorCodes errorCode)
        {
            // The flag stops OnDetectCompleted from starting a silent action after this redirect.
            // The exit code is set before the UI closes, so silent runs still return it.
            _redirectedToFinish = true;
            _interactionService.SetExitCode(errorCode);
            //check if we are in silent mode
            if (!_runSilently)
            {
                _interactionService.RunOnUIThread(() =>
                {
                    FinishVm.FinishTitleText = title;
                    FinishVm.InnerFinishText = innerMessage;
                    this.GoToFinishControl();
                });
            }
            else
            {
                //in silent mode close the UI and exit
                LogMessage(LogLevel.Standard, "Silent mode - Closing the UI... <ErrorCode = {0}>", errorCode);
                _interactionService.CloseUIAndExit();
            }
        }

        public void RunOnUiThread(Action body)
        {
            _interactionService.RunOnUIThread(body);
        }

        public void SetWixEngineParameter(string name, string value)
        {
            try
            {
                LogMessage(LogLevel.Standard, "Setting wix engine parameter. <Name = {0}> <Value = {1}>", name, value);
                // Values are passed as engine string variables, which the bundle can reference by
                // name. For example, the flags use "1" and "0".
                _engine.StringVariables[name] = value;
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "Exception while trying to set wix param. <Name = {0}> <Value = {1}> <Exception = {2}>", name, value, ex);
            }
        }

        private string GetDisplayAction()
        {
            string actionString = string.Empty;
            if (_installAction == LaunchAction.Install)
            {
                actionString = "Installing";
            }
            else if (_installAction == LaunchAction.Uninstall)
            {
                actionString = "Uninstalling";
            }
            else if (_installAction == LaunchAction.Repair)
            {
                actionString = "Repairing";
            }

            // Rollback takes priority over the action name. An unknown action with no rollback
            // gives an empty string.
            if (_currentState == CurrentInstallState.InRollback)
            {
                actionString = "Rollbacking";
            }

            return actionString;
        }

        private BootstrapperApplicationData.Package GetPackageById(string packageId)
        {
            try
            {
                // The package is matched by exact, case-sensitive id. A package that is not found
                // returns null, and the caller then shows the raw id.
                var relatedPackage = _interactionService.GetBundleData().Packages.FirstOrDefault(package => package.Id == packageId);
                return relatedPackage;
            }
            catch (Exception ex)
            {
                LogMessage(LogLevel.Error, "<Exception = {0}>", ex);
                return null;
            }
        }
        #endregion // Private members

        #region Installation logging

        private void SetupEventHandlersForLogging()
        {
            _bootstrapper.Startup += (_, ea) => LogEvent("Startup");
            _bootstrapper.Shutdown += (_, ea) => LogEvent("Shutdown");
            _bootstrapper.SystemShutdown += (_, ea) => LogEvent("SystemShutdown", ea);
            _bootstrapper.DetectCompatiblePackage += (_, ea) => LogEvent("DetectCompatiblePackage", ea);
            _bootstrapper.DetectForwardCompatibleBundle += (_, ea) => LogEvent("DetectForwardCompatibleBundle", ea);
            _bootstrapper.DetectMsiFeature += (_, ea) => LogEvent("DetectMsiFeature", ea);
            _bootstrapper.DetectPackageBegin += (_, ea) => LogEvent("DetectPackageBegin", ea);
            _bootstrapper.DetectPriorBundle += (_, ea) => LogEvent("DetectPriorBundle", ea);
            _bootstrapper.DetectTargetMsiPackage += (_, ea) => LogEvent("DetectTargetMsiPackage", ea);
            _bootstrapper.DetectUpdate += (_, ea) => LogEvent("DetectUpdate", ea);
            _bootstrapper.DetectUpdateBegin += (_, ea) => LogEvent("DetectUpdateBegin", ea);
            _bootstrapper.DetectUpdateComplete += (_, ea) => LogEvent("DetectUpdateComplete", ea);
            _bootstrapper.ApplyPhaseCount += (_, ea) => LogEvent("ApplyPhaseCount", ea);
            _bootstrapper.ExecuteBegin += (_, ea) => LogEvent("ExecuteBegin", ea);
            _bootstrapper.ExecuteFilesInUse += (_, ea) => LogEvent("ExecuteFilesInUse", ea);
            _bootstrapper.ExecutePatchTarget += (_, ea) => LogEvent("ExecutePatchTarget", ea);
            _bootstrapper.CacheComplete += (_, ea) => LogEvent("CacheComplete", ea);
            _bootstrapper.LaunchApprovedExeBegin += (_, ea) => LogEvent("LaunchApprovedExeBegin");
            _bootstrapper.LaunchApprovedExeComplete += (_, ea) => LogEvent("LaunchApprovedExeComplete", ea);
            _bootstrapper.PlanBegin += (_, ea) => LogEvent("PlanBegin", ea);
            _bootstrapper.PlanCompatiblePackage += (_, ea) => LogEvent("PlanCompatiblePackage", ea);
            _bootstrapper.PlanMsiFeature += (_, ea) => LogEvent("PlanMsiFeature", ea);
            _bootstrapper.PlanRelatedBundle += (_, ea) => LogEvent("PlanRelatedBundle", ea);
            _bootstrapper.PlanTargetMsiPackage += (_, ea) => LogEvent("PlanTargetMsiPackage", ea);
            _bootstrapper.RegisterBegin += (_, ea) => LogEvent("RegisterBegin");
            _bootstrapper.RegisterComplete += (_, ea) => LogEvent("RegisterComplete", ea);
            _bootstrapper.ResolveSource += (_, ea) => LogEvent("ResolveSource", ea);
            _bootstrapper.RestartRequired += (_, ea) => LogEvent("RestartRequired", ea);
            _bootstrapper.UnregisterBegin += (_, ea) => LogEvent("UnregisterBegin", ea);
            _bootstrapper.UnregisterComplete += (_, ea) => LogEvent("UnregisterComplete", ea);
        }

        private void LogEvent(string eventName, EventArgs arguments = null)
        {
            _engine.Log(LogLevel.Verbose, 
                arguments == null
                    ? string.Format("EVENT: {0}", eventName)
                    : string.Format("EVENT: {0} ({1})", eventName, JsonConvert.SerializeObject(arguments, new InstallerStringEnumConverter())));
        }

        public class InstallerStringEnumConverter : StringEnumConverter
        {
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Values of type Action are written by enum name. Every other enum uses the
                // standard string conversion.
                if (value is Action)
                {
                    writer.WriteValue(Enum.GetName(typeof(Action), value));
                }
                else
                {
                    base.WriteJson(writer, value, serializer);
                }
            }
        }

        #endregion // Installation logging

        #region Logging

        /// <summary>
        /// This is static so that code without an instance can log. Nothing is logged until the
        /// runtime constructor has set _engine, which covers the design-time constructor.
        /// </summary>
        public static void LogMessage(LogLevel logLevel, string messageFormat, params object[] variables)
        {
            try
            {
                if (_engine != null)
                {
                    // Frame 1 is the caller, so each log line is tagged with the method that
                    // called LogMessage.
                    var methodName = new StackTrace().GetFrame(1).GetMethod().Name;
                    // Without arguments the text is not formatted, so literal braces in a plain
                    // message are safe. Any logging failure is swallowed so it can never break
                    // setup.
                    var message = variables.Any() ? string.Format(messageFormat, variables) : messageFormat;
                    var finalLogMessage = string.Format("{0} - {1}: {2}", "InstallerUi", methodName, message);
                    _engine.Log(logLevel, finalLogMessage);
                }
            }
            catch (Exception) { }
        }
        #endregion // Logging
    }
}
