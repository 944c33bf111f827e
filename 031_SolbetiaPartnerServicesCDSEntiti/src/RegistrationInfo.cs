/*
 * Settable implementation of IRegistrationInfo, whose Address and UserInfo stay null until
 * assigned.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public class RegistrationInfo : IRegistrationInfo
    {
        public IAddressInfo Address
        {
            get;
            set;
        }

        public IEndUserInfo UserInfo
        {
            get;
            set;
        }
    }
}
