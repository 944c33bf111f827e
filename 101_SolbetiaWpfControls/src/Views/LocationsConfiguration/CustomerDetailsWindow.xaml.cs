/*
 * Builds the customer details window around a given view model, handing it both to the inner
 * control's property and to DataContext so bindings and click handlers share one instance.
 */
using System.Diagnostics.CodeAnalysis;
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;
using Solbetia.WpfControls.Base;

namespace Solbetia.WpfControls.Views.LocationsConfiguration
{
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    public partial class CustomerDetailsWindow : ElterixWindow
    {
        #region Constructor
        public CustomerDetailsWindow(CustomerDetailsVm vm, string title = null) : base(title)
        {
            InitializeComponent();
            this.CustomerDetailsControl.CustomerDetailsViewModel = vm;
            DataContext = vm;
        }
        #endregion
    }
}
