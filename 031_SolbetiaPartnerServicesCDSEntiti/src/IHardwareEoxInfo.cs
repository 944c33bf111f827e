/*
 * Read-only hardware lifecycle record: identifying strings and a Url, six milestone dates and a
 * sequence of IHardwareEoxMigrationInfo entries. Each date is an independent DateTime?, so any of
 * them may be null, and nothing here enforces an order among them.
 */
using System;
using System.Collections.Generic;

using Solbetia.PartnerServices.CDS.DTO;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IHardwareEoxInfo
    {
        string Id
        {
            get;
        }

        string Name
        {
            get;
        }

        string Number
        {
            get;
        }

        string PID
        {
            get;
        }

        string Url
        {
            get;
        }

        DateTime? EndOfRoutineFailureAnalysis
        {
            get;
        }

        DateTime? EndOfServiceContractRenewal
        {
            get;
        }

        DateTime? EndOfSupport
        {
            get;
        }

        DateTime? EndOfLifeExternalAnnouncement
        {
            get;
        }

        DateTime? EndOfSale
        {
            get;
        }

        DateTime? EndOfSoftwareMaintenanceReleases
        {
            get;
        }

        /// <summary>
        /// Unlike every other member, this one has a setter, so each implementation must accept
        /// assignment of the migration list after construction.
        /// </summary>
        IEnumerable<IHardwareEoxMigrationInfo> MigrationPId
        {
            get;
            set;
        }
    }
}
