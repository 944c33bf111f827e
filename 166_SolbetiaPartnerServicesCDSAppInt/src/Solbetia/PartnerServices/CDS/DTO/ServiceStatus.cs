/*
 * Holds two Status values, one per service, behind IServiceStatus.
 */
namespace Solbetia.PartnerServices.CDS.DTO
{
    public class ServiceStatus : IServiceStatus
    {
        public Status IPv6Status { get; set; }
        public Status MedianetStatus { get; set; }
    }
}
