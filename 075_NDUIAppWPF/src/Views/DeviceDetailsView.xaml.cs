using System.Windows;

namespace NDUIApp.WPF.Views
{
    /// <summary>A discovered device's tree of components and attributes (DeviceDetailsViewModel).</summary>
    public partial class DeviceDetailsView : Window
    {
        public DeviceDetailsView()
        {
            InitializeComponent();
        }
    }
}
