namespace Solbetia.WpfControls.ViewModels.RFReplacement
{
    /// <summary>
    /// ViewModel of RF Replacement user control
    /// </summary>
    public class RFSummaryItemVM : ViewModelBase
    {
        /// <summary>
        /// Set from outside; when present it is told about changes made through IsSelected.
        /// </summary>
        internal RFSummuryItemContainerVM container;
        internal bool isSelected;

        /// <summary>
        /// Source Sku
        /// </summary>
        public string SourceSKU { get; set; }

        /// <summary>
        /// Price of source Sku
        /// </summary>
        public decimal SourcePrice { get; set; }

        /// <summary>
        /// Target Sku
        /// </summary>
        public string TargetSKU { get; set; }

        /// <summary>
        /// Price of target SKU
        /// </summary>
        public decimal TargetPrice { get; set; }

        /// <summary>
        /// External handle attached to this object
        /// </summary>
        public object Tag { get; set; }

        public bool IsCovered { get; set; }

        /// <summary>
        /// True when a target SKU exists but IsCovered is false.
        /// </summary>
        public bool HasReplacementButNotCovered => HasReplacement && !IsCovered;

        public bool HasReplacement => !string.IsNullOrEmpty(TargetSKU);

        public string ReasonForUncoverage
        {
            get
            {
                // Priority: covered gives an empty reason, then a target SKU gives "Partialy
                // Covered", otherwise "Not Available".
                if (IsCovered) return string.Empty;
                else if (HasReplacement) return "Partialy Covered";
                else return "Not Available";
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                    // The container is notified only on a real change and only through this
                    // setter.
                    container?.NotifyChange();
                }
            }
        }

        /// <summary>
        /// Changes selection without notifying the container, for updates driven by the container
        /// itself so no feedback loop occurs.
        /// </summary>
        public void SetSelected(bool flag)
        {
            if (isSelected != flag)
            {
                isSelected = flag;
                RaisePropertyChanged("IsSelected");
            }
        }
    }
}
