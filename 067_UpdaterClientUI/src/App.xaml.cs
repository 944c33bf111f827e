/*
 * Starts the updater UI as a single instance. On startup it hooks both unhandled-exception events
 * to log4net logging, then looks for another process whose name matches this assembly's name. If
 * it finds one, it tries to surface that instance's window through Win32 calls and shuts this
 * process down. Otherwise it adds TLS 1.2 to the enabled protocols and creates the main window,
 * showing it unless the /hide argument was passed, in which case the window starts minimized.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using log4net;

namespace UpdaterClientUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Compared with each command-line argument, ignoring case; if it is present, the window
        /// starts minimized instead of being shown.
        /// </summary>
        public const string COMMANDLINE_PARAM_HIDE_UI = "/hide";

        [DllImport("USER32.DLL", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Passed to ShowWindow to restore the window to its normal size and position, including
        /// when it is minimized.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;

        [DllImport("user32.dll")]
        private static extern IntPtr PostMessage(IntPtr hWnd, UInt32 msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Posted with SW_PARENTOPENING as lParam, so the other instance receives a show-window
        /// notification as though its owner were being restored.
        /// </summary>
        private const UInt32 WM_SHOWWINDOW = 0x18;
        private const int SW_PARENTOPENING = 3;

        protected override void OnStartup(StartupEventArgs e)
        {
            _log.Debug("Service UI started!");
            
			// Both handlers only log and never set Handled, so a dispatcher exception still ends
			// the app after it is written to the log.
			Current.DispatcherUnhandledException += AppDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // The current process is excluded by Id, so any match means another process with the
            // same name, compared ignoring case, is already running.
            if (Process.GetProcesses().Where(item => item.ProcessName.Equals(GetType().Assembly.GetName().Name, StringComparison.InvariantCultureIgnoreCase) && !(Process.GetCurrentProcess().Id == item.Id)).FirstOrDefault() != null)
            {
                _log.Info("UpdaterClientUI is already running. Exiting...");
                ShowAndBringProcessToFront();
                Current.Shutdown();
                return;
            }

            SetSecurityProtocol();

            var mainWindow = new MainWindow();
			
            if (Environment.GetCommandLineArgs().Any(item => item.Equals(COMMANDLINE_PARAM_HIDE_UI, StringComparison.CurrentCultureIgnoreCase)))
            {
                //hiding the ui during `OnStartup` will cause the app to immediately exit
                mainWindow.WindowState = WindowState.Minimized;
            }
            else
			{
				mainWindow.Show();                
            }
        }

        private static void SetSecurityProtocol()
        {
            try
            {
                // The |= keeps the protocols already enabled and adds TLS 1.2; if this throws, the
                // error is only logged and startup continues.
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to set SecurityProtocol <Exception = {0}>", ex);
            }
        }

        private void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            _log.Error("Updater UI - Unhandled exception", e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; in that case the cast yields null and only
            // the message text is logged.
            _log.Error("Updater UI - Unhandled exception", e.ExceptionObject as Exception);
        }

        private static void ShowAndBringProcessToFront()
        {
            // Searches by window title alone, with any window class; if no top-level window has
            // this title, the method does nothing.
            var handle = FindWindow(null, "Updater");
            if (handle != IntPtr.Zero)
            {
                ShowWindow(handle, SW_SHOWNORMAL);
                PostMessage(handle, WM_SHOWWINDOW, IntPtr.Zero, new IntPtr(SW_PARENTOPENING));
                SetForegroundWindow(handle);
            }
        }
    }
}
