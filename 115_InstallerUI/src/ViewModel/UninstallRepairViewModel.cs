/*
 * Forwards the remove, repair, close and minimize choices of the maintenance page to the wizard
 * view model given to the constructor. Each of the four methods checks that view model first and,
 * when it is null, only logs an error and does nothing else.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.ViewModel
{
    /// <summary>
    /// First page when the installed bundle is started again: remove or repair, or close. It
    /// passes the choice to the wizard view model.
    /// </summary>
    public class UninstallRepairViewModel : ViewModelBase
    {
        private readonly DesignXpertWizardViewModel _dxViewModel;

        /// <summary>
        /// Leaves the wizard view model null, so every action of a page built this way only logs an
        /// error.
        /// </summary>
        public UninstallRepairViewModel()
        {
        }

        public UninstallRepairViewModel(DesignXpertWizardViewModel dxViewModel)
        {
            _dxViewModel = dxViewModel;
        }

        /// <summary>
        /// Starting the removal is left wholly to the wizard view model; this page keeps no state
        /// of its own.
        /// </summary>
        public void StartUninstallSequence()
        {
            if (_dxViewModel != null)
            {
                _dxViewModel.StartUninstallRequestedByUser();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }

        public void StartRepairSequence()
        {
            if (_dxViewModel != null)
            {
                _dxViewModel.StartRepairRequestedByUser();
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
    }
}
