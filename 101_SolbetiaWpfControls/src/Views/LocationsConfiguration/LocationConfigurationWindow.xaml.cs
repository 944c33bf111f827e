/*
 * Creates the location configuration window and gives one view model instance to the outer
 * control, to the search and input child controls, and to DataContext, so every view acts on the
 * same state.
 */
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.LocationsConfiguration
{
    public partial class LocationConfigurationWindow : ElterixWindow
    {
        #region Constructor
        public LocationConfigurationWindow(LocationsConfigurationVm vm, string title = null) : base(title)
        {
            InitializeComponent();
            this.LocationConfigurationCtrl.LocationViewModel = vm;
            this.LocationConfigurationCtrl.SearchLocationGrid.LocationViewModel = vm;
            this.LocationConfigurationCtrl.InputLocationGrid.LocationViewModel = vm;
            DataContext = vm;
        }
        #endregion
    }
}
