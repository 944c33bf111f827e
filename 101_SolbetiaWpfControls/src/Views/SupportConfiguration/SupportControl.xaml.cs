/*
 * Support form control whose buttons close the window that hosts its parent. Submit closes only
 * when the view model's CheckDataValid returns true. Cancel sets Cancelled on the model before
 * closing, so the caller can tell a cancel from a valid submit. Hyperlinks start a process on
 * their absolute address.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Solbetia.WpfControls.ViewModels.SupportConfiguration;
using Solbetia.WpfControls.Base.Controls;

namespace Solbetia.WpfControls.Views.SupportConfiguration
{
    public partial class SupportControl
    {
        public SupportVm SupportViewModel { get; set; }

        public SupportControl()
        {
            InitializeComponent();
        }

        protected void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        protected void SubmitButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (SupportViewModel.CheckDataValid()) CloseWindow();
        }

        protected void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            SupportViewModel.Cancelled = true;
            CloseWindow();
        }

        /// <summary>
        /// Because it is virtual, a derived control can override how the host window is found and
        /// closed.
        /// </summary>
        protected virtual void CloseWindow()
        {
            var window = Window.GetWindow(this.Parent);
            window?.Close();
        }
    }
}
