/*
 * Status values in which Unknown comes first, so it is 0 and the default for unset fields.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public enum ServiceStatusType { Unknown, Unavailable, Fail, Available }
}
