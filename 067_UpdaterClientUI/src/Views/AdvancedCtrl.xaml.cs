using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// Advanced settings: user or system account, where prepared updates are kept, resume of downloads (ConfigurationVm.AdvancedSettingsVm).
    /// </summary>
    public partial class AdvancedCtrl : UserControl
    {
        public AdvancedCtrl()
        {
            InitializeComponent();
        }
    }
}
