/*
 * Window that shows a validation error from its view model. One button closes the hosting window,
 * and a hyperlink starts a process on the model's Url.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Solbetia.WpfControls.ViewModels.Services;
using JalreTix;

namespace Solbetia.WpfControls.Views.Services
{
    /// <summary>
    /// Interaction logic for ValidationErrorWindow.xaml
    /// </summary>
    public partial class ValidationErrorWindow
    {
        public ValidationErrorWindow(ValidationErrorVm viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
            DataContext = ViewModel;
        }

        public ValidationErrorVm ViewModel { get; private set; }

        private void ElterixCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var externalUrl = ViewModel.Url;
            // A null or empty Url does nothing. If starting the process throws, only the message
            // is logged, so the click handler never throws.
            if (string.IsNullOrEmpty(externalUrl)) return;
            try
            {
                Process.Start(externalUrl);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message);
            }
        }

        private void CloseWindow()
        {
            var window = Window.GetWindow(this);
            window?.Close();
        }
    }
}
