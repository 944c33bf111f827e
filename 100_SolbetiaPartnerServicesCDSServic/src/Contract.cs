using System;

namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    /// <summary>
    /// Settable implementation of DTO.IContract: a device's service contract.
    /// </summary>
    public class Contract : DTO.IContract
    {
        public string Number { get; set; }
        public string Status { get; set; }
        public string ServiceLevel { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? ShipDate { get; set; }
    }
}
