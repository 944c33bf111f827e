/*
 * Edits one IP range, included or excluded, stored in a ScopeRangeModel. The range is given in one
 * of four shapes chosen by ScopeRangeType: start and end addresses, start plus CIDR prefix, start
 * plus subnet mask, or an advanced pattern string. Values stay as text while edited and are
 * validated as they are set, but a type change revalidates only the fields that type uses;
 * SaveToModel parses the text into IPAddress values and is refused while any error is recorded.
 * TextToDisplay renders the saved model rather than the pending edits, and IsExcludeRange switches
 * the group, caption and mandatory flag.
 */
namespace NDUIApp.WPF.ViewModels
{
    using DevExpress.Mvvm;
    using NDEngine.General;
    using NDEngine.General.Ranges;
    using NDEngine.Models;
    using NDEngine.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Net;


    public class ScopeRangeViewModel : GenericScopeViewModel, IReorderListItem
    {
        /// <summary>
        /// May be null; the constructor then skips loading and the fields keep their defaults.
        /// </summary>
        internal readonly ScopeRangeModel _scopeRangeModel;
        private string _rangeStart;
        private string _rangeEnd;
        private int _rangeCidr;
        private string _rangeSubnetMask;
        private string _advancedRange;
        private ScopeRangeType _scopeRangeType;

        public ScopeRangeViewModel(ScopeRangeModel scopeRangeModel)
        {
            this._scopeRangeModel = scopeRangeModel;
            if (this._scopeRangeModel != null)
            {
                LoadFromModel();
            }
            this.SaveCommand = new DelegateCommand(OnSaveCommand);
            this.CancelCommand = new DelegateCommand(OnCancelCommand);
        }

        public override int ItemGroupIndex
        {
            get
            {
                // Included ranges sort into group 2 and excluded ones into group 3, after seeds in
                // group 1.
                return !this.IsExcludeRange ? 2 : 3;
            }
        }

        public override string ItemGroupName
        {
            get
            {
                return !this.IsExcludeRange ? "Ranges" : "Excluded Ranges";
            }
        }

        public string RangeStart
        {
            get { return this._rangeStart; }
            set
            {
                if (this._rangeStart != value)
                {
                    this._rangeStart = value;
                    // Validation runs before the change notification, so the errors dictionary is
                    // already current when bindings react.
                    this.ValidateProperty(nameof(RangeStart));
                    this.RaisePropertyChanged(nameof(RangeStart));
                }
            }
        }

        public string RangeEnd
        {
            get { return this._rangeEnd; }
            set
            {
                if (this._rangeEnd != value)
                {
                    this._rangeEnd = value;
                    this.ValidateProperty(nameof(RangeEnd));
                    this.RaisePropertyChanged(nameof(RangeEnd));
                }
            }
        }

        public int RangeCidr
        {
            get { return this._rangeCidr; }
            set
            {
                if (this._rangeCidr != value)
                {
                    this._rangeCidr = value;
                    this.ValidateProperty(nameof(RangeCidr));
                    this.RaisePropertyChanged(nameof(RangeCidr));
                }
            }
        }

        public string RangeSubnetMask
        {
            get { return this._rangeSubnetMask; }
            set
            {
                if (this._rangeSubnetMask != value)
                {
                    this._rangeSubnetMask = value;
                    this.ValidateProperty(nameof(RangeSubnetMask));
                    this.RaisePropertyChanged(nameof(RangeSubnetMask));
                }
            }
        }

        public string AdvancedRange
        {
            get { return this._advancedRange; }
            set
            {
                if (this._advancedRange != value)
                {
                    this._advancedRange = value;
                    this.ValidateProperty(nameof(AdvancedRange));
                    this.RaisePropertyChanged(nameof(AdvancedRange));
                }
            }
        }

        /// <summary>
        /// A type change calls ValidateAll, which clears every error and checks only the new type's
        /// fields, e.g. switching from IPToCIDR with a bad CIDR to IPToIP drops the CIDR error.
        /// </summary>
        public ScopeRangeType ScopeRangeType
        {
            get { return this._scopeRangeType; }
            set
            {
                if (this._scopeRangeType != value)
                {
                    this._scopeRangeType = value;
                    this.ValidateAll();
                    this.RaisePropertyChanged(nameof(ScopeRangeType));
                }
            }
        }

