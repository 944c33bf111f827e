/*
 * Code-behind for the actions grid view: it passes grid menu requests to the shared
 * Utils.KeepSortOnlyMenus helper and lets callers apply Utils.FixLastColumnWidth to the grid named
 * lv.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Utils;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Solbetia.WpfControls.Views.Actions
{
    /// <summary>
    /// Interaction logic for ActionsGridView.xaml
    /// </summary>
    public partial class ActionsGridView : ElterixUserControl
    {
        public ActionsGridView()
        {
            InitializeComponent();
        }

        private void ElterixTableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            WpfControls.Utils.Utils.KeepSortOnlyMenus(e);
        }

        /// <summary>
        /// Callers run this when the grid layout needs the last column's width adjusted.
        /// </summary>
        public void FixLastColumnWidthForGrid()
        {
            WpfControls.Utils.Utils.FixLastColumnWidth(lv);
        }
    }
}
