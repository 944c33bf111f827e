/*
 * Code-behind for a connection window with a masked password field. While the eye button is held,
 * PasswordField is hidden and ptb is shown, and the button icon is swapped. NotifyChange forwards
 * change notices to the window's view model on the UI thread.
 */
using NDUIApp.WPF.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace NDUIApp.WPF.Views
{
    /// <summary>
    /// Interaction logic for ElterixConnectView.xaml
    /// </summary>
    public partial class ElterixConnectView : Window
    {
        public ElterixConnectView()
        {
            InitializeComponent();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }

        public void NotifyChange()
        {
            // BeginInvoke queues the call on the window's dispatcher, so NotifyChange can be
            // called from any thread and returns before the view model runs. A DataContext of
            // another type is skipped.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                (this.DataContext as ElterixConnectViewModel)?.NotifyChange();
            }), null);
        }

        /// <summary>
        /// Interaction logic for the show/hide(show in clear text) button toggle logic.
        /// </summary>
        private void Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hidden rather than Collapsed keeps the layout space of both elements, so the swap
            // does not shift the form.
            ptb.Visibility = Visibility.Visible;
            PasswordField.Visibility = Visibility.Hidden;
            // The icon lives inside the button template and is found by name there; if no template
            // is applied, the icon is left as it is.
            Image img = btn.Template?.FindName("ButtonImage", btn) as Image;
            if (img != null)
            {
                var source = new BitmapImage(new Uri("../Resources/Icons/eye with cross.png", UriKind.RelativeOrAbsolute));
                img.Source = source;
            }
        }

        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button restores the masked field and the open-eye icon.
            ptb.Visibility = Visibility.Hidden;
            PasswordField.Visibility = Visibility.Visible;

            Image img = btn.Template?.FindName("ButtonImage", btn) as Image;
            {
                if (img != null)
                {
                    var source = new BitmapImage(new Uri("../Resources/Icons/eye.png", UriKind.RelativeOrAbsolute));
                    img.Source = source;
                }
            }
        }
    }
}
