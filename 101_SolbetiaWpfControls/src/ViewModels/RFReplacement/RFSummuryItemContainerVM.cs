/*
 * Totals a list of summary items against an initial price that is added to every total. A selected
 * item with IsCovered true contributes its target price, and every other item contributes its
 * source price. ApplyAll selects or clears the covered items and then calls NotifyChange, which
 * raises change notifications for the totals and the button state. Each item gets a back-reference
 * to this container. The info command hands an item's Tag to HandleSelectedItem, together with
 * View and Currency, and it does nothing until both View and the handler are set.
 */
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Solbetia.WpfControls.ViewModels.RFReplacement
{
    public class RFSummuryItemContainerVM : ViewModelBase
    {
        private ObservableCollection<RFSummaryItemVM> content;
        /// <summary>
        /// The initial price is added to SourceTotalPrice and TargetTotalPrice, and it is reported
        /// on its own as UncoverdTotalSourcePrice.
        /// </summary>
        private decimal initialPrice;
        private string currency;
        private ICommand _ApplyAllCommand;
        /// <summary>
        /// View is passed through to HandleSelectedItem, and the info command does nothing while it
        /// is null.
        /// </summary>
        internal System.Windows.Window View;
        public RFSummuryItemContainerVM(IEnumerable<RFSummaryItemVM> content, decimal intialPrice, string currency)
        {
            this.initialPrice = intialPrice;
            this.currency = currency;
            // When content is null, Content stays null and both commands stay null.
            if (content != null)
            {
                this.content = new ObservableCollection<RFSummaryItemVM>();
                foreach (var item in content)
                {
                    this.content.Add(item);
                    item.container = this;
                }
                _ApplyAllCommand = new RelayCommand((tmp) =>
                {
                    // The command toggles the selection. If any covered item is selected it clears
                    // them all, otherwise it selects them all. With three covered items and one of
                    // them selected, ApplyAll(false) runs.
                    bool selected = Content != null && Content.Any(cur => cur.IsSelected && cur.IsCovered == true);
                    ApplyAll(!selected);
                }, (tmp) => { return content != null && content.Any(cur => cur.IsCovered == true); });
                // The command parameter is expected to be an RFSummaryItemVM. It is enabled only
                // when that item has a Tag and HasReplacement is true.
                InvokeInfoCommand = new RelayCommand((tmp) =>
                {
                    object tag = (tmp as RFSummaryItemVM)?.Tag;
                    if (tag != null && this.View != null)
                        HandleSelectedItem?.Invoke(View, tag, Currency);
                }, (tmp) => (tmp as RFSummaryItemVM)?.Tag != null && (tmp as RFSummaryItemVM)?.HasReplacement == true);
            }
        }
        public ObservableCollection<RFSummaryItemVM> Content { get { return content; } }

        /// <summary>
        /// For items priced 30 and 20 with an initial price of 10, the total is 60. An empty or
        /// null list gives just the initial price.
        /// </summary>
        public decimal SourceTotalPrice { get { return (content != null && content.Any()) ? content.Sum(cur => cur.SourcePrice) + initialPrice : initialPrice; } }
        /// <summary>
        /// The initial price is subtracted again, so the example above gives 60 - 10 = 50.
        /// </summary>
        public decimal CoveredTotalSourcePrice { get { return SourceTotalPrice - this.initialPrice; } }
        public decimal UncoverdTotalSourcePrice { get { return this.initialPrice; } }
        /// <summary>
        /// For example, an item at 30→25 that is selected and covered and an item at 20→15 that is
        /// not selected give 25 + 20 + 10 = 55.
        /// </summary>
        public decimal TargetTotalPrice { get { return (content != null && content.Any()) ? content.Sum(cur => (cur.isSelected && cur.IsCovered==true) ? cur.TargetPrice : cur.SourcePrice) + initialPrice : initialPrice; } }
        /// <summary>
        /// Only these four names are raised. Bindings on Benefit, ApplyAllButtonPath and other
        /// derived values are not refreshed by this call.
        /// </summary>
        public void NotifyChange()
        {
            RaisePropertyChanged("TargetTotalPrice");
            RaisePropertyChanged("BenefitStr");
            RaisePropertyChanged("ShowSaving");
            RaisePropertyChanged("ApplyAllButtonPathState");
        }
        public ICommand InvokeInfoCommand { get; set; }
        public string ApplyAllButtonPath
        {
            get
            {
                string fileName= null;
                // The first flag is set when some covered item is selected, and the second when
                // some covered item is not selected. Both together give the partial image, the
                // first alone gives the checked image, and anything else, including a list with no
                // covered items, gives the unchecked image.
                bool onlyCoverd = Content !=null && Content.Any(cur => cur.IsSelected && cur.IsCovered == true);
                bool hasUnCoverd = Content != null && Content.Any(cur => cur.IsSelected==false && cur.IsCovered == true);
                if (onlyCoverd && hasUnCoverd)
                {
                    fileName = "check-partial.png";
                }
                else if (onlyCoverd)
                {
                    fileName = "check-on.png";
                }
                else
                    fileName = "chceck-off.jpg";
                // This pack URI resolves the image as a resource compiled into the
                // Solbetia.WpfControls assembly.
                string path = "pack://application:,,,/Solbetia.WpfControls;component/Resources/RFReplacement/" + fileName;
                return path;
            }
        }
        public string ApplyAllButtonPathState
        {
            get
            {
                string fileName = null;
                // This is the same three-way decision as ApplyAllButtonPath, returned as "1" for
                // partial, "2" for all selected and "3" for none.
                bool onlyCoverd = Content != null && Content.Any(cur => cur.IsSelected && cur.IsCovered == true);
                bool hasUnCoverd = Content != null && Content.Any(cur => cur.IsSelected == false && cur.IsCovered == true);
                if (onlyCoverd && hasUnCoverd)
                {
                    return "1";
                }
                else if (onlyCoverd)
                {
                    return "2";
                }
                else
                    return "3";
            }
        }
        public ICommand ApplyAlllCommand { get { return _ApplyAllCommand; } }
        /// <summary>
        /// Only items with IsCovered true are changed. NotifyChange is raised once at the end, even
        /// when content is null.
        /// </summary>
        public void ApplyAll(bool toSelect)
        {
            if (content != null)
            {
                foreach (var item in from cur in content where cur.IsCovered == true  select cur)
                {
                    item.SetSelected(toSelect);
                }
            }
            this.NotifyChange();
        }

        public string Currency { get { return currency; } }

        public string BenefitStr
        {
            get
            {
                decimal rate = Rate;
                // This follows the same formatting rule as Benefit plus the percentage, where the
                // percentage is appended only when Rate is positive.
                return rate > 0 ? ConfigItemVM.FormatDecimal(this.Benefit) + " (" + ConfigItemVM.FormatDecimal(this.RatePS) + "%)" : ConfigItemVM.FormatDecimal(this.Benefit);
            }
        }
        /// <summary>
        /// This is true exactly when Benefit is greater than zero.
        /// </summary>
        public bool ShowSaving { get { return this.SourceTotalPrice > this.TargetTotalPrice; } }
        public decimal Benefit
        {
            get
            {
                return this.SourceTotalPrice - this.TargetTotalPrice;
            }
        }
        public decimal Rate
        {
            get
            {
                // Guards against a division by zero and keeps a loss from producing a negative
                // rate.
                if (this.SourceTotalPrice > 0 && this.Benefit > 0)
                {
                    return this.Benefit / this.SourceTotalPrice;
                }
                return 0;
            }
        }
        public decimal RatePS
        {
            get
            {
                if (this.SourceTotalPrice > 0 && this.Benefit > 0)
                {
                    return (this.Benefit / this.SourceTotalPrice) * 100;
                }
                return 0;
            }
        }

        private RFSummaryItemVM selectedItem;
        public RFSummaryItemVM SelectedItem
        {
            get
            { return selectedItem; }
            set
            {
                // The notification is raised only when a different reference is assigned.
                if (value != this.selectedItem)
                {
                    this.selectedItem = value;
                    this.RaisePropertyChanged("SelectedItem");
                }
            }
        }

        /// <summary>
        /// Invoked by InvokeInfoCommand with View, the item's Tag and Currency, in that order.
        /// </summary>
        public Action<System.Windows.Window, object, string> HandleSelectedItem
        {
            get; set;
        }
    }
}
