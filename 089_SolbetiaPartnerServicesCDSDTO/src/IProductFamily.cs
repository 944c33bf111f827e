using System;
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Product family details.
    /// </summary>
    public interface IProductFamily
    {
        /// <summary>
        /// Product family name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Product family number.
        /// </summary>
        string Number { get; }
    }

    /// <summary>
    /// Software element properties.
    /// </summary>
    public interface ISoftwareInfo
    {
        /// <summary>
        /// Software ID.
        /// </summary>
        string Id { get; } 
        /// <summary>
        /// Software number.
        /// </summary>
        string Number { get; }
        /// <summary>
        /// Software Url.
        /// </summary>
        string Url { get; }
        /// <summary>
        /// Software end of life date.
        /// </summary>
        DateTime? EndofLife { get; }
        /// <summary>
        /// Software end of sale date.
        /// </summary>
        DateTime? EndofSale { get; }
        /// <summary>
        /// Software end of engineering date.
        /// </summary>
        DateTime? EndofEngineering { get; }
    }

    /// <summary>
    /// Hardware element properties.
    /// </summary>
    public interface IHardwareInfo
    {
        /// <summary>
        /// Hardware ID.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Hardware name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Hardware number.
        /// </summary>
        string Number { get; }
        /// <summary>
        /// Product ID of the hardware.
        /// </summary>
        string PID { get; }
        /// <summary>
        /// Hardware Url.
        /// </summary>
        string Url { get; }
        /// <summary>
        /// End of Routine Failure Analysis.
        /// </summary>
        DateTime? EndOfRoutineFailureAnalysis { get; }
        /// <summary>
        /// End of Service Contract Renewal.
        /// </summary>
        DateTime? EndOfServiceContractRenewal { get; }
        /// <summary>
        /// End of Support.
        /// </summary>
        DateTime? EndOfSupport { get; }
        /// <summary>
        /// End of Life External Announcement.
        /// </summary>
        DateTime? EndOfLifeExternalAnnouncement { get; }
        /// <summary>
        /// End of Sale.
        /// </summary>
        DateTime? EndOfSale { get; }
        /// <summary>
        /// End of Software Maintenance Releases.
        /// </summary>
        DateTime? EndOfSoftwareMaintenanceReleases { get; }
        /// <summary>
        /// Hardware Migration Info. 
        /// </summary>
        IEnumerable<IHardwareEoxMigrationInfo> MigrationPId { get; set; }
    }
}
