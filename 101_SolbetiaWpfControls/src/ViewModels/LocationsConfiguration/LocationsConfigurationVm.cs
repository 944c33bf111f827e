using System;
using System.Linq;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.Model.LocationsConfiguration;
using Solbetia.WpfControls.Resources;
using System.Runtime.CompilerServices;
using System.IO;
using Solbetia.WpfControls.Base.Commands;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.Windows.Resources;
using System.Collections;
using System.Windows.Documents;
using JalreTix;

namespace Solbetia.WpfControls.ViewModels.LocationsConfiguration
{
    public class LocationsConfigurationVm : ViewModelBase
    {
        private ObservableCollection<LocationData> _locationList;
        private ObservableCollection<LocationData> _scopeLocationList;
        private ObservableCollection<LocationData> _searchLocationList;
        private ObservableCollection<Country> _countryList;
        private ObservableCollection<State> _stateList;
        private ICommand _addLocationCommand;
        private ICommand _searchLocationCommand;
        private ICommand _updateLocationCommand;
        private ICommand _removeLocationCommand;
        private ICommand _clearSearchLocationCommand;
        private ICommand _showAllSearchLocationCommand;
        private ICommand _removeScopeLocationCommand;
        private ICommand _selectLocationCommand;
        private LocationData _selectedScopeLocation;
        private LocationData _selectedSearchLocation;
        private LocationData _inputLocation;
        private string _statusLabel;
        private bool _isUpdateMode;
        private BitmapImage _statusImage;
        private string _selectedLocationType;
        private bool _isInputLocationChanged;

        /// <summary>
        /// Locations Configuratin vm
        /// </summary>
        /// <param name="pScope"></param>
        /// <param name="countryList"></param>
        /// <param name="stateList"></param>
        public LocationsConfigurationVm(LocationsScope pScope, string scopeName, List<LocationData> scopeLocations, List<Country> countryList, Dictionary<string, List<State>> stateList, LocationTypeFilter locationTypeFilter = LocationTypeFilter.INSTALL_SHIPPING)
        {

            Scope = pScope;
            ScopeName = Scope.Equals(LocationsScope.Default) ? String.Format(Resource.IDS_DEFAULT_SITE_LIST_STATUS) : scopeName + " " + String.Format(Resource.IDS_LOCATIONS_CAPTION);
            StateListAll = stateList;
            CountryList = new ObservableCollection<Country>(countryList);
            // The initial state list is the one under the "US" key, and it is shown until an input
            // country picks another list. An indexer on a dictionary with no "US" key throws
            // KeyNotFoundException, so the caller must always supply that key.
            StateList = new ObservableCollection<State>(stateList["US"]);
            LocationList = new ObservableCollection<LocationData>();
            // A missing or unreadable locations file gives null here, and the null-conditional
            // call then leaves LocationList empty.
            LoadLocationsConfiguration()?.ToList().ForEach(loc =>
            {
                loc.Visible = true;
                // In Drawing scope only Install and Shipping entries stay visible. Hidden entries
                // are still kept and saved with the whole list, but they cannot be selected,
                // removed or edited.
                if (pScope.Equals(LocationsScope.Drawing))
                {
                    if (!loc.LocationType.Equals(LocationTypeOptions.Install) && !loc.LocationType.Equals(LocationTypeOptions.Shipping))
                        loc.Visible = false;
                }
                loc.Country.SetIcon();
                LocationList.Add(loc);
            });


            // Only Default scope reads its scope list from its own file. Other scopes take the
            // list passed in by the caller.
            if (Scope.Equals(LocationsScope.Default))
            {
                ScopeLocationList = new ObservableCollection<LocationData>();
                 var locs = LoadDefaultLocationsConfiguration();
               

                // When there is no default file, the scope list is seeded with one Install
                // location built from the default country and state.
                if (locs != null)
                    locs.ToList().ForEach(loc =>
                    {
                        loc.Country.SetIcon();
                        ScopeLocationList.Add(loc);

                    });
                else

                    ScopeLocationList.Add(CreateDefaultLocation());
            }
            else
            {
                // A null list from the caller is treated as an empty scope.
                if (scopeLocations == null) scopeLocations = new List<LocationData>();
                scopeLocations.ForEach(location =>
                {
                    // Country and State are rebuilt from their codes so that the names shown come
                    // from the current lookups and not from the stored text.
                    var countryName = LocationUtils.GetCountryName(location.Country.CountryCode); 
                    location.Country = new Country(location.Country.CountryCode, countryName);
                    if (location.State != null)
                    {
                        var stateName = LocationUtils.GetStateName(location.Country.CountryCode, location.State.StateCode); 
                        location.State = new State(location.State.StateCode, stateName);
                    }
                });

                ScopeLocationList = new ObservableCollection<LocationData>(scopeLocations);
            }
            // SearchLocationList must exist before ShowAllSearchLocationCommandExecute runs below,
            // because that method clears it and refills it.
            SearchLocationList = new ObservableCollection<LocationData>();
            // The InputLocation getter calls UpdateStateList, which reads _inputLocation.Country.
            // The backing field must therefore be set before any read of the property.
            InputLocation = new LocationData();
            InputLocation.Clear();
            // Clear runs first and the default country is set after it, so the clear cannot wipe
            // the country.
            InputLocation.Country = LocationUtils.DefaultCountry;
            IsSaved = false;
            IsUpdateMode = false ;
            IsInputLocationChanged = false;
            ShowAllSearchLocationCommandExecute();
            // The filter is set last. MyEnumTypeValues is worked out again on every read, so the
            // combo box sees this value whenever it binds.
            LocationTypeFilter = locationTypeFilter;
        }

