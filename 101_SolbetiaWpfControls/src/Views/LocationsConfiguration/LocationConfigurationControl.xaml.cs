/*
 * Hosts the location configuration view with a scope grid and a search grid. Save writes both
 * grids' layouts to XML, has the view model save the configuration, then closes. Cancel only
 * closes, so any layout changes are dropped.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;

namespace Solbetia.WpfControls.Views.LocationsConfiguration
{
    /// <summary>
    /// Interaction logic for LocationConfigurationControl.xaml
    /// </summary>
    public partial class LocationConfigurationControl : UserControl
    {
        #region Properties
        public LocationsConfigurationVm LocationViewModel { get; set; }
        #endregion

        #region Constructors
        public LocationConfigurationControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Private Methods
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // The layouts must be serialized here, before CloseWindow disposes the grids.
            GridSerializerUtils.SaveGridSerializationToXml(ScopeLocationsGrid.LocationScopeGrid, false);
            GridSerializerUtils.SaveGridSerializationToXml(SearchLocationGrid.LocationsSearchGrid, false);
            LocationViewModel.SaveLocationsConfiguration();
            CloseWindow();
        }

        /// <summary>
        /// Shared by Save and Cancel: closes the hosting window if one is found, then disposes both
        /// grids.
        /// </summary>
        private void CloseWindow()
        {
            Window window = Window.GetWindow(this.Parent);
            window?.Close();
            ScopeLocationsGrid.LocationScopeGrid.Dispose();
            SearchLocationGrid.LocationsSearchGrid.Dispose();
        }
        #endregion
    }
}
