/*
 * Network positions numbered 0 to 2, used by IMedianetInfo.PlaceInNetwork.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public enum PlaceInNetwork
    {
        Branch,
        Campus,
        Enterprise
    }
}
