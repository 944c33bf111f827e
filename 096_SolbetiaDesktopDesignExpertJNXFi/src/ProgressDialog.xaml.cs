/*
 * A WPF window that shows progress while JNXExporter.UploadProject runs, starting once the window
 * has loaded. The button cancels the shared CancellationTokenSource, resets
 * ParamHelper.IsAvailable and closes the window. When CanBeCancelled is turned off, the button is
 * disabled instead. Complete shows a final message and closes at once when the message contains
 * "completed". Buy closes the window and resets the flag.
 */
using System;
using System.Net;
using System.Threading;
using System.Windows;
using DxAPI;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using JalreTix;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : Window
    {
        readonly CancellationTokenSource _cts;
        private volatile bool _canBeCancelled;

        public ProgressDialog(IWebProxy proxy, string progressText, CancellationTokenSource cts, SynchState state, string token = null)
        {
            InitializeComponent();
            txDownLoadState.Text = progressText;
            _cts = cts;
            _canBeCancelled = true;
            // This only subscribes to Loaded, so the upload begins when the window is shown, not
            // during construction.
            UploadProject(state, token);
        }

        public string Text
        {
            set { txDownLoadState.Text = value; }
        }

        public bool CanBeCancelled
        {
            get { return _canBeCancelled; }
            set
            {
                _canBeCancelled = value;
                if (!value)
                {
                    // Dispatcher.Invoke lets this setter be called from a thread other than the UI
                    // thread.
                    Dispatcher.Invoke(() =>
                    {
                        button.IsEnabled = false;
                    });
                }
            }
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_canBeCancelled)
            {
                _cts.Cancel();
                ParamHelper.IsAvailable = true;
                Close();
            }
            else
            {
                button.IsEnabled = false;
            }
        }

        public void UploadProject(SynchState state, string token = null)
        {
            Loaded += (o, e) =>
            {
                try
                {
                    // Any exception is logged and not rethrown, so the dialog stays open after a
                    // failed upload.
                    JNXExporter.UploadProject(state, token);
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError($"ProgressDialog.UploadProject(), Exception: {ex}");
                }
            };
        }
        internal void Complete(string msg)
        {
            txDownLoadState.Text = msg;
            button.Content = "OK";
            button.IsEnabled = true;
            _canBeCancelled = true;
            // The match ignores case. Any other message leaves the dialog open with an OK button;
            // because _canBeCancelled is now true, clicking it cancels the token and closes.
            if (msg.ToLower().Contains("completed"))
            {
                Close();
            }
            pbDownload.IsIndeterminate = false;
        }

        internal void Buy()
        {
            this.Close();
            pbDownload.IsIndeterminate = false;
            ParamHelper.IsAvailable = true;
        }
    }
}
