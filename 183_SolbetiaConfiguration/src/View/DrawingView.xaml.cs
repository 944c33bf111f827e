namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;
    using Solbetia.Configuration.Models;

    /// <summary>
    /// Interaction logic for DrawingView.xaml
    /// </summary>
    public partial class DrawingView : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="DrawingView" /> class.
        /// </summary>
        public DrawingView()
        {
            this.InitializeComponent();
        }
    }
}
