/*
 * Opens the locations and customer-details dialogs. The locations path first fills LocationUtils'
 * shared country and state lists from the caller's maps. It then builds the view model on those
 * lists and, on save, hands back the edited locations by ref. Exceptions in either method go to
 * the logger instead of the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Solbetia.WpfControls.Model.LocationsConfiguration;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;
using Solbetia.WpfControls.Views.LocationsConfiguration;

namespace Solbetia.WpfControls
{
    public class LocationsConfigurationBridge
    {
        public static bool InvokeLocationsConfiguration(LocationsScope scope, string scopeName, List<LocationData> scopeLocations, 
                                Dictionary<string, string> countryMap, Dictionary<string, Dictionary<string, string>> stateMap,
                                string defaultCountryCode,
                                ref List<LocationData> scopeLocationsUpdates,
                                LocationTypeFilter locationTypeFilter = LocationTypeFilter.INSTALL_SHIPPING)
        {
            try
            {
                // Must run before the view model is built, because that reads
                // LocationUtils.CountryList and StateList; a null or empty default code is passed
                // as an empty string.
                LocationUtils.CreateCountryAndStatesData(countryMap, stateMap, string.IsNullOrEmpty(defaultCountryCode)? string.Empty : defaultCountryCode);

                LocationsConfigurationVm locationsVm = new LocationsConfigurationVm(scope, scopeName, scopeLocations, LocationUtils.CountryList, LocationUtils.StateList, locationTypeFilter);
                LocationConfigurationWindow locationsWindow = new LocationConfigurationWindow(locationsVm, Resource.IDS_LOCATIONS_CAPTION);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                locationsWindow.ShowDialog();

                // Only a saved dialog replaces scopeLocationsUpdates; otherwise the caller's list
                // is left as it was.
                if (!locationsVm.IsSaved)
                    return false;

                scopeLocationsUpdates = locationsVm.ScopeLocationList.ToList();

            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(
                    "LocationsConfigurationBridge.InvokeLocationsConfiguration - Error" + ex);
            }

            // Reached after a save or after a logged exception; only a close without saving
            // returns false.
            return true;
        }
        /// <summary>
        /// Returns true only when the dialog was saved. updateAddressFunc is handed to the view
        /// model, and any exception is logged and yields false.
        /// </summary>
        public static bool InvokeCustomerDetails(CustomerDetailsData customerDetailsData, UpdateAddressDelegate updateAddressFunc)
        {
            try
            {
                CustomerDetailsVm customerVm = new CustomerDetailsVm(customerDetailsData, updateAddressFunc);
                CustomerDetailsWindow customerWindow = new CustomerDetailsWindow(customerVm, Resource.IDS_CUSTOMER_DETAILS_CAPTION);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                customerWindow.ShowDialog();

                if (!customerVm.IsSaved)
                    return false;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(
                    "LocationsConfigurationBridge.InvokeCustomerDetails - Error" + ex);
                return false;
            }

            return true;
        }
    }
}
