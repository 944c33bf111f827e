/*
 * Compares a source and a target container of configured items and reports the price saving as an
 * amount, a ratio, a percentage and a display string. The upload command and the EnableUpload and
 * ShowOnlySaving flags all depend on an UploadEvent handler being attached and on Target holding
 * at least one item. Source and Target must both be set before any price property is read, because
 * those getters dereference them without null checks.
 */
using Solbetia.WpfControls.Base.Commands;
using System;
using System.Linq;
using System.Windows.Input;

namespace Solbetia.WpfControls.ViewModels.RFReplacement
{
    public class RFRepacementVM : ViewModelBase
    {
        private ICommand _UploadCommand;
        /// <summary>
        /// The command's can-execute check is the same as EnableUpload except that it does not
        /// consult HasUncoveredItems.
        /// </summary>
        public RFRepacementVM() {
            _UploadCommand = new RelayCommand(tmp =>
            {
                UploadEvent?.Invoke();
            },tmp=>UploadEvent!=null&&Target?.Content!=null&& Target.Content.Any());
        }
        public ConfigItemContainerVM Source { get; set; }
        public ConfigItemContainerVM Target { get; set; }
        public decimal Benefit
        {
            get
            {
                // The result is positive when the target is cheaper, for example 100 - 80 = 20.
                return this.Source.TotalPrice - this.Target.TotalPrice;
            }
        }
        public bool HasUncoveredItems
        {
            get
            {
                // This is false when Source or its Content is null, and true as soon as any one
                // source item reports HasUncovered.
                var rc= Source?.Content!=null && Source.Content.Any(cur => cur.HasUncovered);
                return rc;
            }
        }
        public bool EnableUpload
        {
            get
            {
                return HasUncoveredItems==false && UploadEvent!=null && Target?.Content!=null && Target.Content.Any();
            }
        }
        public bool ShowOnlySaving
        {
            get
            {
                // This is the negation of the handler and target part of EnableUpload, and it
                // ignores uncovered items.
                return UploadEvent==null || Target?.Content==null || Target.Content.Any()==false;
            }
        }
        public string BenefitStr
        {
            get
            {
                decimal rate = Rate;
                // Rate only decides whether the percentage is appended. With Benefit 20 and a
                // source total of 100 the text is the formatted 20 followed by the formatted 20
                // and "%" in parentheses.
                return rate > 0 ? ConfigItemVM.FormatDecimal(this.Benefit) + " (" + ConfigItemVM.FormatDecimal(this.RatePS) + "%)" : ConfigItemVM.FormatDecimal(this.Benefit);
            }
        }
        public decimal Rate
        {
            get
            {
                // A source total of zero or less, or no saving, gives 0, which avoids a division
                // by zero and never reports a negative rate.
                if (this.Source.TotalPrice > 0 && this.Benefit > 0)
                {
                    return this.Benefit / this.Source.TotalPrice;
                }
                return 0;
            }
        }
        public decimal RatePS
        {
            get
            {
                if (this.Source.TotalPrice > 0 && this.Benefit > 0)
                {
                    // For example, a source of 200 and a target of 150 give a Benefit of 50, so
                    // the result is 50 / 200 * 100 = 25.
                    return (this.Benefit / this.Source.TotalPrice) * 100;
                }
                return 0;
            }
        }
        public string RatePSStr
        {
            get
            {
                return this.RatePS.ToString("N2");
            }
        }
        public string Currency { get; set; }
        public Action UploadEvent { get; set; }
        public ICommand UploadCommand { get {return _UploadCommand; } }

        
    }
}
