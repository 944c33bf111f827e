/*
 * Backs the discovery settings page by holding one DiscoveryConfiguration and showing its scopes,
 * SNMP and CLI credentials, host-based controller SNMP credentials and REST API keys as observable
 * collections of item view models for the UI to bind to. FillFromConfig rebuilds those collections
 * from a configuration while their CollectionChanged handlers are detached, then reattaches them,
 * so later UI adds and removes are copied into the matching configuration lists. Scalar settings
 * such as ping, CLI concurrency, collection flags and the CLI output folder and prefix are
 * properties whose setters write through to DiscoveryConfig, and most of them also set
 * PocViewModel.ConfigChanged. A configuration can come from a JSON string, from the database or
 * from a generated default, and it must be loaded before most setters run, because they
 * dereference DiscoveryConfig. Custom CLI and SNMP command lists are loaded from JSON files or
 * edited in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using CSAWrapper.Cli;
using DevExpress.Mvvm;
using log4net;
using Microsoft.Win32;
using NDEngine.General;
using NDEngine.Models;
using NDEngine.Utils;
using Newtonsoft.Json;
using NDUIApp.WPF.Utils;
using NDUIApp.WPF.Views;

namespace NDUIApp.WPF.ViewModels
{
    /// <summary>
    /// Implements IDiscoveryPage; PageParams tells the page host which navigation and import/export
    /// buttons to show for this page.
    /// </summary>
    public class DiscoveryPlanEditorViewModel : ViewModelBase, IDiscoveryPage
    {        
        /// <summary>
        /// Selected item of each bound list; each setter raises a change only when the reference
        /// differs and never touches the configuration.
        /// </summary>
        private GenericScopeViewModel _selectedScopeSeedOrRange;
        private SnmpCredentialViewModel _selectedCredentialsSnmp;
        private CliCredentialViewModel _selectedCredentialsCli;
        private HostBasedSnmpCredentialViewModel _selectedMerakiControllerCredentialsSnmp;
        private RestAPIKeyModelViewModel _selectedMerakiRestAPIKey;


        /// <summary>
        /// Starting values, used only until FillFromConfig copies the configuration's own ping
        /// settings through the setters.
        /// </summary>
        private int _pingRetries = 2;
        private int _pingTimeout = 5000;

        /// <summary>
        /// Public backing fields; writing them directly skips both the write-through to
        /// DiscoveryConfig and the change notification that the matching properties perform.
        /// </summary>
        public bool _HandleIPPhones;
        public bool _CollectWiFiInfo;
        public bool _EnablePing;
        public bool _PingFailureContinue;
        public bool _ForceCLI;
        public bool _DownloadConfigFiles;

        /// <summary>
        /// The folder path is kept here even while saving is off; the configuration's copy is null
        /// in that case, as the IsSaveCLIOutput and CLICommandOutputFolderPath setters enforce.
        /// </summary>
        private string cliCommandOutputFolderPath;
        private string cliCommandOutputFilePrefix;
        private bool isSaveCLIOutput;

        private bool _collectConfiguration;
        private bool _collectCsa;

        /// <summary>
        /// Stays 0 at run time until a configuration is loaded; only the design-mode branch in the
        /// constructor gives it a value beforehand.
        /// </summary>
        private int _numConcurrentCLIRequests;

        /// <summary>
        /// InitFromConfigString sets this and then restores the previous value instead of clearing
        /// it, so a load nested inside another load leaves the outer flag unchanged.
        /// </summary>
        internal bool isLoadingConfig;

        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Read in the constructor for PageParams.CanChangeProfile and in InitDefaultConfig, so it
        /// must be set before the view model is created to affect the page buttons.
        /// </summary>
        public static bool AvoidProfileChange { get; set; } //Use it if application uses shared remote discovery machine.

        //This is for easier UI use, DataBinding won't be lost when creating new configs
        public DiscoveryPlanEditorViewModel()
        {
            // The collections are created once and no handlers are attached here;
            // RegisterCollectionEvents runs only at the end of a successful FillFromConfig, so
            // items added before the first load reach no configuration.
            Scopes = new ObservableCollection<GenericScopeViewModel>();
            CredentialsSnmp = new ObservableCollection<SnmpCredentialViewModel>();
            CredentialsCli = new ObservableCollection<CliCredentialViewModel>();
            MerakiControllerCredentialsSnmp = new ObservableCollection<HostBasedSnmpCredentialViewModel>();
            MerakiRestAPIKeys = new ObservableCollection<RestAPIKeyModelViewModel>();

            // The Back button and its text appear only when the start page is not skipped;
            // otherwise the text is null and going back is disabled.
            PageParams = new DiscoveryPageParams
                             {
                                 Title = "Discovery Settings",
                                 CanChangeProfile = !AvoidProfileChange,
                                 CanOpenDiscoveryPanel = false,
                                 CanImportExportSettings = true,
                                 CanGoToNextPage = true,
                                 NextButtonText = "Results",
                                 CanGoToPreviousPage = !LocalAppSetting.NoStartapPage,
                                 BackButtonText = !LocalAppSetting.NoStartapPage? "Back":null
                             };

            // IsInDesignMode comes from the DevExpress ViewModelBase; it gives the designer a
            // visible CLI concurrency value.
            if (IsInDesignMode)
            {
                _numConcurrentCLIRequests = 5;
            }
        }

        /// <summary>
        /// Parses the JSON into a new DiscoveryConfiguration and makes it current through
        /// FillFromConfig, returning true only if both steps succeed. If parsing throws or yields
        /// null (for example the text "null"), FillFromConfig never ran and the old state is
        /// untouched. If parsing succeeds but filling fails, the previous configuration is filled
        /// back in.
        /// </summary>
        public bool InitFromConfigString(string configurationString)
        {
            var bWasLoadingConfig = isLoadingConfig;
            isLoadingConfig = true;
            bool bRetSuccess = false;

            // Captured before FillFromConfig replaces DiscoveryConfig, so the rollback below can
            // restore it.
            var oldConfig = DiscoveryConfig;
            DiscoveryConfiguration loaded = null;

            try
            {
                loaded = JsonConvert.DeserializeObject<DiscoveryConfiguration>(configurationString);
                bRetSuccess = (loaded != null) && FillFromConfig(loaded);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to load configuration from string. <Exception = {0}>", ex);
            }
            
            // Rolls back only when a parsed configuration failed to fill; the return value of this
            // second fill is not checked.
            if ((loaded != null) && !bRetSuccess)
            {
                FillFromConfig(oldConfig);
            }

            isLoadingConfig = bWasLoadingConfig;

            return bRetSuccess;
        }

        /// <summary>
        /// Makes the given object the working configuration by reference, not as a copy, so every
        /// later write-through and collection sync changes that same object. Returns false and logs
        /// on any exception, for example a null SeedInfos, RangeIps, SnmpCredentials or
        /// CliCredentials list, which are enumerated without null checks.
        /// </summary>
        private bool FillFromConfig(DiscoveryConfiguration discoveryConfiguration)
        {
            try
            {
                // Handlers must be off while rebuilding; otherwise each Add below would Insert the
                // model into the configuration list that already contains it, which would
                // duplicate every entry.
                UnregisterCollectionEvents();
                Scopes.Clear();
                CredentialsSnmp.Clear();
                CredentialsCli.Clear();
                MerakiControllerCredentialsSnmp.Clear();
                MerakiRestAPIKeys.Clear();

                // Scopes are gathered in a fixed order, first seeds, then included ranges, then
                // excluded ranges, and only then added to the bound collection.
                var scopesVms = new List<GenericScopeViewModel>();

                DiscoveryConfig = discoveryConfiguration;

                foreach (var singleScopeSeed in DiscoveryConfig.SeedInfos)
                {
                    scopesVms.Add(new ScopeSeedViewModel(singleScopeSeed));
                }

                foreach (var singleScopeRange in DiscoveryConfig.RangeIps)
                {
                    scopesVms.Add(new ScopeRangeViewModel(singleScopeRange));
                }

                // Excluded ranges, controller SNMP credentials and REST API keys may be null in a
                // configuration, so they are skipped rather than enumerated.
                if (DiscoveryConfig.ExcludedRangeIps != null)
                {
                    foreach (var singleScopeRange in DiscoveryConfig.ExcludedRangeIps)
                    {
                        scopesVms.Add(new ScopeRangeViewModel(singleScopeRange) { IsExcludeRange = true });
                    }
                }

                foreach (var scopesVm in scopesVms)
                {
                    Scopes.Add(scopesVm);
                }

                // Notifies the UI to re-read the Scopes property once after refilling;
                // RaisePropertiesChanged is the DevExpress helper.
                RaisePropertiesChanged("Scopes");

                foreach (var snmpCred in DiscoveryConfig.SnmpCredentials)
                {
                    CredentialsSnmp.Add(new SnmpCredentialViewModel(snmpCred));
                };

                foreach (var cliCred in DiscoveryConfig.CliCredentials)
                {
                    CredentialsCli.Add(new CliCredentialViewModel(cliCred));
                }

                if (DiscoveryConfig.SNMPMerakiControllers != null)
                {
                    foreach (var merakiControllerCred in DiscoveryConfig.SNMPMerakiControllers)
                    {
                        MerakiControllerCredentialsSnmp.Add(new HostBasedSnmpCredentialViewModel(merakiControllerCred));
                    }
                }
                if (DiscoveryConfig.MerakiRestAPIKeys != null)
                {
                    foreach (var restAPIKey in DiscoveryConfig.MerakiRestAPIKeys)
                    {
                        MerakiRestAPIKeys.Add(new RestAPIKeyModelViewModel(restAPIKey));
                    }
                }

                RaisePropertiesChanged("HasCLICredentials");
                NotifyAvailableAreas();

                // These go through the property setters, which write back into the configuration
                // just assigned and set ConfigChanged whenever the value differs from what the
                // view held before, so loading usually marks the configuration as changed.
                // EnablePing is the inverse of DisablePing.
                PingRetries = DiscoveryConfig.PingRetries;
                PingTimeout = DiscoveryConfig.PingTimeout;
                NumConcurrentCLIRequests = DiscoveryConfig.NumConcurrentCLIRequests;
                HandleIPPhones = DiscoveryConfig.CollectHttp;
                CollectWiFiInfo = DiscoveryConfig.CollectWiFiInfo;
                EnablePing = !DiscoveryConfig.DisablePing;
                // Refreshes the custom-command indicator for the new configuration; it also sets
                // ConfigChanged.
                NotifyIsCustomCLiCommandsSelected();
                CollectConfiguration = DiscoveryConfig.CollectConfiguration;
                CollectCsa = DiscoveryConfig.CollectCsa;
                PingFailureContinue = DiscoveryConfig.PingFailureContinue;
                ForceCLI = DiscoveryConfig.ForceCLI;
                DownloadConfigFiles = DiscoveryConfig.DownloadConfigFiles;

                // Turns saving of CLI output on only if the stored folder exists on disk;
                // otherwise the folder falls back to the Personal folder, saving is turned off,
                // and the configuration's folder becomes null.
                SetCLIOutputDirectory(DiscoveryConfig.CLICommandOutputFolderPath);
                CLICommandOutputFilePrefix = DiscoveryConfig.CLICommandOutputFilePrefix;

                // The profile is pushed to the shared PocViewModel instance rather than held here.
                PocViewModel.Instance.SelectedProfile = DiscoveryConfig.Profile;

                // Reattached last, so only edits made after the rebuild are copied into the
                // configuration.
                RegisterCollectionEvents();
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
                return false;
            }
        }

        /// <summary>
        /// Must be called exactly once per UnregisterCollectionEvents; registering twice would run
        /// each handler twice and insert every new item twice.
        /// </summary>
        private void RegisterCollectionEvents()
        {
            Scopes.CollectionChanged += OnScopesCollectionChanged;
            CredentialsSnmp.CollectionChanged += OnSnmpCredentialsChanged;
            CredentialsCli.CollectionChanged += OnCliCredentialsChanged;
            MerakiControllerCredentialsSnmp.CollectionChanged += OnMerakiControllerSnmpCredentialsChanged;
            MerakiRestAPIKeys.CollectionChanged+=OnRestAPIKeysChanged;
        }

        /// <summary>
        /// Removing a handler that is not attached is a no-op for .NET events, so this is safe to
        /// call before the first registration.
        /// </summary>
        private void UnregisterCollectionEvents()
        {
            Scopes.CollectionChanged -= OnScopesCollectionChanged;
            CredentialsSnmp.CollectionChanged -= OnSnmpCredentialsChanged;
            CredentialsCli.CollectionChanged -= OnCliCredentialsChanged;
            MerakiControllerCredentialsSnmp.CollectionChanged -= OnMerakiControllerSnmpCredentialsChanged;
            MerakiRestAPIKeys.CollectionChanged-=OnRestAPIKeysChanged;
        }

        /// <summary>
        /// Builds a fresh configuration with a seed at the default gateway (only if one is found)
        /// and one SNMP credential built from 2 and "public". A locked profile also forces the
        /// Custom profile with configuration and CSA collection on. With saveConfig false, which is
        /// how LoadAndSetConfigFromDb calls it, the database is left untouched. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        public void InitDefaultConfig(bool saveConfig = true)
        {
            try
            {
                var discoveryPlan = new DiscoveryConfiguration();
                var defaultGateway = IpUtils.GetDefaultGateway();
                if (defaultGateway != null)
                {
                    discoveryPlan.SeedInfos.Add(new ScopeSeedModel(defaultGateway.ToString(), 2));
                }
                discoveryPlan.SnmpCredentials.Add(new SnmpCredentialModel(2, "public"));
                
                if (AvoidProfileChange) //We are in NDA Demo or other secured delivered application
                {
                    discoveryPlan.Profile = Profiles.Custom;
                    discoveryPlan.CollectConfiguration = true;
                    discoveryPlan.CollectCsa = true;
                }
                
                FillFromConfig(discoveryPlan);

                if (saveConfig)
                {
                    discoveryPlan.SaveConfigToDb();
                    // Cleared after saving because the setters run by FillFromConfig have just set
                    // it to true.
                    PocViewModel.ConfigChanged = false;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Mirrors a single added or removed scope into the configuration list it belongs to. Only
        /// the first item of an Add or Remove event is handled. Move, Replace and Reset (including
        /// Clear on Scopes while handlers are attached) leave the configuration unchanged.
        /// </summary>
        private void OnScopesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    var newItems = e.NewItems[0] as GenericScopeViewModel;
                    var collection = sender as ObservableCollection<GenericScopeViewModel>;
                    if (collection == null || newItems == null)
                    {
                        return;
                    }

                    // The insert index counts only the items before the new one that share its
                    // ItemGroupIndex. For example, with [seedA, seedB, rangeX, newSeed], where the
                    // seeds share a group and rangeX does not, the loop counts 2 and newSeed goes
                    // to SeedInfos[2].
                    int positionInDiscoveryConfig = 0;
                    for (int elementIndex = 0; elementIndex < collection.Count(); elementIndex++)
                    {
                        var curScopeVm = collection.ElementAt(elementIndex);
                        if (curScopeVm == newItems)
                        {
                            break;
                        }
                        if (curScopeVm.ItemGroupIndex == newItems.ItemGroupIndex)
                        {
                            positionInDiscoveryConfig++;
                        }
                    }

                    var newItemAsScopeSeed = e.NewItems[0] as ScopeSeedViewModel;
                    if (newItemAsScopeSeed != null)
                    {
                        DiscoveryConfig.SeedInfos.Insert(positionInDiscoveryConfig, newItemAsScopeSeed._scopeSeedModel);
                    }
                    else
                    {
                        var newItemAsScopeRange = e.NewItems[0] as ScopeRangeViewModel;
                        if (newItemAsScopeRange != null)
                        {
                            if (newItemAsScopeRange.IsExcludeRange)
                            {
                                // The excluded list may be null in a loaded configuration, so it
                                // is created the first time an excluded range is added.
                                if (DiscoveryConfig.ExcludedRangeIps == null)
                                {
                                    DiscoveryConfig.ExcludedRangeIps = new List<ScopeRangeModel>();
                                }
                                DiscoveryConfig.ExcludedRangeIps.Insert(positionInDiscoveryConfig, newItemAsScopeRange._scopeRangeModel);
                            }
                            else
                            {
                                DiscoveryConfig.RangeIps.Insert(positionInDiscoveryConfig, newItemAsScopeRange._scopeRangeModel);
                            }
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    // Removal finds the model by reference, so it relies on the view model
                    // wrapping the same object that is in the configuration list.
                    var removedItemAsScopeSeed = e.OldItems[0] as ScopeSeedViewModel;
                    if (removedItemAsScopeSeed != null)
                    {
                        DiscoveryConfig.SeedInfos.Remove(removedItemAsScopeSeed._scopeSeedModel);
                    }
                    else
                    {
                        var removedItemAsScopeRange = e.OldItems[0] as ScopeRangeViewModel;
                        if (removedItemAsScopeRange != null)
                        {
                            if (removedItemAsScopeRange.IsExcludeRange)
                            {
                                DiscoveryConfig.ExcludedRangeIps.Remove(removedItemAsScopeRange._scopeRangeModel);
                            }
                            else
                            {
                                DiscoveryConfig.RangeIps.Remove(removedItemAsScopeRange._scopeRangeModel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }

            NotifyAvailableAreas();
        }

        /// <summary>
        /// Uses NewStartingIndex directly because FillFromConfig fills CredentialsSnmp in the same
        /// order as SnmpCredentials, and this handler keeps the two aligned. For example, appending
        /// to a 3-item collection gives index 3, which appends to the list. There is no try/catch
        /// here, so an Insert failure reaches the code that changed the collection.
        /// </summary>
        private void OnSnmpCredentialsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var newItems = e.NewItems[0] as SnmpCredentialViewModel;
                if (newItems != null)
                {
                    DiscoveryConfig.SnmpCredentials.Insert(e.NewStartingIndex, newItems._snmpCredentialModel);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var removedItem = e.OldItems[0] as SnmpCredentialViewModel;
                if (removedItem != null)
                {
                    DiscoveryConfig.SnmpCredentials.Remove(removedItem._snmpCredentialModel);
                }
            }

            NotifyAvailableAreas();
        }

        /// <summary>
        /// Same index-aligned sync for the controller SNMP credentials; a model that is not a
        /// HostBasedSnmpCredentialModel is not stored, and the list is created on first add if the
        /// configuration has none.
        /// </summary>
        private void OnMerakiControllerSnmpCredentialsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var newItems = e.NewItems[0] as HostBasedSnmpCredentialViewModel;
                var newItemsModel =  newItems._snmpCredentialModel as HostBasedSnmpCredentialModel;
                if (newItemsModel != null)
                {
                    if (DiscoveryConfig.SNMPMerakiControllers == null)
                    {
                        DiscoveryConfig.SNMPMerakiControllers = new List<HostBasedSnmpCredentialModel>();
                    }
                    DiscoveryConfig.SNMPMerakiControllers.Insert(e.NewStartingIndex, newItemsModel);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var removedItem = e.OldItems[0] as HostBasedSnmpCredentialViewModel;
                var removedItemModel = removedItem._snmpCredentialModel as HostBasedSnmpCredentialModel;
                if (removedItemModel != null)
                {
                    DiscoveryConfig.SNMPMerakiControllers.Remove(removedItemModel);
                }
            }

            NotifyAvailableAreas();
        }

        /// <summary>
        /// Same index-aligned sync for the REST API keys, creating the configuration list on first
        /// add; an item whose model is null is ignored.
        /// </summary>
        private void OnRestAPIKeysChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var newItems = e.NewItems[0] as RestAPIKeyModelViewModel;
                var newItemsModel = newItems._restAPIKeyModel;
                if (newItemsModel != null)
                {
                    if (DiscoveryConfig.MerakiRestAPIKeys == null)
                    {
                        DiscoveryConfig.MerakiRestAPIKeys = new List<RestAPIKeyModel>();
                    }
                    DiscoveryConfig.MerakiRestAPIKeys.Insert(e.NewStartingIndex, newItemsModel);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var removedItem = e.OldItems[0] as RestAPIKeyModelViewModel;
                var removedItemModel = removedItem._restAPIKeyModel;
                if (removedItemModel != null)
                {
                    DiscoveryConfig.MerakiRestAPIKeys.Remove(removedItemModel);
                }
            }

            NotifyAvailableAreas();
        }

        /// <summary>
        /// Reads the configuration's list, not the bound collection, and is false when no
        /// configuration is loaded yet.
        /// </summary>
        public bool HasCLICredentials => DiscoveryConfig?.CliCredentials != null && DiscoveryConfig.CliCredentials.Any();

        /// <summary>
        /// Same index-aligned sync for CLI credentials; afterwards only HasCLICredentials is
        /// refreshed, not the area flags.
        /// </summary>
        private void OnCliCredentialsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var newItem = e.NewItems[0] as CliCredentialViewModel;
                if (newItem != null)
                {
                    DiscoveryConfig.CliCredentials.Insert(e.NewStartingIndex, newItem.CliCredentialModel);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var removedItem = e.OldItems[0] as CliCredentialViewModel;
                if (removedItem != null)
                {
                    DiscoveryConfig.CliCredentials.Remove(removedItem.CliCredentialModel);
                }
            }

            RaisePropertiesChanged("HasCLICredentials");
        }

        /// <summary>
        /// Null until the first FillFromConfig; every setter below that writes to it without a null
        /// check throws if used before then.
        /// </summary>
        public DiscoveryConfiguration DiscoveryConfig { get; set; }

        /// <summary>
        /// Write-through pattern used by the scalar settings: store the value, notify, copy it into
        /// DiscoveryConfig and mark the configuration changed, all only when the value differs. The
        /// value is stored as given; no range is enforced here.
        /// </summary>
        public int PingRetries
        {
            get { return _pingRetries; }
            set
            {
                if (_pingRetries != value)
                {
                    _pingRetries = value;
                    RaisePropertyChanged("PingRetries");
                    DiscoveryConfig.PingRetries = PingRetries;
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public int PingTimeout
        {
            get { return _pingTimeout; }
            set
            {
                if (_pingTimeout != value)
                {
                    _pingTimeout = value;
                    RaisePropertyChanged("PingTimeout");
                    DiscoveryConfig.PingTimeout = PingTimeout;
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public int NumConcurrentCLIRequests
        {
            get => _numConcurrentCLIRequests;
            set
            {
                if (value != _numConcurrentCLIRequests)
                {
                    _numConcurrentCLIRequests = value;
                    RaisePropertyChanged("NumConcurrentCLIRequests");
                    DiscoveryConfig.NumConcurrentCLIRequests = _numConcurrentCLIRequests;
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public bool HandleIPPhones
        {
            get { return _HandleIPPhones; }
            set
            {
                if (_HandleIPPhones != value)
                {
                    _HandleIPPhones = value;
                    DiscoveryConfig.CollectHttp = _HandleIPPhones;
                    RaisePropertyChanged("HandleIPPhones");
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public bool CollectWiFiInfo
        {
            get { return _CollectWiFiInfo; }
            set
            {
                if (_CollectWiFiInfo != value)
                {
                    _CollectWiFiInfo = value;
                    DiscoveryConfig.CollectWiFiInfo = _CollectWiFiInfo;
                    RaisePropertyChanged("CollectWiFiInfo");
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        /// <summary>
        /// Shown to the UI as enabled but stored inverted, so true here saves DisablePing = false.
        /// </summary>
        public bool EnablePing
        {
            get { return _EnablePing; }
            set
            {
                if (_EnablePing != value)
                {
                    _EnablePing = value;
                    DiscoveryConfig.DisablePing = !_EnablePing;
                    RaisePropertiesChanged("EnablePing");                  
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public bool PingFailureContinue
        {
            get { return _PingFailureContinue; }
            set
            {
                if (_PingFailureContinue != value)
                {
                    _PingFailureContinue = value;
                    DiscoveryConfig.PingFailureContinue = _PingFailureContinue;
                    RaisePropertiesChanged("PingFailureContinue");
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public bool ForceCLI
        {
            get { return _ForceCLI; }
            set
            {
                if (_ForceCLI != value)
                {
                    _ForceCLI = value;
                    DiscoveryConfig.ForceCLI = _ForceCLI;
                    RaisePropertiesChanged("ForceCLI");
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public bool DownloadConfigFiles
        {
            get { return _DownloadConfigFiles; }
            set
            {
                if (_DownloadConfigFiles != value)
                {
                    _DownloadConfigFiles = value;
                    DiscoveryConfig.DownloadConfigFiles = _DownloadConfigFiles;
                    RaisePropertiesChanged("DownloadConfigFiles");
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        /// <summary>
        /// The configuration receives the path only while saving is on and null otherwise; unlike
        /// IsSaveCLIOutput, this setter does not check that the directory exists.
        /// </summary>
        public string CLICommandOutputFolderPath
        {
            get => cliCommandOutputFolderPath;
            set
            {
                if (value != cliCommandOutputFolderPath)
                {
                    cliCommandOutputFolderPath = value;
                    DiscoveryConfig.CLICommandOutputFolderPath = IsSaveCLIOutput ? CLICommandOutputFolderPath : null;
                    RaisePropertiesChanged(nameof(CLICommandOutputFolderPath));
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public string CLICommandOutputFilePrefix
        {
            get => cliCommandOutputFilePrefix;
            set
            {
                if (value != cliCommandOutputFilePrefix)
                {
                    cliCommandOutputFilePrefix = value;
                    DiscoveryConfig.CLICommandOutputFilePrefix = cliCommandOutputFilePrefix;
                    RaisePropertiesChanged(nameof(CLICommandOutputFilePrefix));
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        /// <summary>
        /// Turning saving on copies the folder into the configuration only if it is non-empty and
        /// exists, for example a missing folder yields null. Turning it off always writes null.
        /// This setter does not set ConfigChanged.
        /// </summary>
        public bool IsSaveCLIOutput
        {
            get => isSaveCLIOutput;
            set
            {
                if (value != isSaveCLIOutput)
                {
                    isSaveCLIOutput = value;
                    DiscoveryConfig.CLICommandOutputFolderPath =
                    IsSaveCLIOutput &&
                    !string.IsNullOrEmpty(CLICommandOutputFolderPath) &&
                    Directory.Exists(CLICommandOutputFolderPath) ? CLICommandOutputFolderPath : null;
                    RaisePropertiesChanged(nameof(IsSaveCLIOutput));
                }
            }
        }

        /// <summary>
        /// The folder is set before the flag, so the flag's setter sees the new path. For example,
        /// with saving off and an existing folder, the first line writes null to the configuration
        /// and the second line then writes the folder.
        /// </summary>
        public void SetCLIOutputDirectory(string directoryPath)
        {
            if (!string.IsNullOrEmpty(directoryPath) && Directory.Exists(directoryPath))
            {
                CLICommandOutputFolderPath = directoryPath;
                IsSaveCLIOutput = true;
            }
            else
            {
                CLICommandOutputFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                IsSaveCLIOutput = false;
            }            
        }


        /// <summary>
        /// Lets the user choose a *.cli.json file and replaces the configuration's CliCommandsList
        /// with its contents; a cancelled dialog changes nothing. The file is read and parsed
        /// before the list is cleared, so a read or parse exception propagates and leaves the old
        /// list in place, while a file that parses to null leaves the list empty.
        /// </summary>
        public void LoadCLICommandsFromFile()
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Custom CLI Commands Files|*.cli.json",
                Title = "Load Custom  CLI Commands File",
                CheckFileExists = true,
                InitialDirectory = LocalAppSetting.InitialCLiCommandsDirectory
            };

            var result = dialog.ShowDialog(ContainerVM?.CurWindow);
            if (result==true)
            {
                var cliCommandsFile = dialog.FileName;
                // Remembers the chosen folder so the next dialog opens there.
                LocalAppSetting.InitialCLiCommandsDirectory = Path.GetDirectoryName(cliCommandsFile);
                var commands =
                    JsonConvert.DeserializeObject<List<CliCommand>>(File.ReadAllText(cliCommandsFile));

                DiscoveryConfig.CliCommandsList.Clear();
                if (commands != null)
                {
                    foreach (var cmd in commands)
                    {
                        DiscoveryConfig.CliCommandsList.Add(cmd);
                    }
                }
                NotifyIsCustomCLiCommandsSelected();
            }
        }

        /// <summary>
        /// Opens the modal command editor on the current configuration; CliCommandsViewModel.Update
        /// is applied only when the dialog returns true, not when it is cancelled or closed without
        /// a result.
        /// </summary>
        public void InvokeCLICommandSetDialog()
        {
            var cliCommandsVM = new CliCommandsViewModel(DiscoveryConfig);
            CliCommandsView cliDialog = new CliCommandsView() { DataContext = cliCommandsVM, Owner = ContainerVM?.CurWindow };

            cliDialog.ShowDialog();

            if (cliDialog.DialogResult.HasValue)
            {
                if (cliDialog.DialogResult.Value)
                {
                    cliCommandsVM.Update(DiscoveryConfig);
                    NotifyIsCustomCLiCommandsSelected();
                }
            }
        }

        /// <summary>
        /// SNMP counterpart of LoadCLICommandsFromFile for *.SNMP.json files, with the same order
        /// of parse before clear and the same handling of a null result.
        /// </summary>
        public void LoadSNMPCommandsFromFile()
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Custom SNMP Commands Files|*.SNMP.json",
                Title = "Load Custom  SNMP Commands File",
                CheckFileExists = true,
                InitialDirectory = LocalAppSetting.InitialSNMPCommandsDirectory
            };

            var result = dialog.ShowDialog(ContainerVM?.CurWindow);
            if (result == true)
            {
                var snmpCommandsFile = dialog.FileName;
                LocalAppSetting.InitialSNMPCommandsDirectory = Path.GetDirectoryName(snmpCommandsFile);

                var commands =
                    JsonConvert.DeserializeObject<List<SNMPCommand>>(File.ReadAllText(snmpCommandsFile));

                DiscoveryConfig.SNMPCommandsList.Clear();
                if (commands != null)
                {
                    foreach (var cmd in commands)
                    {
                        DiscoveryConfig.SNMPCommandsList.Add(cmd);
                    }
                }
                NotifyIsCustomSNMPCommandsSelected();
            }
        }


        /// <summary>
        /// True whenever custom CLI commands are listed. With none listed, it is true only when
        /// system commands to store exist and the configuration holds an output folder, which it
        /// does only while saving is on. For example, an empty list with 3 system commands and
        /// saving off gives false.
        /// </summary>
        public bool IsCustomCLiCommandsSelected
        {
            get
            {
                var commandsListToRetrieve = DiscoveryConfig?.CliCommandsList;
                var commandsToStore = DiscoveryConfig?.CLISystemCommandsToStore;
                if ((commandsListToRetrieve == null) || !commandsListToRetrieve.Any())
                {
                    if ((commandsToStore != null) && commandsToStore.Any())
                    {
                        //Ask only system commands while saving to some directory
                        return !string.IsNullOrEmpty(DiscoveryConfig?.CLICommandOutputFolderPath);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    //For a while there is no option to select which commands to store.
                    return true;
                }               
            }
        }

        /// <summary>
        /// True only when the configuration has at least one custom SNMP command; false when no
        /// configuration is loaded.
        /// </summary>
        public bool IsCustomSNMPCommandsSelected
        {
            get
            {
                var commandsList = DiscoveryConfig?.SNMPCommandsList;
                return commandsList != null && commandsList.Any();
            }
        }

        /// <summary>
        /// Both notifiers also mark the configuration changed, so callers use them right after
        /// altering a command list.
        /// </summary>
        public void NotifyIsCustomCLiCommandsSelected()
        {
            RaisePropertyChanged("IsCustomCLiCommandsSelected");
            PocViewModel.ConfigChanged = true;
        }

        public void NotifyIsCustomSNMPCommandsSelected()
        {
            RaisePropertyChanged("IsCustomSNMPCommandsSelected");
            PocViewModel.ConfigChanged = true;
        }

        /// <summary>
        /// These collection instances carry the sync handlers; assigning a new collection leaves it
        /// unsynchronised until FillFromConfig registers handlers on it.
        /// </summary>
        public ObservableCollection<GenericScopeViewModel> Scopes { get; set; }
        public ObservableCollection<SnmpCredentialViewModel> CredentialsSnmp { get; set; }
        public ObservableCollection<CliCredentialViewModel> CredentialsCli { get; set; }
        public ObservableCollection<HostBasedSnmpCredentialViewModel> MerakiControllerCredentialsSnmp { get; set; }
        public ObservableCollection<RestAPIKeyModelViewModel> MerakiRestAPIKeys { get; set; }

        public GenericScopeViewModel SelectedScopeSeedOrRange
        {
            get { return _selectedScopeSeedOrRange; }
            set
            {
                if (_selectedScopeSeedOrRange != value)
                {
                    _selectedScopeSeedOrRange = value;
                    RaisePropertyChanged("SelectedScopeSeedOrRange");
                }
            }
        }
        
        public SnmpCredentialViewModel SelectedCredentialsSnmp
        {
            get { return _selectedCredentialsSnmp; }
            set
            {
                if (_selectedCredentialsSnmp != value)
                {
                    _selectedCredentialsSnmp = value;
                    RaisePropertyChanged("SelectedCredentialsSnmp");
                }
            }
        }

        public HostBasedSnmpCredentialViewModel SelectedMerakiControllerCredentialsSnmp
        {
            get
            {
                return _selectedMerakiControllerCredentialsSnmp;
            }
            set
            {
                if (_selectedMerakiControllerCredentialsSnmp != value)
                {
                    _selectedMerakiControllerCredentialsSnmp = value;
                    RaisePropertiesChanged("SelectedMerakiControllerCredentialsSnmp");
                }
            }
        }

        public RestAPIKeyModelViewModel SelectedMerakiRestAPIKey
        {
            get { return _selectedMerakiRestAPIKey; }
            set
            {
                if (value != _selectedMerakiRestAPIKey)
                {
                    _selectedMerakiRestAPIKey = value;
                    RaisePropertiesChanged("SelectedMerakiRestAPIKey");
                }
            }
        }

        public CliCredentialViewModel SelectedCredentialsCli
        {
            get { return _selectedCredentialsCli; }
            set
            {
                if (_selectedCredentialsCli != value)
                {
                    _selectedCredentialsCli = value;
                    RaisePropertyChanged("SelectedCredentialsCli");
                }
            }
        }

        public DiscoveryPageParams PageParams { get; set; }

        //Collect Configuration
        public bool CollectConfiguration
        {
            get { return _collectConfiguration; }
            set
            {
                if (_collectConfiguration != value)
                {
                    _collectConfiguration = value;
                    RaisePropertyChanged("CollectConfiguration");
                    if (DiscoveryConfig != null)
                    {
                        DiscoveryConfig.CollectConfiguration = _collectConfiguration;
                    }
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        //Collect csa
        public bool CollectCsa
        {
            get { return _collectCsa; }
            set
            {
                if (_collectCsa != value)
                {
                    _collectCsa = value;
                    RaisePropertyChanged("CollectCsa");
                    if (DiscoveryConfig != null)
                    {
                        DiscoveryConfig.CollectCsa = _collectCsa;
                    }
                    NotifyNoItemsCLICredentialText();
                    PocViewModel.ConfigChanged = true;
                }
            }
        }

        public void NotifyNoItemsCLICredentialText()
        {
            RaisePropertiesChanged("NoItemsCLICredentialText");
            RaisePropertiesChanged("NoItemsSNMPCredentialText");
        }

        /// <summary>
        /// Mandatory wording for CLI credentials is used only while CSA collection is on.
        /// </summary>
        public string NoItemsCLICredentialText
        {
            get
            {
                return !CollectCsa
                    ? "Valid Telnet/ SSH credentials are required for more precise inventory analysis"
                    : $"Valid Telnet/ SSH credentials are mandatory for collecting {LocalAppSetting.GetExternalSystemName()} and required for more precise inventory analysis";
            }
        }

        /// <summary>
        /// Mandatory wording for SNMP credentials is used only when CSA collection is on and
        /// CliState.HasCLIDiData is false.
        /// </summary>
        public string NoItemsSNMPCredentialText
        {
            get
            {
                return !CollectCsa || CliState.HasCLIDiData
                    ? "Valid SNMP credentials are required for the tree inventory structure discovery"
                    : $"Valid SNMP credentials are mandatory for collecting {LocalAppSetting.GetExternalSystemName()} are required for the tree inventory structure discovery";
            }
        }

        public string ExternalSystemName => LocalAppSetting.GetExternalSystemName();

        /// <summary>
        /// True when at least one scope item has IsMandatyory set; it is refreshed through
        /// NotifyAvailableAreas on scope and credential changes.
        /// </summary>
        public bool AvailableArea2
        {
            get
            {
                return Scopes != null && Scopes.Any(cur => cur.IsMandatyory);
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is (area 2 and any SNMP credential) or
        /// any CLI credential. For example, no scopes and one CLI credential gives true.
        /// </summary>
        public bool AvailableArea3
        {
            get
            {
                return
                    AvailableArea2 && CredentialsSnmp != null && CredentialsSnmp.Any() ||
                    CredentialsCli != null && CredentialsCli.Any();
            }
        }

        public void NotifyAvailableAreas()
        {
            RaisePropertiesChanged("AvailableArea2");
            RaisePropertiesChanged("AvailableArea3");
        }

        /// <summary>
        /// Chooses one of two fixed labels according to CliState.HasCLIDiData.
        /// </summary>
        public string CollectCSATest
        {
            get
            {
                if (!CliState.HasCLIDiData)
                {
                    return ". Cisco Smart Advisor Info";
                }
                else
                {
                    return ". CALTEVEX Info";
                }
            }
        }

        /// <summary>
        /// Set by the containing view model and used as the owner of the dialogs; when it is null,
        /// dialogs open with no owner.
        /// </summary>
        public PocViewModel ContainerVM { get;  internal set; }

        /// <summary>
        /// Returns true only when the database load and the fill both succeed. Otherwise a default
        /// configuration is filled in without saving and false is returned. If LoadFromDb throws,
        /// the exception is logged, no default is applied, and false is returned.
        /// </summary>
        public bool LoadAndSetConfigFromDb()
        {
            bool ret = false;
            try
            {                 
                var loaded = new DiscoveryConfiguration();

                if (loaded.LoadFromDb())
                {
                    if (FillFromConfig(loaded))
                    {
                        ret = true;
                    }
                }
                if (!ret)
                {
                    InitDefaultConfig(false);
                }

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }

            return ret;
        }

        /// <summary>
        /// Replaces only the seeds and included ranges, not excluded ranges or credentials, with
        /// one IPToIP range per device holding just its IP as RangeStart. It then refills the view
        /// from the same configuration object, and since handlers are detached during the refill,
        /// no entry is duplicated.
        /// </summary>
        public void ReplaceScopesList(ObservableCollection<Device> reDiscoveryDevicesList)
        {
            DiscoveryConfig.RangeIps.Clear();
            DiscoveryConfig.SeedInfos.Clear();

            foreach (var device in reDiscoveryDevicesList)
            {
                var scopeRange = new ScopeRangeModel(ScopeRangeType.IPToIP)
                {
                    RangeStart = device.IP,
                };
                DiscoveryConfig.RangeIps.Add(scopeRange);
            }

            FillFromConfig(DiscoveryConfig);
        }

        /// <summary>
        /// Adds imported rows straight to the configuration's excluded or included range list, each
        /// produced by Generate(null) and appended at the end, then rebuilds the bound collections
        /// with FillFromConfig. A null or empty list is logged and ignored.
        /// </summary>
        public void AddMultipleRanges(ObservableCollection<ImportRangeRowData> rangesList, bool bExcluded)
        {
            if (rangesList == null || !rangesList.Any())
            {
                _log.InfoFormat("Ranges list is empty - skipping adding new ranges to scopes list.");
                return;
            }
            
            foreach (var rangeData in rangesList)
            {
                var scopeRangeModel = rangeData.Generate(null);
                if (rangeData != null)
                {
                    if (bExcluded)
                    {
                        DiscoveryConfig.ExcludedRangeIps.Add(scopeRangeModel);
                    }
                    else
                    {
                        DiscoveryConfig.RangeIps.Add(scopeRangeModel);
                    }
                }
            }

            FillFromConfig(DiscoveryConfig);
        }
    }
}