        /// <summary>
        /// Saves the configuration
        /// </summary>
        public void SaveLocationsConfiguration()
        {
            // Only Install entries are counted. A scope list made only of Shipping, Billing or
            // Sold entries counts as having no site.
            var count = 0;
            if( ScopeLocationList!=null)
              count = ScopeLocationList.Count(location => location.LocationType.Equals(LocationTypeOptions.Install));
            if (count == 0)
            {
                MessageBox.Show(String.Format(Resource.IDS_NO_SITES_SELECTED_MSG, String.Format(Resource.IDS_DEFAULT_SITE_LIST_MSG)),
                                String.Format(Resource.IDS_LOCATIONS_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Outside Drawing scope a default Install location is added before saving, so the
                // saved Default list always holds at least one Install entry. In Drawing scope the
                // user is only warned and nothing is added.
                if (!Scope.Equals(LocationsScope.Drawing))
                    ScopeLocationList?.Add(CreateDefaultLocation());
           }

            // The whole list is saved in every scope. The default scope file is written only in
            // Default scope, and other scopes hand ScopeLocationList back to the caller.
            SerializerData.SerializeLocationsJson(LocationConfigurationJsonFilePath, LocationList);
            if (Scope.Equals(LocationsScope.Default)) SerializerData.SerializeLocationsJson(DefaultLocationConfigurationJsonFilePath, ScopeLocationList);
            IsSaved = true;
        }

        /// <summary>
        /// Loads the whole list of locations
        /// </summary>
        private IEnumerable<LocationData> LoadLocationsConfiguration()
        {
            return SerializerData.DeserializeLocationsJson(LocationConfigurationJsonFilePath);
        }

        /// <summary>
        /// Loads the default scope locations
        /// </summary>
        private IEnumerable<LocationData> LoadDefaultLocationsConfiguration()
        {
            return SerializerData.DeserializeLocationsJson(DefaultLocationConfigurationJsonFilePath);
        }

        /// <summary>
        /// This is a relative folder. Path.Combine places it under the roaming application data
        /// folder of the current user.
        /// </summary>
        private readonly string XML_PATH_APP = @"Solbetia\DesignXpert\PREFERENCES\";
        private readonly string LOCATION_CONFIGURATION_JSON_FILE_NAME = "DXLocations.json";
        private readonly string DEFAULT_LOCATION_JSON_FILE_NAME = "DXLocationsDefault.json";
        public LocationsScope Scope { get; private set; }
        private string LocationConfigurationJsonFilePath
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, LOCATION_CONFIGURATION_JSON_FILE_NAME);
            }
        }

