/*
 * Save-as dialog bound to a HubSaveProjectVm; Save closes it with DialogResult true, while Cancel
 * closes it without one, so ShowDialog returns false.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for SaveAsToRepositoryWindow.xaml
    /// </summary>
    public partial class SaveAsToRepositoryWindow : ElterixWindow
    {
        public SaveAsToRepositoryWindow(HubSaveProjectVm vm, string title = null) : base(title)
        {
            InitializeComponent();

            this.DataContext = vm;
        }

        private void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // WPF allows DialogResult only on a window opened with ShowDialog; setting it on a
            // modeless window throws InvalidOperationException.
            this.DialogResult = true;
            Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
