/*
 * Forwards the start page's requests to go to the next control, close and exit, or minimize the
 * window to the wizard view model passed in at construction. When no wizard view model is held,
 * each request only writes an error to the log.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.ViewModel
{
    public class StartControlViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Leaves _dxViewModel null, so every method on an instance built this way only logs an
        /// error.
        /// </summary>
        public StartControlViewModel()
        {
        }

        public StartControlViewModel(DesignXpertWizardViewModel dxViewModel)
        {
            _dxViewModel = dxViewModel;
        }

        #endregion Constructors

        #region Private Data Members

        /// <summary>
        /// The single target that all three public methods forward to; only the second constructor
        /// sets it.
        /// </summary>
        private DesignXpertWizardViewModel _dxViewModel;

        #endregion Private Data Members

        #region Public Methods

        /// <summary>
        /// The null check covers instances made with the parameterless constructor.
        /// </summary>
        public void GoToNextUserControl()
        {
            if (_dxViewModel != null)
            {
                _dxViewModel.GoToNextUserControl();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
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
        #endregion Public Methods
    }
}
