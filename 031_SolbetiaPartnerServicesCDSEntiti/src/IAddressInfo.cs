/*
 * Read-only view of a location, giving the country and the state each as both a name and a code.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IAddressInfo
    {
        string CountryName
        {
            get;
        }

        string CountryCode
        {
            get;
        }

        string StateName
        {
            get;
        }

        string StateCode
        {
            get;
        }
    }
}
