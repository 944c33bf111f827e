/*
 * Login dialog bound to an SfLoginVm; PasswordBox contents cannot be bound, so OK copies both
 * boxes into the view model before closing with DialogResult true.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Controls;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for SfLoginWindow.xaml
    /// </summary>
    public partial class SfLoginWindow : ElterixWindow
    {
        public SfLoginWindow(SfLoginVm vm, string title = null) : base(title)
        {
            InitializeComponent();

            this.DataContext = vm; 
        }

        /// <summary>
        /// Password and Token are written only in this handler, so after Cancel the view model
        /// keeps its earlier values.
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            
            (this.DataContext as SfLoginVm).Password = passwordbox.Password.ToString();
            (this.DataContext as SfLoginVm).Token = tokenbox.Password.ToString();
            this.DialogResult = true;
            Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }
    }
}
