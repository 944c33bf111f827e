/*
 * Wraps a CustomerInfo object for binding and raises a property change when a different object is
 * assigned.
 */
using Solbetia.WpfControls.Model.BomAnalyzer;

namespace Solbetia.WpfControls.ViewModels.BomAnalyzer
{
    public class CustomerInfoVm : ViewModelBase
    {
        private CustomerInfo _customerInfo;

        #region Constructors
        public CustomerInfoVm(CustomerInfo customerInfo)
        {
            CustomerInfo = customerInfo;
        }
        #endregion

        #region Properties
        public CustomerInfo CustomerInfo
        {
            get { return _customerInfo; }
            set
            {
                // Assigning the same object raises no change, so the constructor notifies only for
                // a non-null value.
                if (CustomerInfo == value) return;
                _customerInfo = value;
                RaisePropertyChanged("CustomerInfo");
            }
        }
        #endregion
    }
}
