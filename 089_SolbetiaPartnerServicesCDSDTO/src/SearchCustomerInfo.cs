/*
 * A plain settable record whose twelve properties back ISearchCustomerInfo's read-only members, so
 * results can be filled field by field and then read through the interface.
 */
namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Settable implementation of ISearchCustomerInfo: a customer found by the CDS services.
    /// </summary>
    public class SearchCustomerInfo : ISearchCustomerInfo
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
