namespace Solbetia.Configuration.View
{
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;

    /// <summary>
    /// Interaction logic for PartnerCentralView.xaml
    /// </summary>
    public partial class PartnerCentralView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PartnerCentralView"/> class.
        /// </summary>
        public PartnerCentralView()
        {
            this.InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The link target is handed to the shell so that it opens in the system default
            // handler.
            System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops the hosting frame from also trying to navigate.
            e.Handled = true;
        }
    }
}
