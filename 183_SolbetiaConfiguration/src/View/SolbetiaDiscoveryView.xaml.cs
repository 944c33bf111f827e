namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;
    using Solbetia.Configuration.Models;

    /// <summary>
    /// Interaction logic for SolbetiaDiscoveryView.xaml
    /// </summary>
    public partial class SolbetiaDiscoveryView : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="SolbetiaDiscoveryView" /> class.
        /// </summary>
        public SolbetiaDiscoveryView()
        {
            this.InitializeComponent();
        }
    }
}
