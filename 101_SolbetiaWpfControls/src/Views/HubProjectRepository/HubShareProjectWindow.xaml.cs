/*
 * Window that binds to the given HubShareProjectVm and hands the same instance to its embedded
 * share control.
 */
using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubShareProjectWindow.xaml
    /// </summary>
    public partial class HubShareProjectWindow : ElterixWindow
    {
        public HubShareProjectWindow(HubShareProjectVm vm, string title = null) : base(title)
        {
            InitializeComponent();

            this.DataContext = vm;
            // The named XAML element gets the view model through its HubShareProhectViewModel
            // property.
            HubShareProjectControl.HubShareProhectViewModel = vm;
        }
    }
}
