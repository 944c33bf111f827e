using System.Windows.Forms;
using CDSAPI;

namespace CDSGUI
{
    /// <summary>
    /// The registration dialog's part that the customer search fills in: the chosen or new customer becomes the
    /// customer of the engine's registration settings (CDSEngine.RegSetting), which PerformRegistration sends.
    /// </summary>
    public class RegistrationForm : Form
    {
        public void UpdateCustomerData(NewCustomerData data)
        {
            CDSRegSetting reg = CDSEngine.RegSetting ?? (CDSEngine.RegSetting = new CDSRegSetting());
            reg.CustomerName = data.UserName;
            reg.StreetAddress = data.AddressLine;
            reg.City = data.City;
            reg.StateProvince = data.State;
            reg.Country = data.Country;
            reg.PostalCode = data.postalCode;
            reg.Theater = data.CustomerTheatre;
            reg.VerticalMarket = data.VerticalMarket;
            reg.MarketSegment = data.MarketSegment;
        }
    }
}
