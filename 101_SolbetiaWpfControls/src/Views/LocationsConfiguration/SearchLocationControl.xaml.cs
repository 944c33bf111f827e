/*
 * Shows the location search grid and restores its saved layout when the control is built. Grid and
 * context-menu events are forwarded to the shared view model: selection change, set, update and
 * remove. Double-click and the Update menu item run the same view model call.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solbetia.WpfControls.Views.LocationsConfiguration
{
    public partial class SearchLocationControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Assigned by LocationConfigurationWindow. Every handler below uses it without a null
        /// check, so it must be set before any event fires.
        /// </summary>
        public LocationsConfigurationVm LocationViewModel { get; set; }
        #endregion

        #region Constructor
        public SearchLocationControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the grid only exists from that point.
            GridSerializerUtils.LoadGridSerializationFromXml(LocationsSearchGrid, null, false);
        }
        #endregion

        #region Private Methods
        private void MouseDoubleClickCommand(object sender, MouseButtonEventArgs e)
        {
            LocationViewModel.EnableLocationUpdateButtonCommand();
        }

        private void SearchResultsLocationGrid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            LocationViewModel.SelectedLocationChangedButtonCommand();
        }

        private void RightClickSetExecute(object sender, ItemClickEventArgs e)
        {
            LocationViewModel.SelectLocationCommandExecute();
        }

        private void RightClickUpdateExecute(object sender, ItemClickEventArgs e)
        {
            LocationViewModel.EnableLocationUpdateButtonCommand();
        }

        private void RightClickRemoveExecuted(object sender, ItemClickEventArgs e)
        {
            LocationViewModel.RemoveLocationCommandExecute();
        }
        #endregion
    }
}
