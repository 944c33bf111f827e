/*
 * Read-only device record with identifiers, address, product family, recommended package, software
 * version and a transaction id as strings. It also has an enabled flag and a sequence of focus
 * areas.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IMedinetDataObj
    {
        string DeviceId
        {
            get;
        }

        /// <summary>
        /// Holds strings rather than FocusArea enum values, so this type applies no mapping to that
        /// enum.
        /// </summary>
        IEnumerable<string> FocusArea
        {
            get;
        }

        bool MedianetEnabled
        {
            get;
        }

        string Pin
        {
            get;
        }

        string Ipaddress
        {
            get;
        }

        string ProductFamily
        {
            get;
        }

        string RecommendedPackage
        {
            get;
        }

        string ManagedDeviceId
        {
            get;
        }

        string PhysicalElementId
        {
            get;
        }

        string SoftwareElementId
        {
            get;
        }

        string SoftwareVersion
        {
            get;
        }

        string TrxnId
        {
            get;
        }
    }
}
