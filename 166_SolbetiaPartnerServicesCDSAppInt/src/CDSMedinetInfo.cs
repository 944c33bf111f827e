/*
 * Carries one device's record as a plain data object. Every member is an auto-property with no
 * checks, so each field stays null, or false for MedianetEnabled, until a caller sets it. The
 * class has no access modifier, which makes it internal, so code outside this assembly reaches it
 * only through the ICDSMedianetInfo interface it implements.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.AppInterface
{
    class CDSMedinetInfo : Solbetia.PartnerServices.CDS.DTO.ICDSMedianetInfo
    {
        public string DeviceId
        {
            get;
            set;
        }

        public IEnumerable<string> FocusArea
        {
            get;
            set;
        }

        public bool MedianetEnabled
        {
            get;
            set;
        }

        public string Pin
        {
            get;
            set;
        }

        public string Ipaddress
        {
            get;
            set;
        }

        public string ProductFamily
        {
            get;
            set;
        }

        public string RecommendedPackage
        {
            get;
            set;
        }

        public string ManagedDeviceId
        {
            get;
            set;
        }

        public string PhysicalElementId
        {
            get;
            set;
        }

        public string SoftwareElementId
        {
            get;
            set;
        }

        public string SoftwareVersion
        {
            get;
            set;
        }

        public string TrxnId
        {
            get;
            set;
        }
    }
}
