/*
 * Shows update progress in a WPF window whose DataContext is an UpdateViewModel. Callers push
 * status text, progress values, abort-button visibility and a logo through the public methods,
 * which write to that view model. Pressing the left mouse button anywhere on the window drags it.
 * Clicking abort asks for confirmation, disables the button, shows "Aborting..." and then raises
 * AbortEvent so a listener can carry out the abort. Dispose detaches the drag handler and closes
 * the window.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;

using Launcher.ViewModels;

using log4net;

using MessageBox = System.Windows.MessageBox;

namespace Launcher.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : IDisposable
    {

        private static readonly ILog _log = LogManager.GetLogger (MethodBase.GetCurrentMethod().DeclaringType);
        public event EventHandler AbortEvent;
        public MainWindow(LauncherConfigData launcherConfigData)
        {
            Init(launcherConfigData);
        }

        private void Init(LauncherConfigData launcherConfigData)
        {

            // The view model is assigned before InitializeComponent, so the bindings declared in
            // the XAML find it as soon as they are created.
            DataContext = CreateVm(launcherConfigData);
            InitializeComponent();
            RegisterEvents();
        }

        private static UpdateViewModel CreateVm(LauncherConfigData data)
        {
            var vm = new UpdateViewModel();
            return vm;
        }

        private void RegisterEvents()
        {
             MouseLeftButtonDown += (e, o) => DragMove();
        }

        private void UnRegisterevents()
        {
            MouseLeftButtonDown -= (e, o) => DragMove();
        }

        public void UpdateStatusMessage(string state)
        {
            (DataContext as UpdateViewModel).StatusMessage = state;
        }


        public void UpdateProgressBar(int val, int maxVal)
        {
            var vm = DataContext as UpdateViewModel;
            // The maximum is set before the value, so the new value is shown against the new
            // limit.
            vm.MaxProgressValue = maxVal;
            vm.ProgressValue = val;
        }

        public void DisplayAbort(bool bShow)
        {
            UpdateViewModel vm = DataContext as UpdateViewModel;
            if (vm != null)
            {
                vm.IsAbortUpdateButtonVisibile = bShow;
            }
        }

        public void UpdateLogo(string path)
        {
            try
            {
                var vm = DataContext as UpdateViewModel;
                if (!string.IsNullOrEmpty(path))
                {
                    // A relative or malformed path makes the Uri constructor throw, and the catch
                    // below logs it.
                    var logo = new BitmapImage(new Uri(path));
                    // Freezing makes the bitmap read-only, so it can be used from threads other
                    // than the one that created it.
                    logo.Freeze();
                    vm.Logo = logo;
                }
                else
                {
                    // A null or empty path clears any logo that is shown.
                    vm.Logo = null;
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Failed to update logo. <LogoPath = {0}> <Exception = {1}>", path, e);
            }
        }

        private void AbortUpdate_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Choosing No leaves the button and the status as they are. Yes continues with the
                // abort.
                if (MessageBox.Show("The update process is not yet completed.\nAborting the update process will cause rollback to the previous state.\n\nAre you sure you want to abort?", "Solbetia Updater", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                {
                    return;
                }
                
                var vm = DataContext as UpdateViewModel;
                if (vm != null)
                {
                    // The button is disabled so the abort cannot be requested a second time while
                    // it is running.
                    vm.IsAbortUpdateButtonEnabled = false;
                }

                UpdateStatusMessage("Aborting...");

                if (AbortEvent != null)
                {
                    AbortEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception exception)
            {
                // Errors from the dialog or from AbortEvent handlers are logged and not rethrown.
                _log.Error(exception);
            }
        }


        public void Dispose()
        {
            UnRegisterevents();
            Close();
        }
    }
}
