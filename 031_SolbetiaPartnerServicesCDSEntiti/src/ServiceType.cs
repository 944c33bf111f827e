/*
 * Request service kinds, numbered 0 (NI) to 6 (PRODALERT) in order.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public enum ServiceType { NI, DLQ, SUPLMT, REPEAT, KTNONLY, TEST,PRODALERT }
}