        private string DefaultLocationConfigurationJsonFilePath
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, DEFAULT_LOCATION_JSON_FILE_NAME);
            }
        }

        /// <summary>
        /// Whole list of all locations
        /// </summary>
        public ObservableCollection<LocationData> LocationList
        {
            get
            {
                return _locationList;
            }
            set
            {
                _locationList = value;
                RaisePropertyChanged(() => LocationList);
            }
        }

        /// <summary>
        /// List of selective scope locations
        /// </summary>
        public ObservableCollection<LocationData> ScopeLocationList
        {
            get
            {
                return _scopeLocationList;
            }
            set
            {
                _scopeLocationList = value;
                RaisePropertyChanged(() => ScopeLocationList);
            }
        }

        /// <summary>
        /// List of search locations will be shown based on the search criteria and the whole list of locations
        /// </summary>
        public ObservableCollection<LocationData> SearchLocationList
        {
            get
            {
                return _searchLocationList;
            }
            set
            {
                _searchLocationList = value;
                RaisePropertyChanged(() => SearchLocationList);
            }
        }


        /// <summary>
        ///List of countries will be refreshed function of countrylist passed from rdg5_view
        /// </summary>
        public ObservableCollection<Country> CountryList
        {
            get
            {
                return _countryList;
            }
            set
            {
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        /// <summary>
        ///List of states will be refreshed function of statelist passed from rdg5_view
        /// </summary>
        public ObservableCollection<State> StateList
        {
            get
            {
                return _stateList;
            }
            set
            {
                _stateList = value;
                RaisePropertyChanged(() => StateList);
            }
        }
        private Dictionary<string, List<State>> StateListAll { get; }

        /// <summary>
        ///Filter of the location types offered in the location type combobox
        /// </summary>
        public LocationTypeFilter LocationTypeFilter { get; set; }


        /// <summary>
        ///List of locationtype range depending on locationfilter type whhile combobox is activating 
        /// </summary>
        public IEnumerable<object> MyEnumTypeValues
        {
            get
            {

                // The list holds objects so that an empty string and enum values can sit in the
                // same list.
                List<object> list = new List<object>();
                foreach (var op in Enum.GetValues(typeof(LocationTypeOptions)))
                {
                    // Each branch skips the types its filter does not allow. A filter value
                    // outside the four handled here skips every type, so the list then holds only
                    // the empty entry.
                    if (LocationTypeFilter.Equals(LocationTypeFilter.INSTALL_SHIPPING) &&
                       !(op.Equals(LocationTypeOptions.Install) || op.Equals(LocationTypeOptions.Shipping)))
                        continue;
                    else
                    if (LocationTypeFilter.Equals(LocationTypeFilter.BILLING_SOLD) &&
                       !(op.Equals(LocationTypeOptions.Billing) || op.Equals(LocationTypeOptions.Sold)))
                        continue;
                    else
                    if (LocationTypeFilter.Equals(LocationTypeFilter.BILLING) &&
                       !(op.Equals(LocationTypeOptions.Billing)))
                        continue;
                    else
                    if (LocationTypeFilter.Equals(LocationTypeFilter.SOLD) &&
                       !(op.Equals(LocationTypeOptions.Sold)))
                        continue;
                    else
                    if (!LocationTypeFilter.Equals(LocationTypeFilter.INSTALL_SHIPPING) && !LocationTypeFilter.Equals(LocationTypeFilter.BILLING_SOLD) &&
                       !LocationTypeFilter.Equals(LocationTypeFilter.BILLING) && !LocationTypeFilter.Equals(LocationTypeFilter.SOLD))
                        continue;
                    list.Add((LocationTypeOptions)op);
                }
                // The empty string at index 0 is the "no type" entry of the combo box. It is
                // inserted after filtering so it is always the first item.
                list.Insert(0, string.Empty);
                return list;
            }
        }

        /// <summary>
        ///List of all location types type range change value always when a search criteria has been enterted withoud saving on the textbox 
        /// </summary>
        public string SelectedLocationType
        {
            get
            {
                return _selectedLocationType;
            }
            set
            {
                _selectedLocationType = value;
                RaisePropertyChanged(() => SelectedLocationType);
            }
        }

        /// <summary>
        ///Information of selected locationinfo in the scope list must be updated in the action any 
        /// </summary>
        public LocationData SelectedScopeLocation
        {
            get
            {
                return _selectedScopeLocation;
            }
            set
            {
                _selectedScopeLocation = value;
                RaisePropertyChanged(() => SelectedScopeLocation);
            }
        }

        /// <summary>
        ///Information of selected locationinfo in the search list must be updated in the action 
        /// </summary>
        public LocationData SelectedSearchLocation
        {
            get
            {
                return _selectedSearchLocation;
            }
            set
            {
                _selectedSearchLocation = value;
                RaisePropertyChanged(() => SelectedSearchLocation);
            }
        }

        /// <summary>
        ///Information of input locationinfo in the search list must be updated in the action 
        /// </summary>
        public LocationData InputLocation
        {
            get
            {
                // This getter has a side effect. Every read replaces StateList with the states of
                // the current input country, and each replacement raises a change notification.
                UpdateStateList();                
                return _inputLocation;
            }
            set
            {
                _inputLocation = value;
                RaisePropertyChanged(() => InputLocation);
            }
        }

        /// <summary>
        ///Shown status below input locationdata will be updated function of related action
        /// </summary>
        public string StatusLabel
        {
            get
            {
                return _statusLabel;
            }
            set
            {
                _statusLabel = value;
                RaisePropertyChanged(() => StatusLabel);
            }
        }

        /// <summary>
        ///Shown iamge on the status label below input locationdata will be updated function of related action 
        /// </summary>
        public BitmapImage StatusImage
        {
            get
            {
                return _statusImage;
            }
            set
            {
                _statusImage = value;
                RaisePropertyChanged(() => StatusImage);
            }
        }

        /// <summary>
        /// The name of scope name as part of the caption
        /// </summary>
        public string ScopeName { get; set; }

        /// <summary>
        /// Shows whether the LocationConfiguration did save or not
        /// </summary>
        public bool IsSaved { get; set; }

        /// <summary>
        ///IsUpdateMode indicator shows whether add or update button on the main window activates
        /// </summary>
        public bool IsUpdateMode
        {
            get
            {
                return _isUpdateMode;
            }
            set
            {
                _isUpdateMode = value;
                RaisePropertyChanged(() => IsUpdateMode);
            }
        }

        /// <summary>
        /// Check if any field modificatied
        /// </summary>
        public bool IsInputLocationChanged
        {
            get
            {
                return _isInputLocationChanged;
            }
            set
            {
                _isInputLocationChanged = value;
                RaisePropertyChanged(() => IsInputLocationChanged);
            }
        }



        /// <summary>
        /// Update command related to the method of UpdateLocationCommandExecute
        /// </summary>
        public ICommand UpdateLocationCommand
        {
            get
            {
                return _updateLocationCommand ?? (_updateLocationCommand = new RelayCommand(param => UpdateLocationCommandExecute()));
            }
        }

        ///<summary>
        ///Add command related to the method of AddLocationCommandExecute
        ///</summary>
        public ICommand AddLocationCommand
        {
            get
            {
                return _addLocationCommand ?? (_addLocationCommand = new RelayCommand(param => AddLocationCommandExecute()));
            }
        }

        ///<summary>
        ///Search command related to the method of SearchLocationCommandExecute
        ///</summary>
        public ICommand SearchLocationCommand
        {
            get
            {
                return _searchLocationCommand ?? (_searchLocationCommand = new RelayCommand(param => SearchLocationCommandExecute()));
            }
        }

        ///<summary>
        ///Remove command related to the method of RemoveLocationCommandExecute
        ///</summary>
        public ICommand RemoveLocationCommand
        {
            get
            {
                return _removeLocationCommand ?? (_removeLocationCommand = new RelayCommand(param => RemoveLocationCommandExecute()));
            }
        }

        ///<summary>
        ///Clear command related to the method of ClearSearchLocationCommandExecute
        ///</summary>
        public ICommand ClearSearchLocationCommand
        {
            get
            {
                return _clearSearchLocationCommand ?? (_clearSearchLocationCommand = new RelayCommand(param => ClearSearchLocationCommandExecute()));
            }
        }

        ///<summary>
        ///ShowAll command related to the method of ShowAllSearchLocationCommandExecute
        ///</summary>
        public ICommand ShowAllSearchLocationCommand
        {
            get
            {
                return _showAllSearchLocationCommand ?? (_showAllSearchLocationCommand = new RelayCommand(param => ShowAllSearchLocationCommandExecute()));
            }
        }

        ///<summary>
        ///Remove command related to the method of RemoveScopeLocationCommandExecute
        ///</summary>
        public ICommand RemoveScopeLocationCommand
        {
            get
            {
                return _removeScopeLocationCommand ?? (_removeScopeLocationCommand = new RelayCommand(param => RemoveScopeLocationCommandExecute()));
            }
        }

        ///<summary>
        ///Select command related to the method of SelectLocationCommandExecute
        ///</summary>
        public ICommand SelectLocationCommand
        {
            get
            {
                return _selectLocationCommand ?? (_selectLocationCommand = new RelayCommand(param => SelectLocationCommandExecute()));
            }
        }


        /// <summary>
        /// Adds the input location to the whole locations or updates the selected search location thru inputs
        /// </summary>
        private void AddUpdateLocationInternal()
        {
            // The chosen type is written into InputLocation before the copy, so the copy and the
            // duplicate check both see it.
            InputLocation.UpdateLocationType(SelectedLocationType);
            LocationData inputLataLocation = new LocationData(InputLocation);

            // The country code is looked up from the name the user picked. The state code is then
            // looked up with that new country code, so the order of these two steps matters.
            inputLataLocation.Country = new Country(LocationUtils.GetCountryCode(inputLataLocation.Country.CountryName), inputLataLocation.Country.CountryName);
            if (inputLataLocation.State != null)
                inputLataLocation.State = new State(LocationUtils.GetStateCode(inputLataLocation.Country.CountryCode, inputLataLocation.State.StateName), inputLataLocation.State.StateName);
            // A location equal to one already in the whole list is rejected, both when adding and
            // when updating. Update mode is then left without saving anything.
            var foundLocation = FoundLocation(inputLataLocation);
            if (foundLocation != null)
            {
                var message = Resource.IDS_LOCATIONS_SITE_NOT_EXIST_MSG;
                System.Windows.Forms.MessageBox.Show(message, Resource.IDS_LOCATIONS_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                UpdateStatus(message, inputLataLocation);
                IsUpdateMode = false;
            }

            else
            {
                if (IsUpdateMode)
                {
                    // The selected search entry is changed in place. The scope list holds the same
                    // object after a select, so the scope list shows the change too.
                    SelectedSearchLocation.Copy(InputLocation);
                }

                else
                    LocationList.Insert(0, inputLataLocation);
                ShowAllSearchLocationCommandExecute();
                // The message is picked while IsUpdateMode still holds its value. IsUpdateMode is
                // reset after this.
                var msg = IsUpdateMode ? Resource.IDS_LOCATIONS_LOCATION_UPDATED_STATUS : Resource.IDS_LOCATIONS_LOCATION_ADDED_STATUS;
                UpdateStatus(string.Format(msg, inputLataLocation.LocationType, inputLataLocation.Country.CountryName), inputLataLocation);
                IsUpdateMode = false;
                IsInputLocationChanged = false;
            }
        }

        /// <summary>
        /// Add always runs with update mode off, whatever mode the view was in.
        /// </summary>
        private void AddLocationCommandExecute()
        {
            IsUpdateMode = false;
            AddUpdateLocationInternal();
        }

        /// <summary>
        /// Update forces update mode on, and AddUpdateLocationInternal then edits
        /// SelectedSearchLocation. Because of that, SelectedSearchLocation must not be null here.
        /// </summary>
        private void UpdateLocationCommandExecute()
        {
            IsUpdateMode = true;
            AddUpdateLocationInternal();
        }

        /// <summary>
        /// Searches and shows the locations which are met the search criteria of input LocationData for the SearchLocationList
        /// </summary>
        private void SearchLocationCommandExecute()
        {
            InputLocation.UpdateLocationType(SelectedLocationType);
            IsUpdateMode = false;
            SearchLocationList.Clear();
            // The search iterates a copy of the list taken with ToList. The match rule comes from
            // LocationData.Contains called with the input as criteria.
            LocationList.ToList().ForEach(location =>
            {
                if (location.Contains(InputLocation))
                    SearchLocationList.Add(location);
            });
            // A search with no match shows a status message. A search with any match clears the
            // status area.
            if (SearchLocationList.Count == 0)
                UpdateStatus(Resource.IDS_LOCATIONS_LOCATION_NOT_EXIST_STATUS, InputLocation);
            else
                ClearStatus();
        }

        /// <summary>
        /// Clears search inputs defined for InputLocation in the View.
        /// </summary>
        private void ClearSearchLocationCommandExecute()
        {
            IsUpdateMode = false;
            // Only the input fields are cleared. The search results stay as they are.
            InputLocation.Clear();
        }

        /// <summary>
        /// Shows all the locations in the SearchLocationList
        /// </summary>
        private void ShowAllSearchLocationCommandExecute()
        {
            SearchLocationList.Clear();
            LocationList.ToList().ForEach(location => SearchLocationList.Add(location));
        }

        /// <summary>
        /// Removes the selecteted scope location define in the View
        /// </summary>
        private void RemoveScopeLocationCommandExecute()
        {
            IsUpdateMode = false;

            if (SelectedScopeLocation == null) return;
            // The Default scope uses a resource title. Every other scope uses the enum name of the
            // scope.
            var title = Scope.Equals(LocationsScope.Default) ? String.Format(Resource.IDS_DEFAULT_SITE_LIST_MSG) : Scope.ToString();
            if (!Validate(String.Format(Resource.IDS_LOCATIONS_REMOVE_SCOPE_LOCATION_MSG, title)))
                return;
            // The status is built from SelectedScopeLocation before it is removed from the list.
            UpdateStatus(string.Format(Resource.IDS_LOCATIONS_SCOPE_LOCATION_REMOVED_STATUS, SelectedScopeLocation.LocationType, SelectedScopeLocation.Country.CountryName, title),
                         SelectedScopeLocation);
            ScopeLocationList.Remove(SelectedScopeLocation);
        }


        /// <summary>
        /// Adds the selected search location to the scope location list 
        /// </summary>
        public void SelectLocationCommandExecute()
        {
            IsUpdateMode = false;

            if (SelectedSearchLocation == null) return;
            // Hidden entries, which are the non Install and non Shipping ones in Drawing scope,
            // cannot be added to the scope.
            if (!SelectedSearchLocation.Visible) return;

            var title = Scope.Equals(LocationsScope.Default) ? String.Format(Resource.IDS_DEFAULT_SITE_LIST_MSG) : Scope.ToString();
            LocationData existLocation = null;
            // The scope holds at most one location of each type. Adding a type that is already
            // present asks the user to confirm, and then the old entry is replaced.
            if (IsLocationTypeExist(SelectedSearchLocation.LocationType, ref existLocation))
            {
                if (!Validate(String.Format(Resource.IDS_LOCATIONS_LOCATION_EXIST_MSG, SelectedSearchLocation.LocationType))) return;
                if (existLocation != null)
                    ScopeLocationList.Remove(existLocation);
            }
            // Install locations go to the front of the scope list, and other types go to the end.
            if (SelectedSearchLocation.LocationType.Equals(LocationTypeOptions.Install))
                ScopeLocationList.Insert(0, SelectedSearchLocation);
            else
                ScopeLocationList.Add(SelectedSearchLocation);
            UpdateStatus(string.Format(Resource.IDS_LOCATIONS_SCOPE_LOCATION_ADDED_STATUS, SelectedSearchLocation.LocationType, SelectedSearchLocation.Country.CountryName, title),
                         SelectedSearchLocation);
            
        }


        /// <summary>
        /// Removes the search location list from the list of all locationlist
        /// </summary>
        public void RemoveLocationCommandExecute()
        {
            IsUpdateMode = false;
            LocationData selectedSearchLocation = null;
            selectedSearchLocation = SelectedSearchLocation;
            if (selectedSearchLocation == null) { return; }
            // Hidden entries cannot be removed from the whole list here.
            if (selectedSearchLocation.Visible == false) { return; }
            if (!Validate(Resource.IDS_LOCATIONS_REMOVE_LOCATION_MSG)) return;

            // The selected entry is looked up by equality, and then the matching instance in the
            // whole list is removed. Removal does not touch ScopeLocationList.
            var foundLocation = FoundLocation(selectedSearchLocation);
            if (foundLocation != null)
            {
                LocationList.Remove(foundLocation);
                var title = Scope.Equals(LocationsScope.Default) ? String.Format(Resource.IDS_DEFAULT_SITE_LIST_MSG) : Scope.ToString();
                var message = string.Format(Resource.IDS_LOCATIONS_LOCATION_REMOVED_STATUS,
                                                                selectedSearchLocation.LocationType,
                                                                selectedSearchLocation.Country.CountryName, title);
                UpdateStatus(message, selectedSearchLocation);
                ShowAllSearchLocationCommandExecute();
            }
            else
            {
                var message = string.Format(Resource.IDS_LOCATIONS_LOCATION_NOT_EXIST_STATUS);
                MessageBox.Show(message, Resource.IDS_LOCATIONS_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                UpdateStatus(message, selectedSearchLocation);
            }
        }

        /// <summary>
        /// Execurtes once select double click
        /// </summary>
        public void EnableLocationUpdateButtonCommand()
        {
            // On a double click the selected entry is loaded into the input fields and update mode
            // is switched on. Hidden entries switch update mode off instead.
            if (SelectedSearchLocation == null) { return; }
            if ( ! SelectedSearchLocation.Visible ) { IsUpdateMode = false; return; }
            SelectedLocationType = SelectedSearchLocation.GetLocationType();
            InputLocation.Copy(SelectedSearchLocation);
            // The state list is refreshed from the copied country so the state combo box matches
            // the loaded location.
            UpdateStateList();
            IsUpdateMode = true;
        }

        /// <summary>
        /// Show select location action
        /// </summary>
        public void SelectedLocationChangedButtonCommand()
        {
            if (SelectedSearchLocation == null) { return; }
            IsUpdateMode = false;
        }


        private void UpdateStateList()
        {
            // States change only when the country code is a key in StateListAll. Otherwise the
            // previous StateList stays in place.
            if (_inputLocation.Country == null) { return; }
            if (StateListAll != null && StateListAll.ContainsKey(_inputLocation.Country.CountryCode))
                StateList = new ObservableCollection<State>(StateListAll[_inputLocation.Country.CountryCode]);
        }

        /// <summary>
        /// Checks if the given location type has been added to the scope location
        /// </summary>
        /// <param name="type">Location type</param>
        /// <param name="foundLocation">FoundLocation if exits</param>
        /// <returns>True if exists; otherwise false</returns>
        private bool IsLocationTypeExist(LocationTypeOptions? type, ref LocationData foundLocation)
        {
            // The caller must pass foundLocation as null. First throws when nothing matches, the
            // exception is swallowed, and the argument passed in is then returned as is.
            try
            {
                foundLocation = ScopeLocationList.First(location => location.LocationType.Equals(type));
            }
            catch { }
            return foundLocation != null;
        }


        /// <summary>
        /// Creates a location with default values
        /// </summary>
        protected LocationData CreateDefaultLocation() {
            var location = new LocationData() { Country = LocationUtils.DefaultCountry, State = LocationUtils.DefaultState, LocationType = LocationTypeOptions.Install };
            return location;
        }

        /// <summary>
        /// Finds the location in the whole locations
        /// </summary>
        /// <param name="searchLocation">Location to be found</param>
        /// <returns>Location if found; otherwise null</returns>
        private LocationData FoundLocation(LocationData searchLocation)
        {
            if (searchLocation == null) return null;
            try
            {
                // Matching uses LocationData.Equals and not reference identity. No match makes
                // First throw, and that is returned here as null.
                return LocationList.First(location => location.Equals(searchLocation));
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Shows Confirmation message using in MessageBox.
        /// </summary>
        /// <param name="msg">The message that will be shown in the message box</param>
        /// <returns>True if answer was yes; otherwise false</returns>
        protected bool Validate(string msg)
        {
            // Any result other than No counts as confirmation. With YesNo buttons that means Yes.
            return !MessageBox.Show(msg, String.Format(Resource.IDS_LOCATIONS_CAPTION), MessageBoxButtons.YesNo, MessageBoxIcon.Warning).Equals(DialogResult.No);
        }


        /// <summary>
        /// Clears the status area
        /// </summary>
        private void ClearStatus()
        {
            StatusLabel = string.Empty;
            StatusImage = null;
        }

        /// <summary>
        /// Updates the status area with the given message and image.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="location"></param>
        private void UpdateStatus(string message, LocationData location)
        {
            // An empty message or a null location leaves the status area and the log unchanged. A
            // location without a country keeps the previous image.
            if (string.IsNullOrEmpty(message) || location == null) { return; }
            if (location.Country != null)
                StatusImage = location.Country.CountryIcon;
            StatusLabel = message;
            ElterixLogger.Instance.DefaultLogger.WriteInfo(message);
       }
    }
}
