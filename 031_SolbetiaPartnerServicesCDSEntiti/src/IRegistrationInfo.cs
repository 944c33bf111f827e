/*
 * Read-only registration pairing an IAddressInfo with an IEndUserInfo, implemented by
 * RegistrationInfo.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IRegistrationInfo
    {
        IAddressInfo Address
        {
            get;
        }

        IEndUserInfo UserInfo
        {
            get;
        }
    }
}
