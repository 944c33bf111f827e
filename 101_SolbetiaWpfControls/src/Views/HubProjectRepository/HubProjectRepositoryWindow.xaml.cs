/*
 * Window hosting the hub project repository control: the constructor stores one view model, sets
 * it as DataContext and hands it to the control, and the closing handler uses the stored reference
 * to run the close command.
 */
using System.ComponentModel;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubProjectRepositoryWindow.xaml
    /// </summary>
    public partial class HubProjectRepositoryWindow : ElterixWindow
    {
        public HubProjectRepositoryWindow(HubProjectRepositoryVm vm, string title = null) : base(title)
        {
            InitializeComponent();
            HubRepositoryViewModel = vm;
            DataContext = vm;
            HubProjectRepositoryControl.ViewModel = vm;
        }

        /// <summary>
        /// This forwards closing to the view model's close command. The private view model is set
        /// once in the constructor, so it is already assigned when this runs.
        /// </summary>
        public void HubProjectRepositoryWindow_OnClosing(object sender, CancelEventArgs e)
        {
            HubRepositoryViewModel.CloseHubProjectCommandExecute();
        }

        private HubProjectRepositoryVm HubRepositoryViewModel { get; }
    }
}
