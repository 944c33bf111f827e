namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// A customer search through the app interface: the criteria going in, each matching customer
    /// with its market data coming back.
    /// </summary>
    public interface ISearchCustomerInfo
    {
        string Name { get; }
        string AddressLine1 { get; }
        string AddressLine2 { get; }
        string AddressLine3 { get; }
        string City { get; }
        string County { get; }
        string State { get; }
        string Country { get; }
        string PostalCode { get; }
        string CustomerTheatre { get; }
        string VerticalMarket { get; }
        string MarketSegment { get; }
    }
}
