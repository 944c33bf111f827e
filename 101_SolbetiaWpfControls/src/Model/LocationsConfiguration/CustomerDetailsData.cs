/*
 * CustomerDetailsData groups a company name with a sold-to and a billing LocationData address.
 * Each is stored as a dependency property and marked DataMember under the DataContract, so
 * DataContractSerializer writes all three. Both addresses read null until assigned. The setters
 * store the LocationData instance passed in without copying it, so changes made to that object
 * elsewhere also show up here.
 */
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Utils;
using ZenraFen;
using System.Runtime.Serialization;
using System.Windows;

namespace Solbetia.WpfControls.Model.LocationsConfiguration
{
    [DataContract]
    public class CustomerDetailsData : DependencyObject
    {
        public static readonly DependencyProperty CompanyNameProperty =
        DependencyProperty.Register("CompanyName", typeof(string), typeof(CustomerDetailsData));
        [DataMember]
        public string CompanyName
        {
            get { return (string)GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }

        public static readonly DependencyProperty SoldToAddressProperty =
           DependencyProperty.Register("SoldToAddress", typeof(LocationData), typeof(CustomerDetailsData));
        [DataMember]
        public LocationData SoldToAddress
        {
            get { return (LocationData)GetValue(SoldToAddressProperty); }
            set { SetValue(SoldToAddressProperty, value); }
        }

        public static readonly DependencyProperty BillingAddressProperty =
            DependencyProperty.Register("BillingAddress", typeof(LocationData), typeof(CustomerDetailsData));
        [DataMember]
        public LocationData BillingAddress
        {
            get { return (LocationData)GetValue(BillingAddressProperty); }
            set { SetValue(BillingAddressProperty, value); }
        }


    }
}
