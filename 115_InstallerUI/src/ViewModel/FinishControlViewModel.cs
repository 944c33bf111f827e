/*
 * Backs the final page with two bindable texts and two window commands. The title and description
 * start from resource strings, and their setters notify only when the text really changes. Close
 * and minimize are forwarded to the wizard view model. With the parameterless constructor there is
 * no wizard view model, so both commands only log an error.
 */
using InstallerUI.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.ViewModel
{
    public class FinishControlViewModel : ViewModelBase
    {
        private DesignXpertWizardViewModel _dxViewModel;
        private string _finishTitleText = UiMessagesResource.FINISH_PAGE_TITLE_INSTALL_SUCCESS;
        private string _innerFinishText = UiMessagesResource.FINISH_PAGE_DESCRIPTION;

        public FinishControlViewModel()
        {
        }

        public FinishControlViewModel(DesignXpertWizardViewModel dxViewModel)
        {
            _dxViewModel = dxViewModel;
        }

        /// <summary>
        /// Assigning the same text again raises no PropertyChanged, so bindings are refreshed only
        /// on a real change.
        /// </summary>
        public string FinishTitleText
        {
            get { return _finishTitleText; }
            set
            {
                if (_finishTitleText != value)
                {
                    _finishTitleText = value;
                    RaisePropertyChanged(() => FinishTitleText);
                }
            }
        }

        public string InnerFinishText
        {
            get { return _innerFinishText; }
            set
            {
                if (_innerFinishText != value)
                {
                    _innerFinishText = value;
                    RaisePropertyChanged(() => InnerFinishText);
                }
            }
        }

        /// <summary>
        /// Nothing is closed here; the wizard view model does the closing, and when _dxViewModel is
        /// null the call only leaves an error in the log.
        /// </summary>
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
