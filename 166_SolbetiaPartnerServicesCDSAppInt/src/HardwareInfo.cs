/*
 * Describes one hardware item: string identifiers and a URL, six end dates, and a list of
 * IHardwareEoxMigrationInfo entries. Each date is a nullable DateTime, so an unset date reads as
 * null rather than DateTime.MinValue.
 */
using System;
using System.Collections.Generic;


namespace Solbetia.PartnerServices.CDS.AppInterface
{
    public class HardwareInfo : Solbetia.PartnerServices.CDS.DTO.IHardwareInfo
    {
    public string  Id                            { get; set; }
    public string  Name                          { get; set; }
    public string  Number                        { get; set; }
    public string  PID                           { get; set; }
    public string Url { get; set; }
    public DateTime? EndOfRoutineFailureAnalysis { get; set; }
    public DateTime? EndOfServiceContractRenewal { get; set; }
    public DateTime? EndOfSupport                { get; set; }
    public DateTime? EndOfLifeExternalAnnouncement { get; set; }
    public DateTime? EndOfSale                     { get; set; }
    public DateTime? EndOfSoftwareMaintenanceReleases { get; set; }
    /// <summary>
    /// This class neither creates nor defaults this list, so it may be null.
    /// </summary>
    public IEnumerable<DTO.IHardwareEoxMigrationInfo> MigrationPId { get; set; }

    }



}
