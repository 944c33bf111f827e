namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;

    using Solbetia.Configuration.Models;

    /// <summary>
    /// Interaction logic for ReportsView.xaml
    /// </summary>
    public partial class ReportsView : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="ReportsView" /> class.
        /// </summary>
        public ReportsView()
        {
            this.InitializeComponent();
        }
    }
}
