using System.Diagnostics.CodeAnalysis;

namespace Solbetia.WpfControls.Views.RFReplacement
{
    /// <summary>
    /// Interaction logic for DeviceListViewer.xaml
    /// </summary>
    public partial class DeviceListViewer
    {
        /// <summary>
        /// The grid binds straight to DataContext, so the parent sets a collection as each viewer's
        /// context.
        /// </summary>
        public DeviceListViewer()
        {
            InitializeComponent();
        }
    }
}
