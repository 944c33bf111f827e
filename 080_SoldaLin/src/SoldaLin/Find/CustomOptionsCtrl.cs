/*
 * User control that hosts a labelled checked list of custom options.
 */
using System.Windows.Forms;

namespace SoldaLin.Find
{
    public partial class CustomOptionsCtrl : UserControl
    {
        public CustomOptionsCtrl()
        {
            InitializeComponent();
        }
    }
}
