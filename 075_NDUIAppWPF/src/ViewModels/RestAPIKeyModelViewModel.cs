/*
 * Edits one Meraki REST API key record: the view model copies the key, retries, timeout and
 * organization limit settings from a RestAPIKeyModel into bindable properties, lets the user
 * change and verify them, and writes them back on save. Verification passes the current key to
 * MerakiAPIDiscoveryNode.GetOrganizationsAsync and rebuilds Organizations from the returned JSON,
 * carrying earlier selections over by name. Each OrganizationNameFilter points back to this view
 * model, so toggling it refreshes ApplyAllButtonPathState and deleting it removes it from the
 * list. A successful save raises ItemDone, and so does a cancel after reloading from the model.
 */
namespace NDUIApp.WPF.ViewModels
{
    using DevExpress.Mvvm;
    using NDEngine.Cloud.Meraki;
    using NDEngine.Cloud.Meraki.Contracts;
    using NDEngine.Models;
    using NDEngine.Utils;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    public class RestAPIKeyModelViewModel : ViewModelBaseWithErrorNitification, IReorderListItem
    {
        /// <summary>
        /// LoadFromModel reads this model and SaveToModel writes it; between those calls edits live
        /// only in the fields below.
        /// </summary>
        internal RestAPIKeyModel _restAPIKeyModel;
        private string _apiKey;
        private int _retries;
        private int _timeout;
        private bool _limitForOrganizations;
        private ObservableCollection<OrganizationNameFilter> _organizationFilterKeywords;
        /// <summary>
        /// Starts as Unverified, the enum's zero value, which is what lets PrepareForOpen start the
        /// first verification.
        /// </summary>
        private APIKeyStatusType _apiKeyStatus;

        public APIKeyStatusType APIKeyStatus
        {
            get { return this._apiKeyStatus; }
            set
            {
                if (value != this._apiKeyStatus)
                {
                    this._apiKeyStatus = value;
                    this.RaisePropertiesChanged(nameof(APIKeyStatus));
                }
            }
        }

        public override string Caption => "Application Key";

        public DelegateCommand VerifyAPIKeyCommand { get; private set; }

        /// <summary>
        /// Async void: callers such as the command and PrepareForOpen return before the request
        /// finishes, and any exception is caught and logged here.
        /// </summary>
        public async void VerifyAPIKey()
        {
            this.APIKeyStatus = APIKeyStatusType.Verifing;
            // The key is captured so that a result arriving after the user has edited the key can
            // be recognised as stale.
            var apiKey = this.APIKey;
            try
            {
                var organizations = await MerakiAPIDiscoveryNode.GetOrganizationsAsync(apiKey);
                // The key changed while the request was in flight; the APIKey setter has already
                // set Unverified, so this result is dropped.
                if (apiKey != this.APIKey)
                    return;

                if (organizations.Status)
                {
                    // Only the name of each returned organization header is used below.
                    var newitems = JsonConvert.DeserializeObject<List<OrganizationHeader>>(organizations.Response);
                    // The current entries are copied before Clear so their selections can still be
                    // consulted while the new list is built.
                    List<OrganizationNameFilter> existingList = new List<OrganizationNameFilter>();
                    existingList.AddRange(this.Organizations);

                    this.Organizations.Clear();
                    foreach (var item in newitems)
                    {
                        // With no earlier entries every organization takes DefaultSelectedStatus
                        // (true); otherwise an organization is selected only if an earlier
                        // selected entry had the same name ignoring case, e.g. earlier selected
                        // "Org A" keeps new "ORG A" selected, while a name not seen before comes
                        // in unselected.
                        this.Organizations.Add(new OrganizationNameFilter()
                        {
                            container = this,
                            FromAPI = true,
                            OrganizationName = item.name,
                            Selected = (!existingList.Any() && DefaultSelectedStatus) || existingList.Any(c => c.Selected && c.OrganizationName.Equals(item.name, StringComparison.InvariantCultureIgnoreCase))
                        });
                    }
                    this.APIKeyStatus = APIKeyStatusType.Verified;
                    return;
                }
                else if (organizations.Response != null && organizations.Response.ToLower().Contains("invalid api key"))
                {
                    // The failure text is lower-cased first, so any casing of "invalid api key" is
                    // matched.
                    this.APIKeyStatus = APIKeyStatusType.VerifyFailedInvalidAPIKey;
                    return;
                }
            }
            catch (Exception ex) { _log.Error(ex.ToString()); }
            // Any other outcome, a failed status without that text or an exception, is reported as
            // a connectivity failure, again only if the key is still the one tested.
            if (apiKey == this.APIKey)
                this.APIKeyStatus = APIKeyStatusType.VerifyFailedConnectivity;
        }

        public string TextToDisplay
        {
            get
            {
                // Built from the _apiKey field, not the model; SaveToModel raises the change for
                // it after writing the model.
                return this._apiKey.GetAPIKeyDisplaly();
            }
        }

        /// <summary>
        /// LoadFromModel runs before the commands exist; verification is enabled only while APIKey
        /// is non-empty.
        /// </summary>
        public RestAPIKeyModelViewModel(RestAPIKeyModel restAPIKeyModel)
        {
            this._restAPIKeyModel = restAPIKeyModel;
            this.LoadFromModel();
            this.SaveCommand = new DelegateCommand(OnSaveCommand);
            this.CancelCommand = new DelegateCommand(OnCancelCommand);
            this.VerifyAPIKeyCommand = new DelegateCommand(this.VerifyAPIKey, () => !string.IsNullOrEmpty(this.APIKey));
            // ApplyAll toggles as a group: if any organization is selected it clears all,
            // otherwise it selects all, e.g. three entries with one selected all become
            // unselected.
            this.ApplyAllCommand = new DelegateCommand(() => this.ApplyAll(!(this.Organizations != null && this.Organizations.Any(cur => cur.Selected))),
                () => true);
        }

        #region [  Reorder Support  ]

        /// <summary>
        /// Raised with null arguments after a successful save and with CancelEventArgs(true) after
        /// a cancel.
        /// </summary>
        public event EventHandler ItemDone;

        #endregion

        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        public void LoadFromModel()
        {
            // Setting APIKey resets the status to Unverified whenever the stored key differs, so
            // the Verified test below holds only for an unchanged, already verified key.
            this.APIKey = _restAPIKeyModel.GetAPIKey();
            this.Retries = _restAPIKeyModel.Retries;
            this.Timeout = _restAPIKeyModel.Timeout;
            this.LimitForOrganizations = this._restAPIKeyModel.LimitForOrganizations;

            // A verified list is reused so organizations from the API stay visible; otherwise the
            // list is rebuilt from the saved names only.
            List<OrganizationNameFilter> newItems = this.APIKeyStatus == APIKeyStatusType.Verified && this.Organizations != null ? new List<OrganizationNameFilter>(this.Organizations) : new List<OrganizationNameFilter>();

            if (newItems != null && newItems.Any())
            {
                // Selection is taken from the saved limit list ignoring case; an empty or null
                // saved list selects every entry through DefaultSelectedStatus.
                this.Organizations = new ObservableCollection<OrganizationNameFilter>(newItems.Select(c => new OrganizationNameFilter()
                {
                    container = this,
                    FromAPI = c.FromAPI,
                    OrganizationName = c.OrganizationName,
                    Selected = _restAPIKeyModel.LimitOrganizationsList != null && _restAPIKeyModel.LimitOrganizationsList.Any() ?
                                    _restAPIKeyModel.LimitOrganizationsList.Any(c1 => c1.Equals(c.OrganizationName, StringComparison.InvariantCultureIgnoreCase)) :
                                    DefaultSelectedStatus
                }));
            }
            else
            {
                // Saved names become selected entries with FromAPI false; empty names are dropped
                // and duplicates removed by case-sensitive Distinct.
                this.Organizations = _restAPIKeyModel.LimitOrganizationsList != null ? new ObservableCollection<OrganizationNameFilter>(
                _restAPIKeyModel.LimitOrganizationsList.Where(c => !string.IsNullOrEmpty(c)).Distinct().Select(c => new OrganizationNameFilter { OrganizationName = c, container = this, Selected = true })) : new ObservableCollection<OrganizationNameFilter>();
            }
            // Gives entries added to this collection elsewhere a container, so their selection and
            // delete commands reach this view model; only the first new item of each Add is
            // handled.
            this.Organizations.CollectionChanged += (object val, NotifyCollectionChangedEventArgs e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && e?.NewItems[0] != null)
                {
                    (e.NewItems[0] as OrganizationNameFilter).container = this;
                }
            };
            this.ValidateAll();
        }

