using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationCtrl.xaml
    /// </summary>
    public partial class ConfigurationCtrl : UserControl
    {
        /// <summary>
        /// Only loads the schedule, proxy and advanced settings tabs.
        /// </summary>
        public ConfigurationCtrl()
        {
            InitializeComponent();
        }
    }
}
