/*
 * Bindable state for the update screen: progress counters, a status message, a logo, and flags for
 * update details and the abort button. Each setter stores its value and notifies bound views
 * through the base class, in most cases only when the value actually changes. Setting
 * ProgressValue or StatusMessage also turns on a matching visibility flag, so the progress bar or
 * status text appears the first time either is assigned. No code in this class turns those flags
 * off again.
 */
using System.Linq.Expressions;
using System.Windows.Media;
using Launcher.Utils;

namespace Launcher.ViewModels
{
    public class UpdateViewModel : ViewModelBase
    {
        #region properties
        private string _statusMessage;
        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                // This runs before the equality check, so assigning the current value still makes
                // the progress bar visible.
                ProgressBarVisible = true;
                if (_progressValue != value)
                {
                    _progressValue = value;
                    RaisePropertyChanged(() => ProgressValue);
                }
            }
        }

        /// <summary>
        /// The upper bound for the progress bar. Nothing ties it to ProgressValue, so a value of
        /// 120 against a maximum of 100 is stored unchanged.
        /// </summary>
        public int MaxProgressValue
        {
            get { return _maxProgressValue; }
            set
            {
                if (_maxProgressValue != value)
                {
                    _maxProgressValue = value;
                    RaisePropertyChanged(() => MaxProgressValue);
                }
            }
        }

        public bool ProgressBarVisible
        {
            get { return _progressBarVisible; }
            set
            {
                if (_progressBarVisible != value)
                {
                    _progressBarVisible = value;
                    RaisePropertyChanged(() => ProgressBarVisible);
                }
            }
        }

        public bool TextBoxVisible
        {
            get { return _textBoxVisible; }
            set
            {
                if (_textBoxVisible != value)
                {
                    _textBoxVisible = value;
                    RaisePropertyChanged(() => TextBoxVisible);
                }
            }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                // As with ProgressValue, any assignment, including null or unchanged text, makes
                // the status box visible before the change check runs.
                TextBoxVisible = true;
                if (_statusMessage != value)
                {
                    _statusMessage = value;
                    RaisePropertyChanged(() => StatusMessage);
                }
            }
        }

        private int _progressValue;
        private int _maxProgressValue;
        private bool _textBoxVisible;
        private bool _progressBarVisible;
        private ImageSource _logo;
        private bool _hasUpdateInfo;
        private bool _isAbortUpdateButtonVisibile;
        /// <summary>
        /// Starts true, so the abort button is enabled as soon as it is shown.
        /// </summary>
        private bool _isAbortUpdateButtonEnabled = true;

        public bool HasUpdateInfo
        {
            get { return _hasUpdateInfo; }
            set
            {
                // There is no change check here, so every assignment raises a notification, even
                // when the value is the same.
                _hasUpdateInfo = value;
                RaisePropertyChanged(() => HasUpdateInfo);
            }
        }

        public ImageSource Logo
        {
            get { return _logo; }
            set
            {
                // The static Equals call handles null on either side, so clearing the logo
                // notifies once and repeated nulls do not.
                if (!Equals(_logo, value))
                {
                    _logo = value;
                    RaisePropertyChanged(() => Logo);
                }
            }
        }

        public bool IsAbortUpdateButtonVisibile
        {
            get { return _isAbortUpdateButtonVisibile; }
            set
            {
                if (_isAbortUpdateButtonVisibile != value)
                {
                    _isAbortUpdateButtonVisibile = value;
                    RaisePropertyChanged(() => IsAbortUpdateButtonVisibile);
                }
            }
        }

        public bool IsAbortUpdateButtonEnabled
        {
            get { return _isAbortUpdateButtonEnabled; }
            set
            {
                if (_isAbortUpdateButtonEnabled != value)
                {
                    _isAbortUpdateButtonEnabled = value;
                    RaisePropertyChanged(() => IsAbortUpdateButtonEnabled);
                }
            }
        }
        #endregion
    }
}
