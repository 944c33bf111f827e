namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;
    using Solbetia.Configuration.Models;

    /// <summary>
    /// Interaction logic for PromotionXpertView.xaml
    /// </summary>
    public partial class PromotionXpertView : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="PromotionXpertView" /> class.
        /// </summary>
        public PromotionXpertView()
        {
            this.InitializeComponent();
        }
    }
}
