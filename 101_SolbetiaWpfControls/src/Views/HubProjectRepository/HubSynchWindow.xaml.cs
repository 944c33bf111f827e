/*
 * Window for a HubSynchVm, which becomes its DataContext; the OK and Cancel buttons both close it
 * the same way and leave DialogResult unset.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubSynchWindow.xaml
    /// </summary>
    public partial class HubSynchWindow : ElterixWindow
    {
        public HubSynchWindow(HubSynchVm vm, string title = null) : base(title)
        {
            InitializeComponent();

            this.DataContext = vm;
        }

        private void OkBtn_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void CancelBtn_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Both button handlers route through this method, so a change here affects OK and Cancel
        /// alike.
        /// </summary>
        protected void CloseWindow()
        {
            this.Close();
        }
    }
}
