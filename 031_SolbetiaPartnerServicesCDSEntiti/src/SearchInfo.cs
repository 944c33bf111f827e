namespace Solbetia.PartnerServices.CDS.Entities
{
    /// <summary>
    /// Settable implementation of ISearchInfo: the search fields sent to the party-registration
    /// service and the customers it finds.
    /// </summary>
    public class SearchInfo : ISearchInfo
    {
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string CustomerTheatre { get; set; }
        public string VerticalMarket { get; set; }
        public string MarketSegment { get; set; }
    }
}
