/*
 * Indexes cloud-managed devices by five string keys, so they can be looked up by MAC address,
 * organization, network, serial number or LAN IP. The constructor registers one dictionary per key
 * type, each mapping a key value to the list of devices that share it. GetStringKey tells the base
 * class which value to read from a device for each index. No delayed or integer indexes are
 * registered here, and GetIntKey always returns 0.
 */
using System.Collections.Generic;

using NDEngine.Cloud.Meraki.Contracts;
using NDEngine.Utils;

namespace NDEngine.General
{
    public partial class CloudManagedDeviceIndexedList :
        IndexedListBase<CloudManagedDevice, CloudManagedDeviceIndexedList.StringIndexType, CloudManagedDeviceIndexedList.IntIndexType>
    {
        #region Index Types

        public enum StringIndexType
        {
            MACAddress,
            OrganizationId,
            NetworkId,
            SerialNumber,
            LanIP,
        }

        #endregion

        #region Ctor

        public CloudManagedDeviceIndexedList()
        {
            // Each key maps to a list because several devices can share one value, such as an
            // organization id.
            stringIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedDevice>>>()
            {
                { StringIndexType.MACAddress, new Dictionary<string, List<CloudManagedDevice>>() },
                { StringIndexType.OrganizationId, new Dictionary<string, List<CloudManagedDevice>>() },
                { StringIndexType.NetworkId, new Dictionary<string, List<CloudManagedDevice>>() },
                { StringIndexType.SerialNumber, new Dictionary<string, List<CloudManagedDevice>>() },
                { StringIndexType.LanIP, new Dictionary<string, List<CloudManagedDevice>>() },
            };

            stringDelayedIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedDevice>>>();

            intIndexes = new Dictionary<IntIndexType, Dictionary<int, List<CloudManagedDevice>>>();
        }

        #endregion

        #region Overrides

        protected override int GetIntKey(IntIndexType type, CloudManagedDevice obj)
        {
            return 0;
        }

        protected override string GetStringKey(StringIndexType type, CloudManagedDevice obj)
        {
            switch (type)
            {
                case StringIndexType.MACAddress:
                    // The MAC is stored in the form ToSyncMACAddress returns, so a lookup must
                    // pass that same form. A null anywhere along the chain yields a null key.
                    return obj?.MACAddress?.ToSyncMACAddress();

                case StringIndexType.OrganizationId:
                    return obj?.OrganizationId;

                case StringIndexType.NetworkId:
                    // The network id is read from the REST model, not from a property of the
                    // device itself.
                    return obj?.RestAPIModel?.networkId;

                case StringIndexType.SerialNumber:
                    return obj?.SerialNumber;

                case StringIndexType.LanIP:
                    return obj?.LanIP;

                default:
                    return null;
            }
        }

        #endregion
    }
}
