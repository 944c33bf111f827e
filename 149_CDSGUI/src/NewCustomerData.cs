namespace CDSGUI
{
    /// <summary>
    /// A customer chosen in the search dialog or entered in the new-customer form, handed to the registration
    /// dialog (RegistrationForm.UpdateCustomerData).
    /// </summary>
    public class NewCustomerData
    {
        public string UserName { get; set; }
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string postalCode { get; set; }
        public string CustomerTheatre { get; set; }
        public string VerticalMarket { get; set; }
        public string MarketSegment { get; set; }
    }
}
