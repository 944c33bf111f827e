/*
 * Base for pages hosted by InnerControlViewModel. It keeps the host reference and offers
 * write-only button-state properties that copy each value straight onto the host. A page that sets
 * NextButtonEnabled on itself therefore changes the one shared button set, and forward navigation
 * is passed on the same way. Without a host, as with the parameterless constructor, every setter
 * and GoToNextUserControl only log an error.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace InstallerUI.ViewModel
{
    public abstract class InnerViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Host that owns the button states and the page index. It is readonly, so a page stays
        /// tied to the host it was created with.
        /// </summary>
        protected readonly InnerControlViewModel _innerViewModel;

        protected InnerViewModelBase()
        {
        }

        protected InnerViewModelBase(InnerControlViewModel innerViewModel)
        {
            _innerViewModel = innerViewModel;
        }

        /// <summary>
        /// No getter, because the state lives on the host; reading it has to go through
        /// InnerControlViewModel.
        /// </summary>
        public bool NextButtonEnabled
        {
            set
            {
                if (_innerViewModel != null)
                {
                    _innerViewModel.NextButtonEnabled = value;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
                }
            }
        }

        public bool BackButtonEnabled
        {
            set
            {
                if (_innerViewModel != null)
                {
                    _innerViewModel.BackButtonEnabled = value;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
                }
            }
        }

        public bool CloseButtonEnabled
        {
            set
            {
                if (_innerViewModel != null)
                {
                    _innerViewModel.CloseButtonEnabled = value;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
                }
            }

        }
        public bool RefreshButtonVisible
        {
            set
            {
                if (_innerViewModel != null)
                {
                    _innerViewModel.RefreshButtonVisible = value;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
                }
            }

        }

        public bool RefreshButtonEnabled
        {
            set
            {
                if (_innerViewModel != null)
                {
                    _innerViewModel.RefreshButtonEnabled = value;
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
                }
            }

        }

        /// <summary>
        /// Moves the host to its next page, or on to the wizard's next control when this is the
        /// last page.
        /// </summary>
        public void GoToNextUserControl()
        {
            if (_innerViewModel != null)
            {
                _innerViewModel.GoToNextUserControl();
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Failed to get view model!");
            }
        }
    }
}