        /// <summary>
        /// Nothing is saved while validation errors remain, so an empty key never reaches the
        /// model.
        /// </summary>
        public void OnSaveCommand()
        {
            // Nothing is saved while validation errors remain.
            if (this._errors.Count > 0)
            {
                return;
            }
            // The global change flag is set before SaveToModel; IsNewItem is cleared even when
            // ItemDone is not raised.
            PocViewModel.ConfigChanged = true;
            if (this.SaveToModel())
            {
                this.ItemDone?.Invoke(this, null);
            }
            IsNewItem = false;
        }

        public void OnCancelCommand()
        {
            this.LoadFromModel();
            this.ItemDone?.Invoke(this, new CancelEventArgs(true));
        }

        public bool SaveToModel()
        {
            // The key is written from the backing field, the same value the APIKey property
            // returns.
            this._restAPIKeyModel.SetAPIKey(this._apiKey);
            this._restAPIKeyModel.Retries = this.Retries;
            this._restAPIKeyModel.Timeout = this.Timeout;
            this._restAPIKeyModel.LimitForOrganizations = this.LimitForOrganizations;
            // Only selected, non-empty names are stored, deduplicated case-sensitively, e.g.
            // selected "A", "a" and "" give ["A", "a"]; the list is saved whatever
            // LimitForOrganizations is, and is null when Organizations is null.
            this._restAPIKeyModel.LimitOrganizationsList = this.Organizations?.Where(cur => !string.IsNullOrEmpty(cur.OrganizationName) && cur.Selected).Select(cur => cur.OrganizationName).Distinct().ToList();
            this.RaisePropertiesChanged(nameof(TextToDisplay));
            return true;
        }

