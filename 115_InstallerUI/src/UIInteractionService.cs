using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using BootstrapperApplicationData;

namespace InstallerUI
{
    /// <summary>
    /// The wizard window's side of the view models: everything runs on the window's dispatcher,
    /// the window is shown only when the view model allows it, and closing ends the dispatcher
    /// (and so the bootstrapper application's Run) with the exit code set last.
    /// </summary>
    public class UIInteractionService : IUIInteractionService
    {
        private readonly Dispatcher _dispatcher;
        private Bundle _bundle;

        public UIInteractionService(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public Window Window { get; set; }

        public ErrorCodes ExitCode { get; private set; }

        public void ShowMessageBox(string message)
        {
            RunOnUIThread(() => MessageBox.Show(Window, message, Window.Title));
        }

        public void CloseUIAndExit()
        {
            _dispatcher.BeginInvoke(new Action(() =>
            {
                Window.Close();
                _dispatcher.InvokeShutdown();
            }));
        }

        public void RunOnUIThread(Action body)
        {
            _dispatcher.Invoke(body);
        }

        public IntPtr GetMainWindowHandle()
        {
            IntPtr handle = IntPtr.Zero;
            RunOnUIThread(() => handle = new WindowInteropHelper(Window).Handle);
            return handle;
        }

        public Bundle GetBundleData()
        {
            return _bundle ?? (_bundle = Bundle.LoadBeside(GetType().Assembly));
        }

        public void SetExitCode(ErrorCodes errorCode)
        {
            ExitCode = errorCode;
        }

        public void MinimizeWindow()
        {
            RunOnUIThread(() => Window.WindowState = WindowState.Minimized);
        }

        public void CanShowUi()
        {
            RunOnUIThread(() => Window.Show());
        }
    }
}
