/*
 * Plain data holder for a country and a state, each given by name and by code; nothing is checked
 * or derived.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    /// <summary>
    /// Settable implementation of IAddressInfo.
    /// </summary>
    public class AddressInfo : IAddressInfo
    {
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
        public string StateName { get; set; }
        public string StateCode { get; set; }
    }
}
