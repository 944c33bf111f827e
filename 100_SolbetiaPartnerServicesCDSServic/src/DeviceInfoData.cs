/*
 * Plain data holders that implement the Entities interfaces with public getters and setters, so
 * the agent can fill each one from a service answer and pass it on through its interface. None of
 * them holds logic or checks its values, and members left unset stay null.
 */
namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    using System;
    using System.Collections.Generic;
    using Solbetia.PartnerServices.CDS.Entities;

    // Settable implementations of the Entities interfaces that the agent fills from the EoX,
    // field-notice and PSIRT answers (their files were missing), as PsirtDeviceData and FNInfo in
    // service.cs.

    public class HardwareDeviceData : IHardwareDeviceData
    {
        /// <summary>
        /// HWEoXId and ProductId are separate sequences, and nothing here ties an entry of one to
        /// an entry of the other.
        /// </summary>
        public IEnumerable<string> HWEoXId { get; set; }
        public IEnumerable<string> ProductId { get; set; }
    }

    public class FNDeviceData : IFNDeviceData
    {
        public string Id { get; set; }
        public string MatchReason { get; set; }
        public string MatchConfidence { get; set; }
    }

    public class SoftwareDeviceData : ISoftwareDeviceData
    {
        public string SWEoXId { get; set; }
        public string Type { get; set; }
        public string Version { get; set; }
    }

    public class SoftwareEoxInfo : ISoftwareEoxInfo
    {
        public string Id { get; set; }
        public string Number { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// These dates are nullable, so an absent date stays null rather than becoming a default
        /// date.
        /// </summary>
        public DateTime? EndofLife { get; set; }
        public DateTime? EndofSale { get; set; }
        public DateTime? EndofEngineering { get; set; }
    }

    public class PsirtInfo : IPsirtInfo
    {
        public string Id { get; set; }
        public string Headline { get; set; }
        public string DocNumber { get; set; }
        public DateTime? Published { get; set; }
        public DateTime? LastUpdated { get; set; }
        public string Revision { get; set; }
        public string Url { get; set; }
    }
}
