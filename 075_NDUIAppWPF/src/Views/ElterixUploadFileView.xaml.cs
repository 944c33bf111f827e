using NDUIApp.WPF.ViewModels;
using System.ComponentModel;
using System.Windows;

namespace NDUIApp.WPF.Views
{
    /// <summary>
    /// Interaction logic for ElterixUploadFileView.xaml
    /// </summary>
    public partial class ElterixUploadFileView : Window
    {
        public ElterixUploadFileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only at window load time do we call the http transfer of the scan - passing on in the viewmodel the action to take 
        /// after the transfer completed/canceled.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ElterixUploadViewModel)?.OnUpload();
        }

        /// <summary>
        /// Any close, including one after completion, asks the view model to cancel the upload.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            (this.DataContext as ElterixUploadViewModel)?.CancelUpload();
        }
    }
}
