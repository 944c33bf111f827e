/*
 * Code-behind for a wizard grid control: InitializeComponent builds the XAML tree, and each
 * grid-menu event from the table view is handed straight to Utils.HideAllMenus with its event
 * arguments.
 */
using System.Windows.Controls;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Utils;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Views.ConfigWizard
{
    /// <summary>
    /// Interaction logic for ConfigWizardGrid.xaml
    /// </summary>
    public partial class ConfigWizardGrid : ElterixUserControl
    {
        public ConfigWizardGrid()
        {
            InitializeComponent();
        }

        private void ElterixTableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            WpfControls.Utils.Utils.HideAllMenus(e);
        }
    }
}
