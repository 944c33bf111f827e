/*
 * Two code-behind classes, one for each protocol grid. Each loads its markup and sends the grid's
 * context-menu event to the same shared helper, so both grids build their menus the same way.
 */
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.Protocols
{
    /// <summary>
    /// Interaction logic for HighLevelProtocolsGrid.xaml
    /// </summary>
    public partial class HighLevelProtocolsGrid : ElterixUserControl
    {
        public HighLevelProtocolsGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The helper changes the menu through the event arguments before the menu opens. Any
        /// change made there affects both grids.
        /// </summary>
        private void ElterixTableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            Solbetia.WpfControls.Utils.Utils.KeepSortOnlyMenus(e);
        }
    }

    /// <summary>
    /// Interaction logic for LowLevelProtocolsGrid.xaml
    /// </summary>
    public partial class LowLevelProtocolsGrid : ElterixUserControl
    {
        public LowLevelProtocolsGrid()
        {
            InitializeComponent();
        }

        private void ElterixTableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            Solbetia.WpfControls.Utils.Utils.KeepSortOnlyMenus(e);
        }
    }
}
