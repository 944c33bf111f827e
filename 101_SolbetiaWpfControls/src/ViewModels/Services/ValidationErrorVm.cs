using System.Windows;
using Solbetia.WpfControls.Base.MVVM;

namespace Solbetia.WpfControls.ViewModels.Services
{
    /// <summary>
    /// ValidationErrorVm class.
    /// </summary>
    public class ValidationErrorVm : ViewModelBase
    {
        private bool _dontShowAgain;
        private Visibility _dontShowVisible;
        private bool _isActive;

        /// <summary>
        /// bDontShowAgain drives all three states: when true the checkbox starts checked and
        /// visible and IsActive is false; when false the checkbox is hidden (its space kept) and
        /// IsActive is true.
        /// </summary>
        public ValidationErrorVm(string url, bool bDontShowAgain = true)
        {
            // Set once here; IsActive has no setter, so later DontShowAgain changes do not change
            // it.
            _isActive = !bDontShowAgain;
            DontShowAgain = bDontShowAgain;
            DontShowVisible = bDontShowAgain ? Visibility.Visible : Visibility.Hidden;
            Url = url;
        }

        /// <summary>
        /// Option for Enabling/Disabling the Dialog Warning
        /// </summary>
        public bool DontShowAgain
        {
            get { return _dontShowAgain; }
            set
            {
                // Equal values return early so no change notice is raised for a no-op.
                if(DontShowAgain == value) return;
                _dontShowAgain = value;
                RaisePropertyChanged("DontShowAgain");
            }
        }

        /// <summary>
        /// If true dialog is active
        /// </summary>
        public bool IsActive => _isActive;

        /// <summary>
        /// Set visibility for Dont Show Again
        /// </summary>
        public Visibility DontShowVisible
        {
            get { return _dontShowVisible; }
            set
            {
                if(DontShowVisible == value) return;
                _dontShowVisible = value;
                RaisePropertyChanged("DontShowVisible");
            }
        }

        /// <summary>
        /// Url to open on "More Information"
        /// </summary>
        public string Url { get; set; }
    }
}
