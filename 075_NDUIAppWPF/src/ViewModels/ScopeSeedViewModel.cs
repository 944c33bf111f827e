/*
 * Edits one discovery seed, an IP address plus a hop count stored in a ScopeSeedModel. Both values
 * are validated as they are set, and SaveToModel parses the address text into an IPAddress,
 * writing the model only when it parses. Seeds sort into group 1, ahead of ranges (2) and excluded
 * ranges (3).
 */
namespace NDUIApp.WPF.ViewModels
{
    using DevExpress.Mvvm;
    using NDEngine.Models;
    using NDEngine.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Net;

    public class ScopeSeedViewModel : GenericScopeViewModel, IReorderListItem
    {
        internal readonly ScopeSeedModel _scopeSeedModel;
        private string _seedIp;
        private int _hopCount;

        public ScopeSeedViewModel(ScopeSeedModel scopeSeedModel)
        {
            this._scopeSeedModel = scopeSeedModel;
            this.LoadFromModel();
            this.SaveCommand = new DelegateCommand(OnSaveCommand);
            this.CancelCommand = new DelegateCommand(OnCancelCommand);
        }

        public override int ItemGroupIndex
        {
            get
            {
                return 1;
            }
        }

        public override string ItemGroupName
        {
            get
            {
                return "Seeds";
            }
        }

        public string SeedIp
        {
            get { return this._seedIp; }
            set
            {
                if (this._seedIp != value)
                {
                    this._seedIp = value;
                    // Validation runs before the change notification so the error is in place when
                    // bindings react.
                    ValidateProperty(nameof(SeedIp));
                    this.RaisePropertiesChanged(nameof(SeedIp));
                }
            }
        }

        public int HopCount
        {
            get { return this._hopCount; }
            set
            {
                if (this._hopCount != value)
                {
                    this._hopCount = value;
                    ValidateProperty(nameof(HopCount));
                    this.RaisePropertiesChanged(nameof(HopCount));
                }
            }
        }

        public string TextToDisplay
        {
            get
            {
                return this._scopeSeedModel?.Seed != null ? string.Format("{0}, {1} Hops", this._scopeSeedModel.Seed, this._scopeSeedModel.HopCount) : "";
            }
        }

        public override string Caption => "Seed";

        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        #region [  Reorder Support  ]

        public event EventHandler ItemDone;

        #endregion

        public void OnSaveCommand()
        {
            PocViewModel.ConfigChanged = true;
            // No error check here; the outcome rests on SaveToModel, and IsNewItem is cleared
            // whether or not it succeeds.
            if (this.SaveToModel())
            {
                this.ItemDone?.Invoke(this, null);
            }
            IsNewItem = false;
        }
        public void LoadFromModel()
        {
            // When the model has no seed, _seedIp is left as it is.
            if (this._scopeSeedModel.Seed != null)
            {
                this._seedIp = this._scopeSeedModel.Seed.ToString();
            }
            this._hopCount = this._scopeSeedModel.HopCount;
            this.RaisePropertiesChanged(nameof(SeedIp), nameof(HopCount));
            this.ValidateAll();
        }


        public bool SaveToModel()
        {
            try
            {
                // When SeedIp does not parse, nothing is written and false is returned.
                if (IPAddress.TryParse(this.SeedIp, out IPAddress seed))
                {

                    this._scopeSeedModel.Seed = seed;
                    this._scopeSeedModel.HopCount = this.HopCount;
                    this.RaisePropertiesChanged(nameof(TextToDisplay));
                    return true;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unable to save model", ex);
            }
            return false;
        }

        public void OnCancelCommand()
        {
            this.LoadFromModel();
            this.ItemDone?.Invoke(this, new CancelEventArgs(true));
        }

        private void ValidateProperty(string propertyName)
        {
            _errors.Remove(propertyName);
            if (propertyName == "SeedIp")
            {
                if (!IpUtils.IsValidSeedIp(this.SeedIp))
                {
                    _errors[propertyName] = new List<string>() { "Invalid Seed IP Address" };
                }
            }
            else if (propertyName == "HopCount")
            {
                // Hop counts from 0 to 32 inclusive are accepted, e.g. -1 and 33 are rejected.
                if (this.HopCount > 32 || this.HopCount < 0)
                {
                    _errors[propertyName] = new List<string>() { "Invalid Hop Count" };
                }
            }

            SetHasErrors();

            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// _errors is not cleared here, but each ValidateProperty call removes its own entry before
        /// checking again.
        /// </summary>
        private void ValidateAll()
        {
            this.ValidateProperty(nameof(SeedIp));
            this.ValidateProperty(nameof(HopCount));
        }
    }
}
