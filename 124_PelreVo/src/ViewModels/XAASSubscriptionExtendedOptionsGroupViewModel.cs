/*
 * Builds the view model for a subscription option group, creating child view models for the
 * billing model, initial term, auto renewal term and date range when the group supplies them. The
 * auto renewal term depends on the initial term being present. Start and end times are read
 * through the date range.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Collections.Generic;

namespace PelreVo.ViewModels
{
    public class XAASSubscriptionExtendedOptionsGroupViewModel : ExtendedOptionsGroupViewModel
    {
        /// <summary>
        /// optionsCollection defaults to null and passes straight to the base; group must be
        /// non-null.
        /// </summary>
        public XAASSubscriptionExtendedOptionsGroupViewModel(XAASSubscriptionExtendedOptionGroup group, ConfiguratorClientViewModel configuratorClientViewModel,
            IEnumerable<Option> optionsCollection = null) : base(group, configuratorClientViewModel, optionsCollection)
        {
            if (group.BillingModel != null)
            {
                _BillingModel = new ExtendedOptionsGroupViewModel(group.BillingModel, configuratorClientViewModel);
            }

            if (group.InitialTerm != null)
            {
                // Here the initial term is a ranged entity rather than an option group, and it
                // gets this group as its third argument.
                _InitialTerm = new RangedEntityViewModel(group.InitialTerm, configuratorClientViewModel, this);
                // Checked only inside this branch, so a group with an auto renewal term but no
                // initial term leaves AutoRenewalTerm null.
                if (group.AutoRenewalTerm != null)
                {
                    _AutoRenewalTerm = new ExtendedOptionsGroupViewModel(group.AutoRenewalTerm, configuratorClientViewModel);
                }
            }
            if (group.DateRange != null)
            {
                _DateTimeRange = new DateTimeRangeViewModel(group.DateRange, configuratorClientViewModel);
            }

        }// constructor

        private ExtendedOptionsGroupViewModel _BillingModel;
        public ExtendedOptionsGroupViewModel BillingModel
        {
            get
            {
                return this._BillingModel;
            }
        }

        private RangedEntityViewModel _InitialTerm;
        public RangedEntityViewModel InitialTerm
        {
            get
            {
                return this._InitialTerm;
            }
        }

        private ExtendedOptionsGroupViewModel _AutoRenewalTerm;
        public ExtendedOptionsGroupViewModel AutoRenewalTerm
        {
            get
            {
                return _AutoRenewalTerm;
            }
        }

        private DateTimeRangeViewModel _DateTimeRange;
        public DateTimeRangeViewModel DateTimeRange
        {
            get
            {
                return this._DateTimeRange;
            }
        }

        public StartDateTimeEntityViewModel StartDateTime
        {
            get
            {
                // Null when the group had no date range; the same holds for EndDateTime.
                return this._DateTimeRange?.StartDateTime;
            }
        }

        public EndDateTimeEntityViewModel EndDateTime
        {
            get
            {
                return this._DateTimeRange?.EndDateTime;
            }
        }
    }//End 
}
