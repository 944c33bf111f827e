/*
 * Enums for medianet focus areas, network placement and service availability.
 */
namespace Solbetia.PartnerServices.CDS.DTO
{
    public enum FocusArea
    {
        Endpoint,
        Visibility,
        Troubleshooting,
        Capacity,
        QOS
    };

    public enum PlaceInNetwork
    {
        Branch,
        Campus,
        Enterprise
    };

    public enum Status
    {
        /// <summary>
        /// Being the first member, Unknown is the default of an unset Status.
        /// </summary>
        Unknown,
        Unavailable,
        Fail,
        Available
    };
}
