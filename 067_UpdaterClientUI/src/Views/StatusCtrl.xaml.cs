using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// The Status tab: each application and plug-in with its installed and available versions and status, the progress of the running step and the message for the user (MainWindowVm.InfoStatusVm).
    /// </summary>
    public partial class StatusCtrl : UserControl
    {
        public StatusCtrl()
        {
            InitializeComponent();
        }
    }
}
