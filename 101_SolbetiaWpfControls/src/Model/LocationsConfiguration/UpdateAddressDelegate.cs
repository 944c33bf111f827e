/*
 * Callback that returns the LocationData list matching a LocationTypeFilter.
 */
using System.Collections.Generic;

namespace Solbetia.WpfControls.Model.LocationsConfiguration
{
    public delegate List<LocationData> UpdateAddressDelegate(LocationTypeFilter locationFilter);
}
