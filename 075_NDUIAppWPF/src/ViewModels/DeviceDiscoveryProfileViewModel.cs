/*
 * Edits a working copy of two ping settings taken from a DiscoveryPlanEditorViewModel. The
 * constructor loads the values, Save writes them back and then calls the close callback, and
 * Cancel only calls the close callback, so edits are dropped. Each setter raises a change
 * notification only when the value actually differs.
 */
using DevExpress.Mvvm;
using System;

namespace NDUIApp.WPF.ViewModels
{
    public class DeviceDiscoveryProfileViewModel : ViewModelBase
    {
        private bool _EnablePing;
        private bool _PingFailureContinue;
        private string _HelpText;

        public bool EnablePing
        {
            get { return _EnablePing; }
            set
            {
                if (value != _EnablePing)
                {
                    _EnablePing = value;
                    RaisePropertiesChanged(nameof(EnablePing));
                }
            }
        }

        public bool IsNewItem
        {
            // Always false; this view model never represents a new item.
            get { return false; }
        }

        public string HelpText
        {
            get { return _HelpText; }
            set
            {
                if (_HelpText != value)
                {
                    _HelpText = value;
                    RaisePropertiesChanged(nameof(HelpText));
                }
            }
        }

        /// <summary>
        /// Load runs before the commands are built, so the first binding already sees the
        /// container's values. closeAction may be null: Save then still writes the values back but
        /// nothing closes.
        /// </summary>
        public DeviceDiscoveryProfileViewModel(DiscoveryPlanEditorViewModel container, Action closeAction)
        {
            Load(container);

            Action deviceDiscoverySaveProfileDelegete = () =>
            {
                // The values are written back before closeAction runs, so the container already
                // holds them when the dialog closes.
                Update(container);

                if (closeAction != null) closeAction();
            };

            Func<bool> deviceDiscoverySaveProfileCanExecute = () =>
            {
                return true;
            };

            SaveCommand = new DelegateCommand(deviceDiscoverySaveProfileDelegete, deviceDiscoverySaveProfileCanExecute);

            Action deviceDiscoveryCancelProfileDelegete = () =>
            {
                if (closeAction != null) closeAction();
            };

            Func<bool> deviceDiscoveryCancelProfileCanExecute = () =>
            {
                return true;
            };

            CancelCommand = new DelegateCommand(deviceDiscoveryCancelProfileDelegete, deviceDiscoveryCancelProfileCanExecute);
        }

        public bool PingFailureContinue
        {
            get { return _PingFailureContinue; }
            set
            {
                if (_PingFailureContinue != value)
                {
                    _PingFailureContinue = value;
                    RaisePropertiesChanged(nameof(PingFailureContinue));
                }
            }
        }

        /// <summary>
        /// Goes through the property setters, so a value equal to the current one raises no
        /// notification.
        /// </summary>
        public void Load(DiscoveryPlanEditorViewModel container)
        {
            EnablePing = container.EnablePing;
            PingFailureContinue = container.PingFailureContinue;
        }

        /// <summary>
        /// Save is the only caller in this class, which is why Cancel leaves the container
        /// untouched.
        /// </summary>
        public void Update(DiscoveryPlanEditorViewModel container)
        {
            container.EnablePing = EnablePing;
            container.PingFailureContinue = PingFailureContinue;
        }

        public DelegateCommand SaveCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        /// <summary>
        /// The two help commands have public setters and are not assigned in this class, so they
        /// stay null unless the owner sets them.
        /// </summary>
        public DelegateCommand EnablePingHelpCommand { get; set; }

        public DelegateCommand PingFailureContinueHelpCommand { get; set; }
    }
}
