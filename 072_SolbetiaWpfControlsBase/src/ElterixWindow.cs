/*
 * Base window that, outside the designer, becomes a centred single-border window hidden from the
 * taskbar, owned by the process main window and using the application-wide Office2010Silver theme.
 * On its first load it fixes its minimum size to its loaded size and, when ElterixHideToolBar is
 * set, drops the window chrome and lets the left mouse button drag the window.
 */
using System.Windows;
using System.Windows.Interop;
using System.Diagnostics;
using System.Windows.Input;
using System.ComponentModel;
using DevExpress.Xpf.Core;

namespace Solbetia.WpfControls.Base
{
    public class ElterixWindow : Window
    {
        public ElterixWindow() { }

        public bool ElterixHideToolBar
        {
            set; get;
        }
     
        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, which skips all of this
        /// setup.
        /// </summary>
        public ElterixWindow(string title = null)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            this.WindowStyle = WindowStyle.SingleBorderWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.ShowInTaskbar = false;

            if (title != null)
                this.Title = title;

            DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName = "Office2010Silver";

            // setting the window's owner via the current process
            var ownerHandle = new WindowInteropHelper(this).Owner = Process.GetCurrentProcess().MainWindowHandle;

            this.Loaded += new RoutedEventHandler(ElterixWindow_Loaded);
        }

        private void ElterixWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // Unsubscribing makes the sizing run only once, even if Loaded fires again.
            this.Loaded -= ElterixWindow_Loaded;
            // NaN means automatic sizing, so the laid-out ActualWidth becomes the minimum.
            this.MinWidth = double.IsNaN(this.Width) ? this.ActualWidth : this.Width;
            this.MinHeight = double.IsNaN(this.Height) ? this.ActualHeight : this.Height;

            // ElterixHideToolBar is read only here, so it must be set before loading.
            if (!ElterixHideToolBar) return;
            this.WindowStyle = WindowStyle.None;
            this.MouseLeftButtonDown += (c, d) => { DragMove(); };
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            if (e.ChangedButton == MouseButton.Left) DragMove();
        }
    }
}