        /// <summary>
        /// Plain auto-property: changing it raises no notification for the group, caption or
        /// mandatory values derived from it.
        /// </summary>
        public bool IsExcludeRange { get; set; }

        /// <summary>
        /// The type comes from the view model while the addresses come from the saved model.
        /// </summary>
        public string TextToDisplay
        {
            get
            {
                try
                {
                    if (this.ScopeRangeType == ScopeRangeType.IPToIP)
                    {
                        return this._scopeRangeModel.RangeEnd != null ? string.Format("{0}-{1}", this._scopeRangeModel.RangeStart, this._scopeRangeModel.RangeEnd) : this._scopeRangeModel.RangeStart?.ToString();
                    }
                    else if (this.ScopeRangeType == ScopeRangeType.IPToCIDR)
                    {
                        return string.Format("{0}/{1}", this._scopeRangeModel.RangeStart, this._scopeRangeModel.RangeCidr);
                    }
                    else if (this.ScopeRangeType == ScopeRangeType.IPToSubnetMask)
                    {
                        return string.Format("{0}/{1}", this._scopeRangeModel.RangeStart, this._scopeRangeModel.RangeSubnetMask);
                    }
                    else if (this.ScopeRangeType == ScopeRangeType.IPAdvanced)
                    {
                        return this._scopeRangeModel.AdvancedRange;
                    }
                    else
                    {
                        return "Invalid range type";
                    }
                }
                catch (Exception ex) { _log.ErrorFormat("<Exception = {0}>", ex); }
                // Reached only after an exception, which has been logged.
                return "";
            }
        }

        #region [  Reorder Support  ]

        public event EventHandler ItemDone;

        #endregion

        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        public void LoadFromModel()
        {
            // Fields are written directly, skipping the setters' per-property validation; all
            // names are raised at once and ValidateAll runs once at the end.
            this._scopeRangeType = this._scopeRangeModel.ScopeRangeType;
            this._rangeStart = this._scopeRangeModel.RangeStart != null ? this._scopeRangeModel.RangeStart.ToString() : null;
            this._rangeEnd = this._scopeRangeModel.RangeEnd != null ? this._scopeRangeModel.RangeEnd.ToString() : null;
            this._rangeCidr = this._scopeRangeModel.RangeCidr;
            this._rangeSubnetMask = this._scopeRangeModel.RangeSubnetMask != null ? this._scopeRangeModel.RangeSubnetMask.ToString() : null;
            this._advancedRange = this._scopeRangeModel.AdvancedRange;
            this.RaisePropertiesChanged(new string[]
            {
                nameof(ScopeRangeType),
                nameof(RangeStart),
                nameof(RangeEnd),
                nameof(RangeCidr),
                nameof(RangeSubnetMask),
                nameof(AdvancedRange)
            });
            this.ValidateAll();
        }

        public bool SaveToModel()
        {
            try
            {
                IPAddress RangeStart = null;
                IPAddress RangeEnd = null;
                IPAddress RangeSubnetMask = null;
                // Any recorded error blocks the save, so the model is written only from values
                // that passed validation.
                if (this._errors.Count > 0)
                {
                    return false;
                }
                // Empty text leaves the address null, e.g. an IPToIP range with no end is saved
                // with RangeEnd null and displayed as a single address.
                if (!string.IsNullOrEmpty(this._rangeStart))
                {
                    // Text that does not parse leaves the address null; saving is refused above
                    // while validation errors are shown.
                    IPAddress.TryParse(this._rangeStart, out RangeStart);
                }
                if (!string.IsNullOrEmpty(this._rangeEnd))
                {
                    IPAddress.TryParse(this._rangeEnd, out RangeEnd);
                }
                if (!string.IsNullOrEmpty(this._rangeSubnetMask))
                {
                    IPAddress.TryParse(this._rangeSubnetMask, out RangeSubnetMask);
                }

                // Every field is written whatever the type, so values the current type does not
                // use are stored as well.
                this._scopeRangeModel.ScopeRangeType = this._scopeRangeType;
                this._scopeRangeModel.RangeStart = RangeStart;
                this._scopeRangeModel.RangeEnd = RangeEnd;
                this._scopeRangeModel.RangeCidr = this._rangeCidr;
                this._scopeRangeModel.RangeSubnetMask = RangeSubnetMask;
                this._scopeRangeModel.AdvancedRange = this._advancedRange;
                this.RaisePropertiesChanged(nameof(TextToDisplay));
                return true;
            }
            catch (Exception ex)
            {
                _log.Error("Unable to save model", ex);
            }
            return false;
        }

