using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// Schedule settings: when the updater checks for updates (ConfigurationVm.SchedulerVm).
    /// </summary>
    public partial class SchedulerCtrl : UserControl
    {
        public SchedulerCtrl()
        {
            InitializeComponent();
        }
    }
}
