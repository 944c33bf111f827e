/*
 * Window that binds to the given HubProjectStatusVm and passes the same instance to its embedded
 * status control.
 */
using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubProjectStatusWindow.xaml
    /// </summary>
    public partial class HubProjectStatusWindow : ElterixWindow
    {
        public HubProjectStatusWindow(HubProjectStatusVm vm, string title = null) : base(title)
        {
            InitializeComponent();

            this.DataContext = vm;
            // HubProjectStatusControl here is the element named in the XAML, not the type of the
            // same name.
            this.HubProjectStatusControl.ViewModel = vm;
        }
    }
}
