using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// Proxy settings used for the update server (ConfigurationVm.ProxyVm).
    /// </summary>
    public partial class ProxyCtrl : UserControl
    {
        public ProxyCtrl()
        {
            InitializeComponent();
        }
    }
}
