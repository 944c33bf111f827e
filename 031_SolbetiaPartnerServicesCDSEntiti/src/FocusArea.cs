/*
 * Focus-area choices, numbered 0 (Endpoint) to 4 (QOS) in declaration order.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public enum FocusArea
    {
        Endpoint,
        Visibility,
        Troubleshooting,
        Capacity,
        QOS
    }
}
