using System.Windows.Controls;

namespace Solbetia.DeviceConfiguration.Views
{
    /// <summary>
    /// Interaction logic for TreeViewControl.xaml
    /// </summary>
    public partial class TreeViewControl : UserControl
    {
        /// <summary>
        /// Shows the tree bound to the inherited DataContext, the device configuration view model.
        /// </summary>
        public TreeViewControl()
        {
            InitializeComponent();
        }
    }
}
