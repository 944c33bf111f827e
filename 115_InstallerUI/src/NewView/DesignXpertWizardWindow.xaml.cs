/*
 * Main installer window, exported through MEF as a Window under the contract name
 * "DesignXpertWizard", with a fresh instance per import. The constructor receives the wizard view
 * model and the bootstrapper engine and binds the view model as DataContext. It closes the
 * engine's splash screen once the window has loaded, shuts down the dispatcher when the window
 * closes, and lets the user drag the window with the left mouse button.
 */
using System.ComponentModel.Composition;
using System.Windows;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.NewView
{
    [Export("DesignXpertWizard", typeof(Window))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DesignXpertWizard
    {
        private readonly DesignXpertWizardViewModel _viewModel;
        [ImportingConstructor]
        public DesignXpertWizard(DesignXpertWizardViewModel viewModel,
            Engine engine)
        {
            _viewModel = viewModel;
            // Bindings in the XAML resolve against this view model, so it is set before
            // InitializeComponent runs.
            DataContext = viewModel;

            Loaded += delegate { engine.CloseSplashScreen(); };

            Closed += delegate
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Verbose, "Shutting down dispatcher...");
                // Ends the dispatcher's message processing on this thread once the window is gone.
                Dispatcher.InvokeShutdown();
            };

            InitializeComponent();

            // DragMove needs the left button held down, which is why it is only called from this
            // event.
            MouseLeftButtonDown += (sender, args) => DragMove();
        }

        /// <summary>
        /// If no view model was injected, both public methods only log an error and leave the
        /// window as it is.
        /// </summary>
        public void CloseUiAndExit()
        {
            if (_viewModel != null)
            {
                _viewModel.CloseUiAndExit();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "View model is null - cant close UI!");
        }

        public void MinimizeUi()
        {
            if (_viewModel != null)
            {
                _viewModel.MinimizeWindow();
                return;
            }
            DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "View model is null - Cant minimize UI!");
        }
    }
}
