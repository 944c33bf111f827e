using System.Windows.Controls;

namespace PelreVo.Views
{
    /// <summary>
    /// Interaction logic for XAASMainCtrl.xaml
    /// </summary>
    public partial class XAASMainCtrl : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the control has no code-behind logic.
        /// </summary>
        public XAASMainCtrl()
        {
            this.InitializeComponent();
        }
    }
}
