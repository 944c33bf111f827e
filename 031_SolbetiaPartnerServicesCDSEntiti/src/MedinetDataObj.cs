/*
 * Plain data holder for one device's fields: identifiers, IP address, product family, software
 * version, recommended package, and whether Medianet is enabled. Nothing is validated or derived.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.Entities
{
    /// <summary>
    /// Settable implementation of IMedinetDataObj: one device of a Medianet assessment report.
    /// </summary>
    public class MedinetDataObj : IMedinetDataObj
    {
        public string DeviceId { get; set; }
        /// <summary>
        /// Holds whatever sequence is assigned; it starts as null, not as an empty sequence.
        /// </summary>
        public IEnumerable<string> FocusArea { get; set; }
        public bool MedianetEnabled { get; set; }
        public string Pin { get; set; }
        public string Ipaddress { get; set; }
        public string ProductFamily { get; set; }
        public string RecommendedPackage { get; set; }
        public string ManagedDeviceId { get; set; }
        public string PhysicalElementId { get; set; }
        public string SoftwareElementId { get; set; }
        public string SoftwareVersion { get; set; }
        public string TrxnId { get; set; }
    }
}
