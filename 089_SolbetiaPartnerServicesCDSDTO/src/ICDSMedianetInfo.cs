/*
 * Read-only view of one device's medianet assessment: identifiers, address, software details and
 * recommended package.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.DTO
{
    public interface ICDSMedianetInfo
    {
        string DeviceId { get; }
        /// <summary>
        /// Focus areas come as plain strings, not the FocusArea enum, so nothing checks them
        /// against it.
        /// </summary>
        IEnumerable<string> FocusArea{ get; }
        bool MedianetEnabled { get; }
        string Pin { get; }
        string Ipaddress { get; }
        string ProductFamily { get; }
        string RecommendedPackage { get; }
        string ManagedDeviceId { get; }
        string PhysicalElementId { get; }
        string SoftwareElementId { get; }
        string SoftwareVersion { get; }
        string TrxnId { get; }    
    }
}
