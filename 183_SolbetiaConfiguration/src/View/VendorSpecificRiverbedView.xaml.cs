/*
 * Code-behind for a WPF user control; its constructor only loads the layout declared in the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.Configuration.View
{
    /// <summary>
    /// Interaction logic for VendorSpecificRiverbedView.xaml
    /// </summary>
    public partial class VendorSpecificRiverbedView : UserControl
    {
        public VendorSpecificRiverbedView()
        {
            InitializeComponent();
        }
    }
}
