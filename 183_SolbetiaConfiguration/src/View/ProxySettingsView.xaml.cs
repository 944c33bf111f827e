namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;

    using Solbetia.Configuration.Models;

    /// <summary>
    /// Interaction logic for ProxySettingsView.xaml
    /// </summary>
    public partial class ProxySettingsView : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="ProxySettingsView" /> class.
        /// </summary>
        public ProxySettingsView()
        {
            this.InitializeComponent();
        }
    }
}
