/*
 * Builds the view model for a subscription-style option group with separate parts for auto renewal
 * term, billing model, initial term and requested start date. Each part is made only when the
 * group supplies it, so the matching property is otherwise null. The two disclaimers are copied
 * onto the term view models and also kept here, alongside the service country, with change
 * notification.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;


namespace PelreVo.ViewModels
{
    public class XAASExtendedOptionsGroupViewModel : ExtendedOptionsGroupViewModel
    {
        /// <summary>
        /// The group must be non-null; the base receives null as its third argument.
        /// </summary>
        public XAASExtendedOptionsGroupViewModel(XAASExtendedOptionGroup group, ConfiguratorClientViewModel configuratorClientViewModel) : base(group, configuratorClientViewModel, null)
        {

            if (group.AutoRenewalTerm != null)
            {
                _AutoRenewalTerm = new ExtendedOptionsGroupViewModel(group.AutoRenewalTerm, configuratorClientViewModel);
                // The same disclaimer text is also stored on this object below.
                _AutoRenewalTerm.Disclaimer = group.AutoRenewalTermDisclaimer;
            }

            if (group.BillingModel != null)
            {
                // The billing model gets no disclaimer.
                _BillingModel = new ExtendedOptionsGroupViewModel(group.BillingModel, configuratorClientViewModel);
            }

            if (group.InitialTerm != null)
            {
                _InitialTerm = new ExtendedOptionsGroupViewModel(group.InitialTerm, configuratorClientViewModel);
                _InitialTerm.Disclaimer = group.InitialTermDisclaimer;
            }

            if (group.RequestedStartDate != null)
            {
                // Unlike the term parts, the start date view model receives this group as its
                // third argument.
                _RequestedStartDate = new DateTimeEntityViewModel(group.RequestedStartDate, configuratorClientViewModel, this);
            }

            // Copied even when the matching term is absent, so a disclaimer can be present without
            // its term.
            InitialTermDisclaimer = group.InitialTermDisclaimer;
            AutoRenewalTermDisclaimer = group.AutoRenewalTermDisclaimer;
            ServiceToCountry = group.ServiceToCountry;
        }


        #region Properties
        private ExtendedOptionsGroupViewModel _AutoRenewalTerm;
        public ExtendedOptionsGroupViewModel AutoRenewalTerm
        {
            get { return this._AutoRenewalTerm; }
        }

        private ExtendedOptionsGroupViewModel _BillingModel;
        public ExtendedOptionsGroupViewModel BillingModel
        {
            get { return this._BillingModel; }
        }

        private ExtendedOptionsGroupViewModel _InitialTerm;
        public ExtendedOptionsGroupViewModel InitialTerm
        {
            get { return this._InitialTerm; }
        }

        private DateTimeEntityViewModel _RequestedStartDate;
        public DateTimeEntityViewModel RequestedStartDate
        {
            get { return this._RequestedStartDate; }
        }

        private string _InitialTermDisclaimer;
        public string InitialTermDisclaimer
        {
            get { return this._InitialTermDisclaimer; }
            set
            {
                // String comparison is by value, so assigning equal text raises no notification;
                // the same holds for the two setters below.
                if (value != this._InitialTermDisclaimer)
                {
                    this._InitialTermDisclaimer = value;
                    this.RaisePropertyChanged(() => this.InitialTermDisclaimer);
                }
            }
        }

        private string _AutoRenewalTermDisclaimer;
        public string AutoRenewalTermDisclaimer
        {
            get { return this._AutoRenewalTermDisclaimer; }
            set
            {
                if (value != this._AutoRenewalTermDisclaimer)
                {
                    this._AutoRenewalTermDisclaimer = value;
                    this.RaisePropertyChanged(() => this.AutoRenewalTermDisclaimer);
                }
            }
        }

        private string _ServiceToCountry;
        public string ServiceToCountry
        {
            get { return this._ServiceToCountry; }
            set
            {
                if (value != this._ServiceToCountry)
                {
                    this._ServiceToCountry = value;
                    this.RaisePropertyChanged(() => this.ServiceToCountry);
                }
            }
        }
        #endregion
    }
}
