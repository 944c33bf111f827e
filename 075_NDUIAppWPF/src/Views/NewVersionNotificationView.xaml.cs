/*
 * Window code-behind for a new-version notice whose hyperlink starts the view model's Url as a
 * process, rather than navigating inside the window.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;

using NDUIApp.WPF.ViewModels;

namespace NDUIApp.WPF.Views
{
    /// <summary>
    /// Interaction logic for NewVersionNotificationView.xaml
    /// </summary>
    public partial class NewVersionNotificationView : Window
    {
        #region ---- Ctor ----
        public NewVersionNotificationView()
        {
            InitializeComponent();
        }
        #endregion

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The Url comes from the view model, not from the Hyperlink's NavigateUri, and the
            // hard cast throws if DataContext is any other type.
            System.Diagnostics.Process.Start(((NewVersionNotificationViewModel)this.DataContext).Url);
        }

        private void Run_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
