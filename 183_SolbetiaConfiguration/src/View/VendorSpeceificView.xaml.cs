/*
 * Code-behind for four vendor-specific option views. Three of them only load their XAML. The Cisco
 * view, once loaded, calls InitCCWServices on its view model when DataContext is a
 * VendorSpecificCiscoViewModel.
 */
namespace Solbetia.Configuration.View
{
    using System.Windows;
    using System.Windows.Controls;
    using Solbetia.Configuration.ViewModel;

    /// <summary>
    /// Interaction logic for VendorSpeceificView.xaml
    /// </summary>
    public partial class VendorSpeceificView : UserControl
    {

        public VendorSpeceificView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for VendorSpecificAvayaView.xaml
    /// </summary>
    public partial class VendorSpecificAvayaView : UserControl
    {

        public VendorSpecificAvayaView()
        {
            InitializeComponent();


        }
    }

    /// <summary>
    /// Interaction logic for VendorSpecificLanvoroView.xaml
    /// </summary>
    public partial class VendorSpecificLanvoroView : UserControl
    {

        public VendorSpecificLanvoroView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for VendorSpecificCiscoView.xaml
    /// </summary>
    public partial class VendorSpecificCiscoView : UserControl
    {
        public VendorSpecificCiscoView()
        {
            InitializeComponent();
            // This waits for Loaded because DataContext is often inherited or assigned after
            // construction and may still be null in the constructor. Loaded can fire again when
            // the view re-enters the visual tree, so InitCCWServices may run more than once.
            this.Loaded += (o, e) =>
              {
                  VendorSpecificCiscoViewModel viewModel = this.DataContext as VendorSpecificCiscoViewModel;
                  if (viewModel != null)
                      viewModel.InitCCWServices();
              };
        }
    }
}
