/*
 * Share-project dialog body: Save sets the view model's IsSaved flag and then closes the hosting
 * window, while Cancel closes it without touching the flag.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubShareProjectControl.xaml
    /// </summary>
    public partial class HubShareProjectControl : UserControl
    {
        public HubShareProjectControl()
        {
            InitializeComponent();
        }

        public HubShareProjectVm HubShareProhectViewModel { get; set; }

        private void ButtonSave_OnClick(object sender, RoutedEventArgs e)
        {
            // The flag is set before closing, so code that reads it after the window has closed
            // sees true.
            HubShareProhectViewModel.IsSaved = true;
            CloseWindow();
        }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            // The window is found from the parent element at click time; when the control is not
            // inside a Window, GetWindow returns null and the close is skipped.
            var window = Window.GetWindow(Parent);
            window?.Close();
        }
    }
}
