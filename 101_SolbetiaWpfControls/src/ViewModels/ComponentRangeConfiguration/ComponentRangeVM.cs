/*
 * Backs a dialog where the user enters a component quantity alongside text describing the price
 * range. The constructor composes both message texts from the range type and the volume-price
 * flag, then seeds the quantity from qty. Text typed into QuantityString is parsed into Quantity.
 * If parsing fails, ResetQuantity warns the user and restores the starting quantity.
 * IsValidQuantity then rejects values that are not positive, and isRO switches the dialog between
 * an "Add" and an "OK" action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Solbetia.WpfControls.Model.ComponentRangeConfiguration;
using Solbetia.WpfControls.Resources;

namespace Solbetia.WpfControls.ViewModels.ComponentRangeConfiguration
{
    public class ComponentRangeVm : ViewModelBase, IDisposable
    {
        private const int MaxQuantity = int.MaxValue;
        private const int MinQuantity = 0;
        private IEnumerable<ComponentDevice> _quantityRangeList;
        private string _quantityString;
        private string _priceRange;
        private string _priceDescription;
        public enum RangesType
        {
            QtyType,
            ParentType,
            ParentQtyType
        }

        /// <summary>
        /// BaseQuantity must be assigned before QuantityString, because a failed parse falls back
        /// to BaseQuantity.
        /// </summary>
        public ComponentRangeVm(IEnumerable<ComponentDevice> quantityRangeList, RangesType rangesType, bool bVolumePrice, int qty = 1, bool isRO = false)
        {
            SetDescription(rangesType, bVolumePrice);
            QuantityRangeList = quantityRangeList;            
            BaseQuantity = qty;
            QuantityString = qty.ToString();
            IsQtyUpdateMode = !isRO;
            // Cancelled starts as true and is left for the caller to change when the user
            // confirms.
            Cancelled = true;
        }

        public string PriceRange
        {
            get
            {
                return _priceRange;
            }
            set
            {
                _priceRange = value;
                RaisePropertyChanged(() => PriceRange);
            }
        }
        public string PriceDescription
        {
            get
            {
                return _priceDescription;
            }
            set
            {
                _priceDescription = value;
                RaisePropertyChanged(() => PriceDescription);
            }
        }
        public IEnumerable<ComponentDevice> QuantityRangeList
        {
            get { return _quantityRangeList; }
            set
            {
                _quantityRangeList = value;
                RaisePropertyChanged(() => QuantityRangeList);
            }
        }
        public string QuantityString
        {
            get { return _quantityString; }
            set
            {
                _quantityString = value;
                int quantity;
                // Text that is not an integer, or does not fit in an int such as "99999999999",
                // triggers ResetQuantity. That method assigns this property again with the base
                // value, which then parses, so the recursion stops after one step. For example,
                // "abc" with a base of 1 ends as Quantity 1 and "1".
                if (!int.TryParse(_quantityString, out quantity))
                    ResetQuantity();
                else
                    Quantity = quantity;
                RaisePropertyChanged(()=>QuantityString);
            }
        }
        /// <summary>
        /// int.MaxValue has ten digits, so the value is 10 and input beyond that length is cut off.
        /// </summary>
        public int MaxLength => MaxQuantity.ToString().Length;
        public int Quantity { get; set; }
        private int BaseQuantity { get; }
        public bool Cancelled { get; set; }
        public bool IsQtyUpdateMode { get; private set; }
        public string ActionText
        {
            get
            {
                return IsQtyUpdateMode ? "Add" : "OK";
            }
        }

        private void SetDescription(RangesType rangesType, bool bVolumePrice)
        {
            var rangeTypeName = string.Empty;
            // RangesType.QtyType has no case, so rangeTypeName stays empty when it is inserted
            // into the range message.
            switch (rangesType)
            {
                case RangesType.ParentType:
                    rangeTypeName = Resource.IDS_RIVERBED_PRICE_RANGE_ADDITION_MSG;
                    break;
                case RangesType.ParentQtyType:
                    rangeTypeName = Resource.IDS_RIVERBED_PRICE_RANGE_ADDITION_MSG1;
                    break;

            }
            PriceRange = string.Format(Resource.IDS_RIVERBED_PRICE_RANGE_MSG, rangeTypeName);
            PriceDescription = bVolumePrice ? Resource.IDS_RIVERBED_PRICE_BASED_PROJECT_LEVEL_MSG : Resource.IDS_RIVERBED_PRICE_BASED_CONFIG_LEVEL_MSG;
        }

        public bool IsValidQuantity()
        {
            // Because Quantity is an int, the upper bound always holds and only values of 0 or
            // less fail. For example, "0" parses in the setter but is rejected here and reset.
            var valid = Quantity > MinQuantity && Quantity <= MaxQuantity;
            if (!valid)
                ResetQuantity();
            return valid;
        }

        /// <summary>
        /// Shows a modal message box before restoring the quantity, so every failed parse or failed
        /// validation interrupts the user.
        /// </summary>
        public void ResetQuantity()
        {
            MessageBox.Show(string.Format("Enter an integer between 1 and {0}", MaxQuantity), string.Empty);
            Quantity = BaseQuantity;
            QuantityString = Quantity.ToString();
        }

        #region Disposable

        public bool Disposed { get; set; }

        /// <summary>
        /// Only marks the instance as disposed and suppresses finalization, since there are no
        /// subscriptions or resources to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed) return;

            Disposed = true;
            if (!disposing) return;

            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
