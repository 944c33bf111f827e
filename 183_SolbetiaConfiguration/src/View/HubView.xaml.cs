namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;

    using Solbetia.Configuration.Models;

    /// <summary>
    /// Interaction logic for HubView.xaml
    /// </summary>
    public partial class HubView : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="HubView" /> class.
        /// </summary>
        public HubView()
        {
            this.InitializeComponent();
        }
    }
}
