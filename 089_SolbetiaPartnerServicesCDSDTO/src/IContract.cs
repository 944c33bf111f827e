using System;
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Contract details.
    /// </summary>
    public interface IContract
    {
        /// <summary>
        /// Contract number.
        /// </summary>
        string Number { get; }
        /// <summary>
        /// Contract status.
        /// </summary>
        string Status { get; }
        /// <summary>
        /// Service Level
        /// </summary>
        string ServiceLevel { get; }
        /// <summary>
        /// Contract start date.
        /// </summary>
        DateTime? StartDate { get; }
        /// <summary>
        /// Contract end date.
        /// </summary>
        DateTime? EndDate { get; }
        /// <summary>
        /// Ship date.
        /// </summary>
        DateTime? ShipDate { get; }
    }

    /// <summary>
    /// Modules installed in the chassis.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Snmp name.
        /// </summary>
        string SnmpName { get; }
        /// <summary>
        /// Product family name.
        /// </summary>
        string ProductFamilyName { get; }
        /// <summary>
        /// Serial number.
        /// </summary>
        string SerialNumber { get; }
        /// <summary>
        /// Confidence level for serial number.
        /// </summary>
        string SerialNoConfidenceLevel { get; }
        /// <summary>
        /// Contract details.
        /// </summary>
        IContract Contruct { get; }
        /// <summary>
        /// Product IDs.
        /// </summary>
        IEnumerable<string> ProductID { get; } 
        /// <summary>
        /// Sub-modules installed in the module.
        /// </summary>
        IEnumerable<IModule> Modules { get; }
    }
}
