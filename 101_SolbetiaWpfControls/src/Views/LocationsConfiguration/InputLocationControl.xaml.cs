/*
 * Shell for the location input view. Its view model property is filled in by
 * LocationConfigurationWindow and is not read by any code here.
 */
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.LocationsConfiguration
{
    public partial class InputLocationControl : UserControl
    {
        #region Properties
        public LocationsConfigurationVm LocationViewModel { get; set; }
        #endregion

        #region Constructor
        public InputLocationControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
