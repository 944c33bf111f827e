using System;

namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Software element of a device.
    /// </summary>
    public interface ISoftwareDevice
    {
        /// <summary>
        /// Software ID.
        /// </summary>
        string SWEoXId { get; }
        /// <summary>
        /// Software type.
        /// </summary>
        string Type { get; }
        /// <summary>
        /// Software version.
        /// </summary>
        string Version { get; }
    }
 
    /// <summary>
    /// Hardware element of a device.
    /// </summary>
    public interface IHardwareDevice
    {
        /// <summary>
        /// HW ID.
        /// </summary>
        string HWEoXId { get; }
        /// <summary>
        /// Product ID of the device.
        /// </summary>
        string ProductId { get; }
        
    }
}
