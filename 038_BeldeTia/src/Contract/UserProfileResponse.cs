namespace BeldeTia.Contract
{
    /// <summary>
    /// The CCW user profile as UserProfileOAGI reads it: the user, the price lists the user may
    /// use, the default bill-to site and service preferences. Error is set when the call failed.
    /// </summary>
    public class UserProfileResponse
    {
        public string CCOID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AccessLevel { get; set; }
        public PriceListInfo[] PriceLists { get; set; }
        public CCWLocationNode BillToSiteAddress { get; set; }
        public ServicePreferences DefaultServicePreferences { get; set; }

        /// <summary>The service's reply as received.</summary>
        public object ResponseObject { get; set; }

        public CommunicationError Error { get; set; }
    }
}
