/*
 * Reports IPv6 and medianet availability, each as a Status value.
 */
namespace Solbetia.PartnerServices.CDS.DTO
{
    public interface IServiceStatus
    {
        Status IPv6Status { get; }
        Status MedianetStatus { get; }
    }
}
