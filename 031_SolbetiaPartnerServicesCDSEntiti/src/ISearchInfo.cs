namespace Solbetia.PartnerServices.CDS.Entities
{
	/// <summary>
	/// A customer search, sent to and returned by the service agent's FindCustomers: the criteria
	/// (name and address) going out, each matching customer with its market data coming back.
	/// </summary>
	public interface ISearchInfo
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
