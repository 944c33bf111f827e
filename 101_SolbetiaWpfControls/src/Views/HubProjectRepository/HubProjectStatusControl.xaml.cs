/*
 * Status control whose ViewModel is assigned by HubProjectStatusWindow; its button closes whatever
 * window hosts it.
 */
using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubProjectStatusControl.xaml
    /// </summary>
    public partial class HubProjectStatusControl : UserControl
    {
        public HubProjectStatusControl()
        {
            InitializeComponent();
        }

        public HubProjectStatusVm ViewModel { get; set; }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // When the control is not inside a window, GetWindow gives null and nothing is closed.
            Window parentWin = Window.GetWindow(this);
            parentWin?.Close();
        }
    }
}
