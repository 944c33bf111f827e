/*
 * Restores the scope grid's saved layout from XML at construction, after InitializeComponent has
 * created the grid. LocationConfigurationControl writes the layout back on Save.
 */
using Solbetia.WpfControls.Base.Utils;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.LocationsConfiguration
{
    public partial class ScopeLocationsCtrl : UserControl
    {
        #region Constructor
        public ScopeLocationsCtrl()
        {
            InitializeComponent();
            GridSerializerUtils.LoadGridSerializationFromXml(LocationScopeGrid, null, false);
        }
        #endregion
    }
}
