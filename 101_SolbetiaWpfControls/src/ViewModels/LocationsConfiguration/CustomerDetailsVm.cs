/*
 * Holds a customer's sold-to and billing addresses for binding, and refreshes them through a
 * delegate supplied by the caller. Each of the two commands, and EditAddressCommandExecute, passes
 * a location filter to UpdateAddressEvent. UpdateLocationAddress then writes the returned
 * locations into CustomerDetails, taking the first Sold entry as the sold-to address and the first
 * Billing entry as the billing address. The two empty flags track whether each address is null, so
 * the view can switch its display without inspecting the model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model.LocationsConfiguration;
namespace Solbetia.WpfControls.ViewModels.LocationsConfiguration
{
    public class CustomerDetailsVm: ViewModelBase
    {
        private ICommand _billingAddressCommand;
        private ICommand _soldToAddressCommand;
        private bool _isSoldAddressEmpty;
        private bool _isBillingAddressEmpty;

        public CustomerDetailsVm(CustomerDetailsData customerDetails, UpdateAddressDelegate updateAddressFunc)
        {
            CustomerDetails = customerDetails;
            if (updateAddressFunc != null)
            {
                UpdateAddressEvent += updateAddressFunc;
            }

            // The flags start in step with the model, so an address supplied at construction shows
            // as present.
            IsBillingAddressEmpty = customerDetails.BillingAddress == null;
            IsSoldAddressEmpty = customerDetails.SoldToAddress == null;
            IsSaved = false;
        }
        /// <summary>
        /// To indicate save-status
        /// </summary>
        public bool IsSaved { get; set; }

        // Customer details model to be bound to
        public CustomerDetailsData CustomerDetails { get; set; }

        // To indicate if Sold Address has value or not
        public bool IsSoldAddressEmpty
        {
            get { return _isSoldAddressEmpty; }
            set
            {
                // Comparing first means a notification is raised only when the flag actually
                // changes.
                if (IsSoldAddressEmpty == value) return;
                _isSoldAddressEmpty = value;
                RaisePropertyChanged("IsSoldAddressEmpty");
            }
        }

        // To indicate if Billing Address has value or not
        public bool IsBillingAddressEmpty
        {
            get { return _isBillingAddressEmpty; }
            set
            {
                if (IsBillingAddressEmpty == value) return;
                _isBillingAddressEmpty = value;
                RaisePropertyChanged("IsBillingAddressEmpty");
            }
        }

        public UpdateAddressDelegate UpdateAddressEvent { get; set; }

        public ICommand BillingAddressCommand
        {
            // The command is created on first access and cached, so bindings get the same instance
            // each time.
            get { return _billingAddressCommand ?? (_billingAddressCommand = new RelayCommand(param => BillingAddressCommandExecute())); }
        }

        public ICommand SoldToAddressCommand
        {
            get { return _soldToAddressCommand ?? (_soldToAddressCommand = new RelayCommand(param => SoldToAddressCommandExecute())); }
        }

        private void BillingAddressCommandExecute()
        {
            UpdateLocationAddress(UpdateAddressEvent(LocationTypeFilter.BILLING));
        }

        private void SoldToAddressCommandExecute()
        {
            UpdateLocationAddress(UpdateAddressEvent(LocationTypeFilter.SOLD));
        }

        public void EditAddressCommandExecute()
        {
            // Asks for both kinds of location at once; UpdateLocationAddress sorts them by type.
            UpdateLocationAddress(UpdateAddressEvent(LocationTypeFilter.BILLING_SOLD));
        }

        private void UpdateLocationAddress(List<LocationData> locations)
        {
            // Both addresses are cleared before the result is applied, so a null or empty list
            // leaves both empty rather than keeping the earlier values.
            CustomerDetails.SoldToAddress = null;
            CustomerDetails.BillingAddress = null;
            IsSoldAddressEmpty = true;
            IsBillingAddressEmpty = true;

            if (locations == null || !locations.Any())
                return;

            // Only the first match of each type is used. For example, two Sold entries and no
            // Billing entry set SoldToAddress to the first Sold one, leave the billing address
            // null and leave IsBillingAddressEmpty true.
            var soldLocList = locations.Where(l => l.LocationType.Equals(LocationTypeOptions.Sold));
            if (soldLocList != null && soldLocList.Any())
            {
                CustomerDetails.SoldToAddress = soldLocList.First();
                IsSoldAddressEmpty = false;
            }

            var billingLocList = locations.Where(l => l.LocationType.Equals(LocationTypeOptions.Billing));
            if (billingLocList != null && billingLocList.Any())
            {
                CustomerDetails.BillingAddress = billingLocList.First();
                IsBillingAddressEmpty = false;
            }
        }
    }
}
