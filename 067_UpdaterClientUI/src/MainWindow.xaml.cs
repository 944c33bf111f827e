/*
 * Code-behind for the main window. It creates its MainWindowVm and sets it as the DataContext
 * before InitializeComponent, so the XAML bindings resolve against it. Closing the window normally
 * only hides it; a close goes through only when the view model's ShouldExit is true, and on that
 * final close the view model is disposed. The other handlers pass tray double-clicks to the
 * configure command, open help and a test flyout, and change zoomBar when the user turns the mouse
 * wheel with Ctrl held.
 */
using log4net;
using DaldeTix;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UpdaterClientUI.ViewModels;

namespace UpdaterClientUI
{
    public partial class MainWindow
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly MainWindowVm _mainWindowViewModel;

        public MainWindow()
        {
            _mainWindowViewModel = new MainWindowVm();
            DataContext = _mainWindowViewModel;

            InitializeComponent();
        }

        #region Event Handlers
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            // The close button hides the window without closing it, so the process keeps running
            // and OnClosing is not involved.
            Hide();
        }

        private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void TrayMouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // Runs the configure command only when it currently allows execution; both calls pass
            // null as the command parameter.
            if (_mainWindowViewModel != null && _mainWindowViewModel.ConfigureCommand.CanExecute(null))
            {
                _mainWindowViewModel.ConfigureCommand.Execute(null);
            }
        }

        /// <summary>
        /// Calls the Help Manager, to display the page that corresponds to this form.
        /// </summary>
        private void WindowHelpExecuted(object sender, RoutedEventArgs e)
        {
          HelpManager.RunHelp("Welcome");
        }

        /// <summary>
        /// Prevents the main window closing event, instead - hides it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Unless ShouldExit is set, the close is cancelled and the window is hidden, so the
            // process stays alive. To really exit, ShouldExit must be true before Close is called.
            if (_mainWindowViewModel != null && _mainWindowViewModel.ShouldExit)
            {
                base.OnClosing(e);
            }
            else
            {
                e.Cancel = true;
                Hide();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            if (_mainWindowViewModel != null)
            {
                // Reached only after a close that was not cancelled, so the view model is disposed
                // when the window actually goes away.
                _mainWindowViewModel.Dispose();
            }
            
            base.OnClosed(e);
        }
        
        /// <summary>
        /// Tells the parent VM to update the tray icon with the latest tool-tip Text
        /// </summary>
        private void SetTrayIconToolTipText(object sender, RoutedEventArgs e)
        {
            if (_mainWindowViewModel != null)
            {
                _mainWindowViewModel.SetTrayIconToolTipText();
            }
        } 
        #endregion

        private void BtnShowTestCommand_OnClick(object sender, RoutedEventArgs e)
        {
            flyoutControlTestCommand.IsOpen = true;
        }

        private void DXWindow_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    // A wheel notch usually reports a Delta of ±120, so each notch moves the zoom
                    // by 0.12.
                    zoomBar.Value += e.Delta * 0.001;
                }
            }
            catch (Exception err)
            {
                _log.Error("MainWindow_OnMouseLeftButtonDown", err);
            }            
        }

        private void TabControl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    zoomBar.Value += e.Delta * 0.001;
                    // Marking the tunnelling event handled stops the tab control from also
                    // scrolling. It also keeps the window-level MouseWheel handler from running
                    // for the same event, so the zoom is not applied twice.
                    e.Handled = true;
                }
            }
            catch (Exception err)
            {
                _log.Error("TabControl_PreviewMouseWheel", err);
            }            
        }
    }
}
