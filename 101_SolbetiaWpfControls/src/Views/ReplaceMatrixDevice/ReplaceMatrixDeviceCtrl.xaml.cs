/*
 * Code-behind that only loads the control's markup. It has no logic of its own.
 */
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.ReplaceMatrixDevice
{
    /// <summary>
    /// Interaction logic for ReplaceMatrixDeviceCtrl.xaml
    /// </summary>
    public partial class ReplaceMatrixDeviceCtrl : UserControl
    {
        public ReplaceMatrixDeviceCtrl()
        {
            InitializeComponent();
        }
    }
}
