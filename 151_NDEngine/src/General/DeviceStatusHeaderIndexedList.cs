/*
 * Indexes device status headers, each wrapped in a cloud-managed node, by organization id and
 * normalized MAC address. The constructor registers dictionaries for those two keys only.
 * GetStringKey supplies the value read from each node, mostly from its REST model. The integer and
 * delayed index maps start empty, and GetIntKey always returns 0.
 */
using System.Collections.Generic;

using NDEngine.Cloud;
using NDEngine.Cloud.Meraki.Contracts;
using NDEngine.Utils;

namespace NDEngine.General
{
    public partial class DeviceStatusHeaderIndexedList :
        IndexedListBase<CloudManagedNode<DeviceStatusHeader>, DeviceStatusHeaderIndexedList.StringIndexType, DeviceStatusHeaderIndexedList.IntIndexType>
    {
        #region Index Types

        public enum StringIndexType
        {
            OrganizationId,
            NetworkId,
            SerialNumber,
            MACAddress
        }

        #endregion

        #region Ctor

        public DeviceStatusHeaderIndexedList()
        {
            // Only OrganizationId and MACAddress get a dictionary here. GetStringKey still defines
            // keys for NetworkId and SerialNumber.
            stringIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<DeviceStatusHeader>>>>()
            {
                { StringIndexType.OrganizationId, new Dictionary<string, List<CloudManagedNode<DeviceStatusHeader>>>() },
                { StringIndexType.MACAddress, new Dictionary<string, List<CloudManagedNode<DeviceStatusHeader>>>() },
            };

            stringDelayedIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<DeviceStatusHeader>>>>();

            intIndexes = new Dictionary<IntIndexType, Dictionary<int, List<CloudManagedNode<DeviceStatusHeader>>>>();
        }

        #endregion

        #region Overrides

        protected override int GetIntKey(IntIndexType type, CloudManagedNode<DeviceStatusHeader> obj)
        {
            return 0;
        }

        protected override string GetStringKey(StringIndexType type, CloudManagedNode<DeviceStatusHeader> obj)
        {
            switch (type)
            {
                case StringIndexType.OrganizationId:
                    return obj?.OrganizationId;

                case StringIndexType.NetworkId:
                    return obj?.RestAPIModel?.networkId;

                case StringIndexType.SerialNumber:
                    return obj?.RestAPIModel?.serial;

                case StringIndexType.MACAddress:
                    // The MAC passes through ToSyncMACAddress, so stored keys share one format. A
                    // null node, model or mac gives a null key.
                    return obj?.RestAPIModel?.mac?.ToSyncMACAddress();

                default:
                    return null;
            }
        }

        #endregion
    }
}
