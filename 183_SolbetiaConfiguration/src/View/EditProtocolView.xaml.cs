namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EditProtocolView.xaml
    /// </summary>
    public partial class EditProtocolView : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="EditProtocolView" /> class.
        /// </summary>
        public EditProtocolView()
        {
            this.InitializeComponent();
        }
    }
}
