/*
 * Window that hosts rack configuration. It passes an optional title to the base class and binds
 * the given RackConfigurationVm as DataContext.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.RackConfiguration;

namespace Solbetia.WpfControls.Views.RackConfiguration
{
    /// <summary>
    /// Interaction logic for RackConfigurationWindow.xaml
    /// </summary>
    public partial class RackConfigurationWindow : ElterixWindow
    {
        public RackConfigurationWindow(RackConfigurationVm vm, string title = null) : base(title)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
