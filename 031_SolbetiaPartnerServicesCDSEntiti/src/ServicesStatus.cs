/*
 * Value-type bundle of three ServiceStatusType results, so each copy is independent. A default
 * instance reads Unknown for all three because Unknown is 0.
 */
using System.Xml.Serialization;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public struct ServicesStatus
    {
        public ServiceStatusType CosStatus
        {
            get;
            set;
        }

        public ServiceStatusType IPv6Status
        {
            get;
            set;
        }

        public ServiceStatusType MedianetStatus
        {
            get;
            set;
        }
    }
}
