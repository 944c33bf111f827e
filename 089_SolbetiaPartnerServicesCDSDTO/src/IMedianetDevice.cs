namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Device details that have been marked suitable for medianet.
    /// </summary>
    public interface IMedianetDevice
    {
        /// <summary>
        /// DEvice ID.
        /// </summary>
        string DeviceId { get; }
        /// <summary>
        /// Focus area where device is recommended for usage - EndPoint/Visibility/QOS/Troubleshooting/Capacity.
        /// </summary>
        FocusArea FocusArea { get; }
        /// <summary>
        /// Place in network where it is recommended for usage - Branch/Campus/Enterprise.
        /// </summary>
        PlaceInNetwork PlaceInNetwork { get; }
    }
}