        public void OnSaveCommand()
        {
            // The change flag is set even when SaveToModel refuses; ItemDone is raised only on
            // success.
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

        public override bool IsMandatyory
        {
            get
            {
                // Included ranges are mandatory and excluded ones are not.
                return !this.IsExcludeRange;
            }
        }

        public override string Caption
        {
            get
            {
                return this.IsExcludeRange ? "Excluded IP Range" : "IP Range";
            }
        }

        #region [ IDataErrorInfo Support ]

        private void ValidateProperty(string propertyName)
        {
            // The property's previous error is removed first, so a value that now passes ends up
            // with no entry.
            _errors.Remove(propertyName);
            if (propertyName == "RangeStart")
            {
                // The start address is checked with IsValidSeedIp directly, while the end address
                // below may be empty.
                if (!IpUtils.IsValidSeedIp(this.RangeStart))
                {
                    _errors[propertyName] = new List<string>() { "Invalid start address" };
                }
            }
            else if (propertyName == "RangeEnd")
            {
                if (!string.IsNullOrEmpty(this.RangeEnd) && !IpUtils.IsValidSeedIp(this.RangeEnd))
                {
                    _errors[propertyName] = new List<string>() { "Invalid end address" };
                }
            }
            else if (propertyName == "RangeCidr")
            {
                // Accepted prefixes are 1 to 32, e.g. 0 and 33 are rejected.
                if (this.RangeCidr <= 0 || this.RangeCidr > 32)
                {
                    _errors[propertyName] = new List<string>() { "Invalid CIDR" };
                }
            }
            else if (propertyName == "RangeSubnetMask")
            {
                if (string.IsNullOrEmpty(this.RangeSubnetMask) || !IpUtils.IsValidMask(this.RangeSubnetMask))
                {
                    _errors[propertyName] = new List<string>() { "Invalid subnet mask" };
                }
            }
            else if (propertyName == "AdvancedRange")
            {
                // Only whether the pattern parses matters; the parsed range itself is not kept.
                if (string.IsNullOrEmpty(this.AdvancedRange) || !IpAdvancedRangeWrap.TryParse(this.AdvancedRange, out IpAdvancedRangeWrap range))
                {
                    _errors[propertyName] = new List<string>() { "Invalid advanced range.\nAdvanced range should be from the following format: \n172.[2-5].7.* " };
                }
            }

            SetHasErrors();

            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// A type outside the four handled values leaves no errors after the clear.
        /// </summary>
        private void ValidateAll()
        {
            this._errors.Clear();
            if (this._scopeRangeType == ScopeRangeType.IPToIP)
            {
                this.ValidateProperty(nameof(RangeStart));
                this.ValidateProperty(nameof(RangeEnd));
            }
            else if (this._scopeRangeType == ScopeRangeType.IPToCIDR)
            {
                this.ValidateProperty(nameof(RangeStart));
                this.ValidateProperty(nameof(RangeCidr));
            }
            else if (this._scopeRangeType == ScopeRangeType.IPToSubnetMask)
            {
                this.ValidateProperty(nameof(RangeStart));
                this.ValidateProperty(nameof(RangeSubnetMask));
            }
            else if (this._scopeRangeType == ScopeRangeType.IPAdvanced)
            {
                this.ValidateProperty(nameof(AdvancedRange));
            }
        }

        #endregion

    }
}