        /// <summary>
        /// Selection given to organizations when no earlier selection information exists, both
        /// after verification and on load.
        /// </summary>
        static bool DefaultSelectedStatus = true;

        public void ApplyAll(bool toSelect)
        {
            if (this.Organizations != null)
            {
                foreach (var cur in this.Organizations)
                {
                    cur.Selected = toSelect;
                }
            }
        }

        public DelegateCommand ApplyAllCommand { get; private set; }

        /// <summary>
        /// "1" means some but not all entries are selected, "2" means all are, "3" means none are
        /// or the list is empty or null; NotifyChanges refreshes it when a selection or the key
        /// changes.
        /// </summary>
        public string ApplyAllButtonPathState
        {
            get
            {
                bool any = this.Organizations != null && this.Organizations.Any(cur => cur.Selected);
                bool notAll = this.Organizations != null && this.Organizations.Any(cur => !cur.Selected);
                if (any && notAll)
                    return "1";

                if (any)
                    return "2";

                return "3";
            }
        }

        #region [  Public Properties  ]
        /// <summary>
        /// A new key invalidates any earlier verification, re-runs validation and refreshes the
        /// select-all state.
        /// </summary>
        public string APIKey
        {
            get { return this._apiKey; }
            set
            {
                if (this._apiKey != value)
                {
                    this._apiKey = value;
                    this.APIKeyStatus = APIKeyStatusType.Unverified;
                    RaisePropertyChanged(nameof(APIKey));
                    this.NotifyChanges();
                    this.ValidateAll();
                }
            }
        }

