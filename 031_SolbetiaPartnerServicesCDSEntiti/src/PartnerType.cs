/*
 * Contact kinds used by IEndUserContact.ContactType, numbered 0 to 2 in order.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public enum PartnerType
    {
        CiscoSE,
        Partner,
        Customer,
    }
}
