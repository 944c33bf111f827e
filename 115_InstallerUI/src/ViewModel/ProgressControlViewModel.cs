/*
 * Holds the text and percentage shown on an installer progress page and exposes them as properties
 * that raise a change notification only when a new value differs from the stored one. The title,
 * general status and current package start from resource strings, and the percentage starts at
 * zero. StartProgressAction hands control to the inner view model held by the base class, or logs
 * an error when there is none.
 */
using System;
using InstallerUI.Resources;

namespace InstallerUI.ViewModel
{
    public class ProgressControlViewModel : InnerViewModelBase
    {
        #region Constructors

        public ProgressControlViewModel()
        {
        }

        /// <summary>
        /// Passes the inner view model to the base constructor; StartProgressAction depends on the
        /// base's _innerViewModel being non-null.
        /// </summary>
        public ProgressControlViewModel(InnerControlViewModel innerViewModel) : base (innerViewModel)
        {
        }

        #endregion Constructors

        #region Private Data Members

        /// <summary>
        /// Percentage backing both Progress and the derived ProgressStr text.
        /// </summary>
        private int _progress;

        private string _progressTitle =
            UiMessagesResource.PROGRESS_PAGE_TITLE_NEW;

        private string _progressGeneralStatus =
            UiMessagesResource.PROGRESS_PAGE_INSTALL_GENERAL_STATUS;

        private string _currentPackage =
            UiMessagesResource.PROGRESS_INSTALL_PACKAGE_PREPARATION;

        #endregion Private Data Members

        #region Public Properties

        public string ProgressTitle
        {
            get { return _progressTitle; }
            set
            {
                // Comparing first means assigning the same text again raises no notification.
                if (this._progressTitle != value)
                {
                    this._progressTitle = value;
                    this.RaisePropertyChanged(() => ProgressTitle);
                }
            }
        }

        public void StartProgressAction()
        {
            // Without an inner view model the action cannot start, so the call becomes an error
            // log entry instead of an exception.
            if (_innerViewModel != null)
            {
                _innerViewModel.StartProgressAction();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error,
                    "Failed to get view model");
            }
        }

        public string ProgressGeneralStatus
        {
            get { return _progressGeneralStatus; }
            set
            {
                if (this._progressGeneralStatus != value)
                {
                    this._progressGeneralStatus = value;
                    this.RaisePropertyChanged(() => ProgressGeneralStatus);
                }
            }
        }

        public string CurrentPackage
        {
            get { return _currentPackage; }
            set
            {
                if (this._currentPackage != value)
                {
                    this._currentPackage = value;
                    this.RaisePropertyChanged(() => CurrentPackage);
                }
            }
        }

        public int Progress
        {
            get { return _progress; }
            set
            {
                if (this._progress != value)
                {
                    this._progress = value;
                    this.RaisePropertyChanged(() => Progress);
                    // ProgressStr has no setter or field of its own, so it must be announced here
                    // on every Progress change, or bindings to it would keep the old text.
                    this.RaisePropertyChanged(() => ProgressStr);
                }
            }
        }

        public String ProgressStr
        {
            // For example, a Progress of 42 gives "42%"; there is no range check, so 150 gives
            // "150%".
            get { return this._progress + "%"; }
        }

        #endregion Public Properties
    }
}
