/*
 * Code-behind for the addresses view: grid menu requests go to the shared Utils.KeepSortOnlyMenus
 * helper, and the scroll handler does nothing.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.Addresses;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid;
                                                               

namespace Solbetia.WpfControls.Views.Addresses
{
    /// <summary>
    /// Interaction logic for AddressesView.xaml
    /// </summary>
    public partial class AddressesView : ElterixUserControl
    {
        public AddressesView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Empty body, so scroll events reaching this handler have no effect.
        /// </summary>
        private void lvIP_Scroll(object sender, ScrollEventArgs e)
        {

        }

        /// <summary>
        /// Same helper as in the actions grid view, so both grids offer matching menus.
        /// </summary>
        private void ElterixTableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            WpfControls.Utils.Utils.KeepSortOnlyMenus(e);
        }
    }
}
