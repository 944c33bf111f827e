/*
 * Plain settable data classes that implement the DTO interfaces, so a device record can be
 * assembled as one object graph. Device holds its scalar identity fields and its nested parts. The
 * other classes fill some of those parts. None of them contain logic.
 */
using Solbetia.PartnerServices.CDS.DTO;
using System;
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.AppInterface
{
    /// <summary>
    /// Every member is an auto-property with no checks, so any member stays null until a caller
    /// sets it.
    /// </summary>
    public class Device : IDevice
    {
        public string Id { get; set; }

        public string Url { get; set; }

        public string CatalogNumber { get; set; }

        public string ProductTypeName { get; set; }

        public string SerialNumber { get; set; }

        public string SerialNoConfidenceLevel { get; set; }

        /// <summary>
        /// Nested parts are typed by interface, so this class or any other implementation can be
        /// assigned.
        /// </summary>
        public IProductFamily ProductFamily { get; set; }

        public IEnumerable<ISoftwareDevice> Software { get; set; }

        public ISoftwareInfo SoftwareInfo { get; set; }

        public IEnumerable<IHardwareDevice> Hardware { get; set; }

        public IHardwareInfo HardwareInfo { get; set; }

        public IEnumerable<IFNDevice> FN { get; set; }

        public IEnumerable<IPsirtDevice> Psirt { get; set; }

        public IContract Contract { get; set; }

        public IEnumerable<IModule> Modules { get; set; }
    }


    public class SoftwareDevice : ISoftwareDevice
    {
        public string SWEoXId { get; set; }
        public string Type { get; set; }
        public string Version { get; set; }
    }

    public class ProductFamily : IProductFamily
    {
        public string Name { get; set; }
        public string Number { get; set; }
    }

    /// <summary>
    /// The four string lists are independent, and nothing stops a value from appearing in more than
    /// one.
    /// </summary>
    public class CDSIPv6Info : ICDSIPv6Info
    {
        public IEnumerable<string> IPv6Capable
        { get; set; }

        public IEnumerable<string> IPv6NotCapable
        { get; set; }

        public IEnumerable<string> IPv6FurtherAnalysis
        { get; set; }

        public IEnumerable<string> IPv6ReqUpgrade
        { get; set; }
    }
}
