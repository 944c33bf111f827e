using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// The Licenses tab: the serial number and user of each registered application (MainWindowVm.InfoStatusVm).
    /// </summary>
    public partial class LicenseCtrl : UserControl
    {
        public LicenseCtrl()
        {
            InitializeComponent();
        }
    }
}
