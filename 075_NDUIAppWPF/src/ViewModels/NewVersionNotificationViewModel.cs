/*
 * Shows a version string and a URL, both fixed at construction. CopyCommand puts the URL on the
 * Windows clipboard and is always enabled.
 */
using DevExpress.Mvvm;
using NDEngine;
using System;
using System.Windows;

namespace NDUIApp.WPF.ViewModels
{
    public class NewVersionNotificationViewModel : NDEngine.ViewModels.ViewModelBase
    {
        private string _version;
        private string _url;
        public NewVersionNotificationViewModel(string version, string url)
        {
            _version = version;
            _url = url;

            Action copyToClipboardDelegate = () =>
            {
                // A null url would make Clipboard.SetText throw ArgumentNullException when the
                // command runs.
                Clipboard.SetText(_url);
            };

            Func<bool> canCopyToClipboard = () =>
            {
                return true;
            };

            CopyCommand = new DelegateCommand(copyToClipboardDelegate, canCopyToClipboard);
        }

        public string Version
        {
            get { return _version; }
        }

        public string Url
        {
            get { return _url; }
        }

        public DelegateCommand CopyCommand { get; private set; }
    }
}
