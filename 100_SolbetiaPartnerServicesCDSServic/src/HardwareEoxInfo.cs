/*
 * Holds one hardware record as plain settable properties implementing IHardwareEoxInfo:
 * identifying strings, six optional milestone dates and a sequence of migration entries, with no
 * validation.
 */
using Solbetia.PartnerServices.CDS.Entities;
using Solbetia.PartnerServices.CDS.DTO;
using System;
using System.Collections.Generic;


namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    public class HardwareEoxInfo : IHardwareEoxInfo
    {

        public string Id { get; set; }


        public string Name { get; set; }


        public string Number { get; set; }


        public string PID { get; set; }


        public string Url { get; set; }


        /// <summary>
        /// Each date is nullable, so null means no value was set; nothing here enforces any order
        /// between the dates.
        /// </summary>
        public DateTime? EndOfRoutineFailureAnalysis { get; set; }


        public DateTime? EndOfServiceContractRenewal { get; set; }


        public DateTime? EndOfSupport { get; set; }


        public DateTime? EndOfLifeExternalAnnouncement { get; set; }


        public DateTime? EndOfSale { get; set; }


        public DateTime? EndOfSoftwareMaintenanceReleases { get; set; }

        /// <summary>
        /// This is not initialized, so it stays null until assigned; check it before enumerating.
        /// </summary>
        public IEnumerable<IHardwareEoxMigrationInfo> MigrationPId { get; set; }
    }
}