        public bool LimitForOrganizations
        {
            get { return this._limitForOrganizations; }
            set
            {
                if (value != this._limitForOrganizations)
                {
                    this._limitForOrganizations = value;
                    this.RaisePropertiesChanged(nameof(LimitForOrganizations));
                }
            }
        }

        private void NotifyChanges()
        {
            this.RaisePropertyChanged(nameof(ApplyAllButtonPathState));
        }

        public int Retries
        {
            get { return this._retries; }
            set
            {
                if (this._retries != value)
                {
                    this._retries = value;
                    RaisePropertyChanged(nameof(Retries));
                }
            }
        }

        public int Timeout
        {
            get { return this._timeout; }
            set
            {
                if (this._timeout != value)
                {
                    this._timeout = value;
                    RaisePropertyChanged(nameof(Timeout));
                }
            }
        }

        public ObservableCollection<OrganizationNameFilter> Organizations
        {
            get { return this._organizationFilterKeywords; }
            set
            {
                if (value != this._organizationFilterKeywords)
                {
                    this._organizationFilterKeywords = value;
                    this.RaisePropertiesChanged(nameof(Organizations));
                }
            }
        }
        #endregion

        #region [ IDataErrorInfo Support ]

        /// <summary>
        /// Errors are cleared first, and APIKey is the only property checked.
        /// </summary>
        protected void ValidateAll()
        {
            _errors.Clear();

            this.ValidateProperty("APIKey");
        }

        private void ValidateProperty(string propertyName)
        {
            _errors.Remove(propertyName);
            if (propertyName == "APIKey")
            {
                // Null, empty and whitespace-only keys all count as empty.
                if (string.IsNullOrEmpty(this._apiKey?.Trim()))
                {
                    _errors[propertyName] = new List<string>() { "APIKey could not be empty." };
                }
            }


            SetHasErrors();

            RaiseErrorsChanged(propertyName);
        }

        #endregion

        public override void PrepareForOpen()
        {
            base.PrepareForOpen();
            // Opening the editor verifies automatically only when the key is non-empty and has not
            // been verified or tested since it last changed.
            if (this.APIKeyStatus == APIKeyStatusType.Unverified && !string.IsNullOrEmpty(this.APIKey))
            {
                this.VerifyAPIKey();
            }
        }

        public enum APIKeyStatusType
        {
            Unverified,
            Verifing,
            Verified,
            VerifyFailedInvalidAPIKey,
            VerifyFailedConnectivity
        }

        /// <summary>
        /// Entries made by VerifyAPIKey and LoadFromModel get their container at creation, others
        /// through the CollectionChanged handler; with no container, selection changes refresh
        /// nothing and delete does nothing.
        /// </summary>
        public class OrganizationNameFilter : ViewModelBase
        {
            private string _organizationName;
            internal RestAPIKeyModelViewModel container;
            private bool _fromAPI;
            private bool _selected;

            public string OrganizationName
            {
                get { return this._organizationName; }
                set
                {
                    if (value != this._organizationName)
                    {
                        this._organizationName = value;
                        this.RaisePropertyChanged(nameof(OrganizationName));
                    }
                }
            }

            public bool FromAPI
            {
                get { return this._fromAPI; }
                set
                {
                    if (value != this._fromAPI)
                    {
                        this._fromAPI = value;
                        this.RaisePropertiesChanged(nameof(FromAPI));
                    }
                }
            }

            public bool Selected
            {
                get { return this._selected; }
                set
                {
                    if (value != this._selected)
                    {
                        this._selected = value;
                        // The owner's select-all state is refreshed before this entry's own change
                        // notification.
                        this.container?.NotifyChanges();
                        this.RaisePropertiesChanged(nameof(Selected));
                    }
                }
            }

            public OrganizationNameFilter()
            {
                this.DelecteCommand = new DelegateCommand(OnDelete);
            }

            private void OnDelete()
            {
                // Removal from Organizations also drops the entry from what SaveToModel writes,
                // since only listed entries are saved.
                this.container?.Organizations?.Remove(this);
            }

            public DelegateCommand DelecteCommand { get; private set; }
        }
    }
}
