using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Device properties.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Device ID.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Device Url.
        /// </summary>
        string Url { get; }
        /// <summary>
        /// Catalog Number.
        /// </summary>
        string CatalogNumber { get; }
        /// <summary>
        /// Serial Number.
        /// </summary>
        string SerialNumber { get; }
        /// <summary>
        /// Confidence level for serial number match.
        /// </summary>
        string SerialNoConfidenceLevel { get; }
        /// <summary>
        /// Software set running on the device.
        /// </summary>
        IEnumerable<ISoftwareDevice> Software { get; }
        /// <summary>
        /// Hardware details of device.
        /// </summary>
        IEnumerable<IHardwareDevice> Hardware { get; }
        /// <summary>
        /// Field notices related to device.
        /// </summary>
        IEnumerable<IFNDevice> FN { get; }
        /// <summary>
        /// Security vulnerabilities details of device.
        /// </summary>
        IEnumerable<IPsirtDevice> Psirt { get; }
        /// <summary>
        /// Product Family to which device belongs.
        /// </summary>
        IProductFamily ProductFamily { get; }
        /// <summary>
        /// Software Info of device.
        /// </summary>
        ISoftwareInfo SoftwareInfo { get; }
        /// <summary>
        /// Hardware Info of device.
        /// </summary>
        IHardwareInfo HardwareInfo { get; }
        /// <summary>
        /// Contract details of device.
        /// </summary>
        IContract Contract { get; }
        /// <summary>
        /// Modules installed in chassis.
        /// </summary>
        IEnumerable<IModule> Modules { get; }
        /// <summary>
        /// Product type name of the device.
        /// </summary>
        string ProductTypeName { get; }
        
    }
}
