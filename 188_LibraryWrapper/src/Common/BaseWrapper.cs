/*
 * Shows a WPF window, which a subclass assigns to MainControl, as a modal dialog owned by the
 * process's main window handle. Show routes F1 and double-click to virtual hooks, calls
 * PreShowDialog, then picks PostShowDialogOnOk or PostShowDialogOnCancel from dialogResult, which
 * subclasses set. The window's own ShowDialog value does not choose the branch.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;

namespace LibraryWrapper.Common
{
    public abstract class BaseWrapper
    {
        /// <summary>
        /// Starts as Cancel, so if a subclass never sets it, closing the window takes the cancel
        /// path.
        /// </summary>
        protected DialogResult dialogResult = DialogResult.Cancel;
        private Window mainControl = null;
        protected WindowInteropHelper windowInteropHelper = null;

        public BaseWrapper()
        {
        }

        protected abstract void PreShowDialog();

        protected abstract void PostShowDialogOnOk();

        protected abstract void PostShowDialogOnCancel();

        public DialogResult GetDialogResult
        {
            get { return dialogResult; }
        }

        public bool IsGetDialogResultOk
        {
            get { return (dialogResult == DialogResult.OK); }
        }

        protected virtual void MouseDoubleClick()
        {
        }

        protected virtual void OnKeyF1EventHandler()
        {
        }

        protected void OnKeyEventHandler(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Sets Handled for every key: true only for F1, false for any other key.
            if ((e.Handled = (e.Key == Key.F1)))
                OnKeyF1EventHandler();
        }

        protected void MouseDoubleClickEventHandler(object sender, MouseButtonEventArgs e)
        {
            MouseDoubleClick();
        }

        protected Window MainControl
        {
            get { return mainControl; }
            set
            {
                mainControl = value;
                // Setting the window also builds the helper that Show uses to set the owner, so
                // MainControl must be set before Show.
                windowInteropHelper = new WindowInteropHelper(mainControl);
            }
        }

        public void Show()
        {
            if (mainControl != null)
            {
                mainControl.KeyDown += OnKeyEventHandler;
                mainControl.MouseDoubleClick += MouseDoubleClickEventHandler;

                //prepare the window helper for modal parent
                windowInteropHelper.Owner = Process.GetCurrentProcess().MainWindowHandle;

                PreShowDialog();

                if (mainControl.ShowDialog().HasValue)
                {
                    // A result other than OK or Cancel, such as Yes, runs neither post hook.
                    if (dialogResult == DialogResult.OK)
                    {
                        PostShowDialogOnOk();
                    }
                    else if (dialogResult == DialogResult.Cancel)
                    {
                        PostShowDialogOnCancel();
                    }

                    mainControl.KeyDown -= OnKeyEventHandler;
                    mainControl.MouseDoubleClick -= MouseDoubleClickEventHandler;
                }
            }
        }
    }
}
